/*
 * Keeps a network-synced index into listObjects. When the index changes, the hook spawns the
 * chosen entry's vfx under VFXParent and destroys that parent's first child.
 */
using Mirror;
using UnityEngine;

public class PlayerObjects : NetworkBehaviour
{
    [SerializeField] GameObject[] listObjects;
    [SerializeField] Transform VFXParent;
    [SyncVar(hook = nameof(ChangeObject))]
    public int activeObjIndex = -1;
    /// <summary>
    /// Checks every entry without stopping, so the last matching id wins, and -1 means no match.
    /// </summary>
    public int FindObject(Object obj)
    {
        string objID = obj.id;
        int index = -1;
        for (int i = 0; i < listObjects.Length; i++)
        {
            if (objID == listObjects[i].GetComponent<Object>().id)
            {
                index = i;
            }
        }
        return index;
    }

    private void ChangeObject(int lastInt, int newInt)
    {
        if (activeObjIndex >= 0)
        {
            // The new instance is added as the last child, so GetChild(0) is the earliest child.
            Instantiate(listObjects[activeObjIndex].GetComponent<Object>().vfx, transform.position, transform.rotation, VFXParent);
            Destroy(VFXParent.GetChild(0).gameObject);
        }
    }
}

/*
 * Lets a prop player take the form of an object it looks at. A click runs ChangeObject on the
 * local prop, which raycasts from the camera. On hitting an Object it moves the camera parent to
 * that object's height. It then sends commands so the server sets the player's object mode,
 * collider size and active object index. Each command acts only when the target is this player's
 * own object.
 */
using Mirror;
using UnityEngine;
using UnityEngine.InputSystem;

public class Metamorfosis : NetworkBehaviour
{
    InputActions input;

    [SerializeField]
    Transform camParent;

    [SerializeField]
    Transform cam;

    [SerializeField]
    Transform VFX;

    Vector3 colliderDimensions;

    [SerializeField]
    bool isProp = true;

    [SerializeField]
    bool isHunter = false;

    int layerMask;

    private void Awake()
    {
        input = new InputActions();

        input.Normal.Click.started += _ => ChangeObject();

        // Every layer except Player, so player colliders don't block the ray.
        layerMask = ~LayerMask.GetMask("Player");
    }

    public void ChangeObject()
    {
        if (!isLocalPlayer || !isProp)
            return;

        

        RaycastHit hit;

        // The ray reaches 6 units from the camera; hits without an Object component are ignored.
        if (Physics.Raycast(cam.position, cam.forward, out hit, 6f, layerMask) && hit.transform.GetComponent<Object>() != null)
        {
            Object obj = hit.transform.GetComponent<Object>();

            colliderDimensions = obj.colliderDimensions;

            ChangeLatitude(camParent.gameObject, obj.latitude);
           
            InstantiateVFX(obj);

            CmdChangeObjectMode(gameObject);
            CmdChangeColliderDimensions(gameObject, colliderDimensions.x, colliderDimensions.y, colliderDimensions.z);
        }
    }


    /// <summary>
    /// Keeps camParent's local x and z and sets only the height, so a target other than camParent
    /// gets its y combined with camParent's x and z.
    /// </summary>
    public void ChangeLatitude(GameObject target, float lat)
    {
        //change lat to NetworkCam
        target.transform.localPosition = new Vector3(camParent.localPosition.x, lat, camParent.localPosition.z);
    }

    //SYNC COMMANDS
    [Command]
    public void CmdChangeObjectMode(GameObject target)
    {
        if (!isServer || target != gameObject)
            return;

        target.GetComponent<PlayerMovement>().isObject = true;
    }

    public void InstantiateVFX(Object obj)
    {
        
        //Search for index
        int i = GetComponent<PlayerObjects>().FindObject(obj);

        // Negative indices are not sent; CmdChangeIndex rejects them too.
        if(i >= 0)
        {
            CmdChangeIndex(gameObject, i);
        }
    }

    [Command]
    void CmdChangeColliderDimensions(GameObject target, float x, float y, float z)
    {
        if (!isServer || target != gameObject)
            return;

        target.GetComponent<PlayerMovement>().colliderDimensions = new Vector3(x, y, z);
    }

    [Command]
    void CmdChangeIndex(GameObject target, int i)
    {
        if(!isServer || target != gameObject || i < 0)
            return;

        target.GetComponent<PlayerObjects>().activeObjIndex = i;
    }

    //UTILIDAD
    public void ChangeRol(bool _isProp, bool _isHunter)
    {
        isProp = _isProp;
        isHunter = _isHunter;
    }

    private void OnEnable()
    {
        input.Enable();
    }

    private void OnDisable()
    {
        input.Disable();
    }
}

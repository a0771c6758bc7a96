// Stand-in for Unity UI's button and image: their state only, nothing is drawn.
namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Image : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1);
    }
}

/*
 * Keeps a camera out of geometry. Each frame a ray cast from this pivot toward the camera pulls it
 * in to just short of any hit, or back to its starting distance when the path is clear.
 */
using UnityEngine;

//To check if Camera is colliding
public class CameraCheck : MonoBehaviour
{
    [SerializeField]
    Transform cam;

    float initialDistance;

    Vector3 direction;

    public float latitude = 2.12f;
    public float lastLat;
    Vector3 lastPosition;

    int masks;

    void Start()
    {
        initialDistance = Vector3.Distance(cam.position, transform.position);

        direction = cam.transform.localPosition.normalized;

        lastLat = latitude;
        lastPosition = transform.localPosition;

        // Every layer except Player, so the ray ignores player colliders.
        masks = ~LayerMask.GetMask("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (cam == null)
            return;
        RaycastHit hit;

        if (Physics.Raycast(transform.position, cam.transform.position - transform.position, out hit, initialDistance, masks))
        {
            // Example: with a start distance of 5 and a hit at 3, the camera sits 2.9 along its
            // original direction.
            cam.transform.localPosition = direction * (hit.distance - .1f);
        }
        else
        {
            cam.transform.localPosition = direction * initialDistance;
        }
    }
}

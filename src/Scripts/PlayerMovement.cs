/*
 * Moves the local player by turning walk input into a rigidbody velocity relative to the camera's
 * yaw. Awake wires the input callbacks, Start drops the camera on remote copies and caches the
 * rigidbody, and Update runs Move only for the local player. A synced collider size is applied to
 * the box collider and shown as text.
 */
using Mirror;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerMovement : NetworkBehaviour
{
    InputActions inputs;
    private float speed = 9f;
    [SerializeField] GameObject _camera;
    [SerializeField] Transform camParent;
    Rigidbody rb;
    public Vector3 velocity;

    const float groundDistance = 0.05f;
    public LayerMask floorMask;
    public bool isGrounded;

    [SyncVar]
    public bool isObject = false;

    [SerializeField] TextMeshProUGUI colliderText;
    [SyncVar(hook = nameof(ChangeColliderDimensions))]
    public Vector3 colliderDimensions = new Vector3(1, 2, 1);

    [SerializeField]
    GameObject vfx;

    [SerializeField]
    BoxCollider m_collider;
    int layerMask;

    Vector2 move;
    Vector2 rotate;

    public Transform groundCheck;

    private void Awake()
    {
        inputs = new InputActions();

        inputs.Normal.Walk.performed
            += (ctx) => move = ctx.ReadValue<Vector2>();

        inputs.Normal.Walk.canceled += (_) => move = Vector2.zero;

        layerMask = ~LayerMask.GetMask("Player");
    }
    private void Start()
    {
        if (!isLocalPlayer)
        {
            // Remote copies lose their camera and never cache the rigidbody, which is fine because
            // Update returns before Move on them.
            Destroy(_camera);
            return;
        }
        rb = GetComponent<Rigidbody>();
    }
    private void Update()
    {

        if (!isLocalPlayer) { return; }

        if (hasAuthority)
        {
            Move();
        }
    }
    public void Move()
    {
        Vector3 dir = new Vector3(move.x, 0, move.y);
        Quaternion camYaw = Quaternion.Euler(0, camParent.rotation.eulerAngles.y, 0);
        Vector3 camForward = camYaw * Vector3.forward;
        Vector3 resultDir = camYaw * Vector3.right * dir.x + camForward * dir.z;

        // Velocity is replaced each frame: 9 × 2.9 = 26.1 units per second plus gravity.
        // Normalizing stops diagonals from moving faster, and zero input leaves only gravity.
        rb.velocity = Physics.gravity + resultDir.normalized * speed * 2.9f;
    }
    public void Rotate(Vector3 v)
    {
        transform.Rotate(v);
    }

    void ChangeColliderDimensions(Vector3 oldValue, Vector3 newValue)
    {
        m_collider.size = colliderDimensions;
        // Using half the height puts the box's bottom at the object origin, e.g. height 2 gives
        // center y 1.
        m_collider.center = new Vector3(m_collider.center.x, m_collider.size.y / 2, m_collider.center.z);
        colliderText.text = colliderDimensions.ToString();
    }

    private void OnEnable()
    {
        inputs.Normal.Enable();
    }
    private void OnDisable()
    {
        inputs.Normal.Disable();
    }

    public int ToInt(bool value)
    {
        return value ? 1 : 0;
    }

}

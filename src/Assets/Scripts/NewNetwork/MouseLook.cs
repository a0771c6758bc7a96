/*
 * Turns the local player's view from mouse movement each frame. In normal mode, horizontal
 * movement yaws playerBody and vertical movement pitches this transform. In object mode both act
 * on this transform, and holding RotateObject also spins the player through pm.Rotate. Pitch is
 * clamped after every turn.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class MouseLook : MonoBehaviour
{
    float sens = 0.3f;

    InputActions input;

    public Transform playerBody;

    [SerializeField]
    PlayerMovement pm;

    public float xRotation, yRotation;

    bool isLocalPlayer;

    bool isRotating = false;

    const float speedRotation = 50f;

    

    private void Awake()
    {
        input = new InputActions();

        input.Normal.RotateObject.started += _ => isRotating = true;

        input.Normal.RotateObject.canceled += _ => isRotating = false;
    }

    

    private void Start()
    {
        // Read once, so the owner check uses pm's state at Start.
        isLocalPlayer = pm.isLocalPlayer;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isLocalPlayer)
            return;

        //Rotate object
        float mouseX = Mouse.current.delta.x.ReadValue() * sens;
        // Delta is scaled by 0.3, so a 10-unit mouse move gives 3 degrees.
        float mouseY = Mouse.current.delta.y.ReadValue() * sens;

        if (!pm.isObject)
        {
            playerBody.Rotate(Vector3.up * mouseX, Space.World);
            transform.Rotate(-mouseY, 0, 0, Space.Self);

        }
        else
        {
            transform.Rotate(0, mouseX, 0, Space.World);
            transform.Rotate(-mouseY, 0, 0, Space.Self);
        }

        ClampAngle();

        if (!pm.isObject)
            return;

        if (!isRotating)
            return;

        //Rotate around Camera
        Vector3 rotation = new Vector3(0, speedRotation * Time.deltaTime, 0);

        // At 50 degrees per second, a 0.02 s frame turns by 1 degree; this transform gets the
        // opposite turn in world space.
        pm.Rotate(rotation);
        transform.Rotate(-rotation, Space.World);
    }


    private void ClampAngle()
    {
        // Euler x between 25 and 179 is pulled back to 25, e.g. 30 is rotated by -5.
        if (transform.eulerAngles.x > 25 && transform.eulerAngles.x < 179)
        {
            transform.Rotate(-(transform.eulerAngles.x - 25), 0, 0, Space.Self);
        }

        // Euler x between 180 and 320 is pushed up to 320, e.g. 300 is rotated by +20.
        if (transform.eulerAngles.x < (360-40) && transform.eulerAngles.x > 180)
        {
            transform.Rotate((360 - 40) - transform.eulerAngles.x, 0, 0, Space.Self);
        }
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

/*
 * Sets PlayerMovement.isGrounded each frame from how many trigger colliders currently overlap this
 * object; pressing Jump resets the counter to zero.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class CheckGround : MonoBehaviour
{
    public int count;
    InputActions input;

    [SerializeField]
    PlayerMovement pm;

    void Awake()
    {
        input = new InputActions();

        input.Normal.Jump.started += _ => count = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (count >= 1)
            pm.isGrounded = true;
        else
            pm.isGrounded = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        count++;
    }

    private void OnTriggerExit(Collider other)
    {
        // Guarded so the count never drops below zero, e.g. when a collider exits after a Jump
        // reset.
        if (count > 0)
            count--;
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

/*
 * Frees the mouse cursor when this component starts in a scene.
 */
using UnityEngine;

public class LobbySettings : MonoBehaviour
{
    private void Start()
    {
        Cursor.lockState = CursorLockMode.None;
    }
}

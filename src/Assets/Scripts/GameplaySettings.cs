/*
 * Locks the mouse cursor when this component starts in a scene.
 */
using UnityEngine;

public class GameplaySettings : MonoBehaviour
{
	private void Start()
	{
		Cursor.lockState = CursorLockMode.Locked;
	}
}

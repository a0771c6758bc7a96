/*
 * Keeps one static instance that survives scene loads, and caps the frame rate at 50.
 */
using UnityEngine;

public class GameSettings : EOSLobby
{
	public static GameSettings Instance { get; private set; }

	private void Awake()
	{
		DontDestroyOnLoad(this);
		
		if (Instance != null && Instance != this)
		{
			// Removes only this duplicate component, not its GameObject.
			Destroy(this);
			return;
		}

		Instance = this;
	}

	private void Start()
	{
		Application.targetFrameRate = 50;
	}
}

/*
 * Loads the saved player name into a label, falling back to a default, and shows and saves any
 * non-empty typed name.
 */
using UnityEngine;
using TMPro;

public class ChangeName : MonoBehaviour
{
	[SerializeField] private TMP_InputField nameInput;
	[SerializeField] private TextMeshProUGUI nameText;

	private void Awake()
	{
		nameText.SetText(PlayerPrefs.GetString("PlayerName", "PropMaster"));
	}

	public void ChangeTextName()
	{
		// An empty entry keeps the old name.
		if(nameInput.text.Length == 0)
			return;
		
		nameText.SetText(nameInput.text);
		PlayerPrefs.SetString("PlayerName", nameInput.text);
	}

	public void UpdateInputText()
	{
		nameInput.text = nameText.text;
	}
}

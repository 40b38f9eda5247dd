/*
 * Handles name-based logins stored in PlayerPrefs: a created name is saved as a key whose value is
 * the name itself, and the active name goes under "Player Name". Update copies the input field
 * into playerName each frame, so CheckLogin and CreateLogin see the latest text.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LevelManagerLogin : MonoBehaviour {
	
	public string playerName = "";
	public InputField playerNameText;
	public Text errorMessageText;
	public Color errorTextColor;
	public Color successfulTextColor;
	public bool nameCreated = false;


	public void Start () {
	}

	public void  Update () {
	playerName = playerNameText.text;
	}

	public void CheckLogin (int LevelToLoad_Other){
		
		// Login fails when the key for the name does not hold the name, or the name is empty; only
		// the second block loads a level.
		if (PlayerPrefs.GetString (playerName) != playerName || string.IsNullOrEmpty(playerName)) {
			errorMessageText.color = errorTextColor;
					errorMessageText.text = "Cannot Find Player Login Name";
				}
		if (playerName == PlayerPrefs.GetString (playerName) && !string.IsNullOrEmpty(playerName)) {
			errorMessageText.color = successfulTextColor;
					errorMessageText.text = "Login Successful";
					PlayerPrefs.SetString("Player Name", playerName);
					Application.LoadLevel(LevelToLoad_Other);
		}
	}

	public void CreateLogin (int LevelToLoad){
		
	  	if (PlayerPrefs.GetString (playerName) != playerName) {
			nameCreated = true;
			errorMessageText.color = successfulTextColor;
			errorMessageText.text = "Name Successfully Created";
			PlayerPrefs.SetString("Player Name", playerName);
			PlayerPrefs.SetString(playerName, playerName);
	  		Application.LoadLevel(LevelToLoad);
			}
		
		// After creation in this same call the key now holds the name, so nameCreated keeps the
		// success message from being replaced; the flag stays true afterwards.
		if (playerName == PlayerPrefs.GetString (playerName) && !nameCreated) {
			errorMessageText.color = errorTextColor;
					errorMessageText.text = "The name " + playerName + " is already being used, please choose another name.";
				}
		// This check runs last, so for an empty name its message replaces any earlier one.
		if (string.IsNullOrEmpty(playerName)) {
			errorMessageText.color = errorTextColor;
					errorMessageText.text = "You cannot have a blank name.";
			}
	}

	public void Quit (int LevelToLoad_Quit){
		// Only the value 1 quits; any other argument does nothing.
		if (LevelToLoad_Quit == 1)
			Application.Quit ();
	}

	
}

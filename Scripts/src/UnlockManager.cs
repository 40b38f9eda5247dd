using UnityEngine;

[System.Serializable]
public class UnlockManager : MonoBehaviour {
	private int LevelsUnlocked;

	public void Start () {
		// A missing key reads as 0.
		LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked");
	}

	/// <summary>
	/// Adds to the count of unlocked levels and saves it at once.
	/// </summary>
	public void addScore6 (int value) {
		LevelsUnlocked += value;
		PlayerPrefs.SetInt("LevelsUnlocked", LevelsUnlocked);
	}
}

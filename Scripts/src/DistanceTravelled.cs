/*
 * Accumulates how far this object moves and shows it on screen. Awake restores the float total
 * from PlayerPrefs, and each Update adds the frame's movement and writes the total back, so it
 * carries across sessions.
 */
using UnityEngine;

[System.Serializable]
public class DistanceTravelled : MonoBehaviour {
	private int score = 0;

	private int distanceScore;
	public Vector3 previousPosition;
	public float calculatedDistance;

	public GUISkin mySkin;



	public void Awake () {
		calculatedDistance = PlayerPrefs.GetFloat("distanceScore", 0);
		previousPosition = transform.position;
	}

	public void Update () {
		calculatedDistance+=(transform.position - previousPosition).magnitude;
		previousPosition=(transform.position);
		// Example: a total of 123.4 units gives Round(12.34) = 12.
		distanceScore = (int)Mathf.Round(calculatedDistance/10);
		score = distanceScore;
		print("The score is: " + score);
		PlayerPrefs.SetFloat("distanceScore", calculatedDistance);
	}

	public void Delete () {
	    // Clears every PlayerPrefs key, not only distanceScore.
	    PlayerPrefs.DeleteAll();
	}

	public void OnGUI () {
		GUI.skin = mySkin;
		GUIStyle mySkinstyle1 = mySkin.customStyles[0];
		GUI.Label(new Rect(20+20, Screen.height - 650, 100, 60), "Miles Traveled:");
		GUI.Label(new Rect(140-40,Screen.height - 650, 160, 60), "" + distanceScore, mySkinstyle1 );
	}
}

/*
 * On start, pushes a headshot message to ScoreFlash, then starts addScore1 with 250 and addScore2
 * with 1 on the object tagged ScoreManager.
 */
using UnityEngine;

[System.Serializable]
public class ADDSCORE1 : MonoBehaviour {
	private ScoreManager ScoreManager;
	
	public void Start () {
		GameObject Scoreobj = GameObject.FindWithTag("ScoreManager");
		ScoreManager = Scoreobj.GetComponent("ScoreManager") as ScoreManager;

		ScoreFlash.Push("!!HEADSHOT!!");
		StartCoroutine(ScoreManager.addScore1(250));
		StartCoroutine(ScoreManager.addScore2(1));
	}
}

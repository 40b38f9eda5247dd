/*
 * On start, finds the object tagged ScoreManager and starts its addScore1 coroutine once with 1.
 */
using UnityEngine;

[System.Serializable]
public class Addhdshotscore : MonoBehaviour {
	public ScoreManager ScoreManager;

	public void Start () {
		GameObject Scoreobj = GameObject.FindWithTag("ScoreManager");
		ScoreManager = Scoreobj.GetComponent("ScoreManager") as ScoreManager;

		StartCoroutine(ScoreManager.addScore1(1));
	}
}

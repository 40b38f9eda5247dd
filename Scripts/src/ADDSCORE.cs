/*
 * On start, finds the object tagged ScoreManager and starts two addScore1 coroutines on this
 * behaviour, one with 1 and one with 100.
 */
using UnityEngine;

[System.Serializable]
public class ADDSCORE : MonoBehaviour {
	private ScoreManager ScoreManager;
	
	public void Start () {
		GameObject Scoreobj = GameObject.FindWithTag("ScoreManager");
		ScoreManager = Scoreobj.GetComponent("ScoreManager") as ScoreManager;

		StartCoroutine(ScoreManager.addScore1(1));
		StartCoroutine(ScoreManager.addScore1(100));
	}
}

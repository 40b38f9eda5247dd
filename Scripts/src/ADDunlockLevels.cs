/*
 * On start, finds the object tagged UnlockManager, pushes two unlock messages to ScoreFlash and
 * calls addScore6 with 1 as a plain call, not as a coroutine.
 */
using UnityEngine;

[System.Serializable]
public class ADDunlockLevels : MonoBehaviour {
	private UnlockManager UnlockManager;
	
	public void Start () {
		GameObject Scoreobj = GameObject.FindWithTag("UnlockManager");
		UnlockManager = Scoreobj.GetComponent("UnlockManager") as UnlockManager;

		ScoreFlash.Push("!!HARDCORE MODE UNLOCKED!!");
		ScoreFlash.Push("!!BONUS LEVEL UNLOCKED!!");
		UnlockManager.addScore6(1);
	}
}

using UnityEngine;
using System.Collections;

[System.Serializable]
public class OnyxAddXpSystem : MonoBehaviour {
	public int xpNumberConverter;			// This is not for the end user.
	
	
	public int xpAmount = 100;
	public int playerXp;

	public bool addXpOnStart;
	public bool addXpOnTrigger;				// This will be false if Add Xp On Collision is true, vice versa.
	public bool addXpOnCollision;			// This will be false if Add Xp On Trigger is true, vice versa.
	public bool addXpFromStart;				// This is set true by the addXpOnStart, then to keep it there, i have this variable.
	
	public string TagName;
	public string playerName = "";
	public bool showDebugLogs = true;		// Set this true if you want debug logs, and false if you dont.
	int savedXp;							// The saved total as this object last read or wrote it.
	
	
	public IEnumerator Start () {
		
		
		playerName = PlayerPrefs.GetString("Player Name");
		// XP is saved per profile under the name followed by XP, e.g. Player1 uses Player1XP.
		playerXp = PlayerPrefs.GetInt ("" + playerName + "XP");
		savedXp = playerXp;
		
				// Values 1, 2 or 3 pick exactly one mode and override the three flags; other
				// values leave them as set.
				if (xpNumberConverter == 1) {
					addXpOnStart = true;
					addXpOnTrigger = false;
					addXpOnCollision = false;
				}
				
				if (xpNumberConverter == 2) {
					addXpOnStart = false;
					addXpOnTrigger = true;
					addXpOnCollision = false;
				}
				
				if (xpNumberConverter == 3) {
					addXpOnStart = false;
					addXpOnTrigger = false;
					addXpOnCollision = true;
				}
		// Every time this object starts, another xpAmount is added to the saved total.
		if (addXpOnStart == true) {
			playerXp = playerXp + xpAmount;
			addXpFromStart = true;
			if (showDebugLogs)
				Debug.Log ("+" + xpAmount + " Added By Start,   " + playerXp + " Total XP");
				yield return new WaitForSeconds (1);
				if (showDebugLogs)
					Debug.Log ("");
		}
	}
	
	

	public void  Update (){
		// Saves every frame; in start mode, only once addXpFromStart has been set. What this object
		// added since its last save goes onto the saved total, so objects on one profile keep each
		// other's XP.
		playerXp += PlayerPrefs.GetInt ("" + playerName + "XP") - savedXp;
		savedXp = playerXp;
		if (!addXpOnStart)
			PlayerPrefs.SetInt ("" + playerName + "XP", playerXp);
			if (addXpFromStart == true)
				PlayerPrefs.SetInt ("" + playerName + "XP", playerXp);
		}


	public IEnumerator OnTriggerEnter (Collider other){
		if (addXpOnTrigger == true && other.CompareTag(TagName)) {
		playerXp = xpAmount + playerXp;
		// Cleared so a trigger awards XP only once per object.
		addXpOnTrigger = false;
		Debug.Log ("+" + xpAmount + " Added By Trigger,   " + playerXp + " Total XP");
		yield return new WaitForSeconds (1);
		Debug.Log ("");
		}
	}

	public IEnumerator OnCollisionEnter (Collision col){
		if (addXpOnCollision == true && col.gameObject.CompareTag(TagName)) {
			playerXp = xpAmount + playerXp;
			addXpOnCollision = false;
			if (showDebugLogs)
				Debug.Log ("+" + xpAmount + " Added By Collision,   " + playerXp + " Total XP");
			yield return new WaitForSeconds (1.0f);
			if (showDebugLogs)
			Debug.Log("");
		}
	}
		
}

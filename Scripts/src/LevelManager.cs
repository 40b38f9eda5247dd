/*
 * Loads the scene at the given build index when LoadLevel is called.
 */
using UnityEngine;

[System.Serializable]
public class LevelManager : MonoBehaviour {
	
	public void LoadLevel (int LevelToLoad){ 
		Application.LoadLevel (LevelToLoad);
	}
}

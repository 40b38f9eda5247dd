using UnityEngine;

[System.Serializable]
public class savedestroy : MonoBehaviour {
	/// <summary>
	/// DontDestroyOnLoad works only on root objects, so attach this at the root.
	/// </summary>
	public void Awake () {
		//Makes sure gameobjects are not destroyed.
		DontDestroyOnLoad(transform.gameObject);
	}
}

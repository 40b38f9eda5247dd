/*
 * Declares a component whose Start and Update are empty.
 */
using UnityEngine;

[System.Serializable]
public class NewBehaviourScript : MonoBehaviour {

	public void Start () {

	}

	public void Update () {

	}
}

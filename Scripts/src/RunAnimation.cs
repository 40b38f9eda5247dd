/*
 * When a collider tagged Player enters this trigger, sets insideTrigger and plays the Chairswivel
 * animation by name, stopping all others.
 */
using UnityEngine;

[System.Serializable]
public class RunAnimation : MonoBehaviour {
	public AnimationClip Chairswivel;
	private bool insideTrigger;
	
	public void OnTriggerEnter (Collider other) {
		if (other.tag == "Player")
		{
			insideTrigger = true;
			GetComponent<Animation>().Play("Chairswivel",PlayMode.StopAll);
		}
	}
}

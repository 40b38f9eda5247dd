/*
 * Plays a random footstep clip when the character controller touches a Ground or Untagged object
 * while grounded and moving between 5 and 7 units per second. The step flag gates playback:
 * WalkOnGround clears it, plays at volume 0.1, and sets it again after audioStepLengthWalk
 * seconds, so one step sound starts per interval.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class FootStep : MonoBehaviour {
	public AudioClip[] ground;
	private bool step = true;
	public float audioStepLengthWalk = 0.450000f;

	public void OnControllerColliderHit (ControllerColliderHit hit) {
		if(hit.gameObject.tag == "Ground"){
			CharacterController controller1 = GetComponent(typeof(CharacterController)) as CharacterController;
			if(controller1.isGrounded && controller1.velocity.magnitude < 7 && controller1.velocity.magnitude > 5 && hit.gameObject.tag == "Ground" && step == true) {
			StartCoroutine(WalkOnGround());
			}
		}
		
		if(hit.gameObject.tag == "Untagged"){
		CharacterController controller2 = GetComponent(typeof(CharacterController)) as CharacterController;
		if(controller2.isGrounded && controller2.velocity.magnitude < 7 && controller2.velocity.magnitude > 5 && hit.gameObject.tag == "Untagged" && step == true) {
		StartCoroutine(WalkOnGround());
			}
		}
	}

	public IEnumerator WalkOnGround () {
		step = false;
		// ground needs at least one clip; the integer Range excludes its upper bound.
		GetComponent<AudioSource>().clip = ground[Random.Range(0, ground.Length)];
		GetComponent<AudioSource>().volume = 0.1f;
		GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(audioStepLengthWalk);
		step = true;
	}
}

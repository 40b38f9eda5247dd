using UnityEngine;

[System.Serializable]
public class orbitor : MonoBehaviour {

	// A class for rotating a gameobject around another,
	// simular to the moon orbiting the earth, or the earth rotating around the sun.

	public int degrees = 10;				// The degrree you want the object to rotate by.
	public Transform target;				// What you want the object to rotate around.

	/// <summary>
	/// The angle is applied each frame and not scaled by time, so orbit speed follows the frame
	/// rate.
	/// </summary>
	public void Update () {
		transform.RotateAround (target.position, Vector3.up, degrees);	// What the function actually does.
		transform.RotateAround (target.position, Vector3.forward, degrees);	// Rotate around the Z just for fun.
	}
}

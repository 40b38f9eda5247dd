/*
 * Each frame, casts a ray from the main camera through the mouse pointer and removes a
 * left-clicked object whose collider is named exactly Enemy.
 */
using UnityEngine;

[System.Serializable]
public class Attack : MonoBehaviour {

	public Ray ray;
	public RaycastHit hit;
	public GameObject deathEffect;

	public void Start () {

	}

	public void Update () {
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray, out hit)) {
	       if(Input.GetMouseButtonDown(0)&&hit.collider.name  == "Enemy") {	// 0 Is left mouse button pressed
	       // The effect takes the hit transform's position and rotation.
	       Instantiate(deathEffect, hit.transform.position, hit.transform.rotation);
		   Destroy(hit.collider.gameObject);
	       
		}}
	}}

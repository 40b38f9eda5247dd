/*
 * Turns this object's material red while the mouse is over its collider, and white when the mouse
 * leaves, whatever its starting color.
 */
using UnityEngine;

[System.Serializable]
public class ColorOnMouseOver : MonoBehaviour {

	public void Start () {

	}

	public void Update () {

	}
	
	public void OnMouseOver (){
        gameObject.GetComponent<Renderer>().material.color = Color.red;
    }

    public void OnMouseExit (){
       gameObject.GetComponent<Renderer>().material.color = Color.white;
    }
}

/*
 * Puts this object's MeshRenderer on the character sorting layer at order 2 when it starts.
 */
using UnityEngine;

public class mySortingLayer : MonoBehaviour {

	MeshRenderer render;
	// Use this for initialization
	void Start () {
		render = gameObject.GetComponent<MeshRenderer> ();
		render.sortingLayerName = "character";
		render.sortingOrder = 2;
	}
}

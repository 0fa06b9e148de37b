/*
 * On start, pushes this object's Rigidbody2D once with force (10, 300), mostly upward.
 */
using UnityEngine;

public class test : MonoBehaviour {

	float currentPathPercent;
	public Vector3[] a = new Vector3[3];
	float percentsPerSecond = 0.5f;
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(10, 300));
	}
}

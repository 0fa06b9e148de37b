/*
 * Keeps the object's ScrollRect enabled only while the object itself is active.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScrollControl : MonoBehaviour {

	ScrollRect scroll;
	void Awake () {
		scroll = gameObject.GetComponent<ScrollRect> ();
	}
	void OnEnable () {
		scroll.enabled = true;
	}
	void OnDisable () {
		scroll.enabled = false;
	}
}

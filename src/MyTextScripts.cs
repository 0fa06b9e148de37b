/*
 * Moves a floating text along a path and hides it at the end. SetText restyles only when the type
 * flag changes, giving size 50 yellow when it is not normal and size 40 white when it is, then
 * replaces the path and restarts progress at zero.
 */
using UnityEngine;
using TMPro;

public class MyTextScripts : MonoBehaviour
{
	private float currentPathPercent;
	private float percentsPerSecond = 1.0f;
	public float speed;
	public TextMeshProUGUI txt;
	
	
	Vector3[] pathPoints = new Vector3[5];
	int i;
	private bool currentType;
	private string currentText;

	// Use this for initialization
	void Start ()
	{
	
	}

	private bool _start;

	public void SetText (bool normal, string text1, Vector3[] a1)
	{
		if (currentType != normal) {
			if (!normal) {
				txt.fontSize = 50;
				txt.color = new Color (1, 1, 0, 1);

			} else {
				txt.fontSize = 40;
				txt.color = new Color (1, 1, 1, 1);
			}
		}
		currentType = normal;
		pathPoints = a1;
		if (currentText != text1) {
			currentText = text1;
			txt.text = text1;
		}
		currentPathPercent = 0;
	}

	// Update is called once per frame
	void Update ()
	{
		// Progress grows by speed each second, so a speed of 0.5 finishes the path in two seconds;
		// at 1 the object deactivates and Update stops until it is shown again.
		currentPathPercent += speed * percentsPerSecond * Time.deltaTime;
		if (currentPathPercent < 1f) {
			transform.position = iTween.PointOnPath (pathPoints, currentPathPercent);
			
		} else {
			gameObject.SetActive (false);
		}
	}
}

/*
 * Shows or hides the test object on request, and each frame records in isEnable whether this
 * object sits between the posTop and posBot heights.
 */
using UnityEngine;

public class ItemScrollControl : MonoBehaviour
{
	public GameObject test;
	private bool isEnable;

	// Use this for initialization
	void Start ()
	{
	
	}


	public void SetDisable ()
	{
		test.SetActive (false);
	}

	public void SetEnable ()
	{
		test.SetActive (true);
	}
	// Update is called once per frame
	void Update ()
	{
		// Outside means strictly above posTop or strictly below posBot, so equal heights count as
		// inside.
		if (gameObject.transform.position.y > GameManager.staticScripts.posTop.position.y ||
		    gameObject.transform.position.y < GameManager.staticScripts.posBot.position.y) {
			if (isEnable) {
				isEnable = false;

			}
		} else {
			if (!isEnable) {
				isEnable = true;
			}
		}
	}
}

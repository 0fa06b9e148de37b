/*
 * Shows a text popup that hides itself two seconds after each enable; deactivating the object
 * stops the coroutine, so showing it again restarts the countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AlertScripts : MonoBehaviour
{
	public Text txt;

	private void Start()
	{
	}

	private void OnEnable()
	{
		StartCoroutine(DisablePopup());
	}

	private IEnumerator DisablePopup()
	{
		yield return new WaitForSeconds(2);
		gameObject.SetActive(false);
	}

	public void SetText(string txtAlert)
	{
		txt.text = txtAlert;
	}
}

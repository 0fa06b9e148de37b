using UnityEngine;

public class AuthorScripts : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}

	/// <summary>
	/// Closes the credits panel with the change sound; it stays inactive until something enables it
	/// again.
	/// </summary>
	public void Hide()
	{
		SoundScripts.Sound.PlayChange();
		gameObject.SetActive(false);
	}
}

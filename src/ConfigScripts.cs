/*
 * Drives a settings panel. On start it restores the notification toggle from PlayerPrefs and
 * labels the music and sound buttons by mapping stored volumes to localized strings. Button
 * handlers do one of four things: step a volume through BgMusic.Sound or SoundScripts.Sound and
 * relabel from the value that call returns, open the rate link, open the author or language panel,
 * or flip and persist the notification flag. A language change reruns the stored-value loaders so
 * labels follow the new language, and every public handler plays the SoundScripts change sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfigScripts : MonoBehaviour
{
	public Text txtBtBGMChange;
	public Text txtBtSoundChange;
	public GameObject pRateGame;
	public GameObject pAuthor, pLanguage;
	public ChangeImgButton btsound, btmusic;

	/// <summary>
	/// Mirrors the stored notification flag, where 1 means on and 0 off; Start and
	/// TurnOnNotification keep it in step with PlayerPrefs.
	/// </summary>
	bool onnotification;
	public ToggleButton btNotification;


	// Use this for initialization
	void Start ()
	{
		// A missing key counts as on and is written back as 1, so later runs read the same
		// default.
		if (PlayerPrefs.HasKey(Common.KeyNotification)) {
			onnotification = PlayerPrefs.GetInt (Common.KeyNotification) == 1 ? true : false;
		} else {
			onnotification = true;
			PlayerPrefs.SetInt (Common.KeyNotification, 1);
		}
		btNotification.SetOn (onnotification);

		LoadBGMInfo();
		LoadSoundInfo();

		// OnDestroy removes the subscription, so no handler outlives a destroyed panel.
		ChangeLang.OnChangeLanguage += HandleOnChangeLanguage;
	}
	void OnDestroy ()
	{
		ChangeLang.OnChangeLanguage -= HandleOnChangeLanguage;
	}

	void HandleOnChangeLanguage (int id)
	{
		LoadBGMInfo ();
		LoadSoundInfo ();
	}

	/// <summary>
	/// Only the exact values 0, 0.25, 0.5 and 1 pick a label. Any other nonzero value turns the
	/// button green and leaves the old text. With no stored key the label falls back to string
	/// 10104 and the button colour is not touched.
	/// </summary>
	void LoadBGMInfo() {
		if (PlayerPrefs.HasKey("BgVolume")) {
			float x = PlayerPrefs.GetFloat("BgVolume");
			if (x == 0f) {
				btmusic.ChangeGray();
				txtBtBGMChange.text = ChangeLang.GetCommon("10106");
			} else {
				btmusic.ChangeGreen();
				if (x == 0.25f) {
					txtBtBGMChange.text = ChangeLang.GetCommon("10105");
				} else if (x == 0.5f) {
					txtBtBGMChange.text = ChangeLang.GetCommon("10104");
				} else if (x == 1f) {
					txtBtBGMChange.text = ChangeLang.GetCommon("10103");
				}
			}
		} else {
			txtBtBGMChange.text = ChangeLang.GetCommon("10104");
		}
	}

	/// <summary>
	/// Same mapping as the loader above, but the volume is passed in, so the label follows a new
	/// value without rereading PlayerPrefs. The 0.5 here is a double literal; 0.5 is exactly
	/// representable, so it matches the same float as 0.5f.
	/// </summary>
	void LoadBGMInfo(float x) {
		if (x == 0f) {
			btmusic.ChangeGray();
			txtBtBGMChange.text = ChangeLang.GetCommon("10106");
		} else {
			btmusic.ChangeGreen();
			if (x == 0.25f) {
				txtBtBGMChange.text = ChangeLang.GetCommon("10105");
			} else if (x == 0.5) {
				txtBtBGMChange.text = ChangeLang.GetCommon("10104");
			} else if (x == 1f) {
				txtBtBGMChange.text = ChangeLang.GetCommon("10103");
			}
		}
	}

	/// <summary>
	/// Mirrors LoadBGMInfo, but for the SoundVolume key, the sound button and the sound label.
	/// </summary>
	void LoadSoundInfo() {
		if (PlayerPrefs.HasKey("SoundVolume")) {
			float x = PlayerPrefs.GetFloat("SoundVolume");
			if (x == 0f) {
				btsound.ChangeGray();
				txtBtSoundChange.text = ChangeLang.GetCommon("10106");
			} else {
				btsound.ChangeGreen();
				if (x == 0.25f) {
					txtBtSoundChange.text = ChangeLang.GetCommon("10105");
				} else if (x == 0.5f) {
					txtBtSoundChange.text = ChangeLang.GetCommon("10104");
				} else if (x == 1f) {
					txtBtSoundChange.text = ChangeLang.GetCommon("10103");
				}
			}
		} else {
			txtBtSoundChange.text = ChangeLang.GetCommon("10104");
		}
	}

	void LoadSoundInfo(float x) {
		if (x == 0f) {
			btsound.ChangeGray();
			txtBtSoundChange.text = ChangeLang.GetCommon("10106");
		} else {
			btsound.ChangeGreen();
			if (x == 0.25f) {
				txtBtSoundChange.text = ChangeLang.GetCommon("10105");
			} else if (x == 0.5) {
				txtBtSoundChange.text = ChangeLang.GetCommon("10104");
			} else if (x == 1f) {
				txtBtSoundChange.text = ChangeLang.GetCommon("10103");
			}
		}
	}

	public void ChangeBgVolum() {
		// The label comes from the volume ChangeVolume returns rather than from PlayerPrefs, so it
		// shows the value just set.
		LoadBGMInfo(BgMusic.Sound.ChangeVolume ());
		SoundScripts.Sound.PlayChange ();
	}

	public void ChangeSoundVolume() {
		LoadSoundInfo(SoundScripts.Sound.ChangeVolume ());
		SoundScripts.Sound.PlayChange ();
	}

	public void ShowRateGame() {
		SoundScripts.Sound.PlayChange ();
		// The iOS link is the fallback, so every platform other than Android, the editor included,
		// opens it.
		string link = Common.UrlRateIos;
		if (Application.platform == RuntimePlatform.Android) {
			link = Common.UrlRateAndroid;
		}
		Application.OpenURL (link);
	}

	public void ShowAuthor() {
		SoundScripts.Sound.PlayChange ();
		pAuthor.SetActive (true);
	}

	public void ChangeLanguage() {
		SoundScripts.Sound.PlayChange ();
		pLanguage.SetActive (true);
	}

	public void TurnOnNotification() {
		SoundScripts.Sound.PlayChange ();
		// The field, the stored 1 or 0, the toggle and GetTimeNTP all receive the same new state,
		// so the next Start reads back what the toggle shows.
		onnotification = !onnotification;
		if (onnotification) {
			PlayerPrefs.SetInt (Common.KeyNotification, 1);
		} else {
			PlayerPrefs.SetInt (Common.KeyNotification, 0);
		}
		btNotification.SetOn (onnotification);
		GetTimeNTP.staticScripts.TurnOnNotification (onnotification);
	}
}

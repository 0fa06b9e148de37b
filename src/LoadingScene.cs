/*
 * Shows a localized logo and loading message, then loads the gamePlay scene asynchronously while
 * it displays a percentage. Start picks the language, and Update runs two phases that OnEnable
 * arms: a timed fill to 50%, then a fill driven by the loader.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingScene : MonoBehaviour
{
	public Text txt;
	AsyncOperation async;
	private bool _isload;
	private bool _isload1;
	private float x = 0;
	private float x1 = 0;
	public SpriteRenderer logo;
	public Sprite spriteJp;
	public Sprite spriteEn;
	private string s = string.Empty;

	// Use this for initialization
	void Start ()
	{
		int lang = 3;
		if (PlayerPrefs.HasKey (Common.KeyStoreLanguage)) {
			lang = PlayerPrefs.GetInt (Common.KeyStoreLanguage);
		} else {
			// With no stored choice the default is 4, which six system languages override; for
			// example, Korean gives 6.
			lang = 4;
			switch (Application.systemLanguage) {
			case SystemLanguage.Japanese:
				lang = 3;
				break;
			case SystemLanguage.Vietnamese:
				lang = 5;
				break;
			case SystemLanguage.Korean:
				lang = 6;
				break;
			case SystemLanguage.ChineseSimplified:
				lang = 7;
				break;
			case SystemLanguage.ChineseTraditional:
				lang = 8;
				break;
			case SystemLanguage.Spanish:
				lang = 9;
				break;
			}
		}
		// Only code 3 uses the Japanese logo and every other listed code uses the English one; a
		// value outside 3 to 9 leaves s empty and the logo unchanged.
		switch (lang) {
		case 3:
			logo.sprite = spriteJp;
			s = "地下に潜っています";
			break;
		case 4:
			logo.sprite = spriteEn;
			s = "You're underground.";
			break;
		case 5:
			logo.sprite = spriteEn;
			s = "Đang giấu dưới lòng đất";
			break;
		case 6:
			logo.sprite = spriteEn;
			s = "지하에 있습니다";
			break;
		case 7:
			logo.sprite = spriteEn;
			s = "您在地下";
			break;
		case 8:
			logo.sprite = spriteEn;
			s = "你在地底下。";
			break;
		case 9:
			logo.sprite = spriteEn;
			s = "Estás bajo tierra.";
			break;
		}
		txt.text = s + "...0%";

	}

	void OnEnable ()
	{
		_isload1 = false;
		_isload = true;
	}

	IEnumerator LoadScene ()
	{
		// Waits one second before starting the load, and the display holds at 50% meanwhile
		// because async is still null.
		yield return new WaitForSeconds (1);
		async = Application.LoadLevelAsync ("gamePlay");
		yield return async;

	}

	void Update ()
	{
		if (_isload1 && async != null) {
			// Loader progress fills the second half of the bar; for example, progress 0.39 gives
			// 0.5 + 0.25 = 0.75, shown as 75%.
			x1 = x + (async.progress + 0.11f) / 2;
			
			if (x1 >= 1) {
				x1 = 1;
				
			}
			txt.text = s + "..." + ((int)(x1 * 100)) + "%";
		}
		if (_isload) {
			// The first phase is timed: x rises 0.2 per second and reaches 0.5 after 2.5 seconds,
			// then the coroutine starts once and the second phase takes over.
			x += Time.deltaTime / 5;
			if (x >= 0.5f) {
				x = 0.5f;
				StartCoroutine (LoadScene ());
				_isload1 = true;
				_isload = false;
			}
			txt.text = s + "..." + ((int)(x * 100)) + "%";
		}
	}
}

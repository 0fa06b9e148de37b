/*
 * Shares a captured texture with localized text. Facebook and iOS Twitter go through
 * UM_ShareUtility, and Android Twitter goes through a SEND intent aimed at the Twitter app when it
 * is installed. StartShare records the share type and shows a loading overlay. Completion hides
 * the overlay and raises OnShare with that type, either from the iOS post-result callbacks or when
 * the game resumes after an outside app.
 */
using System.Collections;
using UnityEngine;
using System;
using System.IO;

public class ShareControl : MonoBehaviour {

	public static ShareControl instance;
	bool _clickShare=false;
	public delegate void OnShareComplete(int value);
	public static event OnShareComplete OnShare;
	int typeShare=0;
	void Start () {
		instance = this;
		IOSSocialManager.OnFacebookPostResult += HandleOnFacebookPostResult;
		IOSSocialManager.OnTwitterPostResult += HandleOnTwitterPostResult;
	}
	void OnDestroy () {
		IOSSocialManager.OnFacebookPostResult -= HandleOnFacebookPostResult;
		IOSSocialManager.OnTwitterPostResult -= HandleOnTwitterPostResult;
	}
	void HandleOnTwitterPostResult (ISN_Result obj)
	{
		GameState.staticScripts.HideLoading ();
		if (OnShare != null)
			OnShare (typeShare);
	}
	void HandleOnFacebookPostResult (ISN_Result obj)
	{
		GameState.staticScripts.HideLoading ();
		if (OnShare != null)
			OnShare (typeShare);
	}
	public void StartShare(Texture2D tex,int _type,bool _isfb)
	{
		// _clickShare marks that the next resume from pause ends this share.
		_clickShare = true;
		typeShare = _type;
		GameState.staticScripts.ShowLoading ();
		StartCoroutine (StartShare1 (tex,_isfb));
	}
	IEnumerator StartShare1(Texture2D tex,bool fb)
	{
		string title = ChangeLang.GetCommon ("3301");
		title = Common.ConvertText (title, CreateBox.staticScripts.StageNumber);
		string url = Common.UrlStore;
		// The localized text is treated as holding a [url] placeholder, which is replaced with
		// Common.UrlStore after the stage number is applied.
		title = title.Replace ("[url]", url);
		yield return new WaitForEndOfFrame ();
		if (fb)
			UM_ShareUtility.FacebookShare (title, tex);
		else {
			if (Application.platform == RuntimePlatform.Android) {
				var bytes = tex.EncodeToPNG ();
				// The PNG goes to the same persistent path every time, overwriting the previous
				// image before the intent points at it by file URI.
				File.WriteAllBytes (imagePath, bytes);
				ActionSend (title, imagePath, "com.twitter.android");
			} else
				UM_ShareUtility.TwitterShare (title, tex);
		}
	}
	private string imagePath {
		get {
			return Application.persistentDataPath + "/image.png";
		}
	}
	private bool CheckInstalledPackage(string packageName)
	{
		bool installed = false;
		// Each JNI call runs inside a pushed local frame that finally pops, so Java local
		// references made in the loop are released even on error.
		AndroidJNI.AttachCurrentThread ();
		AndroidJNI.PushLocalFrame (0);
		try {

			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject currenyActivity = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					using (AndroidJavaObject pm = currenyActivity.Call<AndroidJavaObject> ("getPackageManager")) {
						using (AndroidJavaObject joInstalledApplications = pm.Call<AndroidJavaObject>(
							"getInstalledApplications",
							new object[]{0})) {
							int size = joInstalledApplications.Call<int>("size");
							for (int i = 0; i < size; ++i) {
								string existingPackageName = GetPackageName(joInstalledApplications, i);
								if (!string.IsNullOrEmpty(existingPackageName) && packageName.Equals(existingPackageName)) {
									installed = true;
									break;
								}
							}
						}
					}
				}
			}

		} catch (Exception e) {
			Debug.Log (e.Message);
		} finally {
			AndroidJNI.PopLocalFrame (IntPtr.Zero);
		}
		return installed;

	}
	private string GetPackageName(AndroidJavaObject joApplicationInfoList, int index) {
		string name = string.Empty;
		AndroidJNI.AttachCurrentThread ();
		AndroidJNI.PushLocalFrame (0);
		try {
			using (AndroidJavaObject joApplicationInfo = joApplicationInfoList.Call<AndroidJavaObject>("get", new object[]{index})) {
				name = joApplicationInfo.Get<string>("packageName");
			}
		} catch (System.Exception) {
			return string.Empty;
		} finally {
			AndroidJNI.PopLocalFrame (IntPtr.Zero);
		}
		return name;
	}
	private void ActionSend(string text, string textureUrl, string packageName){
		bool installed=CheckInstalledPackage (packageName);
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		using (AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent"))
		{
			intentObject.Call<AndroidJavaObject> ("setAction", "android.intent.action.SEND");
			intentObject.Call<AndroidJavaObject> ("setType", "image/png");
			// Without the installed package, the intent stays open to any app handling image/png
			// sends, offered through the chooser.
			if (!string.IsNullOrEmpty(packageName) && installed) {
				intentObject.Call<AndroidJavaObject>("setPackage", packageName);
			}
			//add text
			if (!string.IsNullOrEmpty(text)) {
				intentObject.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TEXT", text);
			}
			//add Media
			AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
			AndroidJavaObject uriObject = new AndroidJavaObject ("java.io.File", textureUrl);
			AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject>("fromFile", uriObject);
			intentObject.Call<AndroidJavaObject> ("putExtra", "android.intent.extra.STREAM", uri);

			// createChooser is a static Intent method, called here through the instance, with an
			// empty chooser title.
			AndroidJavaObject chooser = intentObject.CallStatic<AndroidJavaObject> ("createChooser", intentObject, "");
			chooser.Call<AndroidJavaObject> ("putExtra", "android.intent.extra.EXTRA_INITIAL_INTENTS", intentObject);
			currentActivity.Call ("startActivity", chooser);
		}
	}
	private void OnApplicationPause(bool pause)
	{
		// On resume after a share, completeShare waits half a second, hides the loading overlay
		// and raises OnShare; this is how the Android path reports completion.
		if(!pause)
		{
			if (_clickShare)
				StartCoroutine (completeShare());
		}
	}
	IEnumerator completeShare()
	{
		yield return new WaitForSeconds (0.5f);
		GameState.staticScripts.HideLoading ();
		_clickShare = false;
		if (OnShare != null)
			OnShare (typeShare);
	}
}

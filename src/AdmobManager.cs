/*
 * Tracks one interstitial ad at a time through the UM_AdManager singleton. Start initialises it,
 * subscribes to its loaded and closed events and requests the first ad, and each close requests
 * the next one. _isLoaded and _isshow decide whether ShowInterstitial does anything, and timeShow
 * records the last show or resume.
 */
using UnityEngine;

public class AdmobManager : MonoBehaviour
{
	public float timeShow;
	private bool _isshow;
	private bool _isLoaded;

	public static AdmobManager staticScripts;

	void Start()
	{
		staticScripts = this;

		SA_Singleton<UM_AdManager>.instance.Init();

		UM_AdManager.OnInterstitialClosed += HandleOnInterstitialClosed;
		UM_AdManager.OnInterstitialLoaded += HandleOnInterstitialLoaded;

		RequestInterstitial();
	}

	private void HandleOnInterstitialLoaded()
	{
		_isLoaded = true;
	}

	private void HandleOnInterstitialClosed()
	{
		CloseAds();
		RequestInterstitial();
	}

	private void CloseAds()
	{
		_isshow = false;
	}


	private void OnApplicationPause(bool pause)
	{
		if (!pause)
		{
			_isshow = false;
			timeShow = Time.realtimeSinceStartup;
		}
	}

	public void RequestInterstitial()
	{
		// Cleared until OnInterstitialLoaded fires, so ShowInterstitial ignores calls while the
		// next ad is still loading.
		_isLoaded = false;
		SA_Singleton<UM_AdManager>.Instance.LoadInterstitialAd();
	}

	public void ShowInterstitial()
	{
		if ((!_isshow) && _isLoaded)
		{
			_isshow = true;
			timeShow = Time.realtimeSinceStartup;
			SA_Singleton<UM_AdManager>.instance.ShowInterstitialAd();
		}
	}
}

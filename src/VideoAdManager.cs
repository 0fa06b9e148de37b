/*
 * Wraps the Fyber SDK's rewarded video. After setup it requests an ad, holds it in rewardedVideoAd
 * when the SDK reports one available, and drops it when none is available or once it starts. Setup
 * runs in Start off Android and in StartAndroid on Android, so an Android build needs StartAndroid
 * called. When a rewarded video finishes, subscribers to the static OnCompleteVideo event are
 * notified and a new ad is requested, while pause and resume are forwarded to the AdColony helper.
 */
using System;
using UnityEngine;
using FyberPlugin;

public class VideoAdManager : MonoBehaviour
{
    bool was_paused = true;
    Ad rewardedVideoAd;
    void Start()
    {
        FyberAdColonyFix.AndroidInitializePlugin();
        string stringAppId = "YOUR_FYBER_ANDROID_APP_ID";
        if (Application.platform != RuntimePlatform.Android) {
            stringAppId = "YOUR_FYBER_IOS_APP_ID";
			Fyber.With(stringAppId)
                .Start();

            FyberCallback.AdAvailable += HandleAdAvailable;
            FyberCallback.AdNotAvailable += OnAdNotAvailable;
            FyberCallback.RequestFail += OnRequestFail;
            FyberCallback.AdStarted += HandleAdStarted;
            FyberCallback.AdFinished += HandleAdFinished;
            RequestVieo();
        }
    }
	public void StartAndroid(){
		string stringAppId = "YOUR_FYBER_IOS_APP_ID";
		if (Application.platform == RuntimePlatform.Android) {
			stringAppId = "YOUR_FYBER_ANDROID_APP_ID";
			Fyber.With(stringAppId)
				.Start();

			FyberCallback.AdAvailable += HandleAdAvailable;
			FyberCallback.AdNotAvailable += OnAdNotAvailable;
			FyberCallback.RequestFail += OnRequestFail;
			FyberCallback.AdStarted += HandleAdStarted;
			FyberCallback.AdFinished += HandleAdFinished;
			RequestVieo();
		}
	}
    void OnApplicationPause(bool pauseStatus)
    {
        // Setting the flag makes the next Update call AndroidResume; since it starts true, one
        // resume is also sent on the first frame.
        was_paused = true;
        FyberAdColonyFix.AndroidPause();
    }
    void Update()
    {
        if (was_paused) {
            was_paused = false;
            FyberAdColonyFix.AndroidResume();
        }
    }

    #region For Rewareded Video Ad
    
    void HandleAdFinished (AdResult result){
        switch (result.AdFormat) {
            case AdFormat.REWARDED_VIDEO:
                if (OnCompleteVideo != null)
                    OnCompleteVideo(result.Message == "CLOSE_FINISHED", 1, 20);
                // The next ad is requested whatever the outcome, so another can become ready.
                RequestVieo();
                break;

            default:
                break;
        }
    }

    void HandleAdStarted (Ad obj){
        switch (obj.AdFormat) {
            case AdFormat.REWARDED_VIDEO:
                // Dropping the reference once an ad starts makes IsReadyVideo report false until
                // the SDK reports another one.
                rewardedVideoAd = null;
                break;

            default:
                break;
        }
    }
    void OnAdNotAvailable(AdFormat adFormat) { 
        switch (adFormat) {
            case AdFormat.REWARDED_VIDEO:
                rewardedVideoAd = null;
                break;

            default:
                break;
        }
    }
    void OnRequestFail(RequestError error) { }
    void HandleAdAvailable (Ad obj){
        switch (obj.AdFormat) {
            case AdFormat.REWARDED_VIDEO:
                rewardedVideoAd = obj;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Ready means an available ad is held and has not been started.
    /// </summary>
    public bool IsReadyVideo(){
        if (this.rewardedVideoAd != null) {
            return true;
        }
        return false;
    }
    public void ShowVideoAd(){
        if (this.rewardedVideoAd != null) {
            rewardedVideoAd.Start();
            // Clearing after Start keeps the same ad from being started twice.
            rewardedVideoAd = null;
        }
    }
    public void RequestVieo(){
        RewardedVideoRequester.Create()
                    .Request();
    }
    #endregion

    #region Action
    /// <summary>
    /// Subscribers receive the success flag, then the type and value chosen in HandleAdFinished.
    /// </summary>
    public delegate void OnCompleteVideoAds(bool sucess, int type, int value);
    public static event OnCompleteVideoAds OnCompleteVideo;
    #endregion
}

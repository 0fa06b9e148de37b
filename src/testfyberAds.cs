/*
 * Tests Fyber rewarded video ads: Start picks the app id for the platform, starts the SDK and
 * subscribes the handlers. RequestVieo asks for a video; when one becomes available its Ad is kept
 * and btShow is enabled, and ShowVideo starts it once and disables the button. Each outcome
 * appends a line to txt, and the kept Ad is cleared when it starts or when none is available.
 */
using FyberPlugin;
using UnityEngine;
using UnityEngine.UI;

public class testfyberAds : MonoBehaviour {


	public Text txt;
    public Button btShow;
    Ad rewardedVideoAd = null;
    bool requested;
    string appID = "YOUR_FYBER_APP_ID";
    // Use this for initialization
    void Start()
    {

#pragma warning disable
        if (Application.platform == RuntimePlatform.Android)
        {

            appID = "YOUR_FYBER_ANDROID_APP_ID";
        }
#pragma warning restore

        Fyber.With(appID).Start();
        FyberCallback.AdAvailable += HandleAdAvailable;
        FyberCallback.AdNotAvailable += OnAdNotAvailable;
        FyberCallback.RequestFail += OnRequestFail;
        FyberCallback.AdStarted += HandleAdStarted;
        FyberCallback.AdFinished += HandleAdFinished;
    }

    /// <summary>
    /// Only rewarded video results are reported; other formats pass through the switch untouched.
    /// </summary>
    void HandleAdFinished(AdResult result)
    {
        switch (result.AdFormat)
        {
            case AdFormat.REWARDED_VIDEO:
                txt.text += "\n rewarded video closed with result: " + result.Status + "and message: " + result.Message;
                break;
        }
    }

    void HandleAdStarted(Ad obj)
    {
        switch (obj.AdFormat)
        {
            case AdFormat.REWARDED_VIDEO:
                txt.text += "\n ads started";
                rewardedVideoAd = null;
                
                break;
        }
    }

    void OnAdNotAvailable(AdFormat adFormat)
    {
        switch (adFormat)
        {
            case AdFormat.REWARDED_VIDEO:
                rewardedVideoAd = null;
                txt.text += "\n ads not available";
                break;
        }
    }

    void OnRequestFail(RequestError error)
	{
		txt.text += "\n" + error.Description;
		
		Debug.Log("OnRequestError: " + error.Description);
	}


	/// <summary>
	/// Every available ad is logged, but only a rewarded video is kept for ShowVideo.
	/// </summary>
	void HandleAdAvailable (Ad obj)
	{
		txt.text += "\n" + obj.AdFormat + ";" + obj.PlacementId;
        switch (obj.AdFormat)
        {
            case AdFormat.REWARDED_VIDEO:
                rewardedVideoAd = obj;
                btShow.interactable = true;
                break;
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    
    /// <summary>
    /// Every call sends a fresh request. requested only records that a request has been made.
    /// </summary>
    public void RequestVieo()
    {
        if (!requested)
        {
            requested = true;
        }
        RewardedVideoRequester.Create().Request();
    }

    public void ShowVideo()
    {
        // The reference is cleared after Start, so a second tap cannot start the same ad again
        // until another becomes available.
        if (rewardedVideoAd != null)
        {
            btShow.interactable = false;
            rewardedVideoAd.Start();
            rewardedVideoAd = null;
        }
    }
}

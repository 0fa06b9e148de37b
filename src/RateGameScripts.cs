/*
 * Drives a rating popup where the player picks stars. A five-star rating opens the platform's
 * store page; anything lower switches the popup to a text box whose contents go to
 * RankingScripts.SendFeedBack together with a readable device model name. Either path closes the
 * popup and marks tutorial step 8 complete, and OnEnable resets the popup to its star view each
 * time it is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RateGameScripts : MonoBehaviour
{
    public static RateGameScripts staticscripts;

    public StarScripts star;
    public GameObject BtRate;
    public GameObject BtSendEmail;
    public InputField txtSendEmail;

    private int valuerate;
    private bool _isSendEmail;
    public GameObject txt1;
    public GameObject txt2;

    string api = "http://api.rankserver.example";
    /// <summary>
    /// Maps hardware identifiers to readable model names; unknown identifiers are sent as reported.
    /// </summary>
    Dictionary<string, string> modelApple = new Dictionary<string, string>
    {
		// iPhone
		{"i386","Simulator"},
        {"x86_64","Simulator"},
        {"iPod1,1","iPodTouch"},
        {"iPod2,1","iPodTouch2G"},
        {"iPod3,1","iPodTouch3G"},
        {"iPod4,1","iPodTouch4G"},
        {"iPhone1,1","iPhone"},
        {"iPhone1,2","iPhone3G"},
        {"iPhone2,1","iPhone3GS"},
        {"iPhone3,1","iPhone4"},
        {"iPhone3,3","iPhone4"},
        {"iPhone4,1","iPhone4S"},
        {"iPhone5,1","iPhone5"},
        {"iPhone5,2","iPhone5"},
        {"iPhone5,3","iPhone5C"},
        {"iPhone5,4","iPhone5C"},
        {"iPhone6,1","iPhone5S"},
        {"iPhone6,2","iPhone5S"},
        {"iPhone7,1","iPhone6_Plus"},
        {"iPhone7,2","iPhone6"},
		// iPad
		{"iPad1,1","iPad"},
        {"iPad2,1","iPad2"},
        {"iPad3,1","iPad3G"},
        {"iPad3,4","iPad4G"},
        {"iPad2,5","iPadMini"},
        {"iPad4,1","iPad5G_Air"},
        {"iPad4,2","iPad5G_Air"},
        {"iPad4,4","iPadMini2G"},
        {"iPad4,5","iPadMini2G"},
    };
    void Start()
    {
        staticscripts = this;
    }
    private void OnEnable()
    {
        _isSendEmail = false;
        star.SetValueStar(0);
        valuerate = 0;
        star.gameObject.SetActive(true);
        txtSendEmail.gameObject.SetActive(false);
        txtSendEmail.text = string.Empty;
        BtRate.GetComponent<Button>().interactable = false;
        BtRate.SetActive(true);
        txt1.SetActive(true);
        txt2.SetActive(false);
        BtSendEmail.SetActive(false);
    }
    /// <summary>
    /// A choice of 0 leaves the rate button disabled; any positive star count enables it.
    /// </summary>
    public void ChoseStar(int id)
    {
        star.SetValueStar(id);
        valuerate = id;
        if (valuerate > 0)
            BtRate.GetComponent<Button>().interactable = true;
        BtRate.SetActive(true);
    }

    public void HideGameObject()
    {
        gameObject.SetActive(false);
    }
    void RateGame()
    {
        string stringurl = Common.UrlRateIos;
        if (Application.platform == RuntimePlatform.Android)
        {
            stringurl = Common.UrlRateAndroid;
        }
        Application.OpenURL(stringurl);
        gameObject.SetActive(false);
        TutorialScripts.staticScript.CompleteTutorialStep(8);
        PlayerPrefs.SetInt(Common.KeyTutorial8, 1);
    }
    /// <summary>
    /// Only a full five-star rating goes to the store; lower ratings switch to the feedback box.
    /// </summary>
    public void RateGame1()
    {
        if (valuerate < 5)
        {
            BtRate.SetActive(false);
            BtSendEmail.SetActive(true);
            _isSendEmail = true;
            star.gameObject.SetActive(false);
            txtSendEmail.gameObject.SetActive(true);
            txtSendEmail.ActivateInputField();
            txtSendEmail.Select();
            txt1.SetActive(false);
            txt2.SetActive(true);

        }
        else
        {
            RateGame();
        }
    }
    public void SendEmail()
    {
        sendEmail1();
    }
    /// <summary>
    /// On Android the raw deviceModel is always sent, overriding any lookup result.
    /// </summary>
    void sendEmail1()
    {
        string modelname= SystemInfo.deviceModel;
        if (modelApple.ContainsKey(SystemInfo.deviceModel))
            modelname = modelApple[SystemInfo.deviceModel];

        if (Application.platform == RuntimePlatform.Android)
        {
            modelname = SystemInfo.deviceModel;
        }
        string content = txtSendEmail.text;
        RankingScripts.staticScript.SendFeedBack(modelname,content, Common.AppVersion);
        gameObject.SetActive(false);
        TutorialScripts.staticScript.CompleteTutorialStep(8);
        PlayerPrefs.SetInt(Common.KeyTutorial8, 1);
    }
}

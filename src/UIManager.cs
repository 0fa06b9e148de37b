/*
 * Controls the in-game menu panel and its tabs. Button handlers only record the wanted tab in
 * typeShow; Update applies it once per frame, skipping it when that tab is already current, and
 * the ShowX1 methods activate one panel, set the title through TopMenuScripts and highlight the
 * matching tab button. Hide1 closes every panel and resets the current tab so the next request
 * applies again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIManager : MonoBehaviour {
	public TopMenuScripts topMenu;

	public GameObject panel;
	public GameObject panelCharacter;
	public GameObject panelArtiface;
	public GameObject panelAchivement;
	public GameObject panelConfig;
    public GameObject panelShop;
    public GameObject BtCharacter;
	public GameObject BtDev;
    public GameObject BtShop;
    public GameObject BtAchivement;
	public GameObject BtOption;

	float lastTime = 0f;

	public static UIManager instance = null;
	public GameObject BtMenu;
	/// <summary>
	/// Pending tab request: 1 character, 2 artifact, 3 shop, 4 achievement, 5 option; zero or less
	/// means none.
	/// </summary>
	int typeShow = 0;
	/// <summary>
	/// Tab last applied; -1 after Hide1 means none.
	/// </summary>
	int currentMenu = 0;
	int numLoadArt = 0;
	// Use this for initialization
	void Start () {
		instance = this;
		Hide1 ();
	}
	void SetIndexBt(GameObject bt){
        // Resets all five tab buttons to their off image, then turns on only the given one.
        BtOption.GetComponent<ChangeImageBt> ().ChangeImage (false, 0);
        BtAchivement.GetComponent<ChangeImageBt> ().ChangeImage (false, 0);
        BtShop.GetComponent<ChangeImageBt> ().ChangeImage(false, 0);
        BtDev.GetComponent<ChangeImageBt> ().ChangeImage (false, 0);
		BtCharacter.GetComponent<ChangeImageBt> ().ChangeImage (false, 0);
		bt.GetComponent<ChangeImageBt> ().ChangeImage (true, 0);
	}
	public void ShowMenu(){
		SoundScripts.Sound.PlayChange ();
		BtMenu.GetComponent<Animator> ().SetBool ("IsOpen", true);
		// The panel opens 0.3 s after the button animation starts, and typeShow 1 then makes
		// Update open the character tab.
		StartCoroutine (ShowMenu1 ());
	}
	IEnumerator ShowMenu1 ()
    {
		yield return new WaitForSeconds (0.3f);
		panel.SetActive (true);
		typeShow = 1;
    }
    #region button click
    public void Hide(){
        SoundScripts.Sound.PlayChange ();
        // Hide adds sound and a possible interstitial; Hide1 is the silent close that the tutorial
        // popup also calls.
        ShowAds();
        Hide1();
	}
	public void Hide1(){
		// Clearing currentMenu lets the next request apply even if it names the tab last shown.
		currentMenu = -1;
		panel.SetActive (false);
		panelArtiface.SetActive (false);
		panelCharacter.SetActive (false);
		panelAchivement.SetActive (false);
		panelConfig.SetActive (false);
        panelShop.SetActive(false);
        BtMenu.GetComponent<Animator> ().SetBool ("IsOpen", false);
	}
	public void ShowCharacter(){
		SoundScripts.Sound.PlayChange ();
		typeShow = 1;

	}
	public void ShowArtifact(){
		SoundScripts.Sound.PlayChange ();
		typeShow = 2;
	}
	public void ShowAchivement(){
		SoundScripts.Sound.PlayChange ();
		typeShow = 4;
	}
    public void ShowShop()
    {
        SoundScripts.Sound.PlayChange();
        typeShow = 3;
    }
	public void ShowOption(){
		SoundScripts.Sound.PlayChange ();
		typeShow = 5;
	}
    void ShowAds()
    {

        // An interstitial is considered only after at least one return and only when more than
        // 10800 s (three hours) of realtime have passed since AdmobManager's timeShow.
        if (ReturnGameScripts._numberReturn > 0)
        {
            if((Time.realtimeSinceStartup - AdmobManager.staticScripts.timeShow) > 10800f)
            AdmobManager.staticScripts.ShowInterstitial();
        }

    }
    #endregion
    // Update is called once per frame
    void Update () {
		if (typeShow > 0) {
			// E.g. pressing Shop twice: the first press sets currentMenu to 3 and opens the shop,
			// the second finds 3 already current and does nothing.
			if (typeShow != currentMenu) {
				currentMenu = typeShow;
				switch (typeShow) {
				case 1:
					ShowCharacter1 ();
					break;
				case 2:
					ShowArtifact1 ();
					break;
				case 3:
					ShowShop1();
						break;
				case 4:
					ShowAchivement1 ();
					break;
				case 5:
					ShowOption1 ();
					break;
				}
			}
			// The request is consumed either way, so each one is applied at most once.
			typeShow = -1;
		}
	}
	void ShowShop1()
    {

        panelArtiface.SetActive(false);
        panelCharacter.SetActive(false);
        panelAchivement.SetActive(false);
        panelConfig.SetActive(false);
        panelShop.SetActive(true);
        topMenu.ShowTopMenu(TopMenuType.Shop);
        SetIndexBt(BtShop);
    }
	public void ShowAchivement1(){
		SoundScripts.Sound.PlayChange ();
        panelArtiface.SetActive (false);
		panelCharacter.SetActive (false);
		panelAchivement.SetActive (true);
		panelConfig.SetActive (false);
        panelShop.SetActive(false);
        topMenu.ShowTopMenu(TopMenuType.Achivement);
        SetIndexBt (BtAchivement);
    }
	void ShowCharacter1(){
		panelCharacter.SetActive (true);
		panelArtiface.SetActive (false);
		panelAchivement.SetActive (false);
		panelConfig.SetActive (false);
        panelShop.SetActive(false);
        topMenu.ShowTopMenu(TopMenuType.Character);
        SetIndexBt (BtCharacter);
		// Opening the character tab lets TutorialScripts advance tutorial 2 or 3.
		TutorialScripts.staticScript.TutorialLvUp ();
	}
	public void ShowArtifact1(){
		SoundScripts.Sound.PlayChange ();
		panelArtiface.SetActive (true);
		panelCharacter.SetActive (false);
		panelAchivement.SetActive (false);
		panelConfig.SetActive (false);
        panelShop.SetActive(false);
        topMenu.ShowTopMenu(TopMenuType.Dev);
        SetIndexBt(BtDev);
		if( numLoadArt == 0){
			numLoadArt = 1;
		}

    }
	void ShowOption1(){
		panelArtiface.SetActive (false);
		panelCharacter.SetActive (false);
		panelAchivement.SetActive (false);
		panelConfig.SetActive (true);
        panelShop.SetActive(false);
        topMenu.ShowTopMenu(TopMenuType.Config);
        SetIndexBt(BtOption);
	}
}

/*
 * Drives the tutorial sequence and remembers which tutorials are done. Awake loads one completion
 * flag per tutorial from PlayerPrefs; each TutorialN method shows its tutorial through the popup
 * only while its flag is false, and some fall back to an earlier tutorial that is not yet done.
 * Game code reports progress through TutorialLvUp, NextStep and the CompleteTutorial methods,
 * which write PlayerPrefs keys or advance the popup, and the popup calls CompleteTutorialStep
 * after a last step to set the in-memory flag. _idtutorial holds the running tutorial and decides
 * which progress reports count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialScripts : MonoBehaviour {

	public GameObject pTutorial;
	public GameObject BtMenu;
	public GameObject TapIcon;
	public GameObject BtLvUp;
	public GameObject BtHire;
	public GameObject BtPost;
	public GameObject BtHarvest;
    public GameObject BtReturn;
	public GameObject ImgBgButton;
	public GameObject ImgBgUnderMenu;
	public GameObject ScrollMain;
	public GameObject pPost;
	public GameObject Menu;
	public TutorialPopUpScript PopUpTutorial;
	public static TutorialScripts staticScript;
	public UIManager uimanager;
	public MemberItem member2;
	int _idtutorial = 0;
	bool _isShow = false;
	bool _isComplete1 = false;
    bool _isComplete2 = false;
    bool _isComplete3 = false;
    bool _isComplete4 = false;
    bool _isComplete5 = false;
    bool _isComplete6 = false;
    bool _isComplete7 = false;
    bool _isComplete8 = false;
    bool _isComplete82 = false;
    bool _isComplete9 = false;
    bool _isComplete92 = false;
    bool _showAgain = false;
    // Use this for initialization
    void Awake(){
        
        // Completion is the mere presence of a key, whatever value it holds, except for tutorial
        // 92 below.
        _isComplete1 = PlayerPrefs.HasKey(Common.KeyTutorial1);
		_isComplete2 = PlayerPrefs.HasKey(Common.KeyTutorial2);
		_isComplete3 = PlayerPrefs.HasKey(Common.KeyTutorial3);
		_isComplete4 = PlayerPrefs.HasKey(Common.KeyTutorial4);
		_isComplete5 = PlayerPrefs.HasKey(Common.KeyTutorial5);
		_isComplete6 = PlayerPrefs.HasKey(Common.KeyTutorial6);
        _isComplete7 = PlayerPrefs.HasKey(Common.KeyTutorial7);
        _isComplete8 = PlayerPrefs.HasKey(Common.KeyTutorial8);
        _isComplete82 = PlayerPrefs.HasKey(Common.KeyTutorial82);
        _isComplete9 = PlayerPrefs.HasKey(Common.KeyTutorial9);
        _isComplete92 = PlayerPrefs.HasKey(Common.KeyTutorial92);
        // A finished tutorial 9 marks every earlier tutorial done, even if their own keys were
        // never written.
        if (_isComplete9) {
            _isComplete1 = true;
            _isComplete2 = true;
            _isComplete3 = true;
            _isComplete4 = true;
            _isComplete5 = true;
            _isComplete6 = true;
            _isComplete7 = true;
            _isComplete8 = true;
            _isComplete82 = true;
            if (_isComplete92)
            {
                // Tutorial92 stores 0 when it starts and 1 when it completes, so a 0 means started
                // but unfinished and the tutorial is shown again from Start.
                if (PlayerPrefs.GetInt(Common.KeyTutorial92) == 0)
                {
                    _isComplete92 = false;
                     _showAgain = true;
                }
            }
        }
        TapIcon.SetActive (false);
	}
	void Start () {
		// staticScript stays null until this Start runs.
		staticScript = this;
        if (_showAgain)
        {
            Tutorial92();
        }
        // After a finished tutorial 9, _isComplete1 is already true, so this only shows the menu
        // button.
        Tutorial1 ();
    }
    void ShowBgOfButton(){
		ImgBgButton.SetActive (true);
		ImgBgUnderMenu.SetActive (false);
		SetIndexBt (ImgBgButton);
	}
	void ShowBgTopMenu(){
		ImgBgUnderMenu.SetActive (true);
		ImgBgButton.SetActive (false);
		ImgBgUnderMenu.transform.SetAsLastSibling ();
	}
	void ShowBgUnderMenu(){
		ImgBgUnderMenu.SetActive (true);
		ImgBgButton.SetActive (false);
		ScrollMain.transform.SetAsLastSibling ();
	}
	public void Tutorial1(){
		if (!_isComplete1) {
			_idtutorial = 1;
			PopUpTutorial.ShowTutorial (_idtutorial);
		}
		// The menu button stays hidden until tutorial 2 is complete.
		BtMenu.SetActive (_isComplete2);
	}
	public void Tutorial2(){
		if (!_isComplete2) {
			if (_isComplete1) {
				_idtutorial = 2;
				// The first member item is hidden during tutorial 2; CompleteTutorial(2) and
				// CompleteTutorialStep(2) show it again.
				GameManager.staticScripts.lstItemMember [0].SetActive (false);
				PopUpTutorial.ShowTutorial (_idtutorial);
			} else {
				// If tutorial 1 is not done yet, it runs instead.
				Tutorial1 ();
			}
		}
	}
	/// <summary>
	/// With tutorial 2 done, b true shows tutorial 3 and false hides the popup; before that, the
	/// hero script is asked to check instead.
	/// </summary>
	public void Tutorial3(bool b){
		if (!_isComplete3) {
			if (_isComplete2) {
				if (b) {
					_idtutorial = 3;
					PopUpTutorial.ShowTutorial (_idtutorial);
				} else {
                    PopUpTutorial.HideTutorial();
                }
			} else {
				HeroScripts.staticScripts.CheckTutorial();
			}
		}
	}
	public void Tutorial4(){
		if (!_isComplete4) {
			_idtutorial = 4;
			PostScripts.staticScripts.PostTutorial ();
			PopUpTutorial.ShowTutorial (_idtutorial);
		}
	}
	public void Tutorial5(){
		if (!_isComplete5) {
			if (_isComplete4) {
				_idtutorial = 5;
				GetTimeNTP.staticScripts.HarvestTutorial ();
				PopUpTutorial.ShowTutorial (_idtutorial);
			} else {
				Tutorial4 ();
			}
		}
	}
	/// <summary>
	/// Only writes the tutorial 6 key; nothing is shown from here.
	/// </summary>
	public void Tutorial6(){
		PlayerPrefs.SetInt (Common.KeyTutorial6, 1);
	}
    public void Tutorial7()
    {
        if (!_isComplete7)
        {
            _idtutorial = 7;
            PopUpTutorial.ShowTutorial(_idtutorial);
        }
    }
    public void Tutorial8()
    {
        if (!_isComplete8)
        {
            // Unlike the others, _idtutorial is not set, and ShowTutorial(8) opens the rate panel
            // rather than a step sequence.
            PopUpTutorial.ShowTutorial(8);
        }
    }
    public void Tutorial82()
    {
        if (!_isComplete82)
        {
            _idtutorial = 82;
            PopUpTutorial.ShowTutorial(_idtutorial);
        }
    }
    public void Tutorial9()
    {
        if (!_isComplete9)
        {
            _idtutorial = 9;
            PopUpTutorial.ShowTutorial(_idtutorial);
        }
    }
    public void Tutorial92()
    {
        if (!_isComplete92)
        {
            // A 0 marks tutorial 92 as started, so Awake replays it on a later launch (when
            // tutorial 9 is done) until a 1 is written on completion.
            PlayerPrefs.SetInt(Common.KeyTutorial92, 0);
            _idtutorial = 92;
            PopUpTutorial.ShowTutorial(_idtutorial);
        }
    }
    /// <summary>
    /// Positions TapIcon for the given tutorial; ids without a case, such as 7, 82 and 92, leave it
    /// where it was.
    /// </summary>
    public void ShowTapIcon(int id){
		switch (id) {
			case 1:
				ShowTapIconTutorial1 ();
				break;
			case 2:
				ShowTapIconTutorial2 ();
				break;
			case 3:
				ShowTapIconTutorial3 ();
				break;
			case 4:
				ShowTapIconTutorial4 ();
				break;
			case 5:
				ShowTapIconTutorial5 ();
			break;
            case 9:
                ShowTapIconTutorial9();
                break;
        }
	}
	void ShowTapIconTutorial1(){
		TapIcon.transform.position = Vector3.zero;
	}
	void ShowTapIconTutorial2(){
		// Until the menu is open the icon points at the menu button; once it is open it moves to
		// the level-up button (tutorial 2) or hire button (tutorial 3).
		if (!Menu.activeInHierarchy) {
			ShowTapIconAtBtMenu();
		} else {
			StartCoroutine(ShowTapIconAtBtLvUp());
		}
	}
	void ShowTapIconTutorial3(){
		if (!Menu.activeInHierarchy) {
			ShowTapIconAtBtMenu();
		} else {
			ShowTapIconAtBtHire();
		}
	}
	void ShowTapIconTutorial4(){
		if (!pPost.activeInHierarchy) {
			TapIcon.transform.position = BtPost.transform.position;
			// Raising the background and then the button leaves the button above the background
			// and both above their other siblings.
			SetIndexBt (ImgBgButton);
			SetIndexBt (BtPost);

		} else {
			TapIcon.transform.position = pPost.transform.position;
		}
	}
	void ShowTapIconTutorial5(){
		TapIcon.transform.position = BtHarvest.transform.position;
		SetIndexBt (ImgBgButton);
		SetIndexBt (BtHarvest);
	}
    void ShowTapIconTutorial9()
    {
        TapIcon.transform.position = BtReturn.transform.position;
        SetIndexBt(ImgBgButton);
        SetIndexBt(BtReturn);
    }
    void ShowTapIconAtBtMenu(){
		BtMenu.SetActive (true);
		TapIcon.transform.position = BtMenu.transform.position;
		SetIndexBt (ImgBgButton);
		SetIndexBt (BtMenu);
	}
	IEnumerator ShowTapIconAtBtLvUp(){
		// Reads the level-up button's position at the end of the frame, after the menu that just
		// opened has had a frame to update.
		yield return new WaitForEndOfFrame();
		TapIcon.transform.position = BtLvUp.transform.position;
	}
	void ShowTapIconAtBtHire(){
		TapIcon.transform.position = BtHire.transform.position;
	}
	/// <summary>
	/// Called when the character tab opens; it advances the popup only while tutorial 2 or 3 is
	/// both running and unfinished.
	/// </summary>
	public void TutorialLvUp(){
		if (!_isComplete2 && _idtutorial == 2) {
			PopUpTutorial.NextTutorial ();
			return;
		}
		if (!_isComplete3 && _idtutorial == 3) {
			PopUpTutorial.NextTutorial ();
			return;
		}
	}
	void CompleteTutorial4(){
		if (!_isComplete4) {
			_isComplete4 = true;
			PlayerPrefs.SetInt (Common.KeyTutorial4, 1);
		}
	}
	void CompleteTutorial5(){
		if (!_isComplete5) {
			_isComplete5 = true;
			PlayerPrefs.SetInt (Common.KeyTutorial5, 1);
			// Only on iPhone does finishing tutorial 5 here also write the tutorial 6 key.
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				Tutorial6 ();
			}
		}
	}
	/// <summary>
	/// Hides the popup only the first time; later calls do nothing because the key then exists.
	/// </summary>
	public void CompleteTutorial6(){
		if (!PlayerPrefs.HasKey(Common.KeyTutorial6)) {
			PlayerPrefs.SetInt (Common.KeyTutorial6, 1);
			PopUpTutorial.HideTutorial ();
		}
	}
	/// <summary>
	/// Repeated reports for 2 and 3 are dropped once complete; other ids set their flag and key
	/// again.
	/// </summary>
	public void CompleteTutorial(int id){
		if (id == 2 && _isComplete2) {
			return;
		}
        if(id == 3 && _isComplete3)
        { return; }
		switch (id) {
		case 1:
				_isComplete1 = true;
				PlayerPrefs.SetInt (Common.KeyTutorial1,1);

				break;
			case 2:
				_isComplete2 = true;
				// Completing tutorial 2 also advances the popup to its next step.
				PopUpTutorial.NextTutorial ();
				GameManager.staticScripts.lstItemMember [0].SetActive (true);
				PlayerPrefs.SetInt (Common.KeyTutorial2,1);
				break;
			case 3:
				_isComplete3 = true;
				PlayerPrefs.SetInt (Common.KeyTutorial3,1);
				break;
			case 4:
				CompleteTutorial4 ();
				break;
			case 5:
				CompleteTutorial5 ();
				break;
			case 6:
				CompleteTutorial6 ();
				break;
            case 9:
                _isComplete9 = true;
                PlayerPrefs.SetInt(Common.KeyTutorial9, 1);
                break;
		}
	}

	public void NextStep(){
		// No tutorial is running when _idtutorial is 0, its start value, or -1, set by
		// CompleteTutorialStep.
		if (_idtutorial > 0) {
			
			PopUpTutorial.NextTutorial ();
		}
	}
	/// <summary>
	/// Persists completion only for the running tutorial, then advances the popup; the in-memory
	/// flags are left to CompleteTutorialStep.
	/// </summary>
	public void CompleteTutorialData(int id){
		if (_idtutorial > 0 && id == _idtutorial) {
			switch (id) {
			case 1:
				PlayerPrefs.SetInt (Common.KeyTutorial1,1);
				break;
			case 2:
				PlayerPrefs.SetInt (Common.KeyTutorial2,1);
				break;
			case 3:
				PlayerPrefs.SetInt (Common.KeyTutorial3,1);
				break;
			case 4:
				PlayerPrefs.SetInt (Common.KeyTutorial4,1);
				break;
			case 5:
				PlayerPrefs.SetInt (Common.KeyTutorial5,1);
				break;
			case 6:
				PlayerPrefs.SetInt (Common.KeyTutorial6,1);
				break;
			case 7:
				PlayerPrefs.SetInt (Common.KeyTutorial7,1);
				break;
            case 8:
                PlayerPrefs.SetInt(Common.KeyTutorial8, 1);
				break;
			case 82:
				PlayerPrefs.SetInt (Common.KeyTutorial82,1);
				break;
			case 9:
				// Finishing tutorial 9 also stores tutorial 82's key.
				PlayerPrefs.SetInt (Common.KeyTutorial82,1);
                    PlayerPrefs.SetInt(Common.KeyTutorial9, 1);
                    break;
            case 92:
                PlayerPrefs.SetInt(Common.KeyTutorial92, 1);
                break;
            }
			PopUpTutorial.NextTutorial ();
		}
	}
	public void CompleteTutorialStep(int id){
		// The popup calls this after its last step; -1 makes NextStep and CompleteTutorialData
		// ignore reports until another TutorialN sets an id.
		_idtutorial = -1;
		switch (id) {
			case 1:
				_isComplete1 = true;
				break;
			case 2:
				_isComplete2 = true;
				// Re-shows the member item hidden by Tutorial2, then hands over to member2's
				// tutorial 3 check.
				GameManager.staticScripts.lstItemMember [0].SetActive (true);
                 member2.CheckTutorial3();
                break;
			case 3:
				_isComplete3 = true;
				break;
			case 4:
				_isComplete4 = true;
				break;
			case 5:
				_isComplete5 = true;
					// Tutorial6 is called here on every platform, whereas CompleteTutorial5 calls
					// it only on iPhone.
					Tutorial6 ();
				break;
			case 6:
				_isComplete6 = true;
				break;
		case 7:
			_isComplete7 = true;
			PlayerPrefs.SetInt (Common.KeyTutorial7,1);
				break;
			case 8:
				// Releases the pause that ShowTutorial posted before opening the rate panel.
				EventManager.Instance.PostNotification (EVENT_TYPE.GAME_PAUSE, this, false);
				_isComplete8 = true;
				break;
			case 82:
				_isComplete82 = true;
				PlayerPrefs.SetInt (Common.KeyTutorial82,1);
				break;
			case 9:
				PlayerPrefs.SetInt (Common.KeyTutorial82,1);
				_isComplete9 = true;
				break;
			case 92:
				_isComplete92 = true;
				PlayerPrefs.SetInt (Common.KeyTutorial92,1);
				break;
		}
	}
	void SetIndexBt(GameObject Bt){
		// In a UI canvas the last sibling is drawn on top of the others.
		Bt.transform.SetAsLastSibling ();
	}
}

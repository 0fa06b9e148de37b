/*
 * Runs the tutorial popup as a sequence of steps. ShowTutorial pauses the game through the event
 * manager, picks the step array for the tutorial id and shows step 0. NextTutorial advances the
 * index and, after the last step, hides the popup and reports the id to
 * TutorialScripts.CompleteTutorialStep. Ids 6 and 8 skip the step arrays and open a push panel or
 * a rate panel instead. While a step-based tutorial is shown, further step-based ShowTutorial
 * calls are ignored until HideTutorial clears the flag.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TutorialPopUpScript : MonoBehaviour
{
    public GameObject pMenu;
    public UIManager uiManager;
	public Text txt;
	public GameObject bgButton;
	public GameObject bgMenu;
	public GameObject bgPopup;
	public GameObject pPush;
	public GameObject pTutorial1;
	public GameObject tapIcon;
	public GameObject pRateGame;
	public StepTutorial[] tutorial1;
    public StepTutorial[] tutorial2;
    public StepTutorial[] tutorial3;
    public StepTutorial[] tutorial4;
    public StepTutorial[] tutorial5;
    public StepTutorial[] tutorial7;
    public StepTutorial[] tutorial82;
    public StepTutorial[] tutorial9;
    public StepTutorial[] tutorial92;
    private StepTutorial[] currentTutorial;
    private int idtext = 0;
    private int numText = 0;
    private bool _isShow = false;
	int id = -1;
    int id1 = -1;
    List<string> lstIdText = new List<string>();
    void Start()
    {
    }
	void ShowStep(int x){
		// An IdText of zero or less means the step has no text, so the text panel is hidden while
		// the background and tap-icon flags still apply.
		if (currentTutorial [x].IdText > 0) {
			this.gameObject.SetActive (true);
			pTutorial1.SetActive (true);
			txt.text = ChangeLang.GetCommon (currentTutorial [x].IdText.ToString ());
		} else {
			pTutorial1.SetActive (false);
		}

		bgButton.SetActive (currentTutorial [x].BgButton);
		bgMenu.SetActive (currentTutorial [x].BgMenu);
		bgPopup.SetActive (currentTutorial [x].BgPopup);

		tapIcon.SetActive (currentTutorial [x].ShowTapIcon);
		if (currentTutorial [x].ShowTapIcon) {
			// Passes the tutorial id, not the step index, so TutorialScripts places the icon per
			// tutorial.
			TutorialScripts.staticScript.ShowTapIcon(id);
		}

	}
	public void HideTutorial(){
		// Hiding tutorial 9 posts no unpause; every other id releases the pause posted by
		// ShowTutorial.
		if (id != 9) {
			EventManager.Instance.PostNotification (EVENT_TYPE.GAME_PAUSE, this, false);
		}
		// Resetting id to -1 also turns off the tutorial 1 tap check in Update.
		id = -1;
        _isShow = false;
        this.gameObject.SetActive(false);
		pTutorial1.SetActive (false);
		pPush.SetActive (false);
		bgMenu.SetActive (false);
        bgButton.SetActive(false);
        bgPopup.SetActive(false);
        tapIcon.SetActive(false);
    }
    public void ShowTutorial(int idTutorial)
    {
		EventManager.Instance.PostNotification (EVENT_TYPE.GAME_PAUSE, this, true);
		// Ids 6 and 8 still post the pause above before returning.
		if (idTutorial == 6) {
			
			ShowTutorial6 ();
			return;
		}
		if (idTutorial == 8) {
			pRateGame.SetActive (true);
			return;
		}
        // _isShow keeps a second tutorial from replacing the one on screen; HideTutorial clears
        // it.
        if (!_isShow)
        {
            _isShow = true;
        	id = idTutorial;
	        switch (id)
	        {
	            case 1:
				currentTutorial = tutorial1;
					break;
				case 2:
				currentTutorial = tutorial2;
					uiManager.Hide1 ();
					break;
				case 3:
				currentTutorial = tutorial3;
                    uiManager.Hide1();
                    break;
				case 4:
				currentTutorial = tutorial4;
					break;
				case 5:
				currentTutorial = tutorial5;
					break;
				case 7:
                    currentTutorial = tutorial7;
                    break;
                case 82:
                    currentTutorial = tutorial82;
                    break;
                case 9:
                    currentTutorial = tutorial9;
                    uiManager.Hide1();
                    break;
                case 92:
                    currentTutorial = tutorial92;
                    break;
            }
			// Every tutorial starts from its first step.
			idtext = 0;
			ShowStep (idtext);
        }
    }
	void ShowTutorial6(){
		this.gameObject.SetActive (true);
		pTutorial1.SetActive (false);
		pPush.SetActive (true);
		bgMenu.SetActive (false);
		bgButton.SetActive (false);
		bgPopup.SetActive (true);
		tapIcon.SetActive (false);
	}

	public void NextTutorial(){
		idtext++;
		// E.g. with three steps, the third call makes idtext 3 and ends the tutorial.
		if (idtext >= currentTutorial.Length) {
			// The id is copied first because HideTutorial resets id to -1 before the completion
			// call.
			id1 = id;
			HideTutorial ();
			TutorialScripts.staticScript.CompleteTutorialStep (id1);
		} else {
			ShowStep (idtext);
		}
	}

	public void OnNextTutorial(){
		SoundScripts.Sound.PlayChange ();
		NextTutorial ();
	}
	void Update(){
		// During tutorial 1, any mouse press while the tap icon is visible makes the hero dig and
		// persists completion, which in turn advances the popup through NextTutorial.
		if (id == 1 && tapIcon.activeInHierarchy && Input.GetMouseButtonDown (0)) {
			HeroScripts.staticScripts.DigTutorial ();
			TutorialScripts.staticScript.CompleteTutorialData (1);
		}
	}
}

/*
 * Shows one achievement row with its progress as current/required, a star stage, the reward amount
 * and a claim button. The two-argument InitStart sets up a stage that is still in progress; the
 * one-argument overload shows the finished state at stage 5. UpdateValue refreshes the progress
 * text and the button colour. GetRuby awards the reward when the requirement is met, moves to the
 * next stage, rebuilds the row from AchivementManager data and saves the stage in PlayerPrefs
 * under "AchivementStage" plus Id. The name is localized again whenever ChangeLang raises its
 * language event.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class ItemAchivement : MonoBehaviour
{
	public string Id;
	private int currentStage;

	private double currentValue;
	private double requie;


	//UI
	public Text txtName;
	public GameObject stage;
	public Text txtValue;
	public Text txtValueGet;
	public GameObject txtComplete;
	public GameObject BtGet;

	public Animation ani;
	/// <summary>
	/// Reward for each stage index from 0 to 4, while stage 5 means everything is claimed; for
	/// example, claiming at stage 2 pays 100.
	/// </summary>
	private int[] rubyget = new int[] {25, 50, 100, 200, 400};
	private string nameItem;

	// Use this for initialization
	void Start ()
	{
		OnChangeLanguage ();
		// OnDestroy removes this handler, so the static event keeps no destroyed row.
		ChangeLang.OnChangeLanguage += HandleOnChangeLanguage;
	}

	void OnDestroy ()
	{
		ChangeLang.OnChangeLanguage -= HandleOnChangeLanguage;
	}

	void HandleOnChangeLanguage (int id)
	{
		OnChangeLanguage ();
	}

	public void OnChangeLanguage ()
	{
		nameItem = ChangeLang.GetText (Common.Achivement_Id, Id);
		// The "[%A]" placeholder takes the formatted requirement, so requie must already be
		// parsed; both InitStart overloads parse it before calling LoadDefaultLanguage.
		txtName.text = nameItem.Replace ("[%A]", ConvertToDisplay.ConvertDisplay (requie));
	}

	void LoadDefaultLanguage ()
	{
		nameItem = ChangeLang.GetText (Common.Achivement_Id, Id);
		txtName.text = nameItem.Replace ("[%A]", ConvertToDisplay.ConvertDisplay (requie));
	}

	public void InitStart (JSONObject jsNext, int vstage, double value1)
	{
		currentValue = value1;
		// The requirement is the string in list element 3, parsed with the invariant culture so
		// "1.5" reads the same in every locale.
		requie = Convert.ToDouble (jsNext.list [3].str, CultureInfo.InvariantCulture);
		txtValue.text = ConvertToDisplay.ConvertDisplay (currentValue) + "/" + ConvertToDisplay.ConvertDisplay (requie);
		txtComplete.SetActive (false);
		txtValueGet.text = rubyget [vstage] + "";
		stage.GetComponent<StarScripts> ().SetValueStar (vstage);
		currentStage = vstage;
		// The button turns green only when the requirement is met and a stage is still left to
		// claim.
		if (currentValue >= requie && currentStage < 5) {
			BtGet.GetComponent<ChangeImgButton> ().ChangeGreen ();
		} else {
			BtGet.GetComponent<ChangeImgButton> ().ChangeGray ();
		}
		LoadDefaultLanguage ();
	}

	public void InitStart (JSONObject js)
	{
		txtValue.gameObject.SetActive (false);
		txtValueGet.text = rubyget [4] + "";
		requie = Convert.ToDouble (js.list [3].str, CultureInfo.InvariantCulture);
		txtComplete.SetActive (true);
		stage.GetComponent<StarScripts> ().SetValueStar (5);
		BtGet.GetComponent<ChangeImgButton> ().ChangeGray ();
		LoadDefaultLanguage ();
		currentStage = 5;
	}

	public void UpdateValue (double value)
	{
		currentValue = value;
		txtValue.text = ConvertToDisplay.ConvertDisplay (currentValue) + "/" + ConvertToDisplay.ConvertDisplay (requie);
		if (currentValue >= requie && currentStage < 5) {
			BtGet.GetComponent<ChangeImgButton> ().ChangeGreen ();
		} else {
			BtGet.GetComponent<ChangeImgButton> ().ChangeGray ();
		}
	}

	public void GetRuby ()
	{
		if (currentValue >= requie && currentStage < 5) {
			ani.Play ();
			ScoreManager.staticScripts.UpdateRuby (rubyget [currentStage]);
			SoundScripts.Sound.PlayLvUpOk ();
			currentStage++;
			if (currentStage >= 5) {
				// After the final claim, the stage 5 entry is loaded and the completed layout is
				// shown.
				JSONObject js = AchivementManager.staticScripts.GetAchivement (5, Id);
				InitStart (js);
			} else {
				// Fetches entry currentStage + 1; for example, claiming from stage 1 makes
				// currentStage 2 and loads entry 3.
				JSONObject js = AchivementManager.staticScripts.GetAchivement (currentStage + 1, Id);
				InitStart (js, currentStage, currentValue);
			}
			PlayerPrefs.SetString ("AchivementStage" + Id, currentStage + "");
		}
	}

	public int GetStage ()
	{
		return currentStage;
	}
}

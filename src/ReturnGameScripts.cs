/*
 * Runs the return flow for a run. ReturnGame pauses play and shows a confirm board with the bonus
 * for the current stage. ConfirmReturn then swaps to a share board, and Load fills it with stage
 * numbers, damage figures and one icon per hero, hire and artifact before CaptureScreen copies
 * that board's screen area into tex. ShareFb and ShareTwitter hand tex to ShareControl.
 * OnReturnGame plays the effect, saves the bumped return count and passes the bonus to
 * GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class ReturnGameScripts : MonoBehaviour {

	public GameObject itemShare;
	public Transform item;
	public TextMeshProUGUI txtMaxstage;
	public TextMeshProUGUI txtStage;
	public TextMeshProUGUI txtDamge;
	public TextMeshProUGUI txtDPS;
	public GameObject bConfirmReturn,bShareReturn;
	public TextMeshProUGUI txtBonusReturn;
	/// <summary>
	/// Set by ReturnGame from the current stage and consumed in StartReturnGame, so OnReturnGame
	/// relies on ReturnGame having run first.
	/// </summary>
	float returnvalue=0;
	Texture2D tex;
	string encodedMedia;
	string _maxstage="MaxStage";
	bool _clickShare;
	public SkeletonAnimation returnEffect;
	public static int _numberReturn=0;
	public static int _maxstageReturn=0;
	List<GameObject> lstItem=new List<GameObject>();
	public static ReturnGameScripts staticScripts;
	public TapjoyScripts tapjoyObject;

	void HandleOnShare (int value)
	{
		
	}

	void Start() {	
		staticScripts=this;
		if(PlayerPrefs.HasKey(Common.KeyReturnStore))
		{
			_numberReturn=PlayerPrefs.GetInt(Common.KeyReturnStore);
		}
		else
		{
			_numberReturn=0;
		}
		// The handler is removed in OnDestroy because a static event would otherwise keep calling
		// into a destroyed instance.
		ShareControl.OnShare+=HandleOnShare;
	}
	void OnDestroy() {
		ShareControl.OnShare-=HandleOnShare;
	}
	public void ReturnGame()
	{
		SoundScripts.Sound.PlayChange();
		EventManager.Instance.PostNotification(EVENT_TYPE.GAME_PAUSE,this,true);
		int stage=CreateBox.staticScripts.StageNumber;
		// Stage 75 gives a bonus of 0 and the value grows with the 1.7 power of every 15 stages
		// past 75. Stage 120 gives (45/15)^1.7 ≈ 6.47, floored to 6. Below stage 75 it is 0 too.
		float valuestage = Mathf.Max(stage - 75, 0) / 15f;
		float lvreturn= Mathf.Pow(valuestage, 1.7f);
		returnvalue = Mathf.Floor(lvreturn);
		txtBonusReturn.text=returnvalue + string.Empty;
		bConfirmReturn.SetActive (true);
		TutorialScripts.staticScript.CompleteTutorialData (9);
	}
	public void HideBoradConfirmReturn()
	{
		SoundScripts.Sound.PlayChange();
		EventManager.Instance.PostNotification(EVENT_TYPE.GAME_PAUSE,this,false);
		bConfirmReturn.SetActive (false);
	}
	public void ConfirmReturn()
	{
		SoundScripts.Sound.PlayChange();
		bConfirmReturn.SetActive (false);
		// The share and close buttons stay hidden until CaptureScreen has read the pixels, so none
		// can be pressed before tex exists.
		btOk.SetActive (false);
		btClose.SetActive (false);
		BtFb.SetActive (false);
		BtTw.SetActive (false);
		bShareReturn.SetActive (true);
		Load ();
	}
	public void ShareFb()
	{
		ShareImage (true);
	}
	public void ShareTwitter()
	{
		ShareImage (false);
	}
	public void HideBoardShare()
	{
		SoundScripts.Sound.PlayChange();
		EventManager.Instance.PostNotification(EVENT_TYPE.GAME_PAUSE,this,false);
		bShareReturn.SetActive (false);
	}
	public void OnReturnGame()
	{
		bShareReturn.SetActive (false);
		StartCoroutine (StartReturnGame ());
	}
	private void ShareImage(bool _isfb)
	{
		ShareControl.instance.StartShare (tex,1,_isfb);
	}
	IEnumerator StartReturnGame()
	{
		SoundScripts.Sound.PlayReturn();
		returnEffect.gameObject.SetActive (true);
		PoolCoin.staticScripts.ReturnGame ();
		// The 1.2 second wait lets the return effect and sound play before the count is saved and
		// GameManager.ReturnGame is called.
		yield return new WaitForSeconds (1.2f);
		_numberReturn++;
		tapjoyObject.SetLevel (_numberReturn);
		PlayerPrefs.SetInt (Common.KeyReturnStore, _numberReturn);
		GameManager.staticScripts.ReturnGame (returnvalue);
		if (_numberReturn == 1)
			TutorialScripts.staticScript.Tutorial92 ();
	}
	public Image img;
	public Transform pos;
	public Transform pos2;
	void Load()
	{
		if (lstItem.Count > 0)
		{
			foreach (GameObject go in lstItem)
				Destroy(go);
			lstItem.Clear ();
		}
		// id counts the icons: 1 for the main hero, plus one per hire and one per artifact. It is
		// used only to choose the background sprite below.
		int id = 1;
		// Load Hero
		int stage=CreateBox.staticScripts.StageNumber;
		int maxstage = stage;
		// A higher stored best is kept; otherwise the current stage is saved as the new best, so
		// maxstage is never below stage.
		if (PlayerPrefs.HasKey (_maxstage)) {
			int maxstageStore = PlayerPrefs.GetInt (_maxstage);
			if (maxstageStore > maxstage)
				maxstage = maxstageStore;
			else
				PlayerPrefs.SetInt (_maxstage, maxstage);
		} else
			PlayerPrefs.SetInt (_maxstage, maxstage);
		txtStage.text = stage.ToString ();
		txtMaxstage.text = maxstage.ToString ();
		txtDamge.text = ConvertToDisplay.ConvertDisplay (GameManager.staticScripts.GetDpsHero ());
		txtDPS.text = ConvertToDisplay.ConvertDisplay (GameManager.staticScripts.GetMemberDps ());
		GameObject go1=Instantiate(itemShare);
		go1.GetComponent<Image> ().sprite = GameManager.staticScripts.GetItemShare ("chara_000");
		// Assigning parent directly keeps the world transform, so the local scale is reset to one
		// to match the item container.
		go1.transform.parent = item;
		go1.transform.localScale = Vector3.one;
		lstItem.Add (go1);
		foreach (PartyMember ps in GameManager.staticScripts.lstHire) {
			id++;
			// MemberId is parsed and lowered by one to build a three-digit sprite name, so
			// MemberId "5" gives "chara_004"; int.Parse throws on a non-numeric id.
			int heroid = int.Parse (ps.MemberId) - 1;
			string spriteName = "chara_" + string.Format ("{0:000}", heroid);
			GameObject go=Instantiate(itemShare);
			go.GetComponent<Image> ().sprite = GameManager.staticScripts.GetItemShare (spriteName);
			go.transform.parent = item;
			go.transform.localScale = Vector3.one;
			lstItem.Add (go);
		}
		//Load Artifact
		foreach ( ArtifactScripts ps in ArtifactManager.staticScripts.LstArt) {
			id++;
			GameObject go=Instantiate(itemShare);
			go.GetComponent<Image> ().sprite = GameManager.staticScripts.GetItemShare (ps.ArtifactIcon);
			go.transform.parent = item;
			go.transform.localScale = Vector3.one;
			lstItem.Add (go);
		}
		// Example: 10 hires and 20 artifacts give id 31, which falls in 17 to 32 and picks
		// sprite2; more than 48 icons pick sprite4.
		if (id <= 16)
			img.sprite = sprite1;
		else
			if (id <= 32)
				img.sprite = sprite2;
		else
			if (id <= 48)
				img.sprite = sprite3;
		else
			img.sprite = sprite4;
		StartCoroutine (CaptureScreen ());


	}
	public Sprite sprite1,sprite2,sprite3,sprite4;
	public IEnumerator CaptureScreen()
	{				
		// Waiting for the end of the frame lets the newly placed icons and texts render before
		// ReadPixels reads the screen.
		yield return new WaitForEndOfFrame ();	
		float wi=img.rectTransform.rect.width;
		float he=img.rectTransform.rect.height;
		Vector3 pos1=Camera.main.WorldToScreenPoint(pos.position);
		Vector3 pos22=Camera.main.WorldToScreenPoint(pos2.position);
		// The size is the screen-space distance from pos to pos2, so pos2 must lie above and to
		// the right of pos for a positive width and height.
		int w = (int)(pos22.x - pos1.x);
		int h = (int)(pos22.y - pos1.y);
		// The previous capture is destroyed explicitly, since a Texture2D is not released by
		// garbage collection alone.
		if (tex != null)
			Destroy (tex);
		tex = new Texture2D(w,h, TextureFormat.RGB24, false);
		tex.ReadPixels (new Rect(pos1.x, pos1.y,w,h), 0, 0);
		tex.Apply ();
		// The buttons come back one frame after the read, and only then can ShareImage use the new
		// tex.
		yield return new WaitForEndOfFrame ();
		btOk.SetActive (true);
		btClose.SetActive (true);
		BtFb.SetActive (true);
		BtTw.SetActive (true);
	}
	public GameObject btClose,btOk,BtFb,BtTw;
}

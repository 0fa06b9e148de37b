/*
 * Holds the coin, iron and ruby totals as doubles, saved to PlayerPrefs as strings and shown in
 * two text fields each. InitStart must run to load them. Start registers staticScripts and listens
 * for RETURN_GAME, which zeroes coins and spills the bonus as pooled iron pickups that later call
 * UpdateIron. Coin changes are flagged and applied in the next Update, while iron and ruby save
 * and redraw at once. The iron and ruby panels open through ShowResourceRuby and close TimeShow
 * seconds after the last positive credit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;
public class ScoreManager : MonoBehaviour,IListener {

	public delegate void OnChangeCoin(double value,bool b);
	public static event OnChangeCoin OnChangeCoinValue;
	public delegate void OnChangeResource(double value);
	public static event OnChangeResource OnChangeIron;
	public TextMeshProUGUI txtCoin,txtIron,txtRuby;
	public Text txtCoin1, txtIron1, txtRuby1;	
	
	double iron=0;
	double coin=0;
	double ruby=0;
	public double Coin{get{return coin;}}
	public double Iron{get{ return iron;}}
	public double Ruby{get{ return ruby;}}
	public GameObject bIron,bRuby;	
	public GameObject IconRuby,IconIron;

	public float TimeShow;
	float currentShowIron,currentShowRuby;
	bool showiron,showruby;
	Animator aniIron,aniRuby;
	bool _isNormalLvUp=true;
	public ToggleButton btChangeLvUp;
	public static ScoreManager staticScripts;
	void Start () {		
		staticScripts = this;		
		btChangeLvUp.SetOn (_isNormalLvUp);
		aniRuby = bRuby.GetComponent<Animator> ();
		aniIron = bIron.GetComponent<Animator> ();
		EventManager.Instance.AddListener (EVENT_TYPE.RETURN_GAME,this);
	}
	#region Interface
	public void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Pram = null)
	{		
		switch (Event_Type) {
		case EVENT_TYPE.RETURN_GAME:
			// Pram must box a float; any other boxed type makes this unboxing cast throw
			// InvalidCastException.
			ReturnGame((float)Pram);
			break;		
		}
	}			
	public void InitStart()
	{
		GetData ();
	}
	#endregion
	public void ReturnGame(float x)
	{
		coin=0;
		StartCoroutine (ShowIronReturn(x));
		txtCoin.text = ConvertToDisplay.ConvertDisplay (coin);
		txtCoin1.text = ConvertToDisplay.ConvertDisplay (coin);
		PlayerPrefs.SetString (Common.KeyCoinStore, coin.ToString());		
		_isNormalLvUp = false;
		_isNormalLvUp = !_isNormalLvUp;
		btChangeLvUp.SetOn (_isNormalLvUp);
		// UpdateCoin(0) adds nothing but sets the flag, so the next Update saves and posts
		// UPDATE_COIN with the reset mode.
		UpdateCoin (0);
	}
	IEnumerator ShowIronReturn(float x)
	{
		yield return new WaitForSeconds (0.8f);
		int ironvalue = 1;
		int ironnumber = 15;
		float ironvalue1 = 1;
		// Example x = 100: ironvalue = 6 and ironvalue1 = 100 - 6*14 = 16, so fifteen pickups
		// carry 16 + 14*6 = 100. Below 15, (int)x pickups carry 1 each, so x = 6.9 gives six
		// pickups and x below 1 gives none.
		if (x >= 15) {
			ironnumber = 15;
			ironvalue = (int)x/15;
			ironvalue1 = x - ironvalue * 14;
		} 
		else
		{
			ironvalue = 1;
			ironnumber = (int)x;
		}
		for(int i=0;i<ironnumber;i++)
		{
			GameObject coin1 = PoolCoin.staticScripts.GetIron ();
			if(i==0)
				coin1.GetComponent<RubyScripts> ().coin = ironvalue1;
			else
				coin1.GetComponent<RubyScripts> ().coin = ironvalue;
			coin1.transform.position = transform.position;
			coin1.SetActive(true);
		}
	}
	public void ChangeLvUp()
	{
		_isNormalLvUp = !_isNormalLvUp;
		btChangeLvUp.SetOn (_isNormalLvUp);
		UpdateCoin (0);
		SoundScripts.Sound.PlayChange ();
	}
	void AddCoin(double coinAdd)
	{
		// The total is capped at GameManager.maxValue, but the achievement still receives the full
		// coinAdd.
		if (coin + coinAdd <= GameManager.maxValue)
			coin += coinAdd;
		else
			coin = GameManager.maxValue;
				
		// acchivement 
		AchivementManager.staticScripts.UpdateValueAchive(AchiveType.CollectGold, coinAdd,true);
	}
	void AddIron(double coinAdd)
	{
		if (iron + coinAdd <= GameManager.maxValue)
			iron += coinAdd;
		else
			iron = GameManager.maxValue;
		AchivementManager.staticScripts.UpdateValueAchive(AchiveType.CoolectIron, coinAdd,true);
	}
	void AddRuby(double coinAdd)
	{
		if (ruby + coinAdd <= GameManager.maxValue)
			ruby += coinAdd;
		else
			ruby = GameManager.maxValue;
	}
	bool isUpdateCoin=false;
	public void UpdateCoin(double value)
	{
		if (value > 0) {
			AddCoin (value);
		} else
			coin += value;	
		isUpdateCoin = true;
	}
	bool _startCountDownRuby,_startCountDownIron;
	public void UpdateRuby(double value)
	{
		if (value > 0) {
			AddRuby (value);
			// A positive credit restarts the TimeShow countdown that Update uses to hide the ruby
			// panel.
			currentShowRuby = 0f;
			_startCountDownRuby = true;
		} else
			ruby += value;			
		PlayerPrefs.SetString (Common.KeyRubyStore, ruby.ToString());
		txtRuby.text = ConvertToDisplay.ConvertDisplay (ruby);
		txtRuby1.text = ConvertToDisplay.ConvertDisplay (ruby);
	}
	public void ShowResourceRuby(bool isruby)
	{		
		if (isruby) {
			if (!showruby) {
				_startCountDownRuby = false;
				aniRuby.SetBool ("IsShow", true);
				showruby = true;
			}
		} else {
			// Unlike the ruby branch, the iron panel is reopened and its countdown stopped on
			// every call, even when already shown.
			_startCountDownIron = false;
			aniIron.SetBool ("IsShow", true);
			showiron = true;
		}
	}
	public void UpdateIron(double value)
	{
		if (value > 0) {
			AddIron (value);
			currentShowIron = 0f;
			_startCountDownIron = true;
		} else
			iron += value;	
		PlayerPrefs.SetString (Common.KeyIronStore , iron.ToString());
		txtIron.text = ConvertToDisplay.ConvertDisplay (iron);
		txtIron1.text = ConvertToDisplay.ConvertDisplay (iron);
		// OnChangeIron listeners get the new total after it has been saved and shown.
		if (OnChangeIron != null)
			OnChangeIron (iron);
	}
	private int id1;
	bool _isUpdate;
	void Update(){
		if (isUpdateCoin) {
			isUpdateCoin = false;	
			PlayerPrefs.SetString (Common.KeyCoinStore, coin.ToString());
			txtCoin.text = ConvertToDisplay.ConvertDisplay (coin);
			txtCoin1.text = ConvertToDisplay.ConvertDisplay (coin);			
			EventManager.Instance.PostNotification (EVENT_TYPE.UPDATE_COIN, this, _isNormalLvUp);		
		}
		if (_startCountDownIron) {
			currentShowIron += Time.deltaTime;
			if (currentShowIron >= TimeShow) {
				_startCountDownIron = false;
				showiron = false;

				aniIron.SetBool ("IsShow", false);
			}
		}
		if (_startCountDownRuby) {
			currentShowRuby += Time.deltaTime;
			if (currentShowRuby >= TimeShow) {
				_startCountDownRuby = false;
				showruby = false;
				aniRuby.SetBool ("IsShow", false);
			}
		}
	}
	private void GetData()
	{
		if (PlayerPrefs.HasKey (Common.KeyCoinStore))
			coin = Convert.ToDouble(PlayerPrefs.GetString (Common.KeyCoinStore).ToString ()) ;
		else
			coin = 0;
		if (PlayerPrefs.HasKey (Common.KeyIronStore))
			iron = Convert.ToDouble(PlayerPrefs.GetString (Common.KeyIronStore).ToString ());
		else
			iron = 0;
		if (PlayerPrefs.HasKey (Common.KeyRubyStore))
			ruby = Convert.ToDouble(PlayerPrefs.GetString (Common.KeyRubyStore).ToString ());
		else
			ruby = 0;
		txtCoin.text = ConvertToDisplay.ConvertDisplay (coin);
		txtCoin1.text = ConvertToDisplay.ConvertDisplay (coin); 
		txtIron.text = ConvertToDisplay.ConvertDisplay (iron);
		txtIron1.text = ConvertToDisplay.ConvertDisplay (iron);
		txtRuby.text = ConvertToDisplay.ConvertDisplay (ruby);
		txtRuby1.text = ConvertToDisplay.ConvertDisplay (ruby);
	}
	/// <summary>
	/// Pausing or quitting flushes PlayerPrefs to disk so the string totals written elsewhere
	/// persist.
	/// </summary>
	private void OnApplicationPause(bool pause) {
		PlayerPrefs.Save();
	}
	void OnApplicationQuit()
	{
		PlayerPrefs.Save ();
	}
}

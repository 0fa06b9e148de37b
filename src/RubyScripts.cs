/*
 * A pooled physics pickup. On enable it is pushed upward with a random force, and it bounces once
 * when it first hits a Block. After five seconds, or earlier through GetCoin once it has landed,
 * it swaps itself for a pooled RubyScripts1 object that flies coin to the resource counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RubyScripts : MonoBehaviour {

	public bool IsRuby=false;
	public double coin=0;
	bool _start=false;
	void Start () {			
	}
	bool _col1=false;
	void OnEnable () {
		_col1 = false;
		y = Common.RandomInt (500, 550);		
		// _isControl, set by AddForce1, is cleared by the next enable, which then draws x from a
		// separate range instead of the symmetric one.
		if (!_isControl)
			x = Common.RandomInt (-150, 151);
		else
		{
			_isControl = false;
			x = Common.RandomInt (-10,-151);
		}
		gameObject.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (x, y));
	}
	int x,y;
	bool _isControl;
	public void AddForce1(bool left)
	{
		_isControl = true;
	}
	IEnumerator WaitMove()
	{
		yield return new WaitForSeconds (5);
		if (IsRuby)
		{
			GameObject go = PoolCoin.staticScripts.GetRuby1 ();
			go.transform.position = transform.position;
			go.SetActive (true);
			go.GetComponent<RubyScripts1> ().StartMove (coin);
			gameObject.SetActive (false);
		}
		else
		{
			GameObject go = PoolCoin.staticScripts.GetIron1 ();
			go.transform.position = transform.position;
			go.SetActive (true);
			go.GetComponent<RubyScripts1> ().StartMove (coin);
			gameObject.SetActive (false);
		}
	}
	void OnCollisionEnter2D(Collision2D coll) {	
		if (coll.gameObject.tag == "Block") {
			// Every Block collision starts its own five-second WaitMove; only the first plays the
			// sound and adds the small bounce, in the sign of the launch x.
			StartCoroutine (WaitMove ());
			if (!_col1) {
				SoundScripts.Sound.PlayGetCoin ();
				_col1 = true;
				int xx = 60;
				if (x < 0)
					xx = -60;
				y = 80;
				gameObject.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (xx, y));
			}
		}
	}
	public void GetCoin()
	{
		if (_col1) {
			StopCoroutine (WaitMove ());
			if (IsRuby) {
				GameObject go = PoolCoin.staticScripts.GetRuby1 ();
				go.transform.position = transform.position;
				go.SetActive (true);
				go.GetComponent<RubyScripts1> ().StartMove (coin);
				gameObject.SetActive (false);
			} else {
				GameObject go = PoolCoin.staticScripts.GetIron1 ();
				go.transform.position = transform.position;
				go.SetActive (true);
				go.GetComponent<RubyScripts1> ().StartMove (coin);
				gameObject.SetActive (false);
			}
		}
	}
}

/*
 * Flies a collected ruby or iron to its counter icon along a three-point iTween path starting
 * where the pickup was. On arrival it credits coin to ScoreManager and deactivates itself back
 * into the pool.
 */
using UnityEngine;

public class RubyScripts1 : MonoBehaviour {

	public bool IsRuby=false;
	float currentPathPercent;
	double coin;
	bool _startMove;
	Vector3 target;
	bool _start=false;
	float percentsPerSecond=0.8f;
	Vector3[] path=new Vector3[3];
	void Start () {			
	}
	public void StartMove(double coin1)
	{
		if (IsRuby)
		{			
			ScoreManager.staticScripts.ShowResourceRuby (IsRuby);
			target = ScoreManager.staticScripts.IconRuby.transform.position;
		}
		else
		{
			ScoreManager.staticScripts.ShowResourceRuby (IsRuby);
			target = ScoreManager.staticScripts.IconIron.transform.position;
		}
		coin = coin1;
		currentPathPercent=0;		
		float left = Mathf.Floor (GameManager.staticScripts.GameLeft.position.x);
		float right = Mathf.Floor (GameManager.staticScripts.GameRight.position.x);
		path[0] = transform.position;
		// The middle control point is a random few units above the start, at a random x between
		// the floored GameLeft and GameRight edges, so each arc differs.
		path[1] = path[0] + new Vector3 (0,Common.RandomInt(2,6),0);
		path[1].x = Common.RandomInt (int.Parse (left.ToString()), int.Parse(right.ToString())+1);
		path[2] = new Vector3 (target.x, target.y, transform.position.z);
		_start = true;
	}

	void Update () {
		if (_start) {
			// At 0.8 of the path per second, the flight lasts about 1.25 seconds.
			currentPathPercent += percentsPerSecond * Time.deltaTime;
			if (currentPathPercent<1) {
				iTween.PutOnPath (gameObject.transform, path, currentPathPercent);
			}
			else
			{
				_start = false;
				SoundScripts.Sound.PlayGetCoin ();
				if (IsRuby)
					ScoreManager.staticScripts.UpdateRuby (coin);
				else
					ScoreManager.staticScripts.UpdateIron (coin);
				gameObject.SetActive (false);
			}
		}
	}
}

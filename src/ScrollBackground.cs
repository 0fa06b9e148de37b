/*
 * Scrolls two background tiles upward by Common.distanceLayer per MoveBackground call. After each
 * move, any tile at or above y 12 is moved 12 units below the other tile and given a new random
 * sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
public class ScrollBackground : MonoBehaviour {

	public GameObject bg1,bg2;
	bool _startMove;
	Vector3 _moveTo1,_moveTo2;
	public static ScrollBackground staticScripts;	
	public List<Sprite> lstSprite=new List<Sprite>();
	SpriteRenderer spritebg1,spritebg2;
	int id;
	void Start () {	
		id = 1;
		spritebg1 = bg1.GetComponent<SpriteRenderer> ();
		spritebg2 = bg2.GetComponent<SpriteRenderer> ();		
		staticScripts = this;
		_startMove = false;
	}
	public void MoveBackground()
	{
		_startMove = true;
		_moveTo1 = transform.position +new Vector3 (0,Common.distanceLayer,0);
	}
	void FixedUpdate()
	{
		if(_startMove)
		{
			// Arrival is detected by exact equality, which works because MoveTowards returns the
			// target itself once it is within the step distance.
			transform.position = Vector3.MoveTowards (transform.position, _moveTo1, 2 * Time.fixedDeltaTime);
			if(transform.position==_moveTo1)
			{
				_startMove = false;
				if (bg1.transform.position.y >= 12) {
					bg1.transform.position = new Vector3 (0,bg2.transform.position.y - 12,0);
					RandomSprite (spritebg1);
				}
				if (bg2.transform.position.y >= 12) {
					bg2.transform.position = new Vector3 (0,bg1.transform.position.y - 12,0);
					RandomSprite (spritebg2);
				}
			}
		}
	}
	private void RandomSprite(SpriteRenderer sp)
	{
		while(true)
		{
			int _ramdom=UnityEngine.Random.Range(0, lstSprite.Count);
			// Redraws until the index differs from the last one picked by either tile; id starts
			// at 1.
			if (_ramdom != id) {
				sp.sprite = lstSprite [_ramdom];
				id = _ramdom;
				break;
			}
		}
	}
}

/*
 * Plays a party member's attack as a sprite loop. While attacking is on, every time timePlayAni
 * seconds build up it calls PartyMember.Attack and shows the next sprite, wrapping back to the
 * first. StartAttack switches attacking on or off, and so do GAME_PAUSE events.
 */
using System.Collections.Generic;
using UnityEngine;

public class AniPartyMember : MonoBehaviour, IListener
{
	public List<Sprite> lstSprite = new List<Sprite>();
	public float timePlayAni;
	public float timeFrame;
	private float currentFrame;
	private int id;
	private bool playframe;
	private bool _attack;
	private SpriteRenderer spriteRenderer;
	private PartyMember member;
	private bool _startAttack;

	private void Awake()
	{
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		member = gameObject.GetComponent<PartyMember>();
	}

	private void Start()
	{
		EventManager.Instance.AddListener(EVENT_TYPE.GAME_PAUSE, this);
		id = 0;
		playframe = false;
		_attack = false;
	}

	public void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Pram = null)
	{
		switch (Event_Type)
		{
		case EVENT_TYPE.GAME_PAUSE:
			// The event parameter must be a bool: true (paused) stops the loop and false resumes
			// it.
			_startAttack = !(bool)Pram;

			break;
		}
	}

	public void StartAttack(bool b)
	{
		_startAttack = b;
	}

	private void Update()
	{
		if (_startAttack)
		{
			currentFrame += Time.deltaTime;
			if (!playframe && currentFrame >= timePlayAni)
			{
				member.Attack(timePlayAni);
				spriteRenderer.sprite = lstSprite[id];
				id++;
				currentFrame = 0;
				// With three sprites, id runs 0, 1, 2 and then returns to 0.
				if (id >= lstSprite.Count)
				{
					id = 0;
				}
			}
		}
	}
}

/*
 * Counts down from 60 seconds once StartCountTime sets start, showing the whole seconds as two
 * digit sprites; a separate coroutine waits while threadRungning is true and then logs the real
 * time since startup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static SoundScripts;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

public class TestCountTime : MonoBehaviour
{

    public Sprite[] sprites;
    public SpriteRenderer sprite1;
    public SpriteRenderer sprite2;

    private float time = 60f;
    private bool threadRungning;

	private float currenttime;
	private bool start;
    void Start()
    {
        threadRungning = true;
        StartCoroutine(WaitForRequest());
    }

    IEnumerator WaitForRequest()
    {
        while (threadRungning)
        {
            yield return 0;
        }
        Debug.Log(Time.realtimeSinceStartup);
    }

    void Update()
	{
		if (start) {
            time -= Time.deltaTime;
			currenttime = Mathf.Floor (time);

			// When the floor drops to -1 counting stops, and the display is clamped to "00".
			if (currenttime < 0f)
				start = false;
			ShowTime (String.Format("{0:00}", Mathf.Max(currenttime, 0f)));
		}
    }

    private void ShowTime(string s)
    {
        for (int i = 0; i < s.Length; i++)
        {
            // The two characters index sprites by digit value, so sprites needs ten entries
            // ordered 0 to 9.
            sprite1.sprite = sprites[Int32.Parse(s[0].ToString())];
            sprite2.sprite = sprites[Int32.Parse(s[1].ToString())];
        }
    }

	void StartCountTime()
	{
		start = true;
	}
}

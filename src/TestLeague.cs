/*
 * Sends ranking requests to a league server: each CheckRanking posts a uuid built from the time
 * since startup and the current rank, with the rank also as level, then logs either the error or
 * the parsed JSON reply. JoinNewRank sends one request at rank 3, and while _start is set Update
 * sends one request per second.
 */
using System.Collections;
using System.Collections.Generic;
using static SoundScripts;
using UnityEngine;
using UnityEngine.UI;


public class TestLeague : MonoBehaviour {

    private float fram1;
    private int id;
    private bool _start;

    private string api = @"http://api.league.example";

    private int rank = 8;
	// Use this for initialization
	void Start () {
		
	}

	public void JoinNewRank()
	{
        rank = 3;
        StartCoroutine(CheckRanking());
	}

    IEnumerator CheckRanking()
    {
        // uuid and level use rank as it is when the coroutine starts.
        string uuid = Time.realtimeSinceStartup + "_rank" + rank;
        string url = api + "/devices.json";
        WWWForm form = new WWWForm();
        Debug.Log(uuid);
        form.AddField("uuid", uuid);
        form.AddField("level", rank);
        WWW w = new WWW(url, form);
        yield return w;
        if (!string.IsNullOrEmpty(w.error))
        {
            Debug.Log(w.error);
        }
        else
        {
            JSONObject js = new JSONObject(w.text);
            Debug.Log(js);
        }
    }

    // Update is called once per frame
    void Update()
	{
        if (_start)
        {
            fram1 += Time.deltaTime;

            // Ticks 1 to 10 each send a request; the eleventh sends none, moves to the next rank
            // and resets id, so each rank gets ten requests until rank passes 30.
            if (fram1 >= 1f)
            {
                id++;
                if (id <= 10)
                {
                    StartCoroutine(CheckRanking());
                }
                else
                {
                    rank++;
                    id = 0;
                    if (rank > 30)
                    {
                        _start = false;
                    }
                }
                fram1 = 0;
            }

        }

	}
}

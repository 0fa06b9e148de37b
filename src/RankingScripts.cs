/*
 * Runs a timed, group-based leaderboard event against a remote server and turns the player's final
 * placing into a ruby reward. Start loads the name, rank level and point baseline from
 * PlayerPrefs, then either fetches the stored group's ranking or asks the server for a group to
 * join. While an event's countdown runs, Update posts the score every 300 seconds and refreshes
 * the top-ten list. When time runs out the final list is fetched, scored once per group and saved
 * as a semicolon string. The coroutines share lbUpdating, updatingscore and _requestcomplte as
 * busy markers.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using LitJson;
using TMPro;
using UnityEngine.UI;

public class RankingScripts : MonoBehaviour, IListener
{
    public GameObject lbUpdating;
    public TextMeshProUGUI lbCurrenRank;
    public GameObject IconRubyGet;
    public GameObject btGet;
    public Text txtBtGet;
    public GameObject scrollCurrent;
    public GameObject pRanking;
    public Text txtLastRank;
    public Text txtLastRanking;
    public GameObject lbRankUp;
    public Text txtLastRuby;
    public Text lbTimeLeft;
    public GameObject BtRanking;
    public InputField txtName;
    public GameObject pChangeName;
    public GameObject pExplain;
    public Text txtName1;


    private int rubyGet;

    public static RankingScripts staticScript;

    /// <summary>
    /// PlayerPrefs key holding the last final result, formatted "group;rank;placing;ruby;up".
    /// </summary>
    private string KeyGrLast = "KeyLasGrId";

    private string api = "http://api.rankserver.example";
    /// <summary>
    /// Base ruby reward per rank level, indexed by rank - 1; its 30 entries match the cap of 30
    /// that NewResult puts on rank.
    /// </summary>
    private int[] valueGet = new int[] { 
		100,
		200,
		300,
		400,
		500,
		600,
		700,
		800,
		900,
		1000,
		1100,
		1200,
		1300,
		1400,
		1500,
		1600,
		1700, 
		1800,
		1900,
		2000,
		2100,
		2200,
		2300,
		2400,
		2500,
		2600,
		2700,
		2800,
		2900,
		3000
	};
    /// <summary>
    /// Reward multiplier per final placing, indexed by placing - 1, so only places 1 to 10 earn
    /// anything.
    /// </summary>
    private float[] rankingRate = new float[] { 
		1f,
		0.8f,
		0.6f,
		0.5f,
		0.4f,
		0.3f,
		0.2f,
		0.1f,
		0.1f,
		0.1f
	};
    /// <summary>
    /// Row slots for the displayed list; ShowList indexes up to ten of them.
    /// </summary>
    public System.Collections.Generic.List<ItemRanking> lstItem = new System.Collections.Generic.List<ItemRanking>();
    /// <summary>
    /// Seconds left in the current event, recomputed every frame from real time.
    /// </summary>
    private float timerank;
    private bool _requestcomplte;
    private bool _haveevent;
    /// <summary>
    /// Stage number at which the current event began; points count only the stages past it.
    /// </summary>
    private int _stagestart;

    private string nameuser;
    private int rank;
    private string last_group_id;

    private int point;
    /// <summary>
    /// Points carried over from before the last RETURN_GAME event, added on top of the stage-based
    /// points.
    /// </summary>
    private int pointreturn;

    private string uuid = string.Empty;
    /// <summary>
    /// Stays -1 until a group is loaded from PlayerPrefs or joined.
    /// </summary>
    private int group_id = -1;

    /// <summary>
    /// True while a countdown is running; Update does nothing otherwise.
    /// </summary>
    private bool _counttime;
    private float current;
    private float startTime;
    private bool _isDone;
    /// <summary>
    /// Seconds of scaled game time since the last automatic score post.
    /// </summary>
    private float frame;
    /// <summary>
    /// True while a post or list refresh is in flight, so OpenRanking does not start an overlapping
    /// one.
    /// </summary>
    private bool updatingscore;
    /// <summary>
    /// Point value last sent to the server; PostScore skips the post when it has not changed.
    /// </summary>
    private int pointLastUpdate;
    /// <summary>
    /// Hours, minutes, seconds and the remainder after hours, used only by ShowTime.
    /// </summary>
    private int h;
    private int p;
    private int s;
    private int s1;

    void Start()
    {
        staticScript = this;
        EventManager.Instance.AddListener(EVENT_TYPE.RETURN_GAME, this);
        // GetPoint must run before StartRanking because the join request sends rank and the later
        // screens use point.
        GetPoint();
        StartRanking();
    }
    public void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Pram = null)
    {
        switch (Event_Type)
        {
            case EVENT_TYPE.RETURN_GAME:
                ReturnGame();
                break;
        }
    }

    /// <summary>
    /// Restores the name, stage baseline, rank and carried points from PlayerPrefs, writing
    /// defaults for missing keys, then derives the current points.
    /// </summary>
    void GetPoint()
    {
        if (PlayerPrefs.HasKey(Common.KeyStoreNameUser))
        {
            nameuser = PlayerPrefs.GetString(Common.KeyStoreNameUser);
        }
        else
        {
            nameuser = "miner";
            PlayerPrefs.SetString(Common.KeyStoreNameUser, nameuser);
        }
        txtName1.text = nameuser;
        if (PlayerPrefs.HasKey(Common.KeyStoreStageRank))
        {
            _stagestart = PlayerPrefs.GetInt(Common.KeyStoreStageRank);
        }
        else
        {
            _stagestart = 0;
        }
        if (PlayerPrefs.HasKey(Common.KeyStoreRank))
        {
            rank = PlayerPrefs.GetInt(Common.KeyStoreRank);
        }
        else
        {
            rank = 1;
            PlayerPrefs.SetInt(Common.KeyStoreRank, 1);
        }
        if (PlayerPrefs.HasKey(Common.KeyStorePointReturn))
        {
            pointreturn = PlayerPrefs.GetInt(Common.KeyStorePointReturn);
        }
        else
        {
            pointreturn = 0;
            PlayerPrefs.SetInt(Common.KeyStorePointReturn, 0);
        }
        int deep = 0;
        if (PlayerPrefs.HasKey("deep"))
        {
            deep = PlayerPrefs.GetInt("deep");
        }
        float stagecoint = 0;
        if (deep > 0)
        {
            // Example: deep 45, _stagestart 0 gives dev 3, and 3^1.7 ≈ 6.47 floors to 6, so point
            // is 6 + pointreturn.
            float dev = (deep - _stagestart) / 15f;
            stagecoint = Mathf.Pow(dev, 1.7f);
            stagecoint=Mathf.Floor(stagecoint);
        }
        point = (int)stagecoint + pointreturn;
    }

    public void OpenChangeName()
    {
        SoundScripts.Sound.PlayChange();
        pChangeName.SetActive(true);
        txtName.ActivateInputField();
        txtName.Select();
    }
    /// <summary>
    /// Sends the typed name to the server and closes the panel at once, without waiting for the
    /// reply.
    /// </summary>
    public void ChangeName()
    {
        SoundScripts.Sound.PlayChange();
        StartCoroutine(ChangeName(uuid, txtName.text));
        pChangeName.SetActive(false);
    }
    public void HideChangeName()
    {
        SoundScripts.Sound.PlayChange();
        SoundScripts.Sound.PlayChange();
        pChangeName.SetActive(false);
    }
    public void OpenExplain()
    {
        SoundScripts.Sound.PlayChange();
        pExplain.SetActive(true);
    }
    public void CloseExplain()
    {
        pExplain.SetActive(false);
        SoundScripts.Sound.PlayChange();
    }
    /// <summary>
    /// Fetches a group's list and either shows it with a countdown (time left &gt; 0) or scores the
    /// finished event.
    /// </summary>
    IEnumerator GetRanking(int groupid)
    {
        lbUpdating.SetActive(true);
        _requestcomplte = false;
        string url = api + "/devices/ranking.json?group_id=" + groupid;
        WWWForm form1 = new WWWForm();
        WWW w = new WWW(url);
        yield return w;
        lbUpdating.SetActive(false);
        if (!string.IsNullOrEmpty(w.error))
        {
        }
        else
        {
            JSONObject js = new JSONObject(w.text);
            string sta = js.list[0].ToString();
            if (sta.Contains("200"))
            {
                BtRanking.SetActive(true);
                JSONObject jsdata = js.list[2];
                float _time = jsdata.list[2].n;
                // Ranking rows are read as [point, uuid, name].
                JSONObject jsranking = jsdata[3];
                if (_time > 0)
                {
                    HaveEvent(_time);
                    if (PlayerPrefs.HasKey(KeyGrLast))
                    {
                        string lastresult = PlayerPrefs.GetString(KeyGrLast);
                        ShowResul1(lastresult);
                    }
                    else
                    {
                        SetNullLastResult();
                    }
                    scrollCurrent.SetActive(true);
                    ShowList(jsranking);
                }
                else
                {
                    _counttime = false;
                    ProgressResult(jsranking, groupid);
                }
            }
        }
        _requestcomplte = true;
    }
    /// <summary>
    /// Recomputes point with the same formula as GetPoint, but from the stage passed in instead of
    /// the stored "deep" value.
    /// </summary>
    public void UpdateScore(int stage)
    {
        float stagecoint = 0;
        if (stage > 0)
        {
            float dev = (stage - _stagestart) / 15f;
            stagecoint = Mathf.Pow(dev, 1.7f);
            stagecoint = Mathf.Floor(stagecoint);
        }

        int p = (int)stagecoint + pointreturn;
        if (p != point)
        {
            point = p;
        }
    }
    /// <summary>
    /// Freezes the current points as the carried-over base and resets the stage baseline to 0,
    /// persisting both, so later stages add on top of what was already earned.
    /// </summary>
    public void ReturnGame()
    {
        PlayerPrefs.SetInt(Common.KeyStoreStageRank, 0);
        _stagestart = 0;
        pointreturn = point;
        PlayerPrefs.SetInt(Common.KeyStorePointReturn, point);
    }
    /// <summary>
    /// With a saved group, checks whether that group's event is still running; with none, clears
    /// the last-result panel and joins a new group.
    /// </summary>
    void StartRanking()
    {
        uuid = SystemInfo.deviceUniqueIdentifier;
        if (PlayerPrefs.HasKey(Common.KeyStoreGroupId))
        {
            group_id = PlayerPrefs.GetInt(Common.KeyStoreGroupId);
            GetResultRanking(group_id, true);
        }
        else
        {
            SetNullLastResult();
            JoinNewRank();
        }
    }
    void SetNullLastResult()
    {
        txtLastRank.text = string.Empty;
        txtLastRanking.text = string.Empty;
        lbRankUp.SetActive(false);
        btGet.SetActive(false);
        IconRubyGet.SetActive(false);
    }
    void JoinNewRank()
    {
        StartCoroutine(CheckRanking());
    }
    /// <summary>
    /// Posts uuid and rank level; the server answers with a group id (data.list[0]) and the seconds
    /// left (data.list[3]).
    /// </summary>
    IEnumerator CheckRanking()
    {
        _requestcomplte = false;
        string url = api + "/devices.json";
        WWWForm form1 = new WWWForm();
        form1.AddField("uuid", uuid);
        form1.AddField("level", rank);
        WWW w = new WWW(url, form1);
        yield return w;
        _requestcomplte = true;
        if (!string.IsNullOrEmpty(w.error))
        {
            lbUpdating.GetComponent<UnityEngine.UI.Text>().text = "join error";
            NoEvent();
        }
        else
        {
            JSONObject js = new JSONObject(w.text);
            if (js.list[0].ToString() == "200")
            {
                JSONObject jsdata = js.list[2];
                int group = int.Parse(jsdata.list[0].ToString());
                // The same group coming back means no new event has started, so the event UI is
                // cleared.
                if (group == group_id)
                {
                    NoEvent();
                }
                else
                {
                    float _time = jsdata.list[3].n;
                    HaveEvent(_time);
                    // A new group starts a new event: points and carried points reset to 0, and
                    // the baseline becomes the current stage, so only stages cleared from now on
                    // count.
                    point = 0;
                    pointreturn = 0;
                    _stagestart = CreateBox.staticScripts.StageNumber;
                    PlayerPrefs.SetInt(Common.KeyStorePointReturn, 0);
                    PlayerPrefs.SetInt(Common.KeyStoreStageRank, _stagestart);
                    PlayerPrefs.SetInt(Common.KeyStoreGroupId, group);
                    group_id = group;
                    GetListRank(group_id);
                }
            }
            else
            {
                NoEvent();
            }
        }

    }
    /// <summary>
    /// Starts the countdown. It stores realtimeSinceStartup and the server's seconds left; Update
    /// subtracts the elapsed real time from that.
    /// </summary>
    void HaveEvent(float _time)
    {
        BtRanking.SetActive(true);
        lbCurrenRank.text = "Rank " + rank;
        current = Time.realtimeSinceStartup;
        startTime = _time;
        timerank = _time;
        _counttime = true;
        _haveevent = true;
        frame = 0;
    }
    void GetResultRanking(int groupid, bool checktime)
    {
        StartCoroutine(GetRanking(groupid, checktime));
    }
    /// <summary>
    /// Same request as GetRanking(int), but with checktime false it skips the time check and goes
    /// straight to final scoring, which is the path EndRank uses.
    /// </summary>
    IEnumerator GetRanking(int groupid, bool checktime)
    {
        _requestcomplte = false;
        string url = api + "/devices/ranking.json?group_id=" + groupid;
        WWWForm form1 = new WWWForm();
        WWW w = new WWW(url);
        yield return w;
        if (!string.IsNullOrEmpty(w.error))
        {
            lbUpdating.GetComponent<UnityEngine.UI.Text>().text = "get error";
            NoEvent();
        }
        else
        {
            JSONObject js = new JSONObject(w.text);
            string sta = js.list[0].ToString();
            if (sta.Contains("200"))
            {
                BtRanking.SetActive(true);
                JSONObject jsdata = js.list[2];
                float _time = jsdata.list[2].n;
                // Status is read from list[0] and data from list[2]; data.list[2] is the seconds
                // left and data[3] the ranking rows.
                JSONObject jsranking = jsdata[3];
                if (checktime)
                {
                    if (_time > 0)
                    {
                        HaveEvent(_time);
                        if (PlayerPrefs.HasKey(KeyGrLast))
                        {
                            string lastresult = PlayerPrefs.GetString(KeyGrLast);
                            ShowResul1(lastresult);
                        }
                        else
                        {
                            SetNullLastResult();
                        }
                        scrollCurrent.SetActive(true);
                        ShowList(jsranking);
                    }
                    else
                    {
                        ProgressResult(jsranking, groupid);
                    }
                }
                else
                {
                    ProgressResult(jsranking, groupid);
                }
            }
            else
            {
                lbUpdating.GetComponent<UnityEngine.UI.Text>().text = "get 500";
                NoEvent();
            }
        }
        _requestcomplte = true;
    }
    /// <summary>
    /// Scores a finished event at most once: a stored result for the same group is shown again
    /// instead of being recomputed, which would raise rank a second time. It then tries to join the
    /// next group after 5 seconds.
    /// </summary>
    void ProgressResult(JSONObject jsdata, int gr_id)
    {
        if (PlayerPrefs.HasKey(KeyGrLast))
        {
            string lastresult = PlayerPrefs.GetString(KeyGrLast);
            string[] obj = lastresult.Split(';');
            if (obj[0] == gr_id.ToString())
            {
                ShowResul1(lastresult);
            }
            else
            {
                NewResult(jsdata, gr_id);
            }
        }
        else
        {
            NewResult(jsdata, gr_id);
        }
        _requestcomplte = false;
        // Invoke finds the method by its name string, so renaming JoinNewRank1 would silently stop
        // this retry.
        Invoke("JoinNewRank1", 5f);
    }
    /// <summary>
    /// Finds the player's placing by matching uuid in the final rows, where the row index + 1 is
    /// the placing; a placing of 0 means not found.
    /// </summary>
    void NewResult(JSONObject jsdata, int gr_id)
    {
        int _rank = 0;
        for (int i = 0; i < jsdata.list.Count; i++)
        {
            if (jsdata.list[i].list[1].str == uuid)
            {
                _rank = i + 1;
                break;
            }
        }
        // A player missing from the final list (not in its top ten) gets no reward and no rank up.
        float rate = _rank > 0 && _rank <= rankingRate.Length ? valueGet[rank - 1] * rankingRate[_rank - 1] : 0;
        this.rubyGet = (int)rate;
        // Example: rank 3, placing 2 gives 300 * 0.8 = 240 rubies and "17;3;2;240;" for group 17,
        // before the rank-up flag is appended; the rank written is the level before any increase.
        string lasResult = gr_id + ";" + rank+";"+_rank+ ";" + rubyGet+";";
        // Rank rises only when at least ten players took part, the player finished first or
        // second, and rank is below the cap of 30.
        if (jsdata.list.Count >= 10 && _rank > 0 && _rank <= 2 && rank < 30)
        {
            lasResult += "1";
            rank++;
        }
        else
        {
            lasResult += "0";
        }
        ShowResul1(lasResult);
        // Rank and the result string are saved together so that, after a restart, ProgressResult
        // sees the group as already scored.
        PlayerPrefs.SetInt(Common.KeyStoreRank, rank);
        PlayerPrefs.SetString(KeyGrLast, lasResult);
    }
    void JoinNewRank1()
    {
        StartCoroutine(CheckRanking());
    }

    /// <summary>
    /// Fills the last-result panel from a stored result string, sets rubyGet from it, and marks the
    /// reward as claimed if "IsGetLas" holds the same group id.
    /// </summary>
    void ShowResul1(string s)
    {
        string[] obj = s.Split(';');
        string groupid = obj[0];
        string _ruby = obj[3];
        string _isup = obj[4];

        txtLastRank.text = "RANK "+obj[1];
        txtLastRanking.text = "RANKING " + obj[2];
        txtLastRuby.text = _ruby;
        rubyGet = int.Parse(_ruby);
        if (_isup == "1")
        {
            lbRankUp.SetActive(true);
        }
        else
        {
            lbRankUp.SetActive(false);
        }
        if (PlayerPrefs.HasKey("IsGetLas"))
        {
            string last = PlayerPrefs.GetString("IsGetLas");
            if (last == groupid)
            {
                _isDone = true;
            }
            else
            {
                _isDone = false;
            }
        }
        else
        {
            _isDone = false;
        }
        last_group_id = groupid;
        if (!_isDone)
        {
            txtBtGet.text = "GET";
            btGet.GetComponent<ChangeImgButton>().ChangeGreen();
        }
        else
        {
            txtBtGet.text = "DONE";
            btGet.GetComponent<ChangeImgButton>().ChangeGray();
        }

    }


    /// <summary>
    /// Grants rubyGet once per group: the group id saved under "IsGetLas" makes ShowResul1 show
    /// DONE for it from then on.
    /// </summary>
    public void GetReward()
    {
        if (!_isDone)
        {
            SoundScripts.Sound.PlayChange();
            _isDone = true;
            txtBtGet.text = "DONE";
            ScoreManager.staticScripts.UpdateRuby(rubyGet);
            btGet.GetComponent<ChangeImgButton>().ChangeGray();
            PlayerPrefs.SetString("IsGetLas", last_group_id);
            BtRanking.SetActive(_haveevent);
        }

    }

    /// <summary>
    /// Parameter uuid shadows the field of the same name. On success the list is reloaded only
    /// during an event, so the new name appears through ShowList.
    /// </summary>
    IEnumerator ChangeName(string uuid, string name)
    {
        lbUpdating.SetActive(true);
        string url = api + "/devices/username.json";
        WWWForm form1 = new WWWForm();
        form1.AddField("uuid", uuid);
        form1.AddField("username", name);

        WWW w = new WWW(url, form1);
        yield return w;
        if (!string.IsNullOrEmpty(w.error))
        {
            lbUpdating.SetActive(false);
            GameManager.staticScripts.ShowAlert("Internet access is requied to rename");
        }
        else
        {
            if (_haveevent)
            {
                GetListRank(group_id);
            }
            else
            {
                lbUpdating.SetActive(false);
            }
        }
    }

    public void SendFeedBack(string mode, string content, string version)
    {
        StartCoroutine(sendEmail1(mode, content, version));
    }
    /// <summary>
    /// Posts feedback with device, OS, model and version; errors are only printed.
    /// </summary>
    IEnumerator sendEmail1(string model, string content, string version)
    {
        string body = content;

        string url = api + "/feedbacks.json";
        WWWForm form1 = new WWWForm();
        form1.AddField("uuid", SystemInfo.deviceUniqueIdentifier);
        form1.AddField("os", SystemInfo.operatingSystem);
        form1.AddField("type_device", model);
        form1.AddField("version", version);
        form1.AddField("content", body);
        WWW w = new WWW(url, form1);
        yield return w;
        if (!string.IsNullOrEmpty(w.error))
        {
            print(w.error);
        }
    }

    public void OpenRanking()
    {
        SoundScripts.Sound.PlayChange();
        pRanking.SetActive(true);
        // Opening the panel forces an immediate post and resets the 300-second timer, unless a
        // post is already in flight.
        if (_counttime && !updatingscore)
        {
            frame = 0;
            StartCoroutine(PostScore(uuid, group_id));
        }
    }
    public void HideRanking()
    {
        SoundScripts.Sound.PlayChange();
        pRanking.SetActive(false);
    }
    void Update()
    {
        if (_counttime)
        {
            frame += Time.deltaTime;
            if (frame >= 300f)
            {
                frame = 0;
                StartCoroutine(PostScore(uuid, group_id));
            }
            // Real time is used here, so the countdown follows wall-clock time even when timeScale
            // changes, while the 300-second post timer uses scaled deltaTime.
            timerank = startTime - (Time.realtimeSinceStartup - current);
            if (timerank < 0)
            {
                _counttime = false;
                EndRank();
            }
            else
            {
                ShowTime();
            }
        }
    }
    /// <summary>
    /// When point is unchanged since the last post, it skips the post and only reloads the list
    /// after one frame.
    /// </summary>
    IEnumerator PostScore(string uuid, int groupid)
    {
        if (pointLastUpdate == point)
        {
            yield return null;
            updatingscore = true;
            lbUpdating.SetActive(true);
            GetListRank(groupid);
        }
        else
        {
            pointLastUpdate = point;
            updatingscore = true;
            lbUpdating.SetActive(true);
            string url = api + "/devices/point.json";
            WWWForm form1 = new WWWForm();
            form1.AddField("uuid", uuid);
            form1.AddField("point", point.ToString());
            form1.AddField("group_id", groupid);
            WWW w = new WWW(url, form1);
            yield return w;
            updatingscore = false;
            if (!string.IsNullOrEmpty(w.error))
            {
                lbUpdating.SetActive(false);
                if (pRanking.activeInHierarchy)
                {
                    GameManager.staticScripts.ShowAlert("Internet access is requied to update and load point");
                }
            }
            else
            {
                JSONObject js = new JSONObject(w.text);
                // The list is reloaded only if the panel is still open; otherwise the busy label
                // is just hidden.
                if (js.list[0].ToString() == "200" && pRanking.activeInHierarchy)
                {
                    GetListRank(groupid);
                }
                else
                {
                    lbUpdating.SetActive(false);
                }
            }
        }


    }
    void GetListRank(int gr)
    {
        StartCoroutine(GetCurrenRank(gr));
    }
    /// <summary>
    /// Refreshes the current list and always clears updatingscore and the busy label at the end,
    /// whether or not the request succeeded.
    /// </summary>
    IEnumerator GetCurrenRank(int groupid)
    {
        string url = api + "/devices/ranking.json?group_id=" + groupid;
        WWWForm form1 = new WWWForm();
        WWW w = new WWW(url);
        yield return w;
        if (!string.IsNullOrEmpty(w.error))
        {
            lbUpdating.SetActive(false);
            GameManager.staticScripts.ShowAlert("Internet access is requied to update and load point");
        }
        else
        {
            JSONObject js = new JSONObject(w.text);
            string sta = js.list[0].ToString();

            if (sta.Contains("200"))
            {
                JSONObject jsdata = js.list[2];
                JSONObject jsranking = jsdata[3];
                scrollCurrent.SetActive(true);
                ShowList(jsranking);
            }
        }
        updatingscore = false;
        lbUpdating.SetActive(false);
    }

    /// <summary>
    /// Shows each returned row in lstItem. If the server's name for this uuid differs from the
    /// local one, the server's name replaces it and is persisted. Slots past the row count, up to
    /// 10, are hidden.
    /// </summary>
    void ShowList(JSONObject jsranking)
    {
        string nameusrr;
        string _point;
        bool isMe=false;
        for (int i = 0; i < jsranking.list.Count; i++)
        {
            lstItem[i].gameObject.SetActive(true);
            if (jsranking[i].list[1].str == uuid)
            {
                nameusrr = jsranking[i].list[2].str;
                if (nameusrr != nameuser)
                {
                    nameuser = nameusrr;
                    txtName1.text = nameuser;
                    PlayerPrefs.SetString(Common.KeyStoreNameUser, nameuser);
                }
                isMe = true;
            }
            else
            {
                isMe=false;
                nameusrr = jsranking[i].list[2].str;
            }
            _point = jsranking[i].list[0].ToString();
            lstItem[i].gameObject.SetActive(true);
            lstItem[i].SetText((i + 1).ToString(), nameusrr, _point,isMe);
        }
        if (jsranking.list.Count < 10)
        {
            for (int i = jsranking.list.Count; i < 10; i++)
            {
                lstItem[i].gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Marks the event over and fetches the group's final list for scoring.
    /// </summary>
    void EndRank()
    {
        _haveevent = false;
        GetResultRanking(group_id, false);
    }
    /// <summary>
    /// Updates the label only while the panel is visible. Example: timerank 3725.4 floors to 3725,
    /// which gives h 1, s1 125, p 2 and s 5, shown as "01:02:05".
    /// </summary>
    void ShowTime()
    {
        if (pRanking.activeInHierarchy)
        {
            int intTime = int.Parse(Mathf.Floor(timerank).ToString());
            h = intTime / 3600;
            s1 = intTime % 3600;
            p = s1 / 60;
            s = intTime % 60;

            lbTimeLeft.text = string.Format("{0:00}:{1:00}:{2:00}", h, p, s);
        }
    }
    /// <summary>
    /// Clears the event UI; the ranking button stays visible only while a last reward is still
    /// unclaimed.
    /// </summary>
    void NoEvent()
    {
        lbCurrenRank.text = string.Empty;
        scrollCurrent.SetActive(false);
        lbTimeLeft.text = "00:00:00";
        _haveevent = false;
        BtRanking.SetActive(!_isDone);
    }


}

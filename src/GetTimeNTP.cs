/*
 * Keeps a network-based UTC clock, measures how long the player was away, and turns that time into
 * an offline coin harvest. GetTime records the current realtime and loads the last saved time,
 * then SyncDate starts a worker thread that sends an NTP request to each server in turn while the
 * WaitForRequest coroutine polls threadRunning every frame on the main thread. A decoded reply
 * becomes ntpDate, and its difference from the saved time feeds skill start-up and CheckHarvest. A
 * coroutine writes the current time estimate to PlayerPrefs every second, and local notifications
 * follow a saved setting.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System;

public class GetTimeNTP : MonoBehaviour, IListener
{
    /// <summary>
    /// Assigned in Start, so it is null until this component's Start has run.
    /// </summary>
    public static GetTimeNTP staticScripts;
    public GameObject BtHarvest;
    public VideoAdManager videoads;
    private DateTime ntpDate;
    private DateTime ntpDateSave;
    private float rcvAppDate;
    /// <summary>
    /// Serves as both the 48-byte NTP request and, after Receive replaces it, the reply whose bytes
    /// 40 to 47 hold the server's transmit timestamp.
    /// </summary>
    private byte[] rcvData = new byte[48];
    private IPEndPoint ipAny;
    private UdpClient sock;
    private Thread thread;
    private bool threadRunning;
    /// <summary>
    /// _isCanGetTime1 is set by the worker thread on a reply; _isCanGetTime is set on the main
    /// thread only once that reply has been decoded into ntpDate, and SyncDate clears both.
    /// </summary>
    private bool _isCanGetTime;
    private bool _isCanGetTime1;
    /// <summary>
    /// Seconds away needed before the Harvest button appears, and the payout duration GetHarvest
    /// falls back to when the stored away time is not positive.
    /// </summary>
    private int timeget = 180;
    private float timePlayGame;
    private int d = 10;
    private bool OnNotification = false;
    private bool haveSystemTime = false;
    /// <summary>
    /// Lets OnApplicationPause skip the first resume callback after Awake, since Start already
    /// calls GetTime.
    /// </summary>
    private bool _start = false;
    /// <summary>
    /// Set from GetTime until WaitForRequest finishes, so overlapping GetTime calls do nothing.
    /// </summary>
    private bool _isStartGet = false;
    /// <summary>
    /// Tried in order by Request; the index moves on after any exception, including a receive
    /// timeout.
    /// </summary>
    private string[] servers =
    {
        "nist1-macon.macon.ga.us",
        "nist1-chi.ustiming.org",
        "time.nist.gov",
        "ntp-nist.ldsbc.edu",
        "nist1-la.ustiming.org",
        "time.windows.com",
        "nist1-ny.ustiming.org"
    };

    /// <summary>
    /// Accumulated seconds away that CheckHarvest found to reach timeget; GetHarvest pays out from
    /// it.
    /// </summary>
    private double _timeoutgame = 0;
    private bool _tutorial = false;

    /// <summary>
    /// True only after a reply has been decoded in the current sync; false while a sync runs and
    /// after one fails.
    /// </summary>
    public bool IsGetTime
    {
        get
        {
            return _isCanGetTime;
        }
    }

    public void ReturnGame()
    {
        ShowBtHarvest(false);
    }

    void Awake()
    {
        _start = true;
    }
    /// <summary>
    /// Reads the notification setting, treating a never-saved setting as on, then starts a time
    /// fetch and the once-per-second save loop. haveSystemTime records whether SystemDate was ever
    /// saved, which WaitForRequest uses to tell a first run from a return.
    /// </summary>
    void Start()
    {
        staticScripts = this;
        haveSystemTime = PlayerPrefs.HasKey("SystemDate");
        if (PlayerPrefs.HasKey(Common.KeyNotification))
        {
            if (PlayerPrefs.GetInt(Common.KeyNotification) == 1)
            {
                OnNotification = true;
            }
            else
            {
                OnNotification = false;
            }
        }
        else
        {
            OnNotification = true;
        }
        GetTime();
        StartCoroutine(SaveDataDate());
        EventManager.Instance.AddListener(EVENT_TYPE.RETURN_GAME, this);
        if (OnNotification)
        {
            // The three reminders are scheduled only once tutorial 6 has been recorded; cancelling
            // first leaves only these three pending after each launch.
            if (PlayerPrefs.HasKey(Common.KeyTutorial6))
            {
                SA_Singleton<UM_NotificationController>.instance.CancelAllLocalNotifications();
                SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification(ChangeLang.GetTitle(), ChangeLang.GetCommon("901"), 43200);
                SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification(ChangeLang.GetTitle(), ChangeLang.GetCommon("902"), 86400);
                SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification(ChangeLang.GetTitle(), ChangeLang.GetCommon("903"), 172800);

            }
        }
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
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
        }
        else
        {
            if (!_start)
                GetTime();
            _start = false;
        }
    }
    void GetTime()
    {

        // Order matters: timePlayGame and ntpDateSave must be set before the worker starts,
        // because SaveTime extrapolates from them while no reply has arrived.
        if (!_isStartGet)
        {
            _isStartGet = true;
            timePlayGame = Time.realtimeSinceStartup;
            GetDateSave();
            SyncDate();
        }
    }

    IEnumerator SaveDataDate()
    {
        while (true)
        {
            // WaitForSeconds uses scaled game time, so the save rate follows Time.timeScale.
            yield return new WaitForSeconds(1);
            SaveTime();
        }
    }

    /// <summary>
    /// Unlike Start, this stores nothing in PlayerPrefs; it only reschedules or cancels, and only
    /// after tutorial 6.
    /// </summary>
    public void TurnOnNotification(bool b)
    {
        OnNotification = b;
        if (PlayerPrefs.HasKey(Common.KeyTutorial6))
        {
            if (OnNotification)
            {

                SA_Singleton<UM_NotificationController>.instance.CancelAllLocalNotifications();
                SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification(ChangeLang.GetTitle(), ChangeLang.GetCommon("901"), 43200);
                SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification(ChangeLang.GetTitle(), ChangeLang.GetCommon("902"), 86400);
                SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification(ChangeLang.GetTitle(), ChangeLang.GetCommon("903"), 172800);

            }
            else
            {

                SA_Singleton<UM_NotificationController>.instance.CancelAllLocalNotifications();
            }
        }
    }

    public void SyncDate()
    {
        // Only one worker runs at a time; both ready flags are cleared first so IsGetTime reads
        // false until the new reply is decoded.
        if (!threadRunning)
        {
            threadRunning = true;
            _isCanGetTime = false;
            _isCanGetTime1 = false;
            thread = new Thread(Request);
            thread.Start();
            StartCoroutine(WaitForRequest());
        }
    }

    /// <summary>
    /// Runs on the worker thread and calls no Unity API; it only writes rcvData, _isCanGetTime1 and
    /// threadRunning, which WaitForRequest reads on the main thread.
    /// </summary>
    void Request()
    {
        int id = 0;
        while (true)
        {
            try
            {


                string url = servers[id];
                IPHostEntry hostEntry = System.Net.Dns.Resolve(url);
                // Uses the first resolved address on the standard NTP port 123.
                IPEndPoint ipEndPoint = new IPEndPoint(hostEntry.AddressList[0], 123);
                using UdpClient sock = new UdpClient();

                sock.Connect(ipEndPoint);
                // A server that never answers times out and the next one is asked.
                sock.Client.ReceiveTimeout = 3000;

                // Resets the shared buffer before every attempt, because an earlier attempt may
                // have left a reply in it.
                Initialize();

                sock.Send(rcvData, rcvData.Length);

                rcvData = sock.Receive(ref ipEndPoint);
                _isCanGetTime1 = true;
                threadRunning = false;
                break;

            }
            catch (Exception)
            {
                id++;

                // After the seventh failure, one per listed server, the loop gives up with
                // _isCanGetTime1 still false.
                if (id >= 7)
                {
                    break;
                }
            }
        }

        threadRunning = false;
    }

    void Initialize()
    {
        // 0x1B is the NTP client header: leap indicator 0, version 3, mode 3; the other 47 bytes
        // are zeroed.
        rcvData[0] = 0x1B;
        for (int i = 1; i < 48; i++)
            rcvData[i] = 0;
    }
    IEnumerator WaitForRequest()
    {
        while (threadRunning)
        {
            yield return null;
        }

        // threadRunning goes false both after a reply and after every server failed, so
        // _isCanGetTime1 decides which case this is.
        if (_isCanGetTime1)
        {
            // rcvAppDate marks when the reply was handled, so Date and SaveTime add the realtime
            // elapsed since then to ntpDate.
            rcvAppDate = Time.realtimeSinceStartup;
            ntpDate = new DateTime(1900, 1, 1);
            double high = 0, low = 0;
            // NTP fields are big-endian, so the bytes are reversed for BitConverter on a
            // little-endian device; high is whole seconds since 1900-01-01 and low the fraction.
            high = BitConverter.ToUInt32(new byte[] { rcvData[43], rcvData[42], rcvData[41], rcvData[40] }, 0);
            low = BitConverter.ToUInt32(new byte[] { rcvData[47], rcvData[46], rcvData[45], rcvData[44] }, 0);

            // Example: low 0x80000000 adds about 0.5 s to the whole seconds.
            ntpDate = ntpDate.AddSeconds(high + (low) / 0xFFFFFFFF);
            _isCanGetTime = true;
            SaveTime();
            // Runs once, only in a session where SystemDate was absent at Start: the away seconds
            // go to SkillHeroManager, while the failure branch passes 0 instead.
            if (!haveSystemTime)
            {
                haveSystemTime = true;
                SkillHeroManager.instance.GetTimeStart(GetSecondOutGame());
            }
            StartCoroutine(CheckHarvest());
            videoads.StartAndroid();
        }
        else
        {
            if (!haveSystemTime)
            {
                haveSystemTime = true;
                SkillHeroManager.instance.GetTimeStart(0);
            }
            _isCanGetTime = false;
        }
        // Cleared last so GetTime can start another sync, such as on the next resume.
        _isStartGet = false;
    }
    public DateTime Date
    {
        get
        {
            // Before any reply, both ntpDate and rcvAppDate still hold their default values.
            return ntpDate.AddSeconds(Time.realtimeSinceStartup - rcvAppDate);
        }
    }


    /// <summary>
    /// After a sync, stores the extrapolated network time as NTPTime; without a sync and with no
    /// NTPTime ever saved, stores device UTC as TimeLoCal; otherwise advances ntpDateSave by
    /// realtime since GetTime and rewrites NTPTime. Fields are comma-joined for GetDateSave to
    /// split, while SystemDate always gets device UTC joined with semicolons.
    /// </summary>
    public void SaveTime()
    {


        if (_isCanGetTime)
        {
            DateTime d = ntpDate.AddSeconds(Time.realtimeSinceStartup - rcvAppDate);
            string dataStr = d.Year + "," + d.Month + "," + d.Day + "," + d.Hour + "," + d.Minute + "," + d.Second + string.Empty;
            PlayerPrefs.SetString("NTPTime", dataStr);
        }
        else
        {
            if (!PlayerPrefs.HasKey("NTPTime"))
            {
                DateTime d = DateTime.Now.ToUniversalTime();
                string dataStr = d.Year + "," + d.Month + "," + d.Day + "," + d.Hour + "," + d.Minute + "," + d.Second + string.Empty;
                PlayerPrefs.SetString("TimeLoCal", dataStr);
            }
            else
            {
                DateTime dat = ntpDateSave;
                // Example: ntpDateSave 10:00:00 and 75 s since timePlayGame store 10:01:15.
                dat = ntpDateSave.AddSeconds(Time.realtimeSinceStartup - timePlayGame);
                string dataTime = dat.Year + "," + dat.Month + "," + dat.Day + "," + dat.Hour + "," + dat.Minute + "," + dat.Second + string.Empty;

                PlayerPrefs.SetString("NTPTime", dataTime);
            }
        }
        DateTime today = DateTime.Now.ToUniversalTime();
        string SystemTimeStr = today.Year + ";" + today.Month + ";" + today.Day + ";" + today.Hour + ";" + today.Minute + ";" + today.Second + "";
        PlayerPrefs.SetString("SystemDate", SystemTimeStr);
    }

    /// <summary>
    /// Picks the starting point for away time: saved NTPTime first, then TimeLoCal, then current
    /// device UTC, which makes the away time near zero. Parsing expects six comma-separated
    /// integers in the order SaveTime writes them.
    /// </summary>
    void GetDateSave()
    {

        if (!PlayerPrefs.HasKey("NTPTime"))
        {
            if (PlayerPrefs.HasKey("TimeLoCal"))
            {
                string timesave = PlayerPrefs.GetString("TimeLoCal");
                string[] DateSplit = timesave.Split(',');
                ntpDateSave = new DateTime(int.Parse(DateSplit[0]), int.Parse(DateSplit[1]), int.Parse(DateSplit[2]),
                    int.Parse(DateSplit[3]), int.Parse(DateSplit[4]), int.Parse(DateSplit[5]));
            }
            else
            {
                DateTime d = DateTime.Now;
                ntpDateSave = d.ToUniversalTime();
            }
        }
        else
        {
            string timesave = PlayerPrefs.GetString("NTPTime");
            string[] DateSplit = timesave.Split(',');
            ntpDateSave = new DateTime(int.Parse(DateSplit[0]), int.Parse(DateSplit[1]), int.Parse(DateSplit[2]),
                int.Parse(DateSplit[3]), int.Parse(DateSplit[4]), int.Parse(DateSplit[5]));
        }
    }

    /// <summary>
    /// Seconds between the decoded network time and the time loaded at GetTime, read from ntpDate
    /// as decoded rather than advanced like Date. Example: saved 10:00:00 and fetched 10:05:30 give
    /// 330.
    /// </summary>
    public double GetSecondOutGame()
    {
        double sec = 0;
        DateTime dtEnd = ntpDate;
        TimeSpan dtBetween = dtEnd.Subtract(ntpDateSave);
        sec = dtBetween.TotalSeconds;

        return sec;
    }
    IEnumerator CheckHarvest()
    {
        // The checks run half a second after the reply, and only once tutorial 5 has been
        // recorded.
        yield return new WaitForSeconds(0.5f);
        if (PlayerPrefs.HasKey(Common.KeyTutorial5))
        {
            if (_isCanGetTime && GameManager.staticScripts.GetMemberDps() > 0)
            {
                double timeoutgame = GetSecondOutGame();
                // Away time builds up across sessions in TimeOutGame until GetHarvest resets it;
                // example: a stored 100 plus 90.6 now floors to 190, which reaches timeget 180 and
                // shows the button.
                if (PlayerPrefs.HasKey("TimeOutGame"))
                {
                    double timeoutgamesave = Convert.ToDouble(PlayerPrefs.GetString("TimeOutGame"));
                    timeoutgame += timeoutgamesave;
                }
                timeoutgame = Math.Floor(timeoutgame);
                PlayerPrefs.SetString("TimeOutGame", timeoutgame.ToString());
                if (timeoutgame >= timeget)
                {
                    _timeoutgame = timeoutgame;
                    ShowBtHarvest(true);
                }
                else
                {
                    ShowBtHarvest(false);
                }
            }
            else
            {
                ShowBtHarvest(false);
            }
        }
    }
    /// <summary>
    /// Shows the button for the tutorial; the next Harvest then pays a fixed 3600 seconds instead
    /// of the stored away time.
    /// </summary>
    public void HarvestTutorial()
    {
        _tutorial = true;
        ShowBtHarvest(true);
    }
    public void Harvest()
    {
        if (!_tutorial)
        {
            GetHarvest();
        }
        else
        {
            TutorialScripts.staticScript.CompleteTutorialData(5);
            _tutorial = false;
            // 3600 is below 18000, so this payout is split into 10 coins.
            double timeoutgame = 3600;
            if (timeoutgame > 0)
            {
                double hp = CreateBox.staticScripts.CalHpValue(CreateBox.staticScripts.StageNumber);
                double dps = GameManager.staticScripts.GetMemberDps();
                double moneyBox = CreateBox.staticScripts.CalCoinValue(CreateBox.staticScripts.StageNumber);

                double coin = timeoutgame / ((hp / dps * 1.5) + 1) * moneyBox;
                int showNumber = 10;
                if (timeoutgame > 18000)
                {
                    showNumber = (int)timeoutgame / 3600;
                }
                if (showNumber > 0)
                {
                    coin = Math.Floor(coin / showNumber);
                    StartCoroutine(startShow(showNumber, coin));
                }
            }
        }
    }
    void GetHarvest()
    {
        // Caps the payout at one day and turns a non-positive value into timeget seconds;
        // TimeOutGame is zeroed so the paid time is not counted again.
        if (_timeoutgame > 3600 * 24)
        {
            _timeoutgame = 3600 * 24;
        }
        if (_timeoutgame <= 0)
        {
            _timeoutgame = timeget;
        }
        PlayerPrefs.SetString("TimeOutGame", "0");
        double hp = CreateBox.staticScripts.CalHpValue(CreateBox.staticScripts.StageNumber);
        double dps = GameManager.staticScripts.GetMemberDps();
        double moneyBox = CreateBox.staticScripts.CalCoinValue(CreateBox.staticScripts.StageNumber);

        // Each box is counted as taking hp/dps*1.5 + 1 seconds to break, so coin is boxes broken
        // times coins per box. Example: 3600 s with hp 100 and dps 50 gives 3600 / 4 = 900 boxes.
        double coin = _timeoutgame / ((hp / dps * 1.5) + 1) * moneyBox;
        int showNumber = 10;
        // Up to 18000 s the reward shows as 10 coins; beyond that, one coin per whole hour, so
        // 86400 s gives 24, each carrying floor(total / count).
        if (_timeoutgame > 18000)
        {
            showNumber = (int)_timeoutgame / 3600;
        }
        if (showNumber > 0)
        {
            coin = Math.Floor(coin / showNumber);
            StartCoroutine(startShow(showNumber, coin));
        }
    }

    /// <summary>
    /// Spawns one pooled coin per frame at the button, then hides the button after the last one.
    /// </summary>
    IEnumerator startShow(int x, double coin)
    {
        int i = 0;
        while (i < x)
        {
            GameObject coin1 = PoolCoin.staticScripts.GetCoin();
            coin1.GetComponent<CoinScripts>().coin = coin;
            coin1.transform.position = BtHarvest.transform.position;
            coin1.GetComponent<CoinScripts>().AddForce1(true);
            coin1.SetActive(true);
            i++;
            yield return null;
        }
        ShowBtHarvest(false);
    }
    private void ShowBtHarvest(bool isShow)
    {
        if (isShow)
        {
            BtHarvest.SetActive(true);
        }
        else
        {
            BtHarvest.SetActive(false);
        }
    }
}

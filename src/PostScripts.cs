/*
 * Runs a timed reward popup: a post button appears after a random 240 to 479 seconds of play, and
 * pressing it picks a reward of gold, rubies, a temporary skill, or an offer to watch a video for
 * rubies. CouroutinePost ticks the timer, StartPost and the Random methods fill _goldGet, _rubyGet
 * or _skillGet and set up the popup buttons, and GetValue pays out and restarts the timer. Video
 * and share callbacks arrive through static events and switch the popup to its claim button. The
 * video offer is shown at most once per 20 minutes of network time, tracked in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

using TMPro;
using System.Collections.Generic;
using UnityEngine.UI;
public class PostScripts : MonoBehaviour, IListener
{
    public Text txtNotify;
    public GameObject BtGet;
    public GameObject BtWathVideo;
	public GameObject BtOff;
    public GameObject BtFb;
    public GameObject BtTwitter;
    public TextMeshProUGUI txtValue;
    public GameObject BoardNotify;
     public GameObject BtPost;
	public Image iconGet;
	public Sprite iconGold;
	public Sprite iconRuby;
	SkillAutoDig _skillGet;
	bool _isSkill = false;
	double _goldGet;
	double _rubyGet;
    public VideoAdManager videoAds;
    private string statustwitter;
	/// <summary>
	/// Set in Start to the last instance that started; other scripts reach the popup through it.
	/// </summary>
	public static PostScripts staticScripts;
    private int timePostMin = 240;
    private int timePostMax = 480;
	private bool isCompleteTutorial;

	#region timepost

    private float currentTime = 0;
    private float timePost = 0;
    private bool isStartNewPost;

	#endregion
    void Start()
    {        
		staticScripts = this;
		// Without the tutorial key the timer stays idle until StartCoroutinePost runs, for example
		// from GetValue after the tutorial's own post, which PostTutorial shows directly.
		if(PlayerPrefs.HasKey(Common.KeyTutorial4))
		{
			isCompleteTutorial = true;
			StartCoroutinePost();
		}	
        StartCoroutine(CouroutinePost());
        VideoAdManager.OnCompleteVideo += HandleOnCompleteVideo;
        ShareControl.OnShare += HandleOnShare;
		EventManager.Instance.AddListener(EVENT_TYPE.RETURN_GAME, this);
    }
    /// <summary>
    /// Removes the static event handlers so a destroyed instance is no longer called.
    /// </summary>
    void OnDestroy()
    {
        VideoAdManager.OnCompleteVideo -= HandleOnCompleteVideo;
        ShareControl.OnShare -= HandleOnShare;
    }

    /// <summary>
    /// Counts in 5-second steps, so the button shows at the first multiple of 5 at or above
    /// timePost: a timePost of 243 shows it after 245 seconds.
    /// </summary>
    IEnumerator CouroutinePost()
    {
        while(true)
        {
            yield return new WaitForSeconds(5);
            if(isStartNewPost)
            {
                currentTime += 5;
                if (currentTime >= timePost)
                {
                    BtPost.SetActive(true);
                    isStartNewPost = false;
                }
            }
        }
    }

    void StartCoroutinePost()
    {
        // The integer overload of Random.Range excludes the maximum, so timePost falls between 240
        // and 479.
        timePost = Random.Range(timePostMin, timePostMax);
        currentTime = 0;
        isStartNewPost = true;
    }
	public void OnEvent (EVENT_TYPE Event_Type, Component Sender, object Pram = null)
    {
        switch(Event_Type)
        {
            case EVENT_TYPE.RETURN_GAME:
                ReturnGame();
                break;
        }
    }
    
    void HandleOnShare(int value)
    {
        // 2 is the code PostScreenshot passes to StartShare; the screenshot texture is freed and
        // the popup switches to the claim button.
        if (value == 2)
        {
            Destroy(tex);
            BoardNotify.SetActive(true);
            BtFb.SetActive(false);
            BtTwitter.SetActive(false);
            BtOff.SetActive(false);
            BtGet.SetActive(true);
            BtWathVideo.SetActive(false);
        }
    }
	int stage;
    void HandleOnCompleteVideo(bool sucess, int type, int value)
    {
        // The reward values were already set by the offer that led to the video. This only swaps
        // the popup to the claim button; a video closed early or failed restarts the post timer.
        if (sucess)
        {
            ShowGet();
        }
        else
        {
            StartCoroutinePost();
        }
    }

    public void ReturnGame()
    {
        BtPost.SetActive(false);
        StartCoroutinePost();
    }

    public void PostTutorial()
    {
        BtPost.SetActive(true);
    }

    public void StartPost()
    {
		// stage is also read later by the gold reward methods, so it must be set before any reward
		// is chosen.
		stage = CreateBox.staticScripts.StageNumber;
		BtPost.SetActive(false);
        if(ReturnGameScripts._numberReturn > 0)
        {
            RandomAllReward();
        }
		else if (stage >= 10 && stage < 11)
		{
			RewardGold();
		}
		else
		{
			RandomAllReward();
		}
		if(!isCompleteTutorial)
		{
			TutorialScripts.staticScript.NextStep();
		}
	}

	void RandomAllReward()
    {
		// Without network time the video offer is never made, and a random reward is given
		// instead.
		bool isHaveTime = GetTimeNTP.staticScripts.IsGetTime;
		System.DateTime datentp = GetTimeNTP.staticScripts.Date;
		bool isConditionReward = false;
        if(isHaveTime)
        {
            if (PlayerPrefs.HasKey("TimeShowAds"))
            {
                string timeshow = PlayerPrefs.GetString("TimeShowAds");
                string[] lt = timeshow.Split(',');
                // Reads back the six comma-separated fields written by WatchVideoRuby in year,
                // month, day, hour, minute, second order.
                System.DateTime dtshow = new System.DateTime(int.Parse(lt[0]), int.Parse(lt[1]), int.Parse(lt[2]), int.Parse(lt[3]), int.Parse(lt[4]), int.Parse(lt[5]));
                if (datentp.Subtract(dtshow).TotalMinutes >= 20)
                {
                    isConditionReward = true;
                }
            }
            else
            {
                isConditionReward = true;
            }
        }
        if(isConditionReward)
        {
            RandomCondition(datentp);
        }   
        else     
        {
            RandomNotCondition();
        }
    }

    void RandomNotCondition()
    {
        // 0 gives rubies, 1 gives gold, and every other value tries a skill.
        int value = Common.RandomInt(0, 3);
        switch(value)
        {
            case 0:
                RewardRuby();
                break; 
            case 1:
                RewardGold();
                break;
            default:
                RandomSkill();
                break;
        }
    }

    void RandomCondition(System.DateTime datentp)
    {
        if (videoAds.IsReadyVideo())
        {
			WatchVideoRuby(datentp);
        }
        else
        {
            // When no video is loaded, one is requested for later and gold is given now, so the
            // press still pays out.
            videoAds.RequestVieo();
            RewardGold();
        }
    }
	void WatchVideoRuby (System.DateTime datentp)
	{
		_isSkill = false;
		_rubyGet = 20;
		_goldGet = 0;
		iconGet.sprite = iconRuby;
		BoardNotify.SetActive(true);
		BtFb.SetActive(false);
		BtTwitter.SetActive(false);
		BtOff.SetActive(true);
		BtGet.SetActive(false);
		BtWathVideo.SetActive(true);
		txtValue.text = ConvertToDisplay.ConvertDisplay(_rubyGet);
		txtNotify.text = ChangeLang.GetCommon("4102");
		// Saving the offer time starts the 20-minute wait checked in RandomAllReward, whether or
		// not the video is then watched.
		string timeshow = datentp.Year + "," + datentp.Month + "," + datentp.Day + "," + datentp.Hour + "," + datentp.Minute + "," + datentp.Second;
        PlayerPrefs.SetString("TimeShowAds", timeshow);
	}
	void WatchVideoGold(System.DateTime datentp)
{
		_isSkill = false;
		_rubyGet = 0;
		_goldGet = CreateBox.staticScripts.CalCoinValue(stage);
		// Same base as RewardGold but multiplied by 50 instead of 10.
		_goldGet = _goldGet*50f;
		_goldGet = System.Math.Floor(_goldGet);
		iconGet.sprite = iconGold;
		BoardNotify.SetActive(true);
		BtFb.SetActive(false);
		BtTwitter.SetActive(false);
		BtOff.SetActive(true);
		BtGet.SetActive(false);
		BtWathVideo.SetActive(true);
		txtValue.text = ConvertToDisplay.ConvertDisplay(_goldGet);
		txtNotify.text = ChangeLang.GetCommon("4102");
		string timeshow = datentp.Year + "," + datentp.Month + "," + datentp.Day + "," + datentp.Hour + "," + datentp.Minute + "," + datentp.Second;
		PlayerPrefs.SetString("TimeShowAds", timeshow);
	}
	void ShowShare()
    {
		_isSkill = false;
		_rubyGet = 20;
		_goldGet = 0;
		iconGet.sprite = iconRuby;
		BoardNotify.SetActive(true);
		BtFb.SetActive(true);
		BtTwitter.SetActive(true);
		BtOff.SetActive(true);
		BtGet.SetActive(false);
		BtWathVideo.SetActive(false);
		txtValue.text = ConvertToDisplay.ConvertDisplay(_rubyGet);
		txtNotify.text = ChangeLang.GetCommon("4103");
    }

    void RandomSkill()
    {
		// When no skill is returned, gold and rubies each have an even chance instead.
		SkillAutoDig skill = SkillHeroManager.instance.GetSkillPost();
		if (skill == null)
		{
			int value = Common.RandomInt(0, 2);
			if (value == 0)
			{
				RewardGold();
			}
			else
			{
				RewardRuby();
			}
		}
		else
		{
			ShowGetSkill(skill);
		}
	}
	void ShowGetSkill(SkillAutoDig skill)
	{
		_isSkill = true;
		// ShowGet only sets the buttons, so the icon and texts set after it are not overwritten.
		ShowGet();
		txtValue.text = "30s";
		// SkillId is treated as a 1-based number: skill "1" uses lstSpriteSkill[0].
		int index = int.Parse(skill.SkillId);
		index -= 1;
		iconGet.sprite = lstSpriteSkill[index];
		_skillGet = skill;
		txtNotify.text = ChangeLang.GetCommon("4104");
	}
    void RewardGold()
    {
		_isSkill = false;
		_rubyGet = 0;
		// Ten times the stage coin value, rounded down: a value of 12.34 gives 123.4, floored to
		// 123.
		_goldGet = CreateBox.staticScripts.CalCoinValue(stage);
		_goldGet = _goldGet * 10f;
		_goldGet = System.Math.Floor(_goldGet);
		_rubyGet = 0;
		iconGet.sprite = iconGold;
		ShowGet();
		iconGet.sprite = iconGold;
        txtValue.text = ConvertToDisplay.ConvertDisplay(_goldGet);
		txtNotify.text = ChangeLang.GetCommon("4101");
    }

    void RewardRuby()
    {
		_isSkill = false;
		_goldGet = 0;
		_rubyGet = 5;
		iconGet.sprite = iconGold;
		ShowGet();
		iconGet.sprite = iconRuby;
		txtValue.text = ConvertToDisplay.ConvertDisplay(_rubyGet);
		txtNotify.text = ChangeLang.GetCommon("4101");
    }

    public void ShowGet()
    {
        BoardNotify.SetActive(true);
        BtFb.SetActive(false);
        BtTwitter.SetActive(false);
        BtOff.SetActive(false);
        BtGet.SetActive(true);
        BtWathVideo.SetActive(false);
    }

	public List<Sprite> lstSpriteSkill;

	/// <summary>
	/// Pays the stored reward, marks tutorial step 4 done and restarts the post timer; the 30
	/// passed to ActiveSkill matches the "30s" shown in ShowGetSkill.
	/// </summary>
	public void GetValue()
	{
		BoardNotify.SetActive(false);
		if (_isSkill)
		{
			_skillGet.ActiveSkill(30);
		}
		else
		{
			GetGold();
			GetRuby();
		}
		TutorialScripts.staticScript.CompleteTutorialData(4);
		StartCoroutinePost();
    }

	void GetGold()
	{
		if (_goldGet > 0)
		{
			// Integer Range excludes 16, so gold is split into 10 to 15 coins; amounts under 15
			// use one coin per unit instead.
			int value = UnityEngine.Random.Range(10, 16);
			if (_goldGet < 15)
			{
				value = (int)_goldGet;
			}
			double minuCoinValue = _goldGet / (double)value;
			for (int i = 0; i < value; i++)
			{
				GameObject obj = PoolCoin.staticScripts.GetCoin();
				if (i == value - 1)
				{
					// The last coin takes whatever the equal shares lost to rounding, so the coins
					// add up to _goldGet: 100 over 12 coins gives 8.333… each, with the remainder
					// added to the final one.
					minuCoinValue += _goldGet - minuCoinValue * (double)value;
				}
				obj.GetComponent<CoinScripts>().coin = minuCoinValue;
				// Each pickup is placed at (0, -1, 0) before it is activated.
				obj.transform.position = Vector3.zero - new Vector3(0, 1f, 0);
				obj.SetActive(true);
			}
		}
	}

	void GetRuby()
	{
		if (_rubyGet > 0)
		{
			// Spawns one ruby pickup per ruby, each worth 1, so 20 rubies means 20 objects.
			int value = (int)_rubyGet;
			for (int i = 0; i < value; i++)
			{
				GameObject obj = PoolCoin.staticScripts.GetRuby();
				obj.GetComponent<RubyScripts>().coin = 1;
				obj.transform.position = Vector3.zero - new Vector3(0, 1f, 0);
				obj.SetActive(true);
			}
		}
	}

    public void StartWatchVideo()
    {
        BoardNotify.SetActive(false);      
        // The result arrives later through HandleOnCompleteVideo, which either shows the claim
        // button or restarts the timer.
        videoAds.ShowVideoAd();
    }

    public void OffPopup()
    {
        BoardNotify.SetActive(false);
        // Closing the popup gives up the reward but still schedules the next post.
        StartCoroutinePost();
    }

    public void ShareTwitter()
    {
        BoardNotify.SetActive(false);
        StartCoroutine(PostScreenshot(false));
    }

    public void ShareFb()
    {
        BoardNotify.SetActive(false);
        StartCoroutine(PostScreenshot(true));
    }

    /// <summary>
    /// Kept as a field so HandleOnShare can destroy the texture once sharing reports back.
    /// </summary>
    Texture2D tex;

    IEnumerator PostScreenshot(bool _isfb)
    {
        // Waiting for the end of the frame lets ReadPixels copy the fully rendered screen.
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        ShareControl.instance.StartShare(tex, 2, _isfb);       
    }


   
}

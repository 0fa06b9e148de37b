/*
 * Runs a skill button through an active phase and then a cooldown. ActiveSkill computes the
 * boosted value and duration and hands them to SkillHeroManager. Update counts down the active
 * time, pausing with the game, and then OffSkill starts the cooldown. The remaining cooldown is
 * saved to PlayerPrefs once a second under "TimeSkill"+SkillId. On start, the saved "SystemDate"
 * and that value are used to subtract time spent outside the game, so a cooldown either resumes or
 * ends.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System;

public class SkillAutoDig : MonoBehaviour,IListener
{
    public string SkillId;
    public string SkillName;
    public float ValueDefault;
    public float MinValue;
    public float SkillValue = 2;
    public float EffectTime=30;
    public float CooldownTime=60;

    private float currentTime;
    private float totalTime;
    public TextMeshProUGUI txtTime;
    public Text txtSkillPost;

    float currentframe;
    /// <summary>
    /// Cooldown seconds are saved to PlayerPrefs once per this many seconds.
    /// </summary>
    float framSave = 1;
    bool _isActive;
    bool _isCooldown;
    public Image ImgBt,ImgCooldown;
    public Sprite spriteRecovery,spriteGray,spriteNormal;

    public SkillType TimeDown;
    public SkillType TimeUp;
    public SkillType ChangeValueSkillValue;
    public bool TapActive;
    float currentTimePost;
    float currentTime1;

    float defaultvalue;
    bool _isPost;
    private DateTime datvSave;
    private double timeOutGame;
    void Start()
    {
        EventManager.Instance.AddListener(EVENT_TYPE.GAME_PAUSE, this);
        isPauseGame = false;
        _isPost = false;
        _isActive = false;
        _isCooldown = false;
        txtTime.text = string.Empty;
        if (PlayerPrefs.HasKey("SystemDate"))
        {
            string dd = PlayerPrefs.GetString("SystemDate");
            // The date is six ';'-separated integers (year, month, day, hour, minute, second). A
            // malformed string makes int.Parse throw.
            string[] parts = dd.Split(';');
            int year = int.Parse(parts[0]);
            int month = int.Parse(parts[1]);
            int day = int.Parse(parts[2]);
            int hour = int.Parse(parts[3]);
            int min = int.Parse(parts[4]);
            int sec = int.Parse(parts[5]);
            datvSave = new DateTime(year, month, day, hour, min, sec);
            // The saved fields are used as they are and compared with the current UTC time to get
            // the seconds spent out of the game.
            DateTime tt = DateTime.Now.ToUniversalTime();
            TimeSpan span = tt.Subtract(datvSave);
            timeOutGame = span.TotalSeconds;
            GetTimeStart(timeOutGame);
        }
    }
    bool isPauseGame;
    public void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Pram = null)
    {
        switch (Event_Type)
        {
            case EVENT_TYPE.GAME_PAUSE:
                isPauseGame = (bool)Pram;
                break;
        }
    }
    /// <summary>
    /// Clears every phase flag without touching timers, sprites or saved values.
    /// </summary>
    public void StopSkill()
    {
        _isCooldown = false;
        _isPost = false;
        _isActive = false;
    }
    /// <summary>
    /// Resets the skill fully: it clears the saved cooldown, returns SkillValue to MinValue and
    /// hides the button.
    /// </summary>
    public void ReturnGame()
    {
        UseSkill();
        _isCooldown = false;
        _isPost = false;
        _isActive = false;
        txtTime.text = string.Empty;
        ImgCooldown.fillAmount = 1;
        PlayerPrefs.SetInt("TimeSkill" + SkillId, 0);
        SkillValue = MinValue;
        gameObject.SetActive(false);
    }
    void Update()
    {
        // The cooldown counts down even while the game is paused, unlike the active phase below.
        if (_isCooldown)
        {
            currentTime -= Time.deltaTime;
            // The fill rises as time passes. With 60 seconds total and 15 left, it is 0.75.
            ImgCooldown.fillAmount = 1 - (currentTime / totalTime);
            currentframe += Time.deltaTime;
            if (currentframe >= framSave)
            {
                ShowTime(currentTime);
                currentframe = 0;
                SaveTime();
            }
            if (currentTime <= 0)
            {
                UseSkill();
                txtTime.text = string.Empty;
                _isCooldown = false;
                PlayerPrefs.SetInt("TimeSkill" + SkillId, 0);
            }
        }
        if (_isActive)
        {
            if (!isPauseGame)
            {
                // During the active phase the fill falls from 1 to 0 as time runs out.
                ImgCooldown.fillAmount = (currentTime / totalTime);
                currentTime -= Time.deltaTime;
                ShowTime(currentTime);
                if (currentTime <= 0)
                {
                    OffSkill();
                }
            }
        }
    }
    /// <summary>
    /// Truncates to whole seconds, so 75.8 shows as "01:15".
    /// </summary>
    void ShowTime(float time1)
    {
        int time = (int)time1;
        int minutes = time / 60;
        int seconds = time % 60;
        txtTime.text = string.Format("{0:00}:{1:00}", minutes, seconds);
    }
    void SaveTime()
    {
        PlayerPrefs.SetInt("TimeSkill" + SkillId, (int)currentTime);
    }
    float currentTimePlay;
    /// <summary>
    /// Update does not run while the app is suspended. On resume, the real time spent away is
    /// subtracted from a running cooldown.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (_isCooldown)
            {
                currentTimePlay = Time.realtimeSinceStartup;
            }
        }
        else
        {
            if (_isCooldown)
            {
                currentTime = currentTime - (Time.realtimeSinceStartup - currentTimePlay);
            }
        }
    }
    
    /// <summary>
    /// Skipped during an active phase.
    /// </summary>
    public void GetTimeStart(double offlineSeconds)
    {
        if (!_isActive)
        {
            if (PlayerPrefs.HasKey("TimeSkill" + SkillId))
            {
                float temp = PlayerPrefs.GetInt("TimeSkill" + SkillId);
                if (temp > 0)
                {
                    // With 40 seconds saved and 15 seconds offline, the cooldown resumes with 25
                    // left. With 50 seconds offline, the saved value is cleared instead.
                    if (offlineSeconds < temp)
                    {
                        currentTime = temp - (float)offlineSeconds;
                        PlayerPrefs.SetInt("TimeSkill" + SkillId, (int)currentTime);
                        // totalTime comes from the saved full cooldown so that the fill ratio
                        // continues correctly.
                        totalTime = PlayerPrefs.GetInt("TimeCooldown" + SkillId);
                        currentTimePlay = Time.realtimeSinceStartup;
                        _isActive = false;
                        _isCooldown = true;
                        Recovery();
                    }
                    else
                    {
                        PlayerPrefs.SetInt("TimeSkill" + SkillId, 0);
                        txtTime.text = string.Empty;
                        _isCooldown = false;
                        ImgCooldown.fillAmount = 1;
                        UseSkill();
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("TimeSkill" + SkillId, 0);
                    txtTime.text = string.Empty;
                    _isCooldown = false;
                    ImgCooldown.fillAmount = 1;
                    UseSkill();
                }
            }
        }
    }
    public void ActiveSkill()
    {
		if (!_isPost&&!_isActive&&!_isCooldown)
		{
			#region Active
			SoundScripts.Sound.PlaySkill(int.Parse(SkillId)-1);
			BgMusic.Sound.UseSkill(true);
            TapActive = true;
            #region Achivement
            AchivementManager.staticScripts.UpdateValueAchive(AchiveType.UseSkillTimes, 1, true);
            #endregion
            // Only activates when no post, active or cooldown phase is running.
            float valueSkill = SkillValue;
            float bonus = GameManager.staticScripts.GetValueSkill(ChangeValueSkillValue);
            // A skill-value bonus of 0.5 turns 2 into 3.
            valueSkill = SkillValue + SkillValue * bonus;
            // The TimeUp value is scaled to whole extra seconds: 0.15 becomes 15, making the
            // active phase 45 seconds with an EffectTime of 30.
            float timeup = GameManager.staticScripts.GetValueSkill(TimeUp);
            timeup = timeup * 100;
            timeup = Mathf.Floor(timeup);
            float timeDown = GameManager.staticScripts.GetValueSkill(TimeDown);
            currentTime = EffectTime + timeup;
            totalTime = currentTime;
            // TimeDown shortens the cooldown by a fraction, so 0.25 of 60 leaves 45 seconds.
            float cooldown = CooldownTime - timeDown * CooldownTime;
            // The cooldown is saved already at activation, so a restart during the active phase
            // resumes as a cooldown.
            PlayerPrefs.SetInt("TimeSkill" + SkillId, (int)cooldown);
            PlayerPrefs.SetInt("TimeCooldown" + SkillId, (int)cooldown);
            SkillHeroManager.instance.ActivePostSkill(SkillId, valueSkill);
			_isActive = true;
			_isCooldown = false;
			UseSkill();
			#endregion
		}
    }
    /// <summary>
    /// Marks a post phase without starting the active phase. While SkillValue still equals
    /// MinValue, the value sent is ValueDefault plus the offset, otherwise SkillValue plus the
    /// offset.
    /// </summary>
    public void ActiveSkill(float time)
    {
        
        _isPost = true;
        float temp = 1;
        // Skill "3" gets an offset of 0.02 instead of 1.
        if (SkillId == "3")
        {
            temp = 0.02f;
        }
        if (SkillValue == MinValue)
        {
            SkillHeroManager.instance.ActivePostSkill(time,this, ValueDefault + temp);
        }
        else
        {
            SkillHeroManager.instance.ActivePostSkill(time, this, SkillValue + temp);
        }
    }
    /// <summary>
    /// The cooldown phase does not count as busy here.
    /// </summary>
    public bool IsBusy()
    {
        if(_isPost||_isActive)
        {
            return true;
        }
        return false;
    }
    public void OffSkill1()
    {
        _isPost = false;
    }
    /// <summary>
    /// Recomputes the cooldown with the current TimeDown value, saves it, switches to the cooldown
    /// phase and notifies SkillHeroManager with MinValue.
    /// </summary>
    public void OffSkill()
    {
        float timeDown = GameManager.staticScripts.GetValueSkill(TimeDown);
        currentTime = CooldownTime - timeDown * CooldownTime;
        totalTime = currentTime;
        PlayerPrefs.SetInt("TimeSkill" + SkillId, (int)currentTime);
        PlayerPrefs.SetInt("TimeCooldown" + SkillId, (int)totalTime);
        Recovery();
        TapActive = false;
        SkillHeroManager.instance.OffSkill(SkillId, MinValue);
        ChangeDefaultBgMusic();
        _isActive = false;
        _isCooldown = true;
        currentTimePlay = Time.realtimeSinceStartup;
    }
    /// <summary>
    /// Background music returns to normal only when SkillHeroManager reports that every skill
    /// effect has ended.
    /// </summary>
    void ChangeDefaultBgMusic()
    {
        if (SkillHeroManager.instance.IsAllEndEffect())
        {
            BgMusic.Sound.UseSkill(false);
        }
    }
    /// <summary>
    /// Recovery and UseSkill both gray the button and differ only in the cooldown image's sprite.
    /// </summary>
    void Recovery()
    {
       ImgBt.sprite = spriteGray;
       ImgCooldown.sprite = spriteRecovery;
    }
    void UseSkill()
    {
       ImgBt.sprite = spriteGray;
       ImgCooldown.sprite = spriteNormal;
    }
    /// <summary>
    /// Also clears the pause flag, so a newly shown skill is not held paused.
    /// </summary>
    public void UnLockSkill(bool isUnlock, float value)
    {
        isPauseGame = false;
        gameObject.SetActive(isUnlock);
        SkillValue = value;
    }
}

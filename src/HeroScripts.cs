/*
 * Drives one hero: it derives DPS and level-up cost from the level, buys levels with coins, turns
 * screen taps and an auto-dig timer into damage on the current block, and moves the hero along its
 * jump path. InitStart reads base DPS and base cost from a JSON entry and the saved level.
 * CalculaterMember then builds DPS into DPS1 (DPS skill bonuses) and DPS2 (plus a share of member
 * DPS). UpdateCost prepares the next purchase, either one level or as many levels up to the next
 * evolve level as coins cover, and LevelUp spends what it prepared. Coin, language, pause, popup
 * and reset notifications keep these values current.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

public class HeroScripts : MonoBehaviour,IListener
{
    public List<GameObject> lstPopup;
    public string MemberId;
    public string NameMember;
    /// <summary>
    /// DPS1 is the base DPS after the hero and all-member DPS bonuses. DPS2 adds the damage-up
    /// share of member DPS and is the damage each tap deals.
    /// </summary>
    double DPS1;
    double DPS2;
    public static HeroScripts staticScripts;

    public int GetLevel
    {
        get { return Level; }
    }

    public double GetDps
    {
        get { return DPS2; }
    }

    public Transform posEffect;

    public iTweenPath path;
    public GameObject ParentPath;
    /// <summary>
    /// Start places path1 from the iTween path nodes. path2 is a snapshot of their world positions,
    /// taken when a jump ends, and is the route the floating damage text follows.
    /// </summary>
    public Transform[] path1 = new Transform[5];
    Vector3[] path2 = new Vector3[5];

    Vector3 vectorjump;
    bool _jump;

    bool _isNormalLvUp=true;

    /// <summary>
    /// The Cost1, CostAfter1 and _levelUp fields serve one-level mode; Cost2, CostAfter2 and
    /// _levelUp1 serve multi-level mode. The "After" values have skill cost reductions applied, and
    /// a CostAfter1 of 0 marks the one-level data as needing recomputation.
    /// </summary>
    double Cost1;
    double CostAfter1;
    int _levelUp;
    double Cost2;
    double CostAfter2;
    int _levelUp1;

    /// <summary>
    /// Set only while a cost is being computed. UpdateCost and LevelUp skip while it is set.
    /// </summary>
    bool _isCal;

    int levelEvoNext;
    float lastTap;

    public DetailHero detailHero;
    public MemberItem memberItem;

    bool _isLoaded;
    bool _isreturned;
    bool isPauseGame;

    public SkillHeroManager skillHeroManager;
    bool isCompleteTutorial2;
    void Start()
    {
        staticScripts = this;
        isPauseGame = false;
        isCompleteTutorial2 = PlayerPrefs.HasKey(Common.KeyTutorial2);
        _isreturned = PlayerPrefs.HasKey(Common.KeyReturnStore);
        skillHeroManager = gameObject.GetComponent<SkillHeroManager>();
        for (int i = 0; i < path.nodeCount; i++)
        {
            // The path must have no more nodes than path1 holds (5). Each node is placed relative
            // to ParentPath and shifted one unit left on x.
            path1[i].position = path.nodes[i] - ParentPath.transform.position-new Vector3(1,0,0);
        }
        // These two static delegates are removed in OnDestroy, so a destroyed hero stops receiving
        // them.
        ChangeLang.OnChangeLanguage += HandleOnChangeLanguage;
        ScoreManager.OnChangeCoinValue += HandleOnChangeCoin;
        EventManager.Instance.AddListener(EVENT_TYPE.RETURN_GAME, this);
        EventManager.Instance.AddListener(EVENT_TYPE.UPDATE_COIN, this);
        EventManager.Instance.AddListener(EVENT_TYPE.GAME_PAUSE, this);
        EventManager.Instance.AddListener(EVENT_TYPE.SHOW_POPUP, this);
    }
    void OnDestroy()
    {
        ChangeLang.OnChangeLanguage -= HandleOnChangeLanguage;
        ScoreManager.OnChangeCoinValue -= HandleOnChangeCoin;
    }

    bool isShowPopup;
    public void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Pram = null)
    {
        switch (Event_Type)
        {
            case EVENT_TYPE.RETURN_GAME:
                ReturnGame();
                break;
            case EVENT_TYPE.UPDATE_COIN:
                // The payload must be a bool: true selects one-level mode and false selects
                // multi-level mode.
                UpdateCost((bool)Pram);
                break;
            case EVENT_TYPE.GAME_PAUSE:
                isPauseGame = (bool)Pram;
                break;
            case EVENT_TYPE.SHOW_POPUP:
                isShowPopup = (bool)Pram;
                break;
        }
    }
    void HandleOnChangeLanguage(int id)
    {
        NameMember = ChangeLang.GetText(Common.Member_Id,MemberId);
        memberItem.UpdateLanguage(NameMember);
    }

    void HandleOnChangeCoin(double value, bool normallvup)
    {
        UpdateCost(normallvup);
    }

    void ReturnGame()
    {
        _jump = false;
        // A game reset returns the hero to level 1, recomputes everything and overwrites the saved
        // level.
        Level = 1;
        CalculaterMember();
        UpdateCost(_isNormalLvUp);
        SaveData();
        skillHeroManager.ReturnGame();
        BgMusic.Sound.UseSkill(false);
    }

	/// <summary>
	/// Entries 1 and 2 of j hold base DPS and base cost as strings parsed with the invariant
	/// culture, so "1.5" reads the same under any locale. Loading runs once; later calls only
	/// recompute and refresh the member item.
	/// </summary>
	public void InitStart(JSONObject j)
    {
        if (!_isLoaded)
        {
            _isLoaded = true;
            NameMember = ChangeLang.GetText(Common.Member_Id, MemberId);
            DpsBase =Convert.ToDouble(j.list[1].str.ToString(), CultureInfo.InvariantCulture);
            CostBase = Convert.ToDouble(j.list[2].str.ToString(), CultureInfo.InvariantCulture);
            if (PlayerPrefs.HasKey("LvMember"+MemberId))
            {
                Level = int.Parse(PlayerPrefs.GetString("LvMember"+MemberId).ToString());
            }
            else
            {
                Level = 1;
            }
        }
        
        CalculaterMember();
        UpdateCost(_isNormalLvUp);

        memberItem.InitMember(true, this);
        memberItem.UpdateLanguage(NameMember);
        
	}
   
    /// <summary>
    /// At this level cost preparation stops, and the button is shown zeros.
    /// </summary>
    int lvMax=5000;
    /// <summary>
    /// Recomputes the DPS chain for the current level and looks up the next evolve level, which
    /// caps multi-level purchases. It clears all prepared cost data so the next UpdateCost rebuilds
    /// it for the new level.
    /// </summary>
    void CalculaterMember()
    {
        DPS = CalDps(Level);
        DPS1 = CalTotalDps(DPS);
        DPS2 =DpsAfterSkill(DPS1);
        CalSkillHero();
        _levelUp = 0;
        _levelUp1 = 0;

        levelEvoNext = GameManager.staticScripts.GetLevelEvolveNextMember(Level);
        // Zeroing CostAfter1 forces CalOneLevel to recompute, and zeroing CostAfter2 makes
        // CalculaterCost restart its count from zero levels.
        Cost1 = 0;
        Cost2 = 0;
        CostAfter1 = 0;
        CostAfter2 = 0;
        memberItem.UpdateLvUp(Level, DPS2);
        if (Level ==lvMax)
        {
            ShowInforLvUp(0,0,0);
        }
        AchivementManager.staticScripts.UpdateValueAchive(AchiveType.ReachHeroDps, DPS2, false);
    }
    void CalSkillHero()
    {
        skillHeroManager.CalSkillHero(Level);
    }
    /// <summary>
    /// Takes the price and level count prepared for the current mode. Coins are checked against the
    /// price after skill reductions.
    /// </summary>
    public void LevelUp()
    {
        if (Level < lvMax && !_isCal)
        {
            double costtemp = CostAfter1;
            int levelup = _levelUp;
            if (!_isNormalLvUp)
            {
                costtemp = CostAfter2;
                levelup = _levelUp1;
            }

            if (ScoreManager.staticScripts.Coin >= costtemp)
            {
                memberItem.PlayAni();
                SoundScripts.Sound.PlayLvUpOk();
                Level = Level + levelup;
                if (GameManager.staticScripts.IsEvolve(Level))
                {
                    EffectEvolveMember.instance.Show(0, false);
                }
                if (!isCompleteTutorial2)
                {
                    TutorialScripts.staticScript.CompleteTutorialData(2);
                }
                CalculaterMember();
                // The price is held in costtemp because CalculaterMember has just cleared the
                // prepared cost fields.
                ScoreManager.staticScripts.UpdateCoin(-costtemp);
                SaveData();
                // Parenting to the icon can alter the local scale, so the scale is reset to one
                // afterwards.
                GameObject gg = PoolEffectTap.staticScripts.GetEffectLvUp();
                gg.SetActive(true);
                gg.transform.parent = memberItem.ImgIcon.transform;
                gg.transform.position = memberItem.ImgIcon.transform.position;
                gg.transform.localScale = Vector3.one;
            }
        }
    }
    /// <summary>
    /// The chosen mode is remembered, and LevelUp and UpdateDps later read it.
    /// </summary>
    public void UpdateCost(bool isNormalLvUp)
    {
        if (Level != lvMax && !_isCal)
        {
            _isCal = true;
            _isNormalLvUp = isNormalLvUp;
            if (_isNormalLvUp)
            {
                CalOneLevel();
            }
            else
            {
                CalculaterCost(isNormalLvUp);
            }
        }
    }
    /// <summary>
    /// Computes only when CostAfter1 is 0, so repeated coin changes reuse the cached price until
    /// the level changes.
    /// </summary>
    void CalOneLevel()
    {
        if (CostAfter1 == 0)
        {
            _levelUp = 1;
            Cost1 = CalCost(Level);
            CostAfter1 = CalCostAfterSkill(Cost1);
            dps1 = CalDps(Level + 1);
            dps11 = dps1;
            dps11=CalTotalDps(dps1);
            // dps11 is the gain shown on the button. If DPS1 is 100 and the next level's total DPS
            // is 112, the button shows 12.
            dps11 = dps11 - DPS1;
        }
        ShowInforLvUp(dps11, CostAfter1, 1);
        // Tutorial 2 is offered once the player can afford the first one-level purchase.
        CheckTutorial();
        _isCal = false;
    }
    public void CheckTutorial()
    {
        if (!isCompleteTutorial2)
        {
            if (CostAfter1 <= ScoreManager.staticScripts.Coin && CostAfter1 != 0)
            {
                TutorialScripts.staticScript.Tutorial2();
            }
        }
    }

    /// <summary>
    /// Greedily adds level costs from the current level up to and including levelEvoNext while the
    /// running total stays within coins. With coins 500 and level costs 100, 150, 200, 250, it
    /// takes three levels for 450 and stops at 250.
    /// </summary>
    void CalculaterCost(bool isNormalLvUp)
    {
        

        double costtemp=0;

        // While the prepared multi-level price is still affordable, counting continues from
        // Level+_levelUp1 on top of Cost2, so rising coins extend the purchase instead of
        // restarting it.
        if (CostAfter2 > ScoreManager.staticScripts.Coin || CostAfter2 == 0)
        {
            _levelUp1 = 0;
            Cost2 = 0;
        }
        // Once Level+_levelUp1 is past levelEvoNext, nothing is recomputed and the previous values
        // are shown again.
        if (Level+_levelUp1 <= levelEvoNext)
        {
            for (int i = Level + _levelUp1; i <= levelEvoNext; i++)
            {
                costtemp = CalCost(i);
                if (Cost2 + costtemp <= ScoreManager.staticScripts.Coin)
                {
                    Cost2 += costtemp;
                    _levelUp1++;
                }
                else
                {
                    break;
                }
            }
            // If not even one level is affordable, a one-level price is still prepared so the
            // button has a price to show.
            if (_levelUp1 == 0)
            {
                _levelUp1 = 1;
                Cost2 = CalCost(Level);
            }
            CostAfter2 = CalCostAfterSkill(Cost2);
            dps2 = CalDps(Level + _levelUp1);
            dps22 = CalTotalDps(dps2);
            dps22 = dps22 - DPS1;
        }
        ShowInforLvUp(dps22, CostAfter2, _levelUp1);
        _isCal = false;
    }
    void ShowInforLvUp(double dpsUp,double cost,int numberLvUp)
    {
        memberItem.UpdateInforBtLvUp(dpsUp, cost, numberLvUp, Level, lvMax);
    }

    float currentInterval;

    /// <summary>
    /// currentInterval grows every frame, even while paused. Taps are read only when the game is
    /// not paused and no popup is open.
    /// </summary>
    void Update()
    {
        currentInterval += Time.deltaTime;
        if (_jump)
        {
            HeroJump();
        }
        if (!isPauseGame)
        {
            if (!isShowPopup)
            {
                TapOnMobile();

                if (_isreturned)
                {
                    // Shows an interstitial after 600 seconds of real time without a screen tap.
                    // Each tap and each ad restart the count.
                    if (Time.realtimeSinceStartup - lastTap >= 600f)
                    {
                        lastTap = Time.realtimeSinceStartup;
                        AdmobManager.staticScripts.ShowInterstitial();
                    }
                }
            }

            // Auto-dig calls Tap once per frame period, and Tap still enforces its own minimum
            // interval.
            if (_isAutoDig)
            {
                currentframe += Time.deltaTime;
                if (currentframe >= frame)
                {
                    currentframe = 0;
                    Tap();
                }
            }
        }
    }
    float currentframe;
    float frame;
    bool _isAutoDig;
    /// <summary>
    /// numberDig is taps per second, so 5 gives a period of 0.2 seconds. A value of 0 makes the
    /// period infinite, so auto taps never fire.
    /// </summary>
    public void AutoDig(float numberDig, bool auto)
    {
        _isAutoDig = auto;
        if (auto)
        {
            frame = 1f / numberDig;
            currentframe = 0;
        }
    }

    Vector3 postouch;
    bool _istap;

    /// <summary>
    /// Mouse-based counterpart of TapOnMobile. TapToScreen itself checks _istap, so a click on UI
    /// spawns nothing.
    /// </summary>
    void TapOnWindow()
    {
        
        
        postouch = Input.mousePosition;

        postouch = Camera.main.ScreenToWorldPoint(postouch);
        postouch.z = 0;
        _istap = !CheckButton(postouch);
        TapToScreen();
        
    }
    /// <summary>
    /// Handles at most one touch per frame: the first touch that began and does not land on a popup
    /// or button.
    /// </summary>
    void TapOnMobile()
    {
        Touch[] touches=Input.touches;
        foreach(Touch t in touches)
        {
            
            if (t.phase == TouchPhase.Began)
            {
                postouch = Camera.main.ScreenToWorldPoint(t.position);
                postouch.z = 0;
                _istap = !CheckButton(postouch);
                if (_istap)
                {
                    TapToScreen();
                    break;
                }
            }
        }
    }
    /// <summary>
    /// lastTap is updated before the _istap check.
    /// </summary>
    void TapToScreen()
    {
        lastTap = Time.realtimeSinceStartup;
        if (_istap)
        {
            GameObject effect = PoolEffectTap.staticScripts.GetEffectTap();
            effect.transform.position = postouch + new Vector3(Common.RandomFloat(-0.5f, 0.5f), Common.RandomFloat(-0.5f, 0.5f), 0);
            effect.transform.rotation = Quaternion.Euler(new Vector3(0, 0, Common.RandomInt(0, 361)));
            effect.SetActive(true);
            TouchToCoin(postouch);
            Tap();
        }
    }
    double currentDmg;
    int criticalRandom;
    float criticalChane = 0.01f;
    float criticalDig;

    float criticalRate = 3f;

    /// <summary>
    /// Taps are rate-limited by interval (0.1 seconds) and blocked while the block is delayed.
    /// Damage is DPS2 times powerUpDig, so 200 with powerUpDig 2 gives 400, and a critical hit
    /// triples and floors it to 1200.
    /// </summary>
    void Tap()
    {
        // Resetting currentInterval only on an accepted tap means rejected taps do not push back
        // the next allowed one.
        if (currentInterval >= interval && !CreateBox.staticScripts.IsDelay)
        {
            currentInterval = 0;
            #region Achivement
            AchivementManager.staticScripts.UpdateValueAchive(AchiveType.TapTimes, 1, true);
            #endregion
            
            criticalRandom = Common.RandomInt(0, 100);
            currentDmg = GetDps;
            currentDmg = currentDmg * powerUpDig;
            GameObject obj = PoolEffectTap.staticScripts.GetText();
            MyTextScripts txt = obj.GetComponent<MyTextScripts>();
            // The damage text starts at the first path2 point. Until the first jump ends, path2
            // holds only zero vectors.
            obj.transform.position = path2[0];
            obj.SetActive(true);
            // The roll from RandomInt(0, 100) is compared against (0.01 + criticalDig) × 100, so a
            // criticalDig of 0.04 sets the threshold at 5.
            if (criticalRandom < (criticalChane + criticalDig) * 100)
            {
                currentDmg = currentDmg * criticalRate;
                currentDmg = Math.Floor(currentDmg);
                txt.SetText(false, ConvertToDisplay.ConvertDisplay(currentDmg), path2);
            }
            else
            {
                txt.SetText(true, ConvertToDisplay.ConvertDisplay(currentDmg), path2);
            }
            GameObject gg = PoolEffectTap.staticScripts.GetEffectHeroDig();
            gg.transform.position = posEffect.position + new Vector3(Common.RandomFloat(-0.1f, 0.1f), Common.RandomFloat(-0.1f, 0.1f), 0);
            gg.transform.rotation = Quaternion.Euler(new Vector3(0, 0, Common.RandomInt(0, 361)));
            gg.SetActive(true);
            
            CreateBox.staticScripts.AttackBlock(currentDmg, false);
            SharonTest.Dig();
            SoundScripts.Sound.PlayDig();
        }
    }

    /// <summary>
    /// Any active popup in lstPopup counts as a hit and blocks taps. Otherwise, only active rects
    /// in lstButton are tested, and the first one containing the point wins.
    /// </summary>
    bool CheckButton(Vector3 pos)
    {
        foreach (GameObject g in lstPopup)
        {
            if (g.activeInHierarchy)
            {
                return true;
            }
        }
        Vector2 point = new Vector2(pos.x, pos.y);
        bool temp = false;
        foreach (RectTransform ss in lstButton)
        {
            if (ss.gameObject.activeInHierarchy)
            {
                temp = RectTransformUtility.RectangleContainsScreenPoint(ss, point);
                if (temp)
                {
                    return true;
                }
            }
        }
        
        return false;
    }
    /// <summary>
    /// A raycast with a zero direction returns the colliders at the point. Coin and ruby colliders
    /// must sit under a parent that holds the matching collector script.
    /// </summary>
    void TouchToCoin(Vector2 pos)
    {
        RaycastHit2D[] hit = Physics2D.RaycastAll(pos, Vector2.zero);
        foreach (RaycastHit2D hita in hit)
        {
            if (hita.collider != null)
            {
                if (hita.collider.tag == "Coin")
                {
                    hita.collider.transform.parent.GetComponent<CoinScripts>().GetCoin();
                }
                if (hita.collider.tag == "Ruby")
                {
                    hita.collider.transform.parent.GetComponent<RubyScripts>().GetCoin();
                }
            }

        }
    }

    /// <summary>
    /// Moves toward the jump target at 10 units per second.
    /// </summary>
    void HeroJump()
    {

        transform.position = Vector3.MoveTowards(transform.position, vectorjump, Time.deltaTime*10);
        // MoveTowards returns the target exactly once the target is within reach, so the exact
        // comparison ends the jump. The path snapshot for damage text is then refreshed.
        if (transform.position == vectorjump)
        {
            _jump = false;
            path2 = new Vector3[5];
            for (int i = 0; i < path1.Length; i++)
            {
                path2[i] = path1[i].transform.position;
            }
        }
    }

    float interval=0.1f;

    float powerUpDig = 1;
    public void SetPowerUpDigSkill(float value)
    {
        powerUpDig = value;
    }
    public void SetCriticalDigSkill(float value)
    {
        criticalDig = value;
    }
    public void DigTutorial()
    {
        Tap();
    }
    #region private
    float column1 = 0.07f;
    float column2 = 0.948f;
    float column3 = 1.045f;
    float column4 = 1.055f;
    float column5 = 0.06f;
    float column6 = 0.945f;

    float DpsRate = 1.088f;
    float CostRate = 1.1f;
    double DpsBase = 1.2;
    double CostBase = 10;
    double DPS = 10f;
    int Level = 1;


    

    /// <summary>
    /// Up to level 150, cost grows geometrically. Past 150, the level-150 term is fixed and each
    /// further level multiplies it by column4 (1.055). At level 1 with CostBase 10 and an evolve
    /// rate of 1, the cost is 10 × (0.1 / 0.06) = 16.67, floored to 16.
    /// </summary>
    double CalCost(int level)
    {
        double temp = 0;
        if (level <= 150)
        {
            temp = CostBase * Math.Pow(CostRate, level - 1) * ((Math.Pow(CostRate, level) - 1) / column5) * Math.Pow(column6, level - 1);
        }
        else
        {
            temp = CostBase * Math.Pow(CostRate, 150) * ((Math.Pow(CostRate, 150) - 1) / column5) * Math.Pow(column6, 150) * Math.Pow(column4, level - 150);
        }
        temp = temp* GameManager.staticScripts.GetEvolveCostRate(level);
        temp = Math.Floor(temp);
        return temp;
    }
    /// <summary>
    /// Both skill values are fractions of the cost. A cost of 1000 with reductions of 0.1 and 0.05
    /// becomes 850.
    /// </summary>
    double CalCostAfterSkill(double cost1)
    {
        double temp = cost1;
        temp = temp - temp * GameManager.staticScripts.GetValueSkill(SkillType.LvUpCostDownAll) - temp * GameManager.staticScripts.GetValueSkill(SkillType.LvUpCostDownHero);
        temp = Math.Floor(temp);
        return temp;
    }
    /// <summary>
    /// Uses the same shape as CalCost with the DPS constants. At level 1 with DpsBase 1.2 and an
    /// evolve rate of 1, DPS is 1.2 × (0.088 / 0.07) = 1.51, floored to 1.
    /// </summary>
    double CalDps(int level)
    {
        double temp2 = 0;
        if (level <= 150)
        {
            temp2 = DpsBase * Math.Pow(DpsRate, level - 1) * ((Math.Pow(DpsRate, level) - 1) / column1) * Math.Pow(column2, level - 1);
        }
        else
        {
            temp2 = DpsBase * Math.Pow(DpsRate, 150) * ((Math.Pow(DpsRate, 150) - 1) / column1) * Math.Pow(column2, 150) * Math.Pow(column3, level - 150);
        }
        temp2 = temp2 * GameManager.staticScripts.GetEvolveDpsRate(level);
        temp2 = Math.Floor(temp2);
        return temp2;
    }

    /// <summary>
    /// Adds both DPS bonuses as fractions, so 100 with bonuses of 0.2 and 0.1 becomes 130.
    /// </summary>
    double CalTotalDps(double dps)
    {
        double temp = dps;
       
        temp = temp + temp * GameManager.staticScripts.GetValueSkill(SkillType.DpsAll) + temp * GameManager.staticScripts.GetValueSkill(SkillType.DpsHero);
        temp = Math.Floor(temp);
        return temp;
    }
    /// <summary>
    /// Adds member DPS scaled by the damage-up skill. For example, 130 + 1000 × 0.05 gives 180.
    /// </summary>
    double DpsAfterSkill(double dps)
    {
        double temp = dps;
        double tempdmg = GameManager.staticScripts.GetMemberDps();
        tempdmg = tempdmg * GameManager.staticScripts.GetValueSkill(SkillType.DamgeUpHero);
        temp = temp + tempdmg;
        temp = Math.Floor(temp);
        return temp;
    }
    /// <summary>
    /// Reapplies skill factors after they change without a level change. It reuses the cached base
    /// costs and next-level DPS values rather than recomputing them from the level.
    /// </summary>
    public void UpdateDps()
    {
        DPS1 = CalTotalDps(DPS);
        DPS2 = DpsAfterSkill(DPS1);
        memberItem.UpdateDps(DPS2);
        if (Level != lvMax)
        {
            UpdateCost1();
        }
    }
    void UpdateCost1()
    {
        if (_isNormalLvUp)
        {
            CostAfter1 = CalCostAfterSkill(Cost1);
            dps11 = CalTotalDps(dps1);
            dps11 = dps11 - DPS1;
            ShowInforLvUp(dps11, CostAfter1, 1);
        }
        else
        {
            CostAfter2 = CalCostAfterSkill(Cost2);
            dps22 = CalTotalDps(dps2);
            dps22 = dps22 - DPS1;
            ShowInforLvUp(dps22, CostAfter2, _levelUp1);
        }
    }
    double dps1;
    double dps11;
    double dps2;
    double dps22;
    /// <summary>
    /// Saved as a string under the same key that InitStart parses.
    /// </summary>
    void SaveData()
    {
        PlayerPrefs.SetString("LvMember" + MemberId, Level.ToString());
    }
    #endregion
    #region
    /// <summary>
    /// Sets the target that HeroJump moves toward in Update and passes the same target to the
    /// SharonControl.
    /// </summary>
    public void Jump(Vector3 newpos, bool _isLeft,int y)
    {
        vectorjump = newpos;
        _jump = true;
        SharonTest.Move(newpos, _isLeft,y);
    }
    /// <summary>
    /// Also sets _jump, so the hero moves to pos and the damage-text path is refreshed on arrival.
    /// </summary>
    public void SetPos(Vector3 pos,bool _isLeft)
    {
        SharonTest.SetPos(pos, _isLeft);
        _jump = true;
        vectorjump = pos;
    }
    public void ShowDetail()
    {
        detailHero.ShowDetail(this);
    }
    #endregion

    public SharonControl SharonTest;

    public List<RectTransform> lstButton=new List<RectTransform>();

    /// <summary>
    /// Resetting lastTap on resume keeps time spent in the background from counting toward the
    /// 600-second ad timer.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            lastTap = Time.realtimeSinceStartup;
        }
    }
}

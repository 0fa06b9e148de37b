using UnityEngine;
using System.Xml.Serialization;
using System;
using System.Globalization;
using LitJson;

//Script quản lý đặc điểm hero

public class PartyMember : MonoBehaviour,IListener {
    //Đối tượng đc tạo ra trong profile member
    public MemberItem memberItem;
    #region Icon
    /// <summary>
    /// Icons handed to the profile item; IconLock and IconOfMember switch on the lock state.
    /// </summary>
    public Sprite IconDetail, IconLock, IconOfMember;
    #endregion
    //id member
    public string MemberId;
    //level hiện tại, ban đầu =1(level hiện tại là 0 nếu bạn chưa mở khóa member)
    private int Level = 1;
    //member đã bị khóa hay chưa, ban đầu là đang khóa=true
    private bool isLock = true;
    #region thông tin về member
    //Tên member
    private string NameMember;
    //Dps hiện tại(chưa tính đến skill)
    private double DPS;
    //Dps hiện tại đã tính đến skill
    private double DPS1;
    //Cost của lv UP hiện tại (1 lv), chưa tính skill
    private double Cost1;
    //Cost của lv UP hiện tại (1 lv), đã tính skill
    private double Cost11;
    //Cost của lv UP hiện tại (1 lv hoặc nhiều lv tùy vào coin người dùng có hay không), chưa tính skill
    private double Cost2;
    //Cost của lv UP hiện tại (1 lv hoặc nhiều lv tùy vào coin người dùng có hay không), đã tính skill
    private double Cost22;
    //dps khi lên levelup, (với 1lv up) chưa tính skill
    private double dpsUp1;
    //dps khi lên level up (với 1lv up), đã tính skill
    private double dpsUp11;
    //dps khi lên level up (1 lv or nhiều lv cùng lúc phụ thuộc vào coin hiện tại), chưa tính skill
    private double dpsUp2;
    //dps khi lên level up (1 lv or nhiều lv cùng lúc phụ thuộc vào coin hiện tại), đã tính skill
    private double dpsUp22;
    // số level tăng lên khi lv up bình thường (1 lv)
    private int _levelUp = 1;
    // số level tăng lên khi tính cả Cost2 và dpsUp2(level hiện tại +_levelup1)
    private int _levelUp1 = 0;
    #endregion
    #region skill
    //Id skill đc tính trong file skill.cs
    private int skillId;
    //Tên skill
    private string nameSkill;
    //Tên skill id
    private string effectSkill;
    //Giá trị skill
    private float SkillValue;
    //Giá trị skill Temp dùng tính toán
    private float SkillValueTemp;
    //Level skill hiện tại
    private int SkillLevel;
    //Level Next member để mở skill
    private int NextLvUpSkill;
    #endregion
    //kiểm tra có đang tính toán xem có đủ coin ko, ban đầu kkhong tính toán nên bằng false
    private bool _isCal;
    //kiểm tra xem có phải là trường hợp lv Up bình thường không(ko tính toán so với coin hiện tại)
    private bool _isNormalLvUp = true;
    //kiểm tra xem đạt maxlv chưa
    private bool _isMaxLv;
    //kiểm tra xem đã Start chưa đảm bảo Start Load 1 lần
    private bool _isLoaded;
    //Level mà member lần sau tiếp theo sẽ evolve
    private int levelEvoNext;
    //lv memebr tối đa
    private int lvMax = 5000;
    //Cost và Dps base, ban đầu load sẽ load từ file json
    private double DpsBase=10, CostBase=5;
    //Rate để tính Dps và Cost
    private float DpsRate = 1.072f, CostRate =1.12f;
    /// <summary>
    /// Divisor inside the DPS formula for levels up to 150; it scales the whole result, so it must
    /// never be zero.
    /// </summary>
    private float column1 = 0.08f;
    /// <summary>
    /// Per-level DPS decay factor, applied to the power (level - 1) up to level 150 and frozen at
    /// 150 after that.
    /// </summary>
    private float column2 = 0.945f;
    /// <summary>
    /// Per-level DPS growth above level 150, applied to the power (level - 150).
    /// </summary>
    private float column3 = 1.045f;
    /// <summary>
    /// Per-level cost growth above level 150; it replaces CostRate from level 151 on.
    /// </summary>
    private float column4 = 1.055f;
    //Skill value base và rate load file từ server
    private float SkillValueBase = 10f, SkillValueRate = 1.08f;
    //biến lưu json tại Start
    private JSONObject myJs;
    public string GetNameMember
    {
        get
        {
            return NameMember;
        }
    }
    public int GetLevel
    {
        get
        {
            return Level;
        }
    }
    public double GetDps
    {
        get
        {
            return DPS1;
        }
    }

    public bool GetIsMaxLv
    {
        get
        {
            return _isMaxLv;
        }
    }
    public bool GetIsLock
    {
        get
        {
            return isLock;
        }
    }
    public string GetSkillName
    {
        get
        {
            return nameSkill;
        }
    }
    public string GetEffectSkillName
    {
        get
        {
            return effectSkill;
        }
    }
    public int GetLvSkill
    {
        get
        {
            return SkillLevel;
        }
    }
    public float GetSkillValue
    {
        get
        {
            return SkillValue;
        }
    }
    public int GetNextLvUpSkill
    {
        get
        {
            return NextLvUpSkill;
        }
    }

    void Start()
    {
    }
    /// <summary>
    /// UPDATE_COIN must carry a bool (true means a one-level step); any other payload makes the
    /// cast throw.
    /// </summary>
    public void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Pram = null)
    {
        switch (Event_Type)
        {
            case EVENT_TYPE.RETURN_GAME:
                ReturnGame();
                break;
            case EVENT_TYPE.UPDATE_COIN:
                UpdateCost((bool)Pram);
                break;
        }
    }
    #region Ngôn ngữ
    //Lấy giá trị gán vào member và skill ban đầu
    private void LoadDefaultLanguage()
    {
        // Subscribes to language changes here, and InitStart runs this only once, so the handler
        // is added a single time.
        NameMember = ChangeLang.GetText(Common.Member_Id, MemberId);
         nameSkill = ChangeLang.GetText(Common.Member_Skill_Id, MemberId);
        ChangeLang.OnChangeLanguage += HandleOnChangeLanguage;
    }
    void OnDestroy()
    {
        ChangeLang.OnChangeLanguage -= HandleOnChangeLanguage;
        ScoreManager.OnChangeCoinValue -= HandleOnChangeCoin;
    }

    private void HandleOnChangeLanguage(int id)
    {
        NameMember = ChangeLang.GetText(Common.Member_Id, MemberId);
        nameSkill = ChangeLang.GetText(Common.Member_Skill_Id, MemberId);
        effectSkill = ChangeLang.GetText(Common.Effect_Type_Id, skillId.ToString());
        memberItem.UpdateLanguage(NameMember,nameSkill, SkillLevel, isLock);

    }
    #endregion
    //Quay về menu chọn thế giới TỪ GAME
    private void ReturnGame()
    {
        // Deleting the saved level means the next unlock starts again from level 1.
        PlayerPrefs.DeleteKey("LvMember" + MemberId);//set về 0
        isLock = true;
        gameObject.SetActive(false);
        // Member "2" keeps its profile item visible while locked; every other member hides its
        // item.
        if (MemberId == "2")
        {
            memberItem.gameObject.SetActive(true);
        }
        else
        {
            memberItem.gameObject.SetActive(false);
        }
        // Rebuilds the locked state from the JSON cached on the first InitStart.
        InitStart(myJs, true);
    }
    /// <summary>
    /// Init Khi nhấn play và trạng thái hiển thị đã unlock hoặc chưa unlock
    /// </summary>
    /// <param name="j"></param>
    /// <param name="islock"></param>
    public void InitStart(JSONObject j,bool islock)
    {
        // Listener registration, base values and skill data are read only on the first call; later
        // calls reuse myJs.
        if (!_isLoaded)
        {
            myJs = j;
            EventManager.Instance.AddListener(EVENT_TYPE.RETURN_GAME, this);
            EventManager.Instance.AddListener(EVENT_TYPE.UPDATE_COIN, this);
            ScoreManager.OnChangeCoinValue += HandleOnChangeCoin;
            _isLoaded = true;
            LoadDefaultLanguage();//get Tên member réo ra luôn nè
            // The JSON holds DPS base at index 1 and cost base at index 2, as strings.
            DpsBase = Convert.ToDouble(myJs.list[1].str.ToString(), CultureInfo.InvariantCulture);
            CostBase = Convert.ToDouble(myJs.list[2].str.ToString(), CultureInfo.InvariantCulture);
            GetSkill();
        }
        #region Thanh chạy
        // Must run before the lock-dependent steps below, because they push values into
        // memberItem.
        memberItem.InitMember(false, null, this);
        #endregion
        isLock = islock;
        if (isLock)
        {
            CalculaterMemberLock();
        }
        else
        {
            if(PlayerPrefs.HasKey("LvMember"+MemberId))
            {
                // The level is saved as a string by SaveData, so it is read back with GetString
                // and parsed.
                Level = int.Parse(PlayerPrefs.GetString("LvMember" + MemberId).ToString());
            }
            else
            {
                Level = 1;
            }
            CalculaterMember();
            // Without this, the level-up button would show no cost until the next coin change.
            UpdateCost(_isNormalLvUp);
            gameObject.GetComponent<AniPartyMember>().StartAttack(true);
        }
        memberItem.UpdateItemLock(isLock, IconLock, IconOfMember);
        memberItem.UpdateLanguage(NameMember, nameSkill, SkillLevel, isLock);
    }
    /// <summary>
    /// Khi có sự thay đổi khi coin
    /// </summary>
    /// <param name="value"></param>
    /// <param name="normallvup"></param>
    private void HandleOnChangeCoin(double value, bool normallvup)
    {
        UpdateCost(normallvup);
    }
    //Mở khóa member khi thuê member
    private void UnLock()
    {
        gameObject.SetActive(true);
        gameObject.GetComponent<AniPartyMember>().StartAttack(true);
        isLock = false;
        memberItem.UpdateItemLock(isLock, IconLock, IconOfMember);
        if (PlayerPrefs.HasKey("LvMember" + MemberId))
        {
            Level = int.Parse(PlayerPrefs.GetString("LvMember" + MemberId).ToString());
        }
        else
        {
            Level = 1;
        }
        CalculaterMember();
    }
    //Lấy giá trị skill từ file server, lấy giá trị tên skill và ngôn ngữ (Hiệu ứng member với skill)
    private void GetSkill()
    {
        // When there is no skill entry, skillId and the base and rate values keep their previous
        // or default values.
        JSONObject jSkill = GameManager.staticScripts.GetSkillMember(MemberId);
        if (jSkill != null)
        {
            skillId = int.Parse(jSkill.list[3].n.ToString());
            SkillValueBase = jSkill.list[4].n;
            SkillValueRate = jSkill.list[5].n;
        }
        effectSkill = ChangeLang.GetText(Common.Effect_Type_Id, skillId.ToString());
    }
    //Tính toán cho member đang khóa, để hiển thị vào firstmember.
    public void CalculaterMemberLock()
    {
        // The hire price and the DPS preview are worked out for level 1, and Level is then forced
        // to 0 for display.
        dpsUp1 = CalDps(1);
        dpsUp11 = CalDpsNext(1,dpsUp1);
        Cost1 = CalCost(1);
        Cost11 = CalCostAfterSkill(Cost1);
        SkillLevel = 0;
        SkillValue = 0;
        Level = 0;
        DPS = 0;
        DPS1 = 0;
        // Next skill unlock level for skill level 1, shown while the member is locked.
        NextLvUpSkill = GameManager.staticScripts.GetLvMemberWithSkillLevel(SkillLevel+1);
        ShowInforLvUp(dpsUp11, Cost11, 1);
        memberItem.UpdateLvUp(nameSkill, SkillLevel, Level, DPS1);
    }
    //tính toán cho member đã mở khóa Tên, Id, skill, Cost, DPS,...
    public void CalculaterMember()
    {
        DPS = CalDps(Level);
        DPS1 = DpsAfterSkill(DPS);
        // Clearing the cached costs forces CalOneLevel and CalculaterCost to recompute for the new
        // level.
        _levelUp = 0;
        _levelUp1 = 0;
        levelEvoNext = GameManager.staticScripts.GetLevelEvolveNextMember(Level);
        Cost1 = 0;
        Cost2 = 0;
        Cost11 = 0;
        Cost22 = 0;
        // Level only reaches lvMax exactly if every level-up lands on it. A jump past it leaves
        // _isMaxLv false.
        if (Level == lvMax)
        {
            _isMaxLv = true;
        }
        else
        {
            _isMaxLv = false;
        }
        int levelSkill = GameManager.staticScripts.GetKillLvOfMember(Level);
        bool use = false;
        // A skill level change refreshes every skill; otherwise only the hero skill is refreshed.
        if (levelSkill != SkillLevel)
        {
            use = true;
            SkillLevel = levelSkill;
            SkillValue = CalSkillValue(SkillLevel);
            NextLvUpSkill = GameManager.staticScripts.GetLvMemberWithSkillLevel(SkillLevel + 1);
            GameManager.staticScripts.UpdateSkill();
        }
        if (!use)
        {
            GameManager.staticScripts.UpdateHeroSkill();
        }
        if (Level == lvMax)
        {
            ShowInforLvUp(0, 0, 0);
        }
        memberItem.UpdateLvUp(nameSkill, SkillLevel, Level, DPS1);
    }
    /// <summary>
    /// Hàm tính toán skill value
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    private float CalSkillValue( int level)
    {
        float skillV = 0;
        if (level > 0)
        {
            // Linear growth; for example base 10 and rate 1.08 give 10 + 1.08 * 2 = 12.16 at skill
            // level 3.
            skillV = SkillValueBase + SkillValueRate * (level - 1);
        }
        return skillV;
    }
    //Update Cost hiển thị lên UI, bạn có thể lvup 1 lần cùng lúc hoặc phụ thuộc coin hiện tại
    //bool isNormalLvUp (true là 1 level), false là tùy người dùng có bao nhiêu coins
    //số lv đc lvUp sẽ đc cập nhật;
    public void UpdateCost(bool isNormalLvUp)
    {
        //nếu chưa đc tính và chưa đạt max và phải đã đc mở khóa
        if (!_isCal && Level != lvMax && !isLock)
        {
            // _isCal stops a second calculation and LevelUp from running while a cost calculation
            // is in progress.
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
        if (isLock)
        {
            // Locked members always show the hire price and the level-1 DPS.
            ShowInforLvUp(dpsUp1, Cost11, 1);
        }
    }
    private void CalOneLevel()
    {
        // A cached Cost11 is reused until CalculaterMember resets it to 0 after a level change.
        if (Cost11 == 0 && Level!=lvMax)
        {
            _levelUp = 1;
            Cost1 = CalCost(Level);
            Cost11 = CalCostAfterSkill(Cost1);
            // Preview DPS is the total at the next level minus the current skill-adjusted DPS.
            int dpsLv = Level + _levelUp;
            dpsUp1 = CalDps(dpsLv);//cho trường hợp lv cùng lúc tăng nhiều
            dpsUp11 = CalDpsNext(dpsLv, dpsUp1);
            dpsUp11 = dpsUp11 - DPS1;
        }
        ShowInforLvUp(dpsUp11, Cost11, 1);
        _isCal = false;

    }
    /// <summary>
    /// Hàm tính toán cost và dps member trong TH có nhiều hơn 1 lv bằng level up truyền vào mục đích để member lên mấy Level cho skill nữa.
    /// </summary>
    /// <param name="isNormalLvUp">nếu là true: lúc này là press lên level bình thường không phụ thuộc coin người chơi,
    /// còn false thì lên nhiều lv</param>
    private void CalculaterCost(bool isNormalLvUp)
    {
        double costtemp = 0;
        //nếu cost cho việc lv up nhiều member lớn hơn coin hoặc cost chưa đc tính lần nào
        if (Cost22>ScoreManager.staticScripts.Coin ||Cost22 == 0)
        {
            _levelUp1 = 0;//lúc này reset lại
            Cost2 = 0;
        }
        // Batch buying never goes past the next evolve level, so one purchase can't skip an evolve
        // threshold.
        if (Level + _levelUp1 <= levelEvoNext)
        {
            //Level +_levelUp1 là vì khi ấn nâng cấp level số lần, số lượng level nâng cấp tăng dần đến khi bằng với số lần nâng cấp 
            for (int i = Level + _levelUp1; i <= levelEvoNext; i++)
            {
                // CalCost(i) is the price of leaving level i. Prices are added while their running
                // total stays within the coins.
                costtemp = CalCost(i);
                if ((Cost2 + costtemp) <= ScoreManager.staticScripts.Coin)
                {
                    Cost2 += costtemp;
                    _levelUp1 += 1;//số lv số gốc 161,162,163....
                }
                else
                {
                    break;
                }

            }
            // When not even one level is affordable, it still shows the price of a single level.
            if (_levelUp1 == 0)//trường hợp ko đủ tiền lv up thì lv mỗi lúc 1
            {
                _levelUp1 = 1;
                Cost2 = CalCost(Level);
            }
            Cost22 = CalCostAfterSkill(Cost2);
            int dpsLv = Level + _levelUp1;
            dpsUp2 = CalDps(dpsLv);//cho trường hợp lv cùng lúc tăng nhiều
            dpsUp22 = CalDpsNext(dpsLv, dpsUp2);
            dpsUp22 = dpsUp22 - DPS1;//dps = dps lvup - dps current
        }
        ShowInforLvUp(dpsUp22, Cost22, _levelUp1);
        _isCal = false;
    }
    /// <summary>
    /// Hàm show thông tin lên UI
    /// </summary>
    /// <param name="dpsUp">dps tăng khi lên levelup</param>
    /// <param name="cost">cost cho việc lên level</param>
    /// <param name="numberLvUp">số level đc nâng cấp(tăng lên)</param>
    private void ShowInforLvUp(double dpsUp, double cost, int numberLvUp)
    {
        memberItem.UpdateInforBtLvUp(dpsUp, cost, numberLvUp, Level, lvMax, isLock);
    }
    /// <summary>
    /// Hàm lên cost cho member theo level truyền vào
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    private double CalCost(int level)
    {
        double cost = 0;

        // Up to 150, cost = CostBase * CostRate^(level-1); for example 5 * 1.12^1 = 5.6 at level
        // 2, floored to 5.
        if (level <= 150)
        {
            cost = CostBase * System.Math.Pow(CostRate, level - 1);
        }
        else
        {
            // Above 150 the CostRate part is frozen at power 150 and column4 takes over; the
            // evolve multiplier is then applied.
            cost = CostBase * System.Math.Pow(CostRate, 150) * System.Math.Pow(column4, level - 150);
        }
        cost = cost * GameManager.staticScripts.GetEvolveCostRate(level);
        cost = System.Math.Floor(cost);
        return cost;
    }
    /// <summary>
    /// Hàm tính cost sau khi trừ tiền băng skill
    /// </summary>
    /// <param name="cost1"></param>
    /// <returns></returns>
    private double CalCostAfterSkill(double cost1)
    {
        double cost = cost1;
        // Both discounts are fractions of the same base cost and simply add, so values summing to
        // 1 or more bring the cost to zero or below.
        cost = cost - cost * GameManager.staticScripts.GetValueSkill(SkillType.LvUpCostDownAll) - cost * GameManager.staticScripts.GetValueSkill(SkillType.LvUpCostDownMember);
        cost = System.Math.Floor(cost);
        return cost;
    }
    /// <summary>
    /// Hàm tính DPS khi lên level up
    /// </summary>
    /// <param name="currentlevel"></param>
    /// <returns></returns>
    private double CalDps(int currentlevel)
    {
        double Dps = 0;
        if (currentlevel <= 150)
        {
            // DPS at level L is Base * Rate^(L-1) * (Rate^L - 1)/column1 * column2^(L-1), then
            // multiplied by the evolve rate and floored.
            Dps = DpsBase * System.Math.Pow(DpsRate, currentlevel - 1) * ((System.Math.Pow(DpsRate, currentlevel) - 1) / column1) * System.Math.Pow(column2, currentlevel - 1);
        }
        else
        {
            Dps = DpsBase * System.Math.Pow(DpsRate, 150) * ((System.Math.Pow(DpsRate, 150) - 1) / column1) * System.Math.Pow(column2, 150) * System.Math.Pow(column3, currentlevel - 150);
        }
        Dps = Dps * GameManager.staticScripts.GetEvolveDpsRate(currentlevel);
        Dps = System.Math.Floor(Dps);
        return Dps;
    }
    /// <summary>
    /// Tính Dps sau khi cộng Dps bằng skill
    /// </summary>
    /// <param name="dps"></param>
    /// <returns></returns>
    private double DpsAfterSkill(double dps)
    {
        double dpsResult = dps;
        dpsResult = dpsResult + dpsResult * GameManager.staticScripts.GetValueSkill(SkillType.DpsAll) + dpsResult *
            GameManager.staticScripts.GetValueSkill(SkillType.DpsMember);
        dpsResult = System.Math.Floor(dpsResult);
        return dpsResult;
    }
    /// <summary>
    /// Tính Dps ở level truyền vào có tính skill ở level đó
    /// </summary>
    /// <param name="currentlevel"></param>
    /// <param name="dps"></param>
    /// <returns></returns>
    private double CalDpsNext(int currentlevel, double dps)
    {
        int LvSkillNext = GameManager.staticScripts.GetKillLvOfMember(currentlevel);
        if (LvSkillNext > 0)
        {
            // Same formula as CalSkillValue, but for the skill level that the given level would
            // reach.
            SkillValueTemp = SkillValueBase + SkillValueRate * (LvSkillNext - 1);
        }
        else
        {
            SkillValueTemp = 0;
        }
        float DpsS = SkillValueTemp;
        float Dpsm = SkillValueTemp;
        // Only skill 1 feeds the all-DPS bonus and only skill 3 feeds the member-DPS bonus; other
        // skills add nothing to the DPS preview.
        if (skillId != (int)SkillType.DpsAll)
        {
            DpsS = 0;
        }
        if (skillId != (int)SkillType.DpsMember)
        {
            Dpsm = 0;
        }
        double dpsResult = dps;
        dpsResult = dpsResult + dpsResult * GameManager.staticScripts.GetValueSkillTemp(SkillType.DpsAll, this, DpsS) +
            dpsResult * GameManager.staticScripts.GetValueSkillTemp(SkillType.DpsMember, this, Dpsm);
        dpsResult = System.Math.Floor(dpsResult);
        return dpsResult;
    }

    /// <summary>
    /// Đánh, đập khối lượng damage
    /// </summary>
    /// <param name="time"></param>
    void Attack1(float time)
    {
        Attack(time);
    }
    public void Attack(float interval)
    {
        if (!CreateBox.staticScripts.IsDelay && !isLock)
        {
            // Damage per call is DPS times the elapsed interval; for example 200 DPS over 0.5 s
            // deals 100.
            double d = GetDps;
            d = d * interval;
            CreateBox.staticScripts.AttackBlock(d,true);
            SoundScripts.Sound.PlayMemberDig();
        }
    }
    //event nhấn level up member
    public void LevelUp()
    {
        // While locked, the button hires the member at the discounted price Cost11.
        if (isLock && !_isCal)
        {
            if (ScoreManager.staticScripts.Coin >= Cost11)
            {
                int index = int.Parse(MemberId) - 1;
                EffectEvolveMember.instance.Show(index, true);
                SoundScripts.Sound.PlayLvUpOk();
                GameManager.staticScripts.HireNextMember(this);
                //mở member
                double costTemp = Cost11;
                UnLock();
                ScoreManager.staticScripts.UpdateCoin(-costTemp);
                if (MemberId == "2")
                {
                    TutorialScripts.staticScript.CompleteTutorialData(3);
                }
                memberItem.PlayAni();
            }
        }
        else if (Level < lvMax)
        {
            double costTemp = Cost11;
            int LevelUpTemp = _levelUp;
            // Batch mode charges Cost22 and adds _levelUp1 levels; normal mode adds one level.
            if (!_isNormalLvUp)
            {
                costTemp = Cost22;
                LevelUpTemp = _levelUp1;
            }
            if (ScoreManager.staticScripts.Coin >= costTemp && !_isCal)
            {
                memberItem.PlayAni();
                  SoundScripts.Sound.PlayLvUpOk();
                Level += LevelUpTemp;
                if (GameManager.staticScripts.IsEvolve(Level))
                {
                    int index = int.Parse(MemberId) - 1;
                    EffectEvolveMember.instance.Show(index, false);
                }
                GameObject go = PoolEffectTap.staticScripts.GetEffectLvUp();
                go.SetActive(true);
                go.transform.parent = memberItem.ImgIcon.transform;
                go.transform.position = memberItem.ImgIcon.transform.position;
                go.transform.localScale = Vector3.one;
                // Recalculation must run before the coin charge: the coin change triggers
                // UpdateCost, which needs the new level.
                CalculaterMember();
                ScoreManager.staticScripts.UpdateCoin(-costTemp);
                SaveData();
            }

        }
    }
    //lưu giá trị hiện tại
    public void SaveData()
    {
        PlayerPrefs.SetString("LvMember" + MemberId, Level.ToString());
    }
    //Lấy giá trị của skill nếu id skill của member truyền vào bằng skill của member đã mở khóa rồi
    public float GetValueSkill(SkillType type)
    {
        // The value is non-zero only when the member is unlocked and its skill id matches the
        // requested type.
        float value = SkillValue;
        if (isLock)
        {
            value = 0;
        }
        else if ((int)type != skillId)
        {
            value = 0;
        }
        return value;
    }
    //nhấn vào màn detail member muốn hiển thị sẽ chuyển sang màn hình thông tin và ID của member đó
    public void ShowDetail()
    {
        GameManager.staticScripts.ShowDetailMember(this);
    }
    public void UpdateDps()
    {
        // Holds _isCal for the whole refresh so that coin events can't interleave; UpdateCost1
        // clears it, and at the max level, where it doesn't run, it isn't held.
        _isCal = !_isMaxLv;
        DPS1 = DpsAfterSkill(DPS);
        memberItem.UpdateDps(DPS1);
        if (!_isMaxLv)
        {
            UpdateCost1();
        }

    }
    /// <summary>
    /// Chỉ cập nhật giá trị sau khi Dps member càng và sau khi của member đang select hero
    /// </summary>
    private void UpdateCost1()
    {
        if (isLock)
        {
            Cost11 = CalCostAfterSkill(Cost1);
            dpsUp11 = CalDpsNext(Level + 1, dpsUp1);
            dpsUp11 = dpsUp11 - DPS1;
            ShowInforLvUp(dpsUp11, Cost11, 1);
        }
        else
        {
            if (_isNormalLvUp)
            {
                Cost11 = CalCostAfterSkill(Cost1);
                dpsUp11 = CalDpsNext(Level + 1, dpsUp1);
                dpsUp11 = dpsUp11 - DPS1;
                ShowInforLvUp(dpsUp11, Cost11, 1);
            }
            else
            {
                Cost22 = CalCostAfterSkill(Cost2);
                dpsUp22 = CalDpsNext(Level + _levelUp1, dpsUp2);
                dpsUp22 = dpsUp22 - DPS1;
                ShowInforLvUp(dpsUp22, Cost22, _levelUp1);
            }
        }
        _isCal = false;

    }
}

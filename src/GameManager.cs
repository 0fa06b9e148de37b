/*
 * Loads the game's master tables from JSON text assets and exposes lookups over them. It also
 * tracks which party members are hired and sums their skill and DPS values. Awake parses each
 * asset into a list of rows, and Start then publishes staticScripts, initializes the other
 * managers, restores hires saved as a comma-separated id list under the "Hire" PlayerPrefs key,
 * and sets _initAll so the DPS updates can run. Lookups read row columns by position. ReturnGame
 * clears the hires, and RETURN_GAME is the event both posted and listened for.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour, IListener {

    /// <summary>
    /// Upper bound of the coin, iron and ruby totals and the achievement counters; DebugFunction
    /// grants exactly this much.
    /// </summary>
    public const double maxValue = 1e184;
    public List<PartyMember> lstMember;
    public List<PartyMember> lstHire;
    /// <summary>
    /// Each entry is one row of a master table; its list holds the columns, read by index in the
    /// lookups below.
    /// </summary>
    private List<JSONObject> lstMasterCharacterData = new List<JSONObject>();
    private List<JSONObject> lstMasterMemberSkillLvUp = new List<JSONObject>();
    private List<JSONObject> lstMasterSkill = new List<JSONObject>();
    private List<JSONObject> lstMasterSkillMember = new List<JSONObject>();
    private List<JSONObject> lstMasterArtifact = new List<JSONObject>();
    private List<JSONObject> lstMasterArtifactRarity = new List<JSONObject>();
    private List<JSONObject> lstMasterEvolveMember = new List<JSONObject>();
    private List<JSONObject> lstMasterAchivement = new List<JSONObject>();
    private List<JSONObject> lstLanguage = new List<JSONObject>();
    private List<JSONObject> lstTreasure = new List<JSONObject>();
    /// <summary>
    /// Slot objects indexed in step with lstMember: slot i is shown or hidden together with member
    /// i.
    /// </summary>
    public List<GameObject> lstItemMember = new List<GameObject>();


    public HeroScripts hero;
    public GameObject detailMember;
    /// <summary>
    /// Count of hired members, which is also the index of the next member that can be hired.
    /// </summary>
    private int countMember = 0;
    public static GameManager staticScripts;
    public GameObject Alert;
    public Transform GameLeft,GameRight;
    public Transform posTop, posBot;
    private Sprite[] artItem;
    private Sprite[] artItemDetail;
    private Sprite[] ItemShare;

    void Awake() {
        // Runs in Awake, so every master list is filled before Start reads it.
        LoadData();
    }
    void LoadData() {

        lstHire = new List<PartyMember>();

        // Each asset is parsed as a JSON array and its rows are appended unfiltered. A missing
        // asset makes the cast result null, and reading .text then throws.
        TextAsset character = (TextAsset)Resources.Load("mastercharacternew");
        JSONObject col = new JSONObject(character.text);
        for (int i = 0; i < col.list.Count; i++) {
            var value = col.list[i];
            lstMasterCharacterData.Add(value);
        }
        TextAsset mastery = (TextAsset)Resources.Load("master_skill_levelup");
        var jsonMastery = new JSONObject(mastery.text);
        for (int h = 0; h < jsonMastery.list.Count; h++) {
            var value = jsonMastery.list[h];
            lstMasterMemberSkillLvUp.Add(value);
        }

        TextAsset skill = (TextAsset)Resources.Load("master_skill");
        var skillJson = new JSONObject(skill.text);
        for (int j = 0; j < skillJson.list.Count; j++) {
            var value = skillJson.list[j];
            lstMasterSkill.Add(value);
        }
        TextAsset skill_member = (TextAsset)Resources.Load("master_skill_member");
        var skill_memberJson = new JSONObject(skill_member.text);
        for (int h = 0; h < skill_memberJson.list.Count; h++) {
            var value = skill_memberJson.list[h];
            lstMasterSkillMember.Add(value);
        }
        TextAsset artifact = (TextAsset)Resources.Load("master_artifact");
        var artifactJson = new JSONObject(artifact.text);
        for (int h = 0; h < artifactJson.list.Count; h++) {
            var value = artifactJson.list[h];
            lstMasterArtifact.Add(value);
        }
        TextAsset artifact_rarity = (TextAsset)Resources.Load("master_artifact_rarity");
        var artifact_rarityJson = new JSONObject(artifact_rarity.text);
        for (int h = 0; h < artifact_rarityJson.list.Count; h++) {
            var value = artifact_rarityJson.list[h];
            lstMasterArtifactRarity.Add(value);
        }

        TextAsset master_evolve = (TextAsset)Resources.Load("evolveMember");
        var master_evolveJson = new JSONObject(master_evolve.text);
        for (int h = 0; h < master_evolveJson.list.Count; h++) {
            var value = master_evolveJson.list[h];
            lstMasterEvolveMember.Add(value);
        }

        TextAsset master_Achivement = (TextAsset)Resources.Load("masterAchivement");
        var master_AchivementJson = new JSONObject(master_Achivement.text);
        for (int h = 0; h < master_AchivementJson.list.Count; h++) {
            var value = master_AchivementJson.list[h];
            lstMasterAchivement.Add(value);
        }

        TextAsset text_language = (TextAsset)Resources.Load("textingame");
        var language_json = new JSONObject(text_language.text);
        for (int h = 0; h < language_json.list.Count; h++) {
            var value = language_json.list[h];
            lstLanguage.Add(value);
        }
        //treasure
        TextAsset treasure = (TextAsset)Resources.Load("treasure");
        var treasureJson = new JSONObject(treasure.text);
        for (int h = 0; h < treasureJson.list.Count; h++) {
            var value = treasureJson.list[h];
            lstTreasure.Add(value);
        }
        // The common-text rows stay local and are only handed to ChangeLang together with
        // lstLanguage.
        List<JSONObject> lstTextCommon = new List<JSONObject>();
        TextAsset textCommon = (TextAsset)Resources.Load("commonText");
        var textCommonJson = new JSONObject(textCommon.text);
        for (int h = 0; h < textCommonJson.list.Count; h++) {
            var value = textCommonJson.list[h];
            lstTextCommon.Add(value);
        }

        artItemDetail = Resources.LoadAll<Sprite>("Artifact/G2");
        artItem = Resources.LoadAll<Sprite>("main_menu/main_menu_screen");
        ItemShare = Resources.LoadAll<Sprite>("ItemShare/C1C2D1D2D3K1I1");
        ChangeLang.Init(lstLanguage, lstTextCommon);
    }
    /// <summary>
    /// Linear search through the shared sprite sheet; returns the first sprite with that exact
    /// name, or null.
    /// </summary>
    public Sprite GetItemShare(string name) {
        foreach (var item in ItemShare) {
            if (item.name == name) {
                return item;
            }
        }
        return null;
    }
    void Start() {
        staticScripts = this;
        // ScoreManager is initialized first, then artifacts and achievements, so they are ready
        // before members and the hero compute DPS.
        ScoreManager.staticScripts.InitStart();
        ArtifactManager.staticScripts.InitStart(lstMasterArtifact, lstMasterArtifactRarity, lstTreasure, artItem,artItemDetail);
        AchivementManager.staticScripts.InitStart(lstMasterAchivement);
        LoadMember();
        hero.InitStart(GetMasterCharacterData("1"));
        CreateBox.staticScripts.StartCreateBox();
        // _initAll becomes true only here, so UpdateSkill calls made before this point, including
        // those during member initialization, do nothing, and the one below performs the first
        // full recompute.
        _initAll = true;
        UpdateSkill();
        EventManager.Instance.AddListener(EVENT_TYPE.RETURN_GAME, this);
    }

    /// <summary>
    /// The body is empty, so RETURN_GAME notifications reach this object without effect.
    /// </summary>
    public void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Pram = null) {
    }
    /// <summary>
    /// Every member is first initialized with true. Each id in "Hire" then activates and
    /// re-initializes its member with false and adds it to lstHire. Empty segments and unknown ids
    /// are skipped. For example, "2,5" with six slots gives countMember 2, hides slots 3 to 5 and
    /// leaves slot 2 unchanged.
    /// </summary>
    void LoadMember() {
        foreach (var item in lstMember) {
            item.InitStart(GetMasterCharacterData(item.MemberId), true);
        }
        countMember = 0;
        if (PlayerPrefs.HasKey("Hire")) {
            string str = PlayerPrefs.GetString("Hire");
            var memberId = str.Split(',');
            foreach (string id in memberId) {
                if (id.Length > 0) {
                    foreach (var item in lstMember) {
                        if (item.MemberId == id) {
                            item.gameObject.SetActive(true);
                            item.InitStart(GetMasterCharacterData(item.MemberId), false);
                            lstHire.Add(item);
                            countMember++;
                            break;
                        }
                    }
                }
            }
        }
        if (countMember < lstItemMember.Count) {
            for (int i = countMember + 1; i < lstItemMember.Count; i++) {
                lstItemMember[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Scans rows from the end and returns column 1 of the last row whose column-0 threshold is at
    /// most level, or 1 below every threshold. With thresholds 10, 25 and 50, level 30 takes the
    /// rate of the 25 row.
    /// </summary>
    public float GetEvolveDpsRate(int level) {
        for (int i = lstMasterEvolveMember.Count - 1; i >= 0; i--) {
            var member = lstMasterEvolveMember[i];
            int lv = (int)member.list[0].n;
            if (level >= lv) {
                return member.list[1].n;
            }
        }
        return 1;
    }
    /// <summary>
    /// Matches only the level one below a threshold. With threshold 25, level 24 returns that row's
    /// column 2, and any other level returns 1.
    /// </summary>
    public float GetEvolveCostRate(int level) {
        foreach (var value in lstMasterEvolveMember) {
            var member = value;
            int lv = (int)(member.list[0].n) - 1;
            if (lv == level) {
                return member.list[2].n;
            }
        }
        return 1;
    }
    /// <summary>
    /// Returns one less than the first threshold above level. With thresholds 10, 25 and 50, level
    /// 30 gives 49; with no higher threshold the result is 4999.
    /// </summary>
    public int GetLevelEvolveNextMember(int level) {
        for (int i = 0; i < lstMasterEvolveMember.Count; i++) {
            var member = lstMasterEvolveMember[i];
            int lv = (int)member.list[0].n;
            if (level < lv) {
                return lv - 1;
            }
        }
        return 4999;
    }
    /// <summary>
    /// True only when level equals a threshold exactly.
    /// </summary>
    public bool IsEvolve(int level) {
        foreach (var value in lstMasterEvolveMember) {
            var member = value;
            int lv = (int)(member.list[0].n);
            if (lv == level) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Uses the same backward threshold scan as GetEvolveDpsRate, but reads column skillId + 2
    /// (skillId 1 reads column 3), and returns 0 below every threshold.
    /// </summary>
    public float GetSkillValueHero(int level, int skillId) {
        for (int i = lstMasterEvolveMember.Count - 1; i >= 0; i--) {
            var item = lstMasterEvolveMember[i];
            if (level >= Int32.Parse(item.list[0].n.ToString())) {
                return (item.list[skillId + 2].n);
            }

        }
        return 0;
    }
    /// <summary>
    /// Compares column 0, rendered as text, with id, so "1" matches a numeric 1. Returns null when
    /// no row matches.
    /// </summary>
    public JSONObject GetMasterCharacterData(string id) {
        foreach (var value in lstMasterCharacterData) {
            if (value.list[0].n.ToString() == id) {
                return value;
            }
        }
        return null;
    }
    /// <summary>
    /// Column 1 holds the member id; the first matching row wins.
    /// </summary>
    public JSONObject GetSkillMember(string idmember) {
        foreach (var value in lstMasterSkillMember) {
            if (value.list[1].n.ToString() == idmember) {
                return value;
            }
        }
        return null;
    }
    public JSONObject GetSkill(int idskill) {
        foreach (var value in lstMasterSkill) {
            if (value.list[0].n == idskill) {
                return value;
            }
        }
        return null;
    }

    /// <summary>
    /// Needs an exact skill-level match in column 0 and returns that row's column-1 member level,
    /// or 0.
    /// </summary>
    public int GetLvMemberWithSkillLevel(int lvSkill) {

        int lv = 0;
        for (int i = 0; i < lstMasterMemberSkillLvUp.Count; i++)
        {
            if (lvSkill == Int32.Parse(lstMasterMemberSkillLvUp[i].list[0].n.ToString())) {
                lv = Int32.Parse(lstMasterMemberSkillLvUp[i].list[1].n.ToString());
                return lv;
            }
        }
        return lv;
    }
    /// <summary>
    /// Checks every row and keeps column 0 of the last row whose column-1 member level is at most
    /// levelOfMember, or 0 if none qualifies.
    /// </summary>
    public int GetKillLvOfMember(int levelOfMember) {

        int kill = 0;
        for (int i = 0; i < lstMasterMemberSkillLvUp.Count; i++) {
            if (levelOfMember >= lstMasterMemberSkillLvUp[i].list[1].n) {
                kill = Int32.Parse(lstMasterMemberSkillLvUp[i].list[0].n.ToString());
            }
        }
        return kill;
    }

    /// <summary>
    /// Appends the id to the saved "Hire" list that LoadMember reads back. It then reveals and
    /// initializes the member at index countMember as the next candidate and hides the slots after
    /// it. For example, when the third member is hired, countMember goes from 2 to 3, so slot 3
    /// appears and slots 4 onward are hidden.
    /// </summary>
    public void HireNextMember(PartyMember member) {

        string value = string.Empty;

        if (PlayerPrefs.HasKey("Hire")) {
            value = PlayerPrefs.GetString("Hire");

            value = value + "," + member.MemberId;
            PlayerPrefs.SetString("Hire", value);
        } else {
            value = member.MemberId;
            PlayerPrefs.SetString("Hire", value);
        }
        lstHire.Add(member);
        countMember++;
        if (countMember < lstItemMember.Count) {
            string idMember = lstMember[countMember].MemberId;
            lstItemMember[countMember].SetActive(true);
            lstMember[countMember].InitStart(GetMasterCharacterData(idMember), true);
            for (int i = countMember + 1; i < lstItemMember.Count; i++) {
                lstItemMember[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Sum over hired members plus the artifact bonus; with nobody hired only the artifact value
    /// remains.
    /// </summary>
    public float GetValueSkill(SkillType type) {
        float returnValue = 0;
        foreach (var item in lstHire) {
            returnValue += item.GetValueSkill(type);
        }
        returnValue += ArtifactManager.staticScripts.GetValueArtifact(type);
        return returnValue;
    }
    /// <summary>
    /// Gives the same total as GetValueSkill, but with value1 in place of member1's own
    /// contribution, so a caller can preview a changed value for one member.
    /// </summary>
    public float GetValueSkillTemp(SkillType type, PartyMember member1, float value1) {
        float returnValue = 0;
        foreach (var item in lstHire) {
            if (item != member1) {
                returnValue += item.GetValueSkill(type);
            }
        }
        returnValue += ArtifactManager.staticScripts.GetValueArtifact(type);
        returnValue += value1;
        return returnValue;
    }
    /// <summary>
    /// Adds up DPS for hired members only, and is 0 when nobody is hired.
    /// </summary>
    public double GetMemberDps() {
        double dps = 0;
        foreach (var item in lstHire) {
            dps += item.GetDps;
        }
        return dps;
    }
    public double GetDpsHero() {
        double dps = 0;
        dps += hero.GetDps;
        return dps;
    }
    /// <summary>
    /// The return value travels as the boxed notification parameter, so listeners must unbox it as
    /// a float.
    /// </summary>
    public void ReturnGame(float returnvalue) {
        AchivementManager.staticScripts.UpdateValueAchive(AchiveType.ReturnTimes, 1, true);
        ReturnAllMember();
        EventManager.Instance.PostNotification(EVENT_TYPE.RETURN_GAME,this,returnvalue);
    }

    /// <summary>
    /// Only the list, the counter and the saved key are reset here; member and slot objects are
    /// left as they are.
    /// </summary>
    void ReturnAllMember() {
        lstHire.Clear();
        countMember = 0;
        PlayerPrefs.DeleteKey("Hire");
    }


    public void ShowAlert(string s) {
        // Alert must carry an AlertScripts component.
        Alert.GetComponent<AlertScripts>().SetText(s);
        Alert.SetActive(true);
    }
    /// <summary>
    /// Also adds fixed amounts of iron and ruby.
    /// </summary>
    public void DebugFunction() {
        ScoreManager.staticScripts.UpdateCoin(maxValue);
        ScoreManager.staticScripts.UpdateIron(100);
        ScoreManager.staticScripts.UpdateRuby(9999);
    }
    public void ShowDetailMember(PartyMember member) {
        detailMember.GetComponent<DetailMember>().ShowDetail(member);
    }
    /// <summary>
    /// Deletes every saved preference, brings ruby and iron to zero by subtracting their current
    /// values, then runs ReturnGame(0), which also counts a return and posts RETURN_GAME. Coin is
    /// not changed here.
    /// </summary>
    public void ResetGame() {
        PlayerPrefs.DeleteAll();
        ScoreManager.staticScripts.UpdateRuby(-ScoreManager.staticScripts.Ruby);
        ScoreManager.staticScripts.UpdateIron(-ScoreManager.staticScripts.Iron);
        ReturnGame(0);
    }
    bool _initAll = false;
    public void UpdateHeroSkill() {
        if (_initAll) {
            hero.UpdateDps();
        }
    }
    /// <summary>
    /// Recomputes every member in lstMember except member1, hired or not, and then the hero.
    /// </summary>
    public void UpdateSkill(PartyMember member1) {
        if (_initAll) {
            foreach (var item in lstMember) {
                if (item != member1) {
                    item.UpdateDps();
                }
            }
            hero.UpdateDps();
        }
    }
    /// <summary>
    /// Same as above but for every member without exception.
    /// </summary>
    public void UpdateSkill() {
        if (_initAll) {
            foreach (var item in lstMember) {
                item.UpdateDps();
            }
            hero.UpdateDps();
        }
    }

}

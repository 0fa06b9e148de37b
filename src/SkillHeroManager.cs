/*
 * Links skill objects to the hero's effects. ActivePostSkill(string, float) applies a skill by id
 * and shows the banner. The timed post skill holds one SkillAutoDig at a time and counts it down
 * while unpaused, showing mm:ss; on expiry OffSkill reapplies that skill's MinValue. ReturnGame
 * ends the post skill and resets every skill. CalSkillHero unlocks skills from the hero level, and
 * GetSkillPost picks a random skill that is not busy.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;

public class SkillHeroManager : MonoBehaviour, IListener {
    /// <summary>
    /// Skill objects whose SkillId strings are "1" to "4"; GetSkillPost only draws from indices 0
    /// to 3.
    /// </summary>
    public List<SkillAutoDig> lstSkill;
    public GameObject SkillPos;
    public Image IconSkill;
    HeroScripts hero;
    public static SkillHeroManager instance;
    public GameObject EffectSkill;
    private bool isPauseGame;
    // Use this for initialization
    void Start() {
        EventManager.Instance.AddListener(EVENT_TYPE.GAME_PAUSE, this);
        hero = gameObject.GetComponent<HeroScripts>();
        instance = this;
        isPauseGame = false;
    }
    public void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Pram = null) {
        switch (Event_Type) {
            case EVENT_TYPE.GAME_PAUSE:
                isPauseGame = (bool)Pram;
                break;
        }
    }
    /// <summary>
    /// Ends any running post skill first, then restores every listed skill to its MinValue and lets
    /// it reset itself.
    /// </summary>
    public void ReturnGame() {
        if (_isPost) {
            SkillPos.SetActive(false);
            _isPost = false;
            if (skill != null) {
                OffSkill(skill.SkillId, skill.MinValue);
                skill.OffSkill1();
                skill = null;
            }
        }
        foreach (SkillAutoDig skill in lstSkill) {
            OffSkill(skill.SkillId, skill.MinValue);
            skill.ReturnGame();
        }
    }

    /// <summary>
    /// Ids "1" to "4" map to auto dig, power-up, critical and multiple; any other id does nothing.
    /// </summary>
    public void ActivePostSkill(string id, float value) {
        switch (id) {
            case "1":
                hero.AutoDig(value, true);
                EffectSkill.GetComponent<SkillHeroControl>().ActiveAutoDig();
                break;
            case "2":
                hero.SetPowerUpDigSkill(value);
                EffectSkill.GetComponent<SkillHeroControl>().ActivePowerUp();
                break;
            case "3":
                hero.SetCriticalDigSkill(value);
                EffectSkill.GetComponent<SkillHeroControl>().ActiveCritical();
                break;
            case "4":
                CreateBox.staticScripts.SetMultiple(value);
                EffectSkill.GetComponent<SkillHeroControl>().ActiveMultiple();
                break;
        }
    }

    /// <summary>
    /// Turns an effect off by reapplying the given value through the same setter, normally
    /// MinValue. Id "1" also passes false to disable auto dig.
    /// </summary>
    public void OffSkill(string id, float value) {
        switch (id) {
            case "1":
                hero.AutoDig(value, false);
                break;
            case "2":
                hero.SetPowerUpDigSkill(value);
                break;
            case "3":
                hero.SetCriticalDigSkill(value);
                break;
            case "4":
                CreateBox.staticScripts.SetMultiple((int)value);
                break;
        }
    }

    /// <summary>
    /// True when no skill is still showing its tap effect; an empty list gives true.
    /// </summary>
    public bool IsAllEndEffect() {
        foreach (SkillAutoDig skill in lstSkill) {
            if (skill.TapActive) {
                return false;
            }
        }
        return true;
    }

    #region PostSkill
    //time reset skill
    private bool _isPost;
    private float currentTimePost;
    //quan ly tam de reset
    private SkillAutoDig skill;
    public TextMeshProUGUI txtSkillPost;
    private string skillNamePost;
    void Update() {
        // The countdown pauses along with the game.
        if (!isPauseGame && _isPost) {
            currentTimePost -= Time.deltaTime;
            ShowTime1();
            if (currentTimePost <= 0) {
                SkillPos.SetActive(false);
                _isPost = false;
                // On expiry the post skill is torn down the same way as in ReturnGame.
                OffSkill(skill.SkillId, skill.MinValue);
                skill.OffSkill1();
                skill = null;
            }
        }
    }
    /// <summary>
    /// The new skill's effect is applied first. Any previous post skill is then switched off and
    /// its MinValue reapplied before the new one takes its place.
    /// </summary>
    public void ActivePostSkill(float currentimepost, SkillAutoDig skill1, float value) {
        switch (skill1.SkillId) {
            case "1":
                hero.AutoDig(value, true);
                break;
            case "2":
                hero.SetPowerUpDigSkill(value);
                break;
            case "3":
                hero.SetCriticalDigSkill(value);
                break;
            case "4":
                CreateBox.staticScripts.SetMultiple((int)value);
                break;
        }
        if (skill != null) {
            skill.OffSkill1();
            OffSkill(skill.SkillId, skill.MinValue);
        }

        skill = skill1;
        currentTimePost = currentimepost;
        IconSkill.sprite = skill1.spriteNormal;
        skillNamePost = skill1.SkillName;
        SkillPos.SetActive(true);
        _isPost = true;
        
        // Refreshes the timer text at once, not on the next frame.
        ShowTime1();

    }
    private void ShowTime1() {
        // Whole seconds are split by integer division and remainder; for example, 125.7 floors to
        // 125 and shows 02:05.
        int totalSeconds = int.Parse(Mathf.Floor(currentTimePost).ToString());

        float minutes = totalSeconds / 60;

        float seconds = totalSeconds % 60;

        txtSkillPost.text = string.Format("{0:00}:{1:00}", minutes, seconds);
    }
    #endregion PostSkill

    #region CalSkillHero
    /// <summary>
    /// Each skill's value comes from GameManager by level and numeric SkillId. A positive value
    /// unlocks the skill at that value; otherwise it stays locked at MinValue.
    /// </summary>
    public void CalSkillHero(int Level) {
        float skillValue = 0;
        foreach (SkillAutoDig skill in lstSkill) {
            skillValue = GameManager.staticScripts.GetSkillValueHero(Level, int.Parse(skill.SkillId));
            if (skillValue > 0) {
                skill.UnLockSkill(true ,skillValue);
            } else {
                skill.UnLockSkill(false, skill.MinValue);
            }
        }
    }
    public void GetTimeStart(double time) {
        foreach (SkillAutoDig skill in lstSkill) {
            skill.GetTimeStart(time);
        }
    }
    #endregion

    /// <summary>
    /// Returns null when every skill is busy. Otherwise it draws random indices, clamping a result
    /// of 4 to 3, until it finds one that is not busy.
    /// </summary>
    public SkillAutoDig GetSkillPost() {
        SkillAutoDig result = null;
        bool allBusy = true;
        for (int i = 0; i < lstSkill.Count; i++) {
            if (!lstSkill[i].IsBusy()) {
                allBusy = false;
                break;
            }
        }
        if (allBusy) {
            return result;
        }
        while (true) {
            int index = Common.RandomInt(0, 4);
            if (index >= 4) {
                index = 3;
            }
            if (!lstSkill[index].IsBusy()) {
                result = lstSkill[index];
                break;
            }
        }
        return result;
    }
}

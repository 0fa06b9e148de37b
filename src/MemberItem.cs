/*
 * Shows one character row's name, level, damage, skill, level-up cost and button colour, with
 * values pushed in by its owner through the Update and Show methods. InitMember must run first,
 * since LevelUp, ShowDetail and the member-2 check read the stored owner. Every price check
 * compares against ScoreManager's coin count at the moment of the call.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// The row of the hero or of one party member in the character panel. Its buttons call LevelUp
/// and ShowDetail of the owner it was inited with.
/// </summary>
public class MemberItem : MonoBehaviour
{
    public TextMeshProUGUI txtButton;
    public TextMeshProUGUI txtLevel;
    public TextMeshProUGUI txtDps;
    public TextMeshProUGUI txDps1;
    public TextMeshProUGUI txtCost;
    public Text txtNameOfMember;
    public GameObject ImgIcon;
    public ChangeImgButton BtLvUp;
    public GameObject coin;
    public Text txtSkill;
    public Animation ani;
    bool isHero;
    HeroScripts hero;
    PartyMember member;
    bool isLock;
    double cost;
    bool canHire;
    /// <summary>
    /// member stays null for the hero row; isHero picks which of the two LevelUp and ShowDetail
    /// use.
    /// </summary>
    public void InitMember(bool isHero, HeroScripts hero, PartyMember member = null)
    {
        this.isHero = isHero;
        this.hero = hero;
        this.member = member;
    }
    public void LevelUp()
    {
        if (isHero)
        {
            hero.LevelUp();
        }
        else
        {
            member.LevelUp();
        }
    }
    public void ShowDetail()
    {
        if (isHero)
        {
            hero.ShowDetail();
        }
        else
        {
            member.ShowDetail();
        }
    }
    public void UpdateLanguage(string name)
    {
        txtNameOfMember.text = name;
    }
    public void UpdateLanguage(string name, string skillName, int skillLv, bool isLock)
    {
        txtNameOfMember.text = name;
        txtSkill.text = skillName + " Lv " + skillLv;
    }
    public void UpdateLvUp(int level, double dps)
    {
        txtLevel.text = level + string.Empty;
        UpdateDps(dps);
    }
    public void UpdateLvUp(string skillName, int skillLv, int level, double dps)
    {
        txtSkill.text = skillName + " Lv " + skillLv;
        UpdateLvUp(level, dps);
    }
    public void UpdateDps(double dps)
    {
        // Hero rows read DMG, member rows DPS.
        txtDps.text = ConvertToDisplay.ConvertDisplay(dps) + (isHero ? " DMG" : " DPS");
    }
    /// <summary>
    /// Member 2's locked row starts tutorial 3 when the hire becomes affordable and hides it when
    /// it stops being so.
    /// </summary>
    public void UpdateInforBtLvUp(double dpsUp, double cost, int n, int level, int lvMax, bool isLock = false)
    {
        this.isLock = isLock;
        this.cost = cost;
        ShowCost(level, lvMax, n, cost, dpsUp);
        // canHire remembers the last affordability seen, so tutorial 3 is only told when it
        // changes; example: cost 50 with 40 coins leaves it false, and a later call at 60 coins
        // flips it and shows the tutorial.
        if (isLock && member.MemberId == "2" && canHire != (cost <= ScoreManager.staticScripts.Coin))
        {
            canHire = !canHire;
            CheckTutorial3();
        }
    }
    /// <summary>
    /// Only swaps the icon sprite; the isLock field read by the tutorial check is set by
    /// UpdateInforBtLvUp.
    /// </summary>
    public void UpdateItemLock(bool isLock, Sprite iconLock, Sprite icon)
    {
        ImgIcon.GetComponent<Image>().sprite = isLock ? iconLock : icon;
    }
    public void PlayAni()
    {
        ani.Play();
    }
    public void CheckTutorial3()
    {
        // Passes true only for a locked row whose cost is affordable right now, using isLock and
        // cost from the latest UpdateInforBtLvUp.
        TutorialScripts.staticScript.Tutorial3(isLock && cost <= ScoreManager.staticScripts.Coin);
    }
    public void ShowName(HeroScripts hero)
    {
        txtNameOfMember.text = hero.NameMember;

    }
    public void ShowCommonInfor(HeroScripts hero)
    {
        txtNameOfMember.text = hero.NameMember;
    }
    public void ShowLvUp(HeroScripts hero)
    {
        txtDps.text = ConvertToDisplay.ConvertDisplay(hero.GetDps) + " DMG";
        txtLevel.text = hero.GetLevel + string.Empty;
    }
    /// <summary>
    /// At the maximum level the button reads Max and turns grey, the damage gain is cleared and the
    /// coin icon hidden. Otherwise the label depends on whether the target level is an evolve
    /// level: Level 9 with numberLvUp 1 checks level 10.
    /// </summary>
    public void ShowCost(int Level, int lvMax, int numberLvUp, double cost, double dpsUp)
    {
        if (Level == lvMax)
        {
            txtButton.text = "Max";
            txDps1.text = string.Empty;
            coin.SetActive(false);
            BtLvUp.ChangeGray();
        }
        else
        {
            int lv = Level + numberLvUp;
            if (GameManager.staticScripts.IsEvolve(lv))
            {
                txtButton.text = "Evolve";
                if (cost <= ScoreManager.staticScripts.Coin)
                {
                    BtLvUp.ChangePink();
                }
            }
            else
            {
                txtButton.text = "Lv +" + numberLvUp;
                if (cost <= ScoreManager.staticScripts.Coin)
                {
                    BtLvUp.ChangeGreen();
                }
            }
            // Affordable rows turn pink for Evolve and green otherwise; unaffordable ones end grey
            // whatever the label.
            if (cost > ScoreManager.staticScripts.Coin)
            {
                BtLvUp.ChangeGray();
            }
            txtCost.text = ConvertToDisplay.ConvertDisplay(cost);
            txDps1.text = "+" + ConvertToDisplay.ConvertDisplay(dpsUp) + " DMG";
            coin.SetActive(true);
        }
    }
}

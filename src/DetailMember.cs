/*
 * Fills a party member popup with icon, name, level, DPS, skill name, skill level, formatted skill
 * effect and next skill level-up, then shows it; OffPopup hides it with a sound. The memo is set
 * after activation, from the localized memo text keyed by the member's id.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DetailMember : MonoBehaviour {

    public Image icon;
    public Text txtName;
    public Text txtMemo;
    public ImageTextScripts txtLv;
    public TextMeshProUGUI txtDps;
    public Text txtNameSkill;
    public Text txtEffect;
    public Text txtLvNext;
    public Text txtLvSkill;

    void Start () {
	
	}

    public void ShowDetail(PartyMember member)
    {
        icon.sprite = member.IconDetail;
        txtName.text = member.GetNameMember;
        txtLv.SetText(member.GetLevel.ToString());
        txtDps.text = ConvertToDisplay.ConvertDisplay(member.GetDps) + " DPS";
        txtNameSkill.text = member.GetSkillName;
        txtLvSkill.text = "Lv " + member.GetLvSkill;
        txtEffect.text = Common.ConvertText(member.GetEffectSkillName, member.GetSkillValue);
        txtLvNext.text = "Next lvUp: " + member.GetNextLvUpSkill;
        this.gameObject.SetActive(true);
        txtMemo.text = ChangeLang.GetText(Common.Member_Memo, member.MemberId);
    }

    public void OffPopup()
    {
        this.gameObject.SetActive(false);
        SoundScripts.Sound.PlayChange();
    }
}

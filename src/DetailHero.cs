/*
 * Shows a hero's detail popup with name, damage text, level, one icon and effect line per skill,
 * and a memo. Skills still at their minimum value show a gray icon and no text; the others show
 * the colored icon and the formatted effect. iconSkill, txtEffect, spriteGray and spriteSkill are
 * indexed together by skill position, so each needs at least as many entries as the hero has
 * skills.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

public class DetailHero : MonoBehaviour {

    public Text txtName;
    public TextMeshProUGUI txtDps;
    public Text txtMemo;

    public ImageTextScripts txtLv;

    public Sprite[] spriteGray;
    public Sprite[] spriteSkill;
    public Image[] iconSkill;
    public Text[] txtEffect;

    void Start () {
	
	}

    public void ShowDetail(HeroScripts herro)
    {
        txtName.text = herro.NameMember;
        txtDps.text = ConvertToDisplay.ConvertDisplay(herro.GetDps) + " DMG";
        txtLv.SetText(herro.GetLevel.ToString());
        this.gameObject.SetActive(true);

        List<SkillAutoDig> lstSkill = herro.skillHeroManager.lstSkill;

        for (int i = 0; i < lstSkill.Count; i++)
        {
            if (lstSkill[i].SkillValue == lstSkill[i].MinValue)
            {
                iconSkill[i].sprite = spriteGray[i];
                txtEffect[i].text = string.Empty;
            }
            else
            {
                iconSkill[i].sprite = spriteSkill[i];
                txtEffect[i].text = Common.ConvertText(ChangeLang.GetText(Common.HeroSkill_Effect, lstSkill[i].SkillId), lstSkill[i].SkillValue);
            }
        }

        txtMemo.text = ChangeLang.GetText(Common.Member_Memo, herro.MemberId);
    }

    public void OffDetail()
    {
        this.gameObject.SetActive(false);
        SoundScripts.Sound.PlayChange();
    }
}

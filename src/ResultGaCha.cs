/*
 * Displays the result of an artifact draw: ShowResult and ShowResultDuplicate fill the icon, name
 * and effect texts from an ArtifactScripts, then start the Show coroutine, which switches the
 * effect, icon, rank and button objects on in 0.2-second steps. A first-time artifact plays the
 * "new" animation, while a duplicate shows rank info with the old and new levels and multipliers.
 * CloseResult hides everything through OffAll, deactivates this object, posts GAME_PAUSE with
 * false and moves the tutorial on.
 */
using System.Collections;
using System.Collections.Generic;
using static SoundScripts;
using UnityEngine;
using UnityEngine.UI;

public class ResultGaCha : MonoBehaviour
{
    public GameObject pn;
    public SkeletonAnimation eff04;
    public GameObject binfor;
    public SkeletonAnimation goBase;
    public SkeletonAnimation eff01;
    public SkeletonAnimation eff03;
    public SkeletonAnimation rank;
    public SkeletonAnimation gonew;
    public SkeletonAnimation gostar;
    public GameObject Bt;
    public GameObject rankinfo;
    private bool _isShow;
    public SpriteRenderer icon;
    public Text txtName;
    public Text txtEffect1;
    public Text txtEffect2;
    public GameObject slot2;
    public GameObject image2;
    public TMPro.TextMeshProUGUI rank1;
    public TMPro.TextMeshProUGUI rank2;
    public TMPro.TextMeshProUGUI rate1;
    public TMPro.TextMeshProUGUI rate2;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// b sets the visibility of most reveal parts, isnew chooses between the "new" animation and
    /// the rank animation with rank info, and rarity1 picks the effect variant; four 0.2 s waits
    /// mean the button appears about 0.8 s after the start.
    /// </summary>
    IEnumerator Show(bool b,bool isnew,int rarity1)
    {
        pn.SetActive(true);
        SoundScripts.Sound.PlayShowResultDev();
        eff04.gameObject.SetActive(b);
        eff04.Reset();
        yield return new WaitForSeconds(0.2f);
        binfor.SetActive(b);
        goBase.gameObject.SetActive(b);
        goBase.Reset();
        yield return new WaitForSeconds(0.2f);
        icon.gameObject.SetActive(b);
        yield return new WaitForSeconds(0.2f);
        rankinfo.SetActive(!isnew);
        eff01.gameObject.SetActive(b);
        eff03.gameObject.SetActive(b);
        // Rarity 1 picks the -A animations, 2 picks -B, and any other value, including 0 or 3,
        // falls through to -C.
        if (rarity1 == 1)
        {
            eff01.AnimationName = "eff01-A";
            eff03.AnimationName = "eff03-A";
        }else if (rarity1 == 2)
        {
            eff01.AnimationName = "eff01-B";
            eff03.AnimationName = "eff03-B";
        }
        else
        {
            eff01.AnimationName = "eff01-C";
            eff03.AnimationName = "eff03-C";
        }
        // The effects are reset after their animation names are set, so they restart with the
        // chosen variant.
        eff01.Reset();
        eff03.Reset();
        if (isnew)
        {
            gonew.gameObject.SetActive(true);
            gonew.Reset();
            rank.gameObject.SetActive(false);
        }
        else
        {
            rank.gameObject.SetActive(true);
            rank.Reset();
            gonew.gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(0.2f);
        // gostar is switched on regardless of b, unlike the other parts.
        gostar.gameObject.SetActive(true);
        Bt.SetActive(b);
    }

    /// <summary>
    /// Sets the reveal objects to b but always hides rankinfo and Bt; CloseResult calls it with
    /// false so the next Show starts from a hidden state.
    /// </summary>
    private void OffAll(bool b)
    {
         eff04.gameObject.SetActive(b);
         icon.gameObject.SetActive(b);
         binfor.gameObject.SetActive(b);
         goBase.gameObject.SetActive(b);
         eff01.gameObject.SetActive(b);
         eff03.gameObject.SetActive(b);
         rank.gameObject.SetActive(b);
         gonew.gameObject.SetActive(b);
         gostar.gameObject.SetActive(b);
         rankinfo.SetActive(false);
         Bt.SetActive(false);
    }

    public void ShowResult(ArtifactScripts art)
    {
        icon.sprite = ArtifactManager.staticScripts.GetIconArtifact(true,art.ArtifactIcon);
        txtName.text = ChangeLang.GetText(Common.Artifact_Id, art.ID.ToString());
        txtEffect1.text = Common.ConvertText(art.Effect1, art.Value1);
        // A zero Value2 means there is no second effect, so its text, image and slot are hidden;
        // otherwise they are shown and filled.
        if (art.Value2 != 0)
        {
            txtEffect2.gameObject.SetActive(true);
            image2.SetActive(true);
            slot2.SetActive(true);
            txtEffect2.text = Common.ConvertText(art.Effect2, art.Value2);
        }
        else
        {
            txtEffect2.gameObject.SetActive(false);
            image2.SetActive(false);
            slot2.SetActive(false);
        }
        StartCoroutine(Show(true,true,art.Rarity));
    }
    
    public void CloseResult()
    {
        Sound.PlayChange();
        // Deactivating this GameObject also stops a Show coroutine still running, so closing
        // mid-reveal leaves no later step to switch objects back on.
        pn.SetActive(false);
        OffAll(false);
        this.gameObject.SetActive(false);
        // Sends false with GAME_PAUSE to listeners registered with EventManager.
        EventManager.Instance.PostNotification(EVENT_TYPE.GAME_PAUSE,this,false);
        TutorialScripts.staticScript.Tutorial7();
    }

    public void ShowResultDuplicate(ArtifactScripts art)
    {
        icon.sprite = ArtifactManager.staticScripts.GetIconArtifact(true,art.ArtifactIcon);
        txtName.text = ChangeLang.GetText(Common.Artifact_Id, art.ID.ToString());
        txtEffect1.text = Common.ConvertText(art.Effect1, art.Value1);
        if (art.Value2 != 0)
        {
            txtEffect2.gameObject.SetActive(true);
            image2.SetActive(true);
            slot2.SetActive(true);
            txtEffect2.text = Common.ConvertText(art.Effect2, art.Value2);
        }
        else
        {
            txtEffect2.gameObject.SetActive(false);
            image2.SetActive(false);
            slot2.SetActive(false);
        }
        StartCoroutine(Show(true,false,art.Rarity));
        // NumOfArtifact is read as the count after this duplicate, so the previous rank is one
        // less.
        int old = (art.NumOfArtifact - 1);
        int newat = (art.NumOfArtifact);
        rank1.text = old + "";
        rank2.text = newat + "";
        // Each rank above 1 adds 0.1 to the multiplier: with NumOfArtifact 3, old rank 2 shows
        // x1.1 and new rank 3 shows x1.2.
        float rate_old = 1 + ((old - 1) * 0.1f);
        float rate_newat = 1 + ((newat - 1) * 0.1f);
        rate1.text = "x" + rate_old;
        rate2.text = "x" + rate_newat;
    }
}

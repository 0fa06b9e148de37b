/*
 * Plays a two-step reveal overlay. ShowDev opens the UI with a looping tap animation for the
 * normal or paid variant, and the first press afterwards switches to the one-shot crack animation
 * with a sound. After 1.5 seconds the overlay hides, and ArtifactManager.DevNormal is told which
 * variant ran.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class DevScripts : MonoBehaviour {

    public GameObject pUI;
    public SkeletonAnimation devAnimation;
    /// <summary>
    /// True only between ShowDev and the first press, so extra presses during the crack animation
    /// are ignored.
    /// </summary>
    bool _isTap = false;
    [SpineAnimation]
    public string normalTap;
    [SpineAnimation]
    public string paidTap;
    [SpineAnimation]
    public string normalCrack;
    [SpineAnimation]
    public string paidCrack;
    public SpriteRenderer spriteDev;
    public Sprite dev1, dev2;

    /// <summary>
    /// Kept from ShowDev because Update and DevComplete still need the variant after that call
    /// returns.
    /// </summary>
    bool _isnormal = false;


    void Start () {
    }

    public void ShowDev(bool isNormal)
    {
        pUI.SetActive(true);
        this.gameObject.SetActive(true);
        _isnormal = isNormal;
        if (isNormal)
        {
            spriteDev.sprite = dev1;
            devAnimation.loop = true;
            devAnimation.AnimationName = normalTap;
            devAnimation.Reset();
        }
        else
        {
            spriteDev.sprite = dev2;
            devAnimation.loop = true;
            devAnimation.AnimationName = paidTap;
            devAnimation.Reset();
        }
        _isTap = true;
    }

    void StartDev(bool isNormal)
    {
        SoundScripts.Sound.PlaySoundDev();
        if (isNormal)
        {
            devAnimation.loop = false;
            devAnimation.AnimationName = normalCrack;
            devAnimation.Reset();
        }
        else
        {
            devAnimation.loop = false;
            devAnimation.AnimationName = paidCrack;
            devAnimation.Reset();
        }
        StartCoroutine(DevComplete());
    }

    void HideDev()
    {
        pUI.SetActive(false);
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetMouseButtonDown(0) && _isTap)
        {
            _isTap = false;
            StartDev(_isnormal);
        }
	}

    IEnumerator DevComplete()
    {
        yield return new WaitForSeconds(1.5f);
        HideDev();
        // Hiding comes before the callback, so the overlay is already gone when ArtifactManager
        // reacts.
        ArtifactManager.staticScripts.DevNormal(_isnormal);
    }
}

/*
 * Switches a button between three looks (green, pink and gray) by swapping the background sprite
 * on img. When IsChange is set, it also swaps the icon sprite and the label's text and outline
 * colors between gray and normal. currentType records the current look, so a repeated call for the
 * same look does nothing. Start publishes the component as the static instance and applies the
 * text colors that match _isgray.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeImgButton : MonoBehaviour
{
    public Sprite green, pink, gray, iconGray, iconNormal;
    public Image icon;
    public Text lbChange;
    public Color colorNormal, colorGray;
    public Color colorOutlineGray, colorOutlineNormal;
    public Image img;
    public bool IsChange;
    public static ChangeImgButton instance;
    bool isstart;
    bool _isgray;
    /// <summary>
    /// Look codes are 1 for green, 2 for gray and 3 for pink. The starting value of 0 matches none
    /// of them, so the first Change call always applies its look.
    /// </summary>
    int currentType;
    Outline outlineText;
	void Start () {
        instance = this;
        isstart = true;
        if (IsChange)
        {
            if (_isgray)
            {
                ChangeColorText(true);
            }
            else
            {
                ChangeColorText(false);
            }
        }
	}
    void ChangeColorText(bool isgray)
    {
        // The Outline is looked up on first use and cached. lbChange must carry an Outline
        // component, or the effectColor assignments below fail.
        if (outlineText == null)
        {
            outlineText = lbChange.GetComponent<Outline>();
        }
        if (isgray)
        {
            icon.sprite = iconGray;
            outlineText.effectColor = colorOutlineGray;
            lbChange.color = colorGray;
        }
        else
        {
            icon.sprite = iconNormal;
            outlineText.effectColor = colorOutlineNormal;
            lbChange.color = colorNormal;
        }
    }
    public void ChangeGreen()
    {
        if (currentType != 1)
        {
            if (IsChange)
            {
                // Only leaving the gray look needs the icon and text restored; a switch from green
                // to pink leaves them as they are.
                if (currentType == 2)
                {
                    icon.sprite = iconNormal;
                    ChangeColorText(false);
                }
            }
            _isgray = false;
            img.sprite = green;
            currentType = 1;
        }
    }
    public void ChangePink()
    {
        if (currentType != 3)
        {
            if (IsChange)
            {
                if (currentType == 2)
                {
                    icon.sprite = iconNormal;
                    ChangeColorText(false);
                }
            }
            _isgray = false;
            img.sprite = pink;
            currentType = 3;
        }
    }
    public void ChangeGray()
    {
        if (currentType != 2)
        {
            if (IsChange)
            {
                icon.sprite = iconGray;
                ChangeColorText(true);
            }
            _isgray = true;
            img.sprite = gray;
            currentType = 2;
        }
    }
}

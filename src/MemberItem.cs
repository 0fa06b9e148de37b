using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class HeroInfor : MonoBehaviour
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
    /// At lvMax the button shows "Max" and stays gray; otherwise the label is "Evolve" when the
    /// target level Level + numberLvUp evolves.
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
            // Gray is set last so it overrides the pink or green when the player cannot pay.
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

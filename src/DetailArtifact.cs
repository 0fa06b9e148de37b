/*
 * Fills and opens an artifact detail popup from an ArtifactScripts instance: name, level, two
 * formatted effect lines, icon, rarity background, owned count and a memo text. ShowDetail copies
 * the values it needs into fields, hides each effect slot whose value is zero, and activates the
 * popup. CloseDetail and DestroyArtyfact both hide it, and only CloseDetail plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DetailArtifact : MonoBehaviour {

    public Text txtName;
    public ImageTextScripts txtLv;
    public Text txtEffect1;
    public Text txtEffect2;
    public TextMeshProUGUI txtNum;
    public TextMeshProUGUI txtRate;
    public Image icon;
    public Text txtMemo;
    int _id;
    string nameeffect1;
    string nameeffect2;
    int _level;
    string name;
    int rarity;
    int type1;
    float valueBase1;
    float valueRate1;
    int type2;
    float valueBase2;
    float valueRate2;
    int idNext;
    string artifactImage;
    int level;
    float value1;
    float value2;
    public Image starRarity;

    double costDestroy;
    double ironGet;

    int levelMax;
    double costBase;
    float costRate;
    double costEvole;

    public GameObject slot1, slot2;
    public GameObject[] star;

    public Image bg;
    public Sprite sprite1, sprite2, sprite3;

    void Start () {
	}

    public void ShowDetail(ArtifactScripts go)
    {
        _id = go.ID;
        _level = go.Level;
        name = go.ArtifactName;
        rarity = go.Rarity;
        value1 = go.Value1;
        value2 = go.Value2;
        nameeffect1 = go.Effect1;
        nameeffect2 = go.Effect2;

        txtEffect1.text = Common.ConvertText(nameeffect1, value1);
        txtEffect2.text = Common.ConvertText(nameeffect2, value2);

        txtName.text = name;
        txtLv.SetText(_level.ToString());

        if (value1 != 0)
        {
            slot1.SetActive(true);
        }
        else
        {
            slot1.SetActive(false);
        }

        if (value2 != 0)
        {
            slot2.SetActive(true);
        }
        else
        {
            slot2.SetActive(false);
        }
        icon.sprite = ArtifactManager.staticScripts.GetIconArtifact(true, go.ArtifactIcon);
        SetRarity(rarity);
        // The shown rate adds 0.1 for each copy beyond the first, so 3 copies display 1.2.
        txtRate.text = (1 + (go.NumOfArtifact - 1) * 0.1f).ToString();
        txtNum.text = "x" + go.NumOfArtifact.ToString();
        this.gameObject.SetActive(true);
        txtMemo.text = ChangeLang.GetText(Common.Artifact_Memo, _id.ToString());
    }

    /// <summary>
    /// Rarity 1 and 2 get their own backgrounds; every other value, including 0 and negatives,
    /// falls through to sprite3.
    /// </summary>
    void SetRarity(int ra)
    {
        if (ra == 1)
            bg.sprite = sprite1;
        else if (ra == 2)
            bg.sprite = sprite2;
        else bg.sprite = sprite3;
    }

    public void DestroyArtyfact()
    {
        this.gameObject.SetActive(false);
    }

    public void CloseDetail()
    {
        SoundScripts.Sound.PlayChange();
        this.gameObject.SetActive(false);
    }
}

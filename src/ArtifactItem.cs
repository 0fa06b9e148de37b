/*
 * Shows one artifact as a row in a list. UpdateItem binds an ArtifactScripts and shows one of
 * three states: a background cover when inactive, a dev button when the id is negative, or the
 * full row with name, effects, level, count, rarity background and icon. After binding,
 * UPDATE_ARTIFACT events from EventManager redraw the texts from the same artifact. UpdateButton
 * keeps the level-up button's colour, label and cost in step with level and iron.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArtifactItem : MonoBehaviour,IListener
{
	public Text txtName;
	public ImageTextScripts txtLv;
	public Text txtEffect1;
	public Text txtEffect2;
	public Text txtCost;
	public Text txtButton;
	public Text txtNum;
	public ChangeImgButton BtLvUp;
	public Image Icon;
	public GameObject itemIron;
	public Sprite sprite1;
	public Sprite sprite2;
	public Sprite sprite3;
	public Image imgBg;
	public Animation ani;

	public ArtifactScripts artifact;
	/// <summary>
	/// Stays -1 until an active row is bound; ShowDetail passes it to ArtifactManager unchanged.
	/// </summary>
	int idArt = -1;
	bool isButtonDev;
	public GameObject ButtonDev;
	public GameObject Bg;
	bool updateitem;
	bool isAdded;

	public bool IsActive;
	void Start()
	{
		EventManager.Instance.AddListener(EVENT_TYPE.UPDATE_ARTIFACT, this);
	}

	public void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Pram = null)
	{
		switch (Event_Type)
		{
			case EVENT_TYPE.UPDATE_ARTIFACT:
				// Pram must be a boxed int, because the cast throws for any other payload,
				// including null.
				UpdateArtifact((int) Pram);
				break;
		}
	}

	void ShowInfoButton(double iron)
	{
		
	}

	public void UpdateItem(ArtifactScripts art1, int id, bool b)
	{
		artifact = art1;
		IsActive = b;

		// The artifact is stored even for inactive rows, so later UPDATE_ARTIFACT events still
		// write into the covered fields.
		if (!b)
		{
			Bg.SetActive(true);
			return;
		}
		Bg.SetActive(false);
		this.idArt = id;

		if (id < 0)
		{
			isButtonDev = true;
		}
		else
		{
			isButtonDev = false;
		}

		if (!isButtonDev)
		{
			ButtonDev.SetActive(false);
			txtEffect1.text = (artifact.Value1 != 0) ? Common.ConvertText(artifact.Effect1, artifact.Value1) : string.Empty;
			txtEffect2.text = (artifact.Value2 != 0) ? Common.ConvertText(artifact.Effect2, artifact.Value2) : string.Empty;

			txtLv.SetText(artifact.Level.ToString());

			txtNum.text = "x" + artifact.NumOfArtifact.ToString();

			// Rarity 1 and 2 have their own sprites, and every other value falls back to sprite3.
			if (artifact.Rarity == 1)
			{
				imgBg.sprite = sprite1;
			}
			else if (artifact.Rarity == 2)
			{
				imgBg.sprite = sprite2;
			}
			else
			{
				imgBg.sprite = sprite3;
			}

			Icon.sprite = ArtifactManager.staticScripts.GetIconArtifact(false, artifact.ArtifactIcon);
	
			UpdateButton();
			txtName.text = artifact.ArtifactName;
		}
		else
		{
			ButtonDev.SetActive(true);
		}
	}

	/// <summary>
	/// These cache the previous state so that text changes only on transitions: ismax starts false,
	/// so "Lv Up" is written only when leaving max level, and a first cost of 0 leaves txtCost
	/// unchanged.
	/// </summary>
	int cost;
	bool ismax;
	void UpdateButton()
	{

		if (artifact.IsLevelMax)
		{
			itemIron.SetActive(false);
			txtButton.text = "Max";
			BtLvUp.ChangeGray();
		}
		else
		{
			if (artifact.EnoughIron)

			{
				BtLvUp.ChangeGreen();
			}
			else
			{
				BtLvUp.ChangeGray();
			}

			if (ismax)
			{
				txtButton.text = "Lv Up";
				itemIron.SetActive(true);
			}


			if (cost != artifact.CostIron)
			{               
				txtCost.text = artifact.CostIron.ToString();
			}
		}
		cost = artifact.CostIron;
		ismax = artifact.IsLevelMax;

	}

	public void ShowDetail()
	{
		SoundScripts.Sound.PlayChange();

		 ArtifactManager.staticScripts.ShowDetailArtifact(idArt );
		  

	}

	public void LevelUp()
	{
		// Without enough iron nothing happens.
		if (artifact.EnoughIron)
		{              
			artifact.LevelUp();
			ani.Play();
			SoundScripts.Sound.PlayLvUpOk();
		}
	}


	void UpdateArtifact(int x)
	{
		if (artifact == null)
		{
			return;
		}
		// Only x == 1 also refreshes the name.
		if (x == 1)
		{
			txtName.text = artifact.ArtifactName;
		}

		txtEffect1.text = (artifact.Value1 != 0) ? Common.ConvertText(artifact.Effect1, artifact.Value1) : string.Empty;
		txtEffect2.text = (artifact.Value2 != 0) ? Common.ConvertText(artifact.Effect2, artifact.Value2) : string.Empty;

		txtLv.SetText(artifact.Level.ToString());

		txtNum.text = "x" + artifact.NumOfArtifact.ToString();
		UpdateButton();
	}


}

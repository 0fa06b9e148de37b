/*
 * Owns the player's artifact collection. InitStart stores the master, treasure and sprite data,
 * then rebuilds the list from PlayerPrefs. Artifacts come from ruby draws (DevArtifact charges,
 * DevNormal draws) or stage treasure rolls (GetTreasure, then ShowTreasure), both weighted random
 * picks, and drawing an owned artifact raises its count. Each gain is saved at once, and iron and
 * language changes are passed to every artifact with UPDATE_ARTIFACT posted afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArtifactManager : MonoBehaviour
{
	public GameObject pResult;
	public GameObject parentArtifact;
	public GameObject detailArtiface;

	public float costDevSpecial;

	public DevScripts devArtifact;

	private List<ArtifactScripts> lstArtifact;
	private Sprite[] artItem;
	private Sprite[] artItemDetail;
	public static ArtifactManager staticScripts;

	private const string keyArtifact = "Artifact";

	private List<JSONObject> lstMasterArtifact = new List<JSONObject>();

	private List<JSONObject> lstTreasure = new List<JSONObject>();

	public ItemControllerLimited itemController;

	public List<ArtifactScripts> LstArt
	{
		get { return lstArtifact; }
	}

	public ArtifactScripts GetArtifact(int i)
	{
		if (i < lstArtifact.Count && i >= 0)
		{
			return lstArtifact[i];
		}
		return null;
	}

	private void Awake()
	{
		staticScripts = this;
	}

	private void Start()
	{
		// These subscriptions are removed in OnDestroy so the static events stop calling a
		// destroyed manager.
		ScoreManager.OnChangeIron += HandleOnChangeIron;
		ChangeLang.OnChangeLanguage += HandleOnChangeLanguage;
	}

	private void OnDestroy()
	{
		ScoreManager.OnChangeIron -= HandleOnChangeIron;
		ChangeLang.OnChangeLanguage -= HandleOnChangeLanguage;
	}

	private void HandleOnChangeLanguage(int id)
	{
		for (int i = 0; i < lstArtifact.Count; i++)
		{
			lstArtifact[i].UpdateLanguage();
		}
		// Parameter 1 marks a language refresh, 2 an iron refresh, and DuplicateArtifact posts the
		// artifact id.
		EventManager.Instance.PostNotification(EVENT_TYPE.UPDATE_ARTIFACT, this, 1);
	}

	private void HandleOnChangeIron(double value)
	{
		for (int i = 0; i < lstArtifact.Count; i++)
		{
			lstArtifact[i].UpdateIron(value);
		}
		EventManager.Instance.PostNotification(EVENT_TYPE.UPDATE_ARTIFACT, this, 2);
	}

	/// <summary>
	/// lstArtifact stays null until this runs. The master list is stored before LoadArtifact
	/// because every saved id is looked up in it.
	/// </summary>
	public void InitStart(List<JSONObject> lstmaster, List<JSONObject> lstmasterrarity, List<JSONObject> lsttreasure, Sprite[] item1, Sprite[] item2)
	{
		artItem = item1;
		artItemDetail = item2;
		lstMasterArtifact = lstmaster;
		lstTreasure = lsttreasure;
		LoadArtifact();
	}

	/// <summary>
	/// Matches a sprite by exact name. Detail sprites carry a "G2_" prefix, so "Ring" is searched
	/// as "G2_Ring". Returns null when nothing matches.
	/// </summary>
	public Sprite GetIconArtifact(bool isDetail, string name)
	{
		if (!isDetail)
		{
			foreach (var item in artItem)
			{
				if (item.name == name)
				{
					return item;
				}
			}
		}
		else
		{
			name = "G2_" + name;
			foreach (var item in artItemDetail)
			{
				if (item.name == name)
				{
					return item;
				}
			}
		}
		return null;
	}

	public void LoadArtifact()
	{
		lstArtifact = new List<ArtifactScripts>();
		if (PlayerPrefs.HasKey(keyArtifact))
		{
			string strArtifact = string.Empty;
			strArtifact = PlayerPrefs.GetString(keyArtifact);
			// Saved strings start with "#", so entry 0 is empty and the loop starts at 1.
			// "#3,2,1#7,1,2" gives artifact 3 at level 2 with count 1, and artifact 7 at level 1
			// with count 2.
			string[] entries = strArtifact.Split('#');
			for (int i = 1; i < entries.Length; i++)
			{
				int id = int.Parse(entries[i].Split(',')[0]);
				int levelart = int.Parse(entries[i].Split(',')[1]);
				int num = int.Parse(entries[i].Split(',')[2]);
				lstArtifact.Add(new ArtifactScripts(GetMasterArtifact(id), levelart, num));
			}
		}
		itemController.SetMaxItem(lstArtifact.Count+1);
	}

	private bool IsExistArtifact(JSONObject js)
	{
		int id = 0;
		id = (int)js.list[0].n;
		for (int i = 0; i < lstArtifact.Count; i++)
		{
			if (lstArtifact[i].ID == id)
			{
				return true;
			}
		}
		return false;
	}

	public void DevArtifact()
	{
		SoundScripts.Sound.PlayChange();
		if (ScoreManager.staticScripts.Ruby >= costDevSpecial)
		{
			// GAME_PAUSE with true stops listeners such as AniPartyMember's attack loop. ShowDev
			// gets true only when Common.RandomInt(0, 2) returns 0.
			EventManager.Instance.PostNotification(EVENT_TYPE.GAME_PAUSE, this, true);
			ScoreManager.staticScripts.UpdateRuby(-costDevSpecial);
			int rate = Common.RandomInt(0, 2);
			if (rate == 0)
			{
				devArtifact.ShowDev(true);
			}
			else
			{
				devArtifact.ShowDev(false);
			}
		}
		else
		{
			// When ruby is short, nothing is charged; the shop opens with an alert.
			UIManager.instance.ShowShop();
			GameManager.staticScripts.ShowAlert("not enough ruby");
		}
	}

	/// <summary>
	/// Pools master rows with a positive weight in field 9 and a rarity (field 1) of 2 when
	/// isNormal, or 3 otherwise. Each weight sits in lstRate at the same index as its row.
	/// </summary>
	public void DevNormal(bool isNormal)
	{
		int maxRandom = 0;
		List<JSONObject> lst = new List<JSONObject>();
		List<int> lstRate = new List<int>();

		foreach (var item in lstMasterArtifact) {
			if(isNormal)
			{
				if(item.list[9].n >0 && item.list[1].n == 2)
				{
					int rateItem = (int)item.list[9].n;
					lstRate.Add(rateItem);
					maxRandom += rateItem;
					lst.Add(item);
				}
			}else
			{
				if(item.list[9].n >0 && item.list[1].n == 3)
				{
					int rateItem = (int)item.list[9].n;
					lstRate.Add(rateItem);
					maxRandom += rateItem;
					lst.Add(item);
				}
			}
		}
		StartRandomArtifact(maxRandom, lst, lstRate);
	}

	/// <summary>
	/// Picks by running total: with weights 5, 3, 2 and a roll of 6, the total reaches 5 (not above
	/// 6) and then 8, so the second row wins.
	/// </summary>
	private void StartRandomArtifact(int maxRandom, List<JSONObject> lst, List<int> lstRate)
	{
		JSONObject artRandom = null;
		int rate = Common.RandomInt(0, maxRandom);
		int max = 0;
		for (int i = 0; i < lstRate.Count; i++)
		{
			max += lstRate[i];
			if (max > rate)
			{
				artRandom = lst[i];
				break;
			}
		}
		if (IsExistArtifact(artRandom))
		{
			DuplicateArtifact(artRandom);
		}
		else
		{
			GetNewArtifact(artRandom);
		}
	}

	/// <summary>
	/// Raises the count of the owned artifact, which rescales its values, shows the duplicate
	/// result and saves the whole list.
	/// </summary>
	private void DuplicateArtifact(JSONObject result)
	{
		int id = 0;
		id = int.Parse(result.list[0].n.ToString());
		for (int i = 0; i < lstArtifact.Count; i++)
		{
			if (lstArtifact[i].ID == id)
			{
				lstArtifact[i].DuplicateArtifact();
				ShowDuplicate(lstArtifact[i]);
				EventManager.Instance.PostNotification(EVENT_TYPE.UPDATE_ARTIFACT, this, id);
				break;
			}
		}
		SaveDataArtifact();
	}

	private void ShowDuplicate(ArtifactScripts artifact)
	{
		pResult.SetActive(true);
		pResult.GetComponent<ResultGaCha>().ShowResultDuplicate(artifact);
	}

	public void GetNewArtifact(JSONObject result)
	{
		AchivementManager.staticScripts.UpdateValueAchive(AchiveType.DevArtifact, 1, true);
		// New artifacts start at level 1 with count 1.
		ArtifactScripts artifact = new ArtifactScripts(result, 1, 1);
		lstArtifact.Add(artifact);
		GameManager.staticScripts.UpdateSkill();

		pResult.SetActive(true);
		pResult.GetComponent<ResultGaCha>().ShowResult(artifact);
		SaveDataArtifact();
		itemController.AddItem();
	}

	/// <summary>
	/// The string is rebuilt from the full list as "#id,level,count" entries, the format
	/// LoadArtifact parses.
	/// </summary>
	public void SaveDataArtifact()
	{
		string strArtifact = string.Empty;
		foreach (ArtifactScripts art in lstArtifact)
		{
			strArtifact += "#" + art.GetData();
		}
		PlayerPrefs.SetString(keyArtifact, strArtifact);
	}

	/// <summary>
	/// id is a list index here, not an artifact ID.
	/// </summary>
	public void ShowDetailArtifact(int id)
	{
		detailArtiface.GetComponent<DetailArtifact>().ShowDetail(lstArtifact[id]);
	}

	public float GetValueArtifact(SkillType type)
	{
		float value = 0;
		foreach (var item in lstArtifact) {
			value += item.GetValueSkill (type);
		}
		return value;
	}

	public JSONObject GetMasterArtifact(int id)
	{
		foreach (var item in lstMasterArtifact) {
			if(item.list[0].n == id)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Pools treasure rows with a positive weight (field 2) and a required stage (field 3) no
	/// higher than stage. The picked row's field 1 is looked up as a master id. Returns null when
	/// nothing is picked or the artifact is already owned, so treasure never gives a duplicate.
	/// </summary>
	public JSONObject GetTreasure(int stage)
	{
		JSONObject artRandom = null;
		bool isFind = false;
		int maxRandom = 0;
		List<int> lstRate = new List<int>();
		List<JSONObject> lstTreasures = new List<JSONObject>();
		foreach (var item in lstTreasure)
		{
			if (item.list[2].n > 0 && item.list[3].n <= stage)
			{
				int rateItem = int.Parse(item.list[2].n.ToString());
				lstRate.Add(rateItem);
				maxRandom += rateItem;
				lstTreasures.Add(item);
			}
		}

		int rate = Common.RandomInt(0, maxRandom);
		int max = 0;
		for (int i = 0; i < lstRate.Count; i++)
		{
			max += lstRate[i];
			if (max > rate)
			{
				artRandom = GetMasterArtifact((int)lstTreasures[i].list[1].n);
				break;
			}
		}

		if (artRandom != null && !IsExistArtifact(artRandom))
		{
			return artRandom;
		}
		return null;
	}

	/// <summary>
	/// Same award steps as GetNewArtifact, but GAME_PAUSE with true is posted first so gameplay
	/// listeners stop while the result shows.
	/// </summary>
	public void ShowTreasure(JSONObject result)
	{
		AchivementManager.staticScripts.UpdateValueAchive(AchiveType.DevArtifact, 1, true);
		EventManager.Instance.PostNotification(EVENT_TYPE.GAME_PAUSE, this, true);
		ArtifactScripts artifact = new ArtifactScripts(result, 1, 1);
		lstArtifact.Add(artifact);
		GameManager.staticScripts.UpdateSkill();

		pResult.SetActive(true);
		pResult.GetComponent<ResultGaCha>().ShowResult(artifact);
		SaveDataArtifact();
		itemController.AddItem();
	}
}

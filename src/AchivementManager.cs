/*
 * Tracks progress for a set of achievements and saves each progress value and stage in
 * PlayerPrefs. InitStart must run first with the master rows. It reloads the saved values, then
 * sets up each ItemAchivement with the master row for its next stage, or with stage 5 once it is
 * finished. Each progress update is written straight back to PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchivementManager : MonoBehaviour {

	public static AchivementManager staticScripts;
	public List<ItemAchivement> lstAchivement = new List<ItemAchivement>();
	/// <summary>
	/// Nine progress slots, indexed by AchiveType value; slot i is saved under the key "Achive"
	/// followed by i.
	/// </summary>
	double[] valueAchive = new double[9];
	List<JSONObject> lstMasterAchivement = new List<JSONObject>();


	void Awake()
	{
		staticScripts = this;
	}

	void Start () {
	}

	public void InitStart(List<JSONObject> lst)
	{
		lstMasterAchivement = lst;
		GetDataAcivement ();
		LoadAchivement ();
	}
	
	public void GetDataAcivement()
	{
		for(int i=0;i<valueAchive.Length;i++)
		{
			if(PlayerPrefs.HasKey("Achive" + i))
			{
				valueAchive[i] = System.Convert.ToDouble(PlayerPrefs.GetString("Achive" + i).ToString());
			}
		}
	}

	void LoadAchivement()
	{
		for(int i = 0; i < lstAchivement.Count; i++)
		{
			string id = lstAchivement[i].Id;
			int stage = 0;
			if(PlayerPrefs.HasKey("AchivementStage" + id))
			{
				stage = int.Parse(PlayerPrefs.GetString("AchivementStage" + id).ToString());
			}
			
			// Stage 5 is final, so a finished item gets the stage-5 row and no progress value.
			if(stage >= 5)
			{
				JSONObject jsonObject = GetAchivement(5,id);
				lstAchivement[i].InitStart(jsonObject);
			}
			else
			{
				JSONObject jsonObject = GetAchivement(stage + 1, id);
				// Ids are 1-based, so id "3" reads slot 2.
				int slot = int.Parse(id);
				slot-- ;
				lstAchivement[i].InitStart(jsonObject, stage, valueAchive[slot]);
			}
		}
	}

	public JSONObject GetAchivement(int stage, string id)
	{
		foreach(JSONObject achivement in lstMasterAchivement)
		{
			// Column 0 of a master row holds the id and column 2 holds the stage; null is returned
			// when no row matches.
			if(achivement.list[0].n.ToString() == id && int.Parse(achivement.list[2].n.ToString()) == stage) return achivement;
		}

		return null;
	}

	public double GetValueAchive(int id)
	{
		if(id < valueAchive.Length) return valueAchive[id];
		return 0.0;
	}

	public void UpdateValueAchive(AchiveType achivetype, double value, bool update)
	{
		int type = (int)achivetype;
		// lstAchivement is also indexed by enum value, so its order must match the slot order.
		if(lstAchivement[type].GetStage() < 5)
		{
			if(update)
			{
				// Additive mode caps the total, so 90 plus 20 with a maximum of 100 stores 100.
				if(valueAchive[type] + value <= GameManager.maxValue)
				{
					valueAchive[type] += value;
				}
				else 
				{
					valueAchive[type] = GameManager.maxValue;
				}
			}
			else
			{
				// Non-additive mode keeps the larger value, so a current 40 against a new 25 stays
				// 40.
				if(valueAchive[type] < value)
				{
					valueAchive[type] = value;
				}
			}
			
			lstAchivement[type].UpdateValue(valueAchive[type]);
			PlayerPrefs.SetString("Achive" + type, valueAchive[type].ToString());
		}
	}
}

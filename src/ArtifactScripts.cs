/*
 * Represents one owned artifact built from a master JSON row, together with its level and
 * duplicate count. The row supplies id, rarity, two effect types with base and per-level values,
 * and an icon. Level and count set the effect values and the iron cost of the next level, and
 * UpdateLanguage refreshes the name and effect texts.
 */
using UnityEngine;

public class ArtifactScripts
{
	public int ID
	{
		get;
		set;
	}

	public string ArtifactName
	{
		get;
		set;
	}

	private float valueBase1;
	private float valueRate1;
	private float valueBase2;
	private float valueRate2;

	public int Level
	{
		get;
		set;
	}

	public int Rarity
	{
		get;
		set;
	}

	public int CostIron
	{
		get;
		set;
	}

	public int Type1
	{
		get;
		set;
	}

	public int Type2
	{
		get;
		set;
	}

	public int NumOfArtifact
	{
		get;
		set;
	}

	private int levelMax = 99;

	public string ArtifactIcon
	{
		get;
		set;
	}

	public float Value1
	{
		get;
		set;
	}

	public float Value2
	{
		get;
		set;
	}

	public string Effect1
	{
		get;
		set;
	}

	public string Effect2
	{
		get;
		set;
	}

	public bool IsLevelMax
	{
		get;
		set;
	}

	public bool EnoughIron
	{
		get;
		set;
	}

	public void UpdateLanguage()
	{
		ArtifactName = ChangeLang.GetText(Common.Artifact_Id, ID.ToString());
		GetInfoEffect(Type1, Type2);
	}

	public void UpdateIron(double value)
	{
		// At level 99 only IsLevelMax is set; EnoughIron keeps its last value.
		if (Level < levelMax)
		{
			IsLevelMax = false;
			EnoughIron = CostIron <= value ? true : false;
		}
		else
		{
			IsLevelMax = true;
		}
	}

	private void GetInfoEffect(int type1, int type2)
	{
		if (type1 != 0)
		{
			Effect1 = ChangeLang.GetText(Common.Effect_Type_Id, type1.ToString());
		}
		else
		{
			Effect1 = string.Empty;
		}
		if (type2 != 0)
		{
			Effect2 = ChangeLang.GetText(Common.Effect_Type_Id, type2.ToString());
		}
		else
		{
			Effect2 = string.Empty;
		}
	}

	public ArtifactScripts(JSONObject js, int levelart, int num)
	{
		ID = (int)js.list[0].n;
		Rarity = (int)js.list[1].n;
		Type1 = (int)js.list[2].n;
		valueBase1 = js.list[3].n;
		valueRate1 = js.list[4].n;
		Type2 = (int)js.list[5].n;
		valueBase2 = js.list[6].n;
		valueRate2 = js.list[7].n;
		ArtifactIcon = js.list[8].str;

		ArtifactName = ChangeLang.GetText(Common.Artifact_Id, ID.ToString());
		GetInfoEffect(Type1, Type2);
		levelMax = 99;
		NumOfArtifact = num;
		Level = levelart;
		if (Level < levelMax)
		{
			IsLevelMax = false;
			CostIron = CalCostLvUp(Level);
			EnoughIron = (CostIron <= ScoreManager.staticScripts.Iron) ? true : false;
		}
		else
		{
			IsLevelMax = true;
		}
		CalculaterValue();
	}

	/// <summary>
	/// Grows each value linearly with level, then by 10% per extra copy: base 5, rate 1, level 3
	/// and count 2 give (5 + 2) * 1.1 = 7.7.
	/// </summary>
	private void CalculaterValue()
	{
		Value1 = valueBase1 + valueRate1 * (Level - 1);
		Value2 = valueBase2 + valueRate2 * (Level - 1);
		Value1 = Value1*(1 + (NumOfArtifact-1)*0.1f);
		Value2 = Value2*(1 + (NumOfArtifact-1)*0.1f);
		GameManager.staticScripts.UpdateSkill();
	}

	/// <summary>
	/// Cost is floor(lv * 1.126^(lv-1)): level 1 costs 1, level 2 costs floor(2.252) = 2, and level
	/// 3 costs floor(3.80) = 3.
	/// </summary>
	private int CalCostLvUp(int lv)
	{
		float f = lv * Mathf.Pow(1.126f, lv - 1);
		f = Mathf.Floor(f);
		return (int)f;
	}

	public void DuplicateArtifact()
	{
		NumOfArtifact++;
		CalculaterValue();
	}

	/// <summary>
	/// If both effect types equal the requested type, both values are added.
	/// </summary>
	public float GetValueSkill(SkillType type)
	{
		float value = 0;
		if ((int)type == Type1)
		{
			value += Value1;
		}
		if ((int)type == Type2)
		{
			value += Value2;
		}
		return value;
	}

	public void LevelUp()
	{
		if (Level < levelMax)
		{
			Level++;
			// The cost of the level just left is read before CostIron is recomputed for the new
			// level, and that earlier cost is what gets deducted.
			int cost = CostIron;
			CostIron = CalCostLvUp(Level);
			CalculaterValue();
			ArtifactManager.staticScripts.SaveDataArtifact();
			ScoreManager.staticScripts.UpdateIron(-cost);
		}
	}

	public string GetData()
	{
		return ID + "," + Level + "," + NumOfArtifact;
	}
}

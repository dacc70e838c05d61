/*
 * Turns a monster's growth value for one parameter into a rank letter from S to D, and gives each
 * parameter's localized label; growth values are thousandths, compared against a descending
 * threshold row for that parameter.
 */
using UnityEngine;

public class MonsterCardGrowthRank
{
	public MonsterCardGrowthRank()
	{
	}

	public static int PARAM_NUM = 5;

	public enum Param
	{
		Attack,
		Defense,
		Intelligence,
		Agility,
		Siege
	};

	private static readonly float[,] c_ParamThresholdArray = {
		{ 8.0f, 6.0f, 4.5f, 3.0f }, // Attack
		{ 4.5f, 3.5f, 2.5f, 1.5f }, // Defense
		{ 0.7f, 0.45f, 0.25f, 0.1f }, // Intelligence
		{ 0.55f, 0.5f, 0.45f, 0.4f }, // Agility
		{ 0.85f, 0.55f, 0.3f, 0.1f } // Siege
	};

	private static readonly string[] c_ParamRankTextArray = { // S, A, B, C, D
		"S",
		"A",
		"B",
		"C",
		"D"
	};

	public static string GetName(MonsterCardGrowthRank.Param param)
	{
		switch (param) 
		{
		case Param.Attack:
			return MLTable.GetString(3281); // こうげき
		case Param.Defense: 
			return MLTable.GetString(3282); // ぼうぎょ
		case Param.Intelligence: 
			return MLTable.GetString(3283); // ちりょく
		case Param.Agility: 
			return MLTable.GetString(3284); // すばやさ
		case Param.Siege: 
			return MLTable.GetString(3285);
		}
		// Any value outside the five parameters gets an empty label.
		return string.Empty;
	}

	/// <summary>
	/// Returns the first threshold column the rate reaches, else the last letter: Attack with up
	/// 5000 gives 5.0, which misses 8.0 and 6.0 but meets 4.5, so index 2 (B); up 2000 meets none
	/// and gives 4 (D).
	/// </summary>
	public static int GetIndex(MonsterCardGrowthRank.Param param, int up)
	{
		float upRate = up / 1000.0f;
		for (int i = 0, num = c_ParamThresholdArray.GetLength(1); i < num; i++) 
		{
			if (upRate >= c_ParamThresholdArray[(int)param, i]) 
			{
				return i;
			}
		}
		return c_ParamRankTextArray.Length - 1;
	}

	public static string GetText(MonsterCardGrowthRank.Param param, int up)
	{
		return c_ParamRankTextArray[GetIndex(param, up)];
	}
}

/*
 * Fills the overall personal ranking view and reports the POWER type through RankingType.
 */
using UnityEngine;

/// <summary>
/// 個人ランキング(総合): one RankingPersonalListItemScript row a player.
/// </summary>
[AddComponentMenu("")]
public class RankingViewPersonalAll : RankingViewBase
{
	public override int RankingType { get { return (int)SIM_RankingCommon.RANKINGTYPE.POWER; } }

	protected override void AddItems(SIM_Ranking data)
	{
		// Reads the same ranking_personal array as the attack and defense views.
		foreach (SIM_RankingTypePersonalData ranking in data.ranking_personal)
		{
			AddItem<RankingPersonalListItemScript>().Set(ranking, null);
		}
	}
}

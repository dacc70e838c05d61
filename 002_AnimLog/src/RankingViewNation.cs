/*
 * Fills the nation ranking view and reports the NATION type through RankingType.
 */
using UnityEngine;

/// <summary>
/// 陣営ランキング: one RankingNationListItemScript row a nation.
/// </summary>
[AddComponentMenu("")]
public class RankingViewNation : RankingViewBase
{
	public override int RankingType { get { return (int)SIM_RankingCommon.RANKINGTYPE.NATION; } }

	protected override void AddItems(SIM_Ranking data)
	{
		// Rows follow the order of ranking_nation, and an empty array adds no rows.
		foreach (SIM_RankingTypeNationData ranking in data.ranking_nation)
		{
			AddItem<RankingNationListItemScript>().Set(ranking);
		}
	}
}

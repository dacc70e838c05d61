/*
 * Adds one RankingListItemScript row per alliance entry of the page; rows get no tap callback, so
 * tapping them does nothing.
 */
using UnityEngine;

/// <summary>
/// 同盟ランキング: one RankingListItemScript row an alliance.
/// </summary>
[AddComponentMenu("")]
public class RankingViewAlliance : RankingViewBase
{
	public override int RankingType { get { return (int)SIM_RankingCommon.RANKINGTYPE.ALLIANCE; } }

	protected override void AddItems(SIM_Ranking data)
	{
		foreach (SIM_RankingTypeAllianceData ranking in data.ranking_alliance)
		{
			AddItem<RankingListItemScript>().Set(ranking, null);
		}
	}
}

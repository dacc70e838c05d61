/*
 * Fills the arena rank ranking from ranking_arena_rank and reports the RANK_ARENA type.
 */
using UnityEngine;

/// <summary>
/// ランキングランキング: one RankingRankListItemScript row a player.
/// </summary>
[AddComponentMenu("")]
public class RankingViewRank : RankingViewBase
{
	public override int RankingType { get { return (int)SIM_RankingCommon.RANKINGTYPE.RANK_ARENA; } }

	protected override void AddItems(SIM_Ranking data)
	{
		// Adds one RankingRankListItemScript row for each entry, in the reply's order.
		foreach (SIM_RankingTypeArenaRankData ranking in data.ranking_arena_rank)
		{
			AddItem<RankingRankListItemScript>().Set(ranking, null);
		}
	}
}

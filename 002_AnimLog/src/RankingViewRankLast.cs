/*
 * Fills the final arena rank results and reports the RANK_ARENA_TOTAL_LAST type through
 * RankingType.
 */
using UnityEngine;

/// <summary>
/// ランキングランキング：最終結果: one RankingRankListItemScript row a player.
/// </summary>
[AddComponentMenu("")]
public class RankingViewRankLast : RankingViewBase
{
	public override int RankingType { get { return (int)SIM_RankingCommon.RANKINGTYPE.RANK_ARENA_TOTAL_LAST; } }

	protected override void AddItems(SIM_Ranking data)
	{
		// Reads ranking_arena_last instead of ranking_arena_rank but builds the same row type.
		foreach (SIM_RankingTypeArenaRankData ranking in data.ranking_arena_last)
		{
			AddItem<RankingRankListItemScript>().Set(ranking, null);
		}
	}
}

/*
 * Fills the overall arena rank ranking and reports the RANK_ARENA_TOTAL type through RankingType.
 */
using UnityEngine;

/// <summary>
/// ランキングランキング：総合: one RankingRankListItemScript row a player.
/// </summary>
[AddComponentMenu("")]
public class RankingViewRankTotal : RankingViewBase
{
	public override int RankingType { get { return (int)SIM_RankingCommon.RANKINGTYPE.RANK_ARENA_TOTAL; } }

	protected override void AddItems(SIM_Ranking data)
	{
		// Reads ranking_arena_total and uses the same row type as the other arena rank views.
		foreach (SIM_RankingTypeArenaRankData ranking in data.ranking_arena_total)
		{
			AddItem<RankingRankListItemScript>().Set(ranking, null);
		}
	}
}

/*
 * Asks for the arena ranking type and adds one RankingArenaListItemScript row per ranking_arena
 * entry, each set with no tap callback.
 */
using UnityEngine;

/// <summary>
/// 戦技場ランキング: one RankingArenaListItemScript row a player.
/// </summary>
[AddComponentMenu("")]
public class RankingViewArena : RankingViewBase
{
	public override int RankingType { get { return (int)SIM_RankingCommon.RANKINGTYPE.ARENA; } }

	protected override void AddItems(SIM_Ranking data)
	{
		foreach (SIM_RankingTypeArenaData ranking in data.ranking_arena)
		{
			AddItem<RankingArenaListItemScript>().Set(ranking, null);
		}
	}
}

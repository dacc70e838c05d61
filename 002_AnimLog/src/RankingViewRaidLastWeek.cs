/*
 * Fills last week's throwing event ranking and reports the RAID_REINFORCEMENT type through
 * RankingType.
 */
using UnityEngine;

/// <summary>
/// 投擲イベントのランキング：先週の結果: one RankingRaidListItemScript row a player.
/// </summary>
[AddComponentMenu("")]
public class RankingViewRaidLastWeek : RankingViewBase
{
	/// <summary>
	/// This type value is the only difference from the current raid view.
	/// </summary>
	public override int RankingType { get { return (int)SIM_RankingCommon.RANKINGTYPE.RAID_REINFORCEMENT; } }

	protected override void AddItems(SIM_Ranking data)
	{
		foreach (SIM_RankingTypeRaidData ranking in data.ranking_raid)
		{
			AddItem<RankingRaidListItemScript>().Set(ranking, null);
		}
	}
}

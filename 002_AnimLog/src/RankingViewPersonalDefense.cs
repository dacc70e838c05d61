/*
 * Fills the defense personal ranking view and reports the FC type through RankingType.
 */
using UnityEngine;

/// <summary>
/// 個人ランキング(防衛): one RankingPersonalListItemScript row a player.
/// </summary>
[AddComponentMenu("")]
public class RankingViewPersonalDefense : RankingViewBase
{
	/// <summary>
	/// This type value is the only difference from the overall and attack views.
	/// </summary>
	public override int RankingType { get { return (int)SIM_RankingCommon.RANKINGTYPE.FC; } }

	protected override void AddItems(SIM_Ranking data)
	{
		foreach (SIM_RankingTypePersonalData ranking in data.ranking_personal)
		{
			AddItem<RankingPersonalListItemScript>().Set(ranking, null);
		}
	}
}

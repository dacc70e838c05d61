using UnityEngine;

/// <summary>
/// An event ranking: RankingViewManager makes one a tab of the reply's event list and sets
/// m_RankingType to the event's type. The captions of the event head the columns.
/// </summary>
[AddComponentMenu("")]
public class RankingViewEvent : RankingViewBase
{
	public int				m_RankingType;		// イベントのランキング種別 (SIM_RankingEvent.type)

	public SpriteText		m_ScoreCaption;		// スコアの見出し
	public SpriteText		m_Caption1;			// 見出し1
	public SpriteText		m_Caption2;			// 見出し2
	public SpriteText		m_Caption3;			// 見出し3

	public override int RankingType { get { return m_RankingType; } }

	protected override void AddItems(SIM_Ranking data)
	{
		// The captions come only with an event page (is_event 1).
		if (data.ranking_common.is_event == 1)
		{
			m_ScoreCaption.Text	= data.ranking_common.score_caption;
			m_Caption1.Text		= data.ranking_common.caption_1;
			m_Caption2.Text		= data.ranking_common.caption_2;
			m_Caption3.Text		= data.ranking_common.caption_3;
		}

		foreach (SIM_RankingTypeEventData ranking in data.ranking_event)
		{
			AddItem<RankingEventListItemScript>().Set(ranking, null);
		}
	}
}

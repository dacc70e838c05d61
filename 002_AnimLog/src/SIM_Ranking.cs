/// <summary>
/// One ranking page: the common header and the rows. Only the array matching
/// ranking_common.type is filled by the reply; the others stay empty.
/// </summary>
public class SIM_Ranking
{
	public SIM_RankingCommon					ranking_common		= new SIM_RankingCommon();
	public SIM_RankingTypeAllianceData[]		ranking_alliance	= new SIM_RankingTypeAllianceData[0];		// 同盟
	public SIM_RankingTypePersonalData[]		ranking_personal	= new SIM_RankingTypePersonalData[0];		// 個人
	public SIM_RankingTypePersonalDefeatData[]	ranking_defeat		= new SIM_RankingTypePersonalDefeatData[0];	// 個人(撃破)
	public SIM_RankingTypeNationData[]			ranking_nation		= new SIM_RankingTypeNationData[0];			// 陣営
	public SIM_RankingTypeArenaData[]			ranking_arena		= new SIM_RankingTypeArenaData[0];			// 戦技場
	public SIM_RankingTypeRaidData[]			ranking_raid		= new SIM_RankingTypeRaidData[0];			// 襲撃
	public SIM_RankingTypeArenaRankData[]		ranking_arena_rank	= new SIM_RankingTypeArenaRankData[0];		// 騎士団ランキング
	public SIM_RankingTypeArenaRankData[]		ranking_arena_total	= new SIM_RankingTypeArenaRankData[0];		// 年間ランキング
	public SIM_RankingTypeArenaRankData[]		ranking_arena_last	= new SIM_RankingTypeArenaRankData[0];		// 年間ランキング(前年度)
	public SIM_RankingTypeEventData[]			ranking_event		= new SIM_RankingTypeEventData[0];			// イベント
}

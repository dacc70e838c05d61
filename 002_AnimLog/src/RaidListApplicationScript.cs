using System.Collections.Generic;

/// <summary>
/// The raid list (scene "RaidList"): the raid bosses (RaidArenaDuelList.do), each with its troops left; the boss
/// tapped is the one unit edit's raid button attacks.
/// </summary>
public class RaidListApplicationScript : ArenaListApplicationScript
{
	protected CNetRaidList m_NetList = new CNetRaidList();

	public class CNetRaidList : Shop.INetAccessRequest
	{
		protected SimArenaRaidListResponse m_Response = new SimArenaRaidListResponse();
		public SimArenaRaidListResponse ResponseData { get { return m_Response; } }

		public override CIResponse GetCIResponse() { return m_Response; }
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt) { return SimArenaRaidList.callDelegate(true, dlgt, 0); }
		public override void Parse(Dictionary<string, object> dict) { m_Response.Parse(dict); }
	}

	protected override AppGlobal.ArenaTransition Mode { get { return AppGlobal.ArenaTransition.Raid; } }
	protected override Shop.INetAccessRequest Request { get { return m_NetList; } }

	protected override void CreateRows()
	{
		foreach (SIM_ArenaRaidList.SIM_RaidMonster boss in m_NetList.ResponseData.data.raid_monsters)
		{
			AddRow(boss.boss_name + " " + boss.monster_num + "/" + boss.monster_total, boss.uniq_id);
		}
	}

	protected override void SetMarchInfo(long uniq_id)
	{
		AppGlobal.raidToUnitMarchInfo = new AppGlobal.RaidToUnitMarchInfo(m_NetList.ResponseData.data, uniq_id);
	}
}

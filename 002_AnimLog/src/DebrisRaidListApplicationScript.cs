using System.Collections.Generic;

/// <summary>
/// The debris raid list (scene "DebrisRaidList"): the bosses out of the debris (DebrisArenaDuelList.do), each with its
/// troops left; the boss tapped is the one unit edit's debris raid button attacks.
/// </summary>
public class DebrisRaidListApplicationScript : ArenaListApplicationScript
{
	protected CNetDebrisRaidList m_NetList = new CNetDebrisRaidList();

	public class CNetDebrisRaidList : Shop.INetAccessRequest
	{
		protected SimArenaDebrisRaidListResponse m_Response = new SimArenaDebrisRaidListResponse();
		public SimArenaDebrisRaidListResponse ResponseData { get { return m_Response; } }

		public override CIResponse GetCIResponse() { return m_Response; }
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt) { return SimArenaDebrisRaidList.callDelegate(true, dlgt, 0); }
		public override void Parse(Dictionary<string, object> dict) { m_Response.Parse(dict); }
	}

	protected override AppGlobal.ArenaTransition Mode { get { return AppGlobal.ArenaTransition.DebrisRaid; } }
	protected override Shop.INetAccessRequest Request { get { return m_NetList; } }

	protected override void CreateRows()
	{
		foreach (SIM_ArenaDebrisRaidList.SIM_DebrisRaidMonster boss in m_NetList.ResponseData.data.debris_monsters)
		{
			AddRow(boss.boss_name + " " + boss.monster_num + "/" + boss.monster_total, boss.uniq_id);
		}
	}

	protected override void SetMarchInfo(long uniq_id)
	{
		AppGlobal.debrisraidToUnitMarchInfo = new AppGlobal.DebrisRaidToUnitMarchInfo(m_NetList.ResponseData.data, uniq_id);
	}
}

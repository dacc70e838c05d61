/*
 * Describes one commander in the viewer and turns it into either a SIM_BattleCommander with both
 * levels at zero or an AnimLog.Character.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCommanderScript : MonoBehaviour
{
	public int m_ID;

	public Report.BTL_SIDE_KIND m_Side;

	public string m_CommanderName = "名無しさん@指揮官";

	public SIM_ReportBattleDetail.SIM_BattleCommander Sim()
	{
		SIM_ReportBattleDetail.SIM_BattleCommander sIM_BattleCommander = new SIM_ReportBattleDetail.SIM_BattleCommander();
		sIM_BattleCommander.id = this.m_ID;
		sIM_BattleCommander.lev_before = 0;
		sIM_BattleCommander.lev_after = 0;
		sIM_BattleCommander.name = this.m_CommanderName;
		return sIM_BattleCommander;
	}

	public AnimLog.Character Character()
	{
		// Commanders take the fixed position 999, whereas monsters use a slot mask.
		return new AnimLog.Character
		{
			m_ID = this.m_ID,
			m_Side = this.m_Side,
			m_Pos = 999,
			m_Name = this.m_CommanderName
		};
	}
}

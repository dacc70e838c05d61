using System.Collections.Generic;

/// <summary>
/// The trial list (scene "TrialList"): the trials (ExamDuelList.do), each by its name; the trial tapped is
/// the one unit edit's trial button takes on.
/// </summary>
public class TrialListApplicationScript : ArenaListApplicationScript
{
	protected CNetExamList m_NetList = new CNetExamList();

	public class CNetExamList : Shop.INetAccessRequest
	{
		protected SimArenaExamListResponse m_Response = new SimArenaExamListResponse();
		public SimArenaExamListResponse ResponseData { get { return m_Response; } }

		public override CIResponse GetCIResponse() { return m_Response; }
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt) { return SimArenaExamList.callDelegate(true, dlgt, 0); }
		public override void Parse(Dictionary<string, object> dict) { m_Response.Parse(dict); }
	}

	protected override AppGlobal.ArenaTransition Mode { get { return AppGlobal.ArenaTransition.Trial; } }
	protected override Shop.INetAccessRequest Request { get { return m_NetList; } }

	protected override void CreateRows()
	{
		foreach (SIM_ArenaExamList.SIM_ExamMonster exam in m_NetList.ResponseData.data.exam_monsters)
		{
			AddRow(exam.exam_name, exam.uniq_id);
		}
	}

	protected override void SetMarchInfo(long uniq_id)
	{
		AppGlobal.trialToUnitMarchInfo = new AppGlobal.TrialToUnitMarchInfo(m_NetList.ResponseData.data, uniq_id);
	}
}

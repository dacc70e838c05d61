using UnityEngine;
using System.Collections;

/// <summary>
/// Trial flow, as the raid flow beside it: it confirms a free or CP-paid attempt, enters the unit for the trial's
/// regulation, fights the trial (ExamArenaBattle.do), then fills ReportContextScript for the replay.
/// </summary>
[AddComponentMenu("")]
public class TrialExecFlowImpScript : TrialExecFlowScript
{
	public ShopNetAccessScript	m_NetAccess;

	//---=== Editable parameters ===---
	private static string PrefabPath = "SIM/Arena/ExecFlow/Prefabs/";

	//---=== Access Requests ===---
	// ユニット登録
	protected RaidExecFlowImpScript.CNetArenaUnitEntry m_NetArenaUnitEntry = new RaidExecFlowImpScript.CNetArenaUnitEntry();
	// アリーナバトル実行
	protected CNetArenaExamBattle m_NetBattle = new CNetArenaExamBattle();

	//---=== Public methods ===---
	public override void Begin(SIM_ArenaExamList list, long exam_id, int fieldID, int unitNo, System.Action<RESULT> FlowDelegate = null)
	{
		base.Begin(list, exam_id, fieldID, unitNo, FlowDelegate);

		// Free attempts come first, then CP-paid ones; with neither left the flow does not start.
		if (m_List.remain > 0) {
			StartCoroutine(FlowConfirm("ExecConfirmWindow", MLTable.GetString(565).Replace("[VALUE_01]", m_List.remain.ToString()), false));
		} else if (m_List.cp_remain > 0) {
			StartCoroutine(FlowConfirm("ExecCPConfirmWindow", MLTable.GetString(566).Replace("[VALUE_01]", m_List.cp_cost.ToString()), true));
		}
	}

	//---=== Privates ===---
	//
	// 確認して始める
	//
	private IEnumerator FlowConfirm(string prefab, string message, bool cp_flag)
	{
		GameObject window = Instantiate(ResourceManager.Load(PrefabPath + prefab)) as GameObject;
		window.transform.Translate(0.0f, 0.0f, -1.0f);
		SceneManager.AppendSceneRoot(window);

		GenericWindow generic_component = window.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		generic_component.m_Text = message.Replace("[TIME_01]", m_List.recover_tm);
		if (cp_flag) {
			window.GetComponentInChildren<SpriteText>().Text = m_List.cp.ToString();
		}

		PoleGenericWindowScript poling = window.GetComponent<PoleGenericWindowScript>();
		while (poling.Status == PoleGenericWindowScript.STATUS.PENDING) {
			yield return null;
		}
		PoleGenericWindowScript.STATUS result = poling.Status;
		Destroy(window);

		if (result != PoleGenericWindowScript.STATUS.OK) {
			Completion(RESULT.CANCELED);
			yield break;
		}
		StartCoroutine(FlowTrialExec(cp_flag));
	}

	//
	// バトル実行
	//
	private IEnumerator FlowTrialExec(bool cp_flag)
	{
		// 1. unit.entry: the trial's regulation (ArenaUnitWindowScript.s_ModeRegulation).
		m_NetArenaUnitEntry.field_id = m_FieldID;
		m_NetArenaUnitEntry.unit_no = m_UnitNo;
		m_NetArenaUnitEntry.regulation_id = 98;

		yield return StartCoroutine(m_NetAccess.Access(m_NetArenaUnitEntry));
		if (m_NetArenaUnitEntry.IsError()) {
			Completion(RESULT.NETWORK_ERROR);
			yield break;
		}

		// 2. battle
		m_NetBattle.uniq_id = m_ExamID;
		m_NetBattle.cp_flag = cp_flag ? 1 : 0;

		yield return StartCoroutine(m_NetAccess.Access(m_NetBattle));
		if (m_NetBattle.IsError()) {
			Completion(RESULT.NETWORK_ERROR);
			yield break;
		}

		// リザルトのための情報をセットして終了; the client names no report type for trials, so the report's own is kept.
		ReportContextScript.m_Detail = null;
		ReportContextScript.Current = m_NetBattle.ResponseData.data.report;
		ReportContextScript.Type = ReportContextScript.Current.type;
		ReportContextScript.Page = 1;
		ReportContextScript.m_Telop = m_NetBattle.ResponseData.data.telop;
		Completion(RESULT.DONE);
	}

	//
	// Arena Exam Battle
	//
	public class CNetArenaExamBattle : Shop.INetAccessRequest
	{
		public long uniq_id { get; set; }
		public int cp_flag { get; set; }

		protected SimArenaExamBattleResponse m_Response = new SimArenaExamBattleResponse();
		public SimArenaExamBattleResponse ResponseData { get { return m_Response; } }

		public override CIResponse GetCIResponse() { return m_Response; }
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt) { return SimArenaExamBattle.callDelegate(true, dlgt, this.uniq_id, this.cp_flag); }
		public override void Parse(System.Collections.Generic.Dictionary<string, object> dict) { m_Response.Parse(dict); }
	}
}

/*
 * Runs a confirm-then-fight sequence for one raid target. Begin stores its arguments through the
 * base class and opens a normal confirmation when attempts remain, or a CP confirmation when only
 * CP attempts remain. If neither is left, nothing starts and Completion is never called. Each
 * window is polled once per frame until it leaves PENDING, then destroyed. On OK, FlowRaidExec
 * sends the unit entry and then the battle request through m_NetAccess, ending with NETWORK_ERROR
 * on any failure. On success it hands the report to ReportContextScript and finishes with DONE.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
public class RaidExecFlowImpScript : RaidExecFlowScript
{
	public ShopNetAccessScript	m_NetAccess;
	
	//---=== Editable parameters ===---
	private static string PrefabPath = "SIM/Arena/ExecFlow/Prefabs/";

	//---=== Access Requests ===---
	// ユニット登録
	protected CNetArenaUnitEntry m_NetArenaUnitEntry = new CNetArenaUnitEntry();
	// アリーナバトル実行
	protected CNetArenaRaidBattle m_NetBattle = new CNetArenaRaidBattle();

	// 
	// CP window OK.
	// 
	void	CallDone() {
		Completion(RESULT.DONE);
	}
	
	//
	// CP window CANCEL
	//
	void Canceled() {
		Completion(RESULT.CANCELED);
	}

	//---=== Public methods ===---
	public override void Begin(SIM_ArenaRaidList list, long raid_id, int fieldID, int unitNo, System.Action<RESULT> FlowDelegate = null)
	{
		base.Begin(list, raid_id, fieldID, unitNo, FlowDelegate);

		// Normal attempts come first; the CP window opens only when remain is 0 and cp_remain is
		// above 0.
		if (m_List.remain > 0) {
			StartCoroutine(FlowPlay());
		} else if (m_List.cp_remain > 0) {
			StartCoroutine(FlowCPPlay());
		}
	}

	//---=== Privates ===---
	// ジェネリックウィンドウにメッセージ表示
	private void SetGenericWindowText(GameObject windowObj, string message) {
		// Takes the first GenericWindow in the window hierarchy, so the prefab must contain one.
		GenericWindow generic_component = windowObj.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		generic_component.m_Text = message;
		return;
	}
	//
	// CP挿します＋表示
	//
	private IEnumerator FlowCPPlay()
	{
		// Create window
		GameObject window = Instantiate(ResourceManager.Load(PrefabPath + "ExecCPConfirmWindow")) as GameObject;
		window.transform.Translate(0.0f, 0.0f, -1.0f);
		SceneManager.AppendSceneRoot(window);

		// window: Set explanation text
		string message = MLTable.GetString(566);

		// The CP cost shown here is the single list-wide cp_cost, not a cost for each target.
		message = message.Replace("[VALUE_01]", m_List.cp_cost.ToString());
		message = message.Replace("[TIME_01]", m_List.recover_tm);

		SetGenericWindowText(window, message);
		
		// window: Set CP value text
		SpriteText CPNumber = window.GetComponentInChildren<SpriteText>();
		// GetComponentInChildren takes the first SpriteText in the hierarchy, so that must be the
		// CP number text.
		CPNumber.Text = m_List.cp.ToString();

		// Poling
		PoleGenericWindowScript poling = window.GetComponent<PoleGenericWindowScript>();
		// Waits one frame per pass until the window's script sets a final Status.
		while (poling.Status == PoleGenericWindowScript.STATUS.PENDING) {
			yield return null;
		}
		// Status is read before Destroy so the answer is kept.
		PoleGenericWindowScript.STATUS result = poling.Status;
		poling = null;

		// Destroy window
		Destroy(window);
		
		// Any status other than OK counts as a cancel.
		if (result != PoleGenericWindowScript.STATUS.OK) {
			// キャンセル
			Completion(RESULT.CANCELED);
			yield break;
		}
		
		// The battle runs as its own coroutine with the CP flag set, and this one ends.
		StartCoroutine(FlowRaidExec(true));
		yield break;
	}
	//
	// 始める
	//
	private IEnumerator FlowPlay()
	{
		// Create window
		GameObject window = Instantiate(ResourceManager.Load(PrefabPath + "ExecConfirmWindow")) as GameObject;
		window.transform.Translate(0.0f, 0.0f, -1.0f);
		SceneManager.AppendSceneRoot(window);

		// window: Set explanation text
		string message = MLTable.GetString(565);
		message = message.Replace("[VALUE_01]", m_List.remain.ToString());
		message = message.Replace("[TIME_01]", m_List.recover_tm);

		SetGenericWindowText(window, message);

		// Poling
		PoleGenericWindowScript poling = window.GetComponent<PoleGenericWindowScript>();
		while (poling.Status == PoleGenericWindowScript.STATUS.PENDING) {
			yield return null;
		}
		PoleGenericWindowScript.STATUS result = poling.Status;
		poling = null;

		// Destroy window
		Destroy(window);
		
		if (result != PoleGenericWindowScript.STATUS.OK)
		{
			// キャンセル
			Completion(RESULT.CANCELED);
			yield break;
		}
		
		StartCoroutine(FlowRaidExec(false));
		yield break;
	}

	//
	// バトル実行
	//
	private IEnumerator FlowRaidExec(bool cp_flag)
	{

		// 1. unit.entry
		m_NetArenaUnitEntry.field_id = m_FieldID;
		// Field and unit numbers come from Begin; the regulation id is a fixed constant.
		m_NetArenaUnitEntry.unit_no = m_UnitNo;
		// レギュレーションID 固定
		m_NetArenaUnitEntry.regulation_id =  100;

		// Each request is awaited before IsError is checked, and the unit entry must succeed
		// before the battle is sent.
		yield return StartCoroutine(m_NetAccess.Access(m_NetArenaUnitEntry));
		if (m_NetArenaUnitEntry.IsError()) {
			Completion(RESULT.NETWORK_ERROR);
			yield break;
		}

		// 2. battle
		m_NetBattle.uniq_id = m_RaidID;
		// The flag is sent as 1 or 0.
		m_NetBattle.cp_flag = cp_flag ? 1 : 0;

		yield return StartCoroutine(m_NetAccess.Access(m_NetBattle));
		if (m_NetBattle.IsError()) {
			Completion(RESULT.NETWORK_ERROR);
			yield break;
		}


		//---- 第3フェイズ以降はアリーナのデータ再取得が不要
		// リザルトのための情報をセットして終了
		ReportContextScript.m_Detail = null;

		// The battle report and telop are passed to the result display through static fields, with
		// m_Detail cleared first.
		ReportContextScript.Current = m_NetBattle.ResponseData.data.report;
		ReportContextScript.Type = 19;	// 19:アリーナレイド_アリーナバトル
		ReportContextScript.Page = 1;

		ReportContextScript.m_Telop = m_NetBattle.ResponseData.data.telop;
		// May destroy this GameObject when m_SuisideWhenCompleted is set.
		Completion(RESULT.DONE);

		yield break;
	}
	

	//---=================== Access Requests ===================---//
	//---========================================---//
	//---=== CNetArenaUnitEntry ===---//
	// ユニット登録
	//---========================================---//
	public class CNetArenaUnitEntry : Shop.INetAccessRequest
	{
		/// <summary>
		/// Request values for SimArenaUnitEntry; the reply is parsed into m_Response, which
		/// GetCIResponse and ResponseData expose.
		/// </summary>
		public int field_id {get;set;}
		public int unit_no {get;set;}
		public int regulation_id {get;set;}

		// レスポンスデータ
		protected SimArenaUnitEntryResponse	m_Response = new SimArenaUnitEntryResponse();
		public SimArenaUnitEntryResponse ResponseData{get{return m_Response;}}
		//---=== INetAccessRequest member's ===---//
		public override CIResponse GetCIResponse()
		{
			return m_Response ;
		}
		//
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimArenaUnitEntry.callDelegate(true, dlgt, this.field_id, this.unit_no, this.regulation_id);
		}
		//
		public override void Parse(System.Collections.Generic.Dictionary<string , object> dict)
		{
			m_Response.Parse(dict);
		}
	}

	//
	// Arena Raid Battle
	//
	public class CNetArenaRaidBattle : Shop.INetAccessRequest
	{
		/// <summary>
		/// Target id and CP flag for SimArenaRaidBattle; FlowRaidExec reads data.report and
		/// data.telop from the parsed response.
		/// </summary>
		public long uniq_id{ get; set; }
		public int cp_flag{get;set;}

		// レスポンスデータ
		protected SimArenaRaidBattleResponse	m_Response = new SimArenaRaidBattleResponse();
		public SimArenaRaidBattleResponse ResponseData{get{return m_Response;}}
		//---=== INetAccessRequest member's ===---//
		public override CIResponse GetCIResponse()
		{
			return m_Response ;
		}
		//
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimArenaRaidBattle.callDelegate(true, dlgt, this.uniq_id, this.cp_flag);
		}
		//
		public override void Parse(System.Collections.Generic.Dictionary<string , object> dict)
		{
			m_Response.Parse(dict);
		}
	}	
}

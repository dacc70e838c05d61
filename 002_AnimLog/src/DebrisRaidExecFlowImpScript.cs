/*
 * Runs a confirm-then-fight sequence for one debris raid target. Begin stores its arguments
 * through the base class and opens a normal confirmation when attempts remain, or a CP
 * confirmation when only CP attempts remain. If neither is left, no coroutine starts and
 * Completion is never called. Each confirmation window is polled once per frame until it leaves
 * PENDING, then destroyed; on OK, FlowDebrisRaidExec sends the unit entry and then the battle
 * request through m_NetAccess. It stops with NETWORK_ERROR if either fails, and on success hands
 * the battle report to ReportContextScript before finishing with DONE.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
public class DebrisRaidExecFlowImpScript : DebrisRaidExecFlowScript
{
	public ShopNetAccessScript	m_NetAccess;
	
	//---=== Editable parameters ===---
	private static string PrefabPath = "SIM/Arena/ExecFlow/Prefabs/";

	//---=== Access Requests ===---
	// ユニット登録
	protected CNetArenaUnitEntry m_NetArenaUnitEntry = new CNetArenaUnitEntry();
	// アリーナバトル実行
	protected CNetArenaDebrisRaidBattle m_NetBattle = new CNetArenaDebrisRaidBattle();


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
	public override void Begin(SIM_ArenaDebrisRaidList list, long d_raid_id, int fieldID, int unitNo, System.Action<RESULT> FlowDelegate = null)
	{
		base.Begin(list, d_raid_id, fieldID, unitNo, FlowDelegate);

		// Normal attempts take priority and the CP path is used only when none are left. For
		// example, remain 0 and cp_remain 2 opens the CP window; remain 0 and cp_remain 0 starts
		// nothing.
		if (m_List.remain > 0) {
			StartCoroutine(FlowPlay());
		} else if (m_List.cp_remain > 0) {
			StartCoroutine(FlowCPPlay(d_raid_id));
		}
	}

	//---=== Privates ===---
	// ジェネリックウィンドウにメッセージ表示
	private void SetGenericWindowText(GameObject windowObj, string message) {
		// GetComponentInChildren returns the first GenericWindow found in the window's hierarchy,
		// so the prefab must contain one.
		GenericWindow generic_component = windowObj.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		generic_component.m_Text = message;
		return;
	}
	//
	// CP挿します＋表示
	//
	private IEnumerator FlowCPPlay(long d_raid_id)
	{
		// Create window
		GameObject window = Instantiate(ResourceManager.Load(PrefabPath + "ExecCPConfirmWindow")) as GameObject;
		window.transform.Translate(0.0f, 0.0f, -1.0f);
		SceneManager.AppendSceneRoot(window);

		// window: Set explanation text
		string message = MLTable.GetString(566);
		string counter_msg = MLTable.GetString(604);
		string counter_msg2 = MLTable.GetString(605);

		int cp_cost = -1;
		int cp_atk_num = -1;
		// Scans every debris monster and skips null slots. If several entries share the id, the
		// last one found supplies the cost and attack count.
		for (int i = 0; i < m_List.debris_monsters.Length; i++) {
			if (m_List.debris_monsters[i] != null && m_List.debris_monsters[i].uniq_id == d_raid_id) {
				cp_cost = m_List.debris_monsters[i].next_cp;
				cp_atk_num = m_List.debris_monsters[i].cp_atk_num;
			}
		}

		// -1 is the "not found" marker. In that case the cost falls back to the list-wide cp_cost,
		// with any value of 0 or below shown as 0.
		if (cp_cost == -1) {
			Debug.LogError("debris_monsters[i].uniq_id を探してもd_raid_idが存在しない");
			// 計算していた値が怪しかったら以前の値を取得
			cp_cost = (m_List.cp_cost > 0) ? m_List.cp_cost : 0;
		}

		// The main text shows the counter message with the recovery time, while the second message
		// goes into a separate "Free Text" child below.
		counter_msg = counter_msg.Replace("[TIME_01]", m_List.recover_tm);
		SetGenericWindowText(window, counter_msg);
		// [VALUE_01] は変動値
		counter_msg2 = counter_msg2.Replace("[VALUE_01]", cp_cost.ToString());
		counter_msg2 = counter_msg2.Replace("[VALUE_02]", cp_atk_num.ToString());
		// FindChild looks up the child by name, so renaming "Free Text" in the prefab breaks this
		// lookup. The text is drawn yellow and moved up 90 units.
		SimpleSpriteSystemFont Color_Text = window.transform.FindChild("Free Text").GetComponent(typeof(SimpleSpriteSystemFont)) as SimpleSpriteSystemFont;
		Color_Text.m_Text = counter_msg2;
		Color_Text.m_Color = Color.yellow;
		Color_Text.transform.position += new Vector3(0.0f, 90.0f, 0.0f);


		// window: Set CP value text
		SpriteText CPNumber = window.transform.FindChild("CP Number Text").GetComponent<SpriteText>();
		// The CP number and the CP icon are both moved down by the same 29 units so they stay
		// aligned with each other.
		CPNumber.Text = m_List.cp.ToString();
		CPNumber.transform.position += new Vector3(0.0f, -29.0f, 0.0f);

		window.transform.FindChild("CP Icon Image").transform.position += new Vector3(0.0f, -29.0f, 0.0f);

		// Poling
		PoleGenericWindowScript poling = window.GetComponent<PoleGenericWindowScript>();
		// Yields one frame per pass; the window's own script is expected to change Status when the
		// player answers.
		while (poling.Status == PoleGenericWindowScript.STATUS.PENDING) {
			yield return null;
		}
		// Status is copied before the window is destroyed, so the answer survives the destruction.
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
		
		// The battle runs as a separate coroutine with the CP flag set, and this coroutine ends
		// straight away.
		StartCoroutine(FlowDebrisRaidExec(true));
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
		
		StartCoroutine(FlowDebrisRaidExec(false));
		yield break;
	}

	//
	// バトル実行
	//
	private IEnumerator FlowDebrisRaidExec(bool cp_flag)
	{

		// 1. unit.entry
		m_NetArenaUnitEntry.field_id = m_FieldID;
		// Field and unit numbers are the ones stored by Begin.
		m_NetArenaUnitEntry.unit_no = m_UnitNo;
		// レギュレーションID 固定
		m_NetArenaUnitEntry.regulation_id =  99;

		// Waiting on the nested coroutine ensures the request has finished before IsError is
		// checked. The unit entry must succeed before the battle is sent.
		yield return StartCoroutine(m_NetAccess.Access(m_NetArenaUnitEntry));
		if (m_NetArenaUnitEntry.IsError()) {
			Completion(RESULT.NETWORK_ERROR);
			yield break;
		}

		// 2. battle
		m_NetBattle.uniq_id = m_DebrisRaidID;
		// The flag is sent to the server as 1 or 0.
		m_NetBattle.cp_flag = cp_flag ? 1 : 0;

		yield return StartCoroutine(m_NetAccess.Access(m_NetBattle));
		if (m_NetBattle.IsError()) {
			Completion(RESULT.NETWORK_ERROR);
			yield break;
		}


		//---- 第3フェイズ以降はアリーナのデータ再取得が不要
		// リザルトのための情報をセットして終了
		ReportContextScript.m_Detail = null;

		// The report and telop from the battle response are passed on through static fields.
		// m_Detail is cleared first so no detail from an earlier report remains.
		ReportContextScript.Current = m_NetBattle.ResponseData.data.report;
		ReportContextScript.Type = 14;	// 14:アリーナ破片_バトル
		ReportContextScript.Page = 1;

		ReportContextScript.m_Telop = m_NetBattle.ResponseData.data.telop;
		// With m_SuisideWhenCompleted set, this call also destroys the object running this
		// coroutine.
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
		/// Request values for SimArenaUnitEntry; the server reply is parsed into m_Response, which
		/// GetCIResponse and ResponseData both expose.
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
	// Arena Debris Raid Battle
	//
	public class CNetArenaDebrisRaidBattle : Shop.INetAccessRequest
	{
		/// <summary>
		/// Target id and CP flag for SimArenaDebrisRaidBattle; FlowDebrisRaidExec reads data.report
		/// and data.telop from the parsed response.
		/// </summary>
		public long uniq_id{ get; set; }
		public int cp_flag{get;set;}

		// レスポンスデータ
		protected SimArenaDebrisRaidBattleResponse	m_Response = new SimArenaDebrisRaidBattleResponse();
		public SimArenaDebrisRaidBattleResponse ResponseData{get{return m_Response;}}
		//---=== INetAccessRequest member's ===---//
		public override CIResponse GetCIResponse()
		{
			return m_Response ;
		}
		//
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimArenaDebrisRaidBattle.callDelegate(true, dlgt, this.uniq_id, this.cp_flag);
		}
		//
		public override void Parse(System.Collections.Generic.Dictionary<string , object> dict)
		{
			m_Response.Parse(dict);
		}
	}	
}

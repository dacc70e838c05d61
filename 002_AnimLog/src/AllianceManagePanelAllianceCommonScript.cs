/*
 * Base class shared by the alliance-management panels. Setup points up to five buttons at this
 * script's tap methods and shows recruitment and leave-request text from the alliance data. Each
 * tap starts a coroutine that opens a window prefab, waits until its Status leaves NONE, destroys
 * the window, and on a positive result sends a network request through the app script's access
 * object. The banish and leave flows then end in CoRestart, which refetches the data and reruns
 * Setup. Mode is EM_INIT during a refetch and becomes EM_NORMAL afterwards; the app script waits
 * for that.
 */
using System;
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using AllianceNS;


[AddComponentMenu("")]
public class AllianceManagePanelAllianceCommonScript : AllianceManagePanelBaseScript
{
	private static readonly string	PrefabPath = "SIM/Alliance/AllianceManage/Prefabs/";
	
	public UIButton		m_Button1;
	public UIButton		m_Button2;
	public UIButton		m_Button3;
	public UIButton		m_Button4;
	public UIButton		m_Button5;
	public SpriteText	m_TextLeave;
	public SpriteText	m_TextComment;
	public SpriteText	m_TextRecruitState;

	protected SIM_AllianceManage				m_SimData;
	/// <summary>
	/// Each action has one request object that is reused across taps; each flow reads its response
	/// after Access completes.
	/// </summary>
	protected CNetManageRequest					m_NetManageRequest		= new CNetManageRequest();
	protected CNetLeaveReqRequest				m_NetLeaveReq			= new CNetLeaveReqRequest();
	protected CNetLeaveReqCancelRequest			m_NetLeaveReqCancel		= new CNetLeaveReqCancelRequest();
	protected AllianceNS.CNetMemberBanishMenu	m_NetMemberBanishMenu	= new CNetMemberBanishMenu();
	protected AllianceNS.CNetMemberBanishExec	m_NetMemberBanishExec	= new CNetMemberBanishExec();
	protected CNetRecruit						m_NetRecruit			= new CNetRecruit();
	
	//--------------------------------------------------------------
	
	protected GameObject CreateChildWindow(string _window_name)
	{
		// Loads the prefab by name under PrefabPath, so "AlcWindow_Confirm" becomes
		// "SIM/Alliance/AllianceManage/Prefabs/AlcWindow_Confirm". The as-cast yields null when
		// the instance is not a GameObject, and callers test for that.
		UnityEngine.Object	asset
		= ResourceManager.Load(PrefabPath + _window_name);
		return Instantiate(asset) as GameObject;
	}
	
	protected
	void SetupButton(UIButton _button_object)
	{
		if (_button_object != null) {
			// Taps call methods on this script by name; subclasses choose the name through
			// methodToInvoke after base Setup.
			_button_object.scriptWithMethodToInvoke = this;
			_button_object.whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
		}
	}
	
	protected void
	SetButtonState(UIButton _button_object, bool _is_enable)
	{
		if (_button_object != null) {
			_button_object.enabled = _is_enable;
			_button_object.controlIsEnabled = _is_enable;
			
			// Only the label's alpha changes: 0.5 when disabled and 1.0 when enabled, with RGB
			// kept as it is.
			if (_button_object.spriteText != null) {
				Color	_color = _button_object.spriteText.Color;
				if (_is_enable) {
					_color.a = 1.0f;
				} else {
					_color.a = 0.5f;
				}
				_button_object.spriteText.Color = _color;
			}
		}
	}

	public virtual void
	Setup(SIM_AllianceManage _sim_data)
	{
		m_SimData	= _sim_data;
		
		SetupButton(m_Button1);
		SetupButton(m_Button2);
		SetupButton(m_Button3);
		SetupButton(m_Button4);
		SetupButton(m_Button5);
		
		SetupRecruitStatement( _sim_data.recruit_flg );

		
		if (m_TextLeave != null)
		{
			// An is_leave_req of 0 means no pending leave request and selects string 1034; any
			// other value selects 1035. TapLeave branches on the same field.
			m_TextLeave.Text = _sim_data.is_leave_req == 0 ? MLTable.GetString(1034) : MLTable.GetString(1035);
		}
	}
	
	protected IEnumerator
	CoRestart()
	{
		// EM_INIT marks the refetch as in progress; the app script's InitItems polls until the
		// mode becomes EM_NORMAL.
		m_Mode = EXEC_MODE.EM_INIT;
		m_NetManageRequest.Init(AllianceContextScript.s_SIMAlliance.alliance_id);
		yield return StartCoroutine(m_AppScript.m_NetAccess.Access(m_NetManageRequest));
		// A failed fetch leaves the screen through Exit, and Mode stays EM_INIT.
		if (m_NetManageRequest.IsError()) {
			m_AppScript.Exit();
			yield break;
		}
		Setup(m_NetManageRequest.ResponseData.data);
		m_Mode = EXEC_MODE.EM_NORMAL;
	}
	
	private void
	TapBanish()
	{
		StartCoroutine(
			CoMemberSelectExecFlow(
				m_NetMemberBanishMenu, m_NetMemberBanishExec, "AlcWindow_BanishMember" ));
	}

	/// <summary>
	/// Select-then-execute flow. It fetches the menu, shows a member list window, and takes the
	/// item GetNearestItem returns as the choice. It then runs the exec request with that member's
	/// user id and refetches. TapBanish supplies the banish request pair.
	/// </summary>
	protected IEnumerator
	CoMemberSelectExecFlow(
		AllianceNS.CNetMemberMenuRequest menuRequest,
		AllianceNS.CNetMemberExeRequest execRequest,
		string prefabWindow )
	{
		yield return StartCoroutine(
			m_AppScript.m_NetAccess.Access(menuRequest));
		if (menuRequest.IsError()) {
			yield break;
		}
		
		// A value of -1 means no member was chosen; the exec request is skipped while the id stays
		// negative.
		int		selected_use_id = -1;
		GameObject	window = CreateChildWindow(prefabWindow);
		if (window == null) {
			yield break;
		}
		SceneManager.AppendSceneRoot(window);
		AllianceManageWindowMemberSelectScript	script = window.GetComponent<AllianceManageWindowMemberSelectScript>();
		script.Init(menuRequest.GetMenuData());

		while (script.Status == AllianceWindowBaseScript.STATUS.NONE) {
			yield return null;
		}
		// The status and the selected item are read while the window still exists; Destroy runs
		// only afterwards.
		AllianceWindowBaseScript.STATUS result = script.Status;
		//選ばれているアイテムを探す
		IUIListObject  selected = script.m_List.GetNearestItem();

		if( selected != null ){
			AllianceManageItemMemberScript	member_script =
				selected.gameObject.GetComponent<AllianceManageItemMemberScript>();

			selected_use_id = member_script.m_SIMData.user_id;
		}


		Destroy(window);
		// Any status other than CANCEL or CLOSE, such as OK, continues.
		switch (result) {
			case AllianceWindowBaseScript.STATUS.CANCEL:
			case AllianceWindowBaseScript.STATUS.CLOSE:
				yield break;
		}

		if (selected_use_id < 0) {
			yield break;
		}

		execRequest.Init(selected_use_id);
		yield return StartCoroutine(
			m_AppScript.m_NetAccess.Access(execRequest));
		if (execRequest.IsError()) {
			yield break;
		}

		yield return StartCoroutine(CoRestart());
	}

	private void
	TapEstrangement()
	{
		StartCoroutine(CoTapEstrangement());
	}

	private IEnumerator
	CoTapEstrangement()
	{
		GameObject			window = CreateChildWindow("AlcWindow_Estrangement");
		if (window == null) {
			yield break;
		}
		SceneManager.AppendSceneRoot(window);

		GenericWindow		gWnd = window.GetComponentInChildren<GenericWindow>();
		AllianceWindowBaseScript	script = window.GetComponent<AllianceWindowBaseScript>();
		// The flow needs both a GenericWindow child and the status script; if either is missing,
		// it ends here.
		if (gWnd == null || script == null) {
			yield break;
		}

		while (script.Status == AllianceWindowBaseScript.STATUS.NONE) {
			yield return null;
		}
		AllianceWindowBaseScript.STATUS	result = script.Status;
		Destroy(window);
		switch (result) {
			case AllianceWindowBaseScript.STATUS.CANCEL:
			case AllianceWindowBaseScript.STATUS.CLOSE:
				yield break;
		}

		// Confirming moves to HomeSelect with the estrangement flag set.
		m_AppScript.Estrangement();
	}
	
	protected void
	SetupRecruitStatement(int recruit_flg)
	{
		m_TextRecruitState.Text	= Alliance.GetRecruitmentStateName(recruit_flg);
		m_TextComment.Text		= Alliance.GetRecruitmentStateCommentShort(recruit_flg);
	}
	
	private void
	TapRecruit()
	{
		StartCoroutine(CoTapRecruit());
	}
	
	private IEnumerator
	CoTapRecruit()
	{
		GameObject							window = CreateChildWindow("AlcWindow_StateRecruitment");
		if (window == null) {
			yield break;
		}
		SceneManager.AppendSceneRoot(window);
		AllianceManageWindowRecruitmentScript script = window.GetComponent<AllianceManageWindowRecruitmentScript>();
		
		while (script.Status == AllianceManageWindowRecruitmentScript.STATUS.NONE) {
			yield return null;
		}
		AllianceManageWindowRecruitmentScript.STATUS	result = script.Status;
		Destroy(window);
		// The window choice maps to a recruit flag: RECRUITMENT gives 1, REJECTION 2, WAIT 0 and
		// WAIT_INVITATION 3. CLOSE sends nothing, and an unlisted status keeps 0.
		int	flg = 0;
		switch (result) {
			case AllianceManageWindowRecruitmentScript.STATUS.CLOSE:
				yield break;
			case AllianceManageWindowRecruitmentScript.STATUS.RECRUITMENT:
				flg = 1;
				break;
			case AllianceManageWindowRecruitmentScript.STATUS.REJECTION:
				flg = 2;
				break;
			case AllianceManageWindowRecruitmentScript.STATUS.WAIT:
				flg = 0;
				break;
			case AllianceManageWindowRecruitmentScript.STATUS.WAIT_INVITATION:
				flg = 3;
				break;
		}

		// 同じ選択肢を選択したときには通信で更新しない
		if ( flg == m_SimData.recruit_flg ){
			yield break;
		}
		
		m_NetRecruit.Init(flg);
		yield return StartCoroutine(m_AppScript.m_NetAccess.Access(m_NetRecruit));
		if (m_NetRecruit.IsError()) {
			yield break;
		}

		// The server's returned flag, not the chosen one, is stored and redrawn, without a full
		// refetch.
		m_SimData.recruit_flg = m_NetRecruit.ResponseData.data.recruit_flg;
		SetupRecruitStatement(m_SimData.recruit_flg);
	}

	private void
	TapLeave()
	{
		if (m_SimData.is_leave_req == 0) {
			StartCoroutine(CoLeaveFlow());
		}
		else {
			StartCoroutine(CoLeaveCancelFlow());
		}
	}
	
	private IEnumerator
	CoLeaveFlow()
	{
		int		state = 0;
		// State falls back to 0 when no alliance is cached; the request is prepared before the
		// window opens.
		if (AllianceContextScript.s_SIMAlliance != null) {
			state = AllianceContextScript.s_SIMAlliance.state;
		}
		m_NetLeaveReq.Init(state);
		
		
		GameObject			window = CreateChildWindow("AlcWindow_Withdrawal");
		if (window == null) {
			yield break;
		}
		SceneManager.AppendSceneRoot(window);
		
		GenericWindow		gWnd = window.GetComponentInChildren<GenericWindow>();
		AllianceWindowBaseScript	script = window.GetComponent<AllianceWindowBaseScript>();
		if (gWnd == null || script == null) {
			yield break;
		}
		
		while (script.Status == AllianceWindowBaseScript.STATUS.NONE) {
			yield return null;
		}
		AllianceWindowBaseScript.STATUS	result = script.Status;
		Destroy(window);
		switch (result) {
			case AllianceWindowBaseScript.STATUS.CANCEL:
			case AllianceWindowBaseScript.STATUS.CLOSE:
				yield break;
		}
		
		// The leave request is sent only after the user confirms; success refetches so Setup
		// redraws the leave text from fresh data.
		yield return StartCoroutine(m_AppScript.m_NetAccess.Access(m_NetLeaveReq));
		if (m_NetLeaveReq.IsError()) {
			yield break;
		}

		yield return StartCoroutine(CoRestart());
	}
	
	private IEnumerator
	CoLeaveCancelFlow()
	{
		GameObject			window = CreateChildWindow("AlcWindow_Confirm");
		if (window == null) {
			yield break;
		}
		SceneManager.AppendSceneRoot(window);

		GenericWindow		gWnd = window.GetComponentInChildren<GenericWindow>();
		AllianceWindowBaseScript	script = window.GetComponent<AllianceWindowBaseScript>();
		if (gWnd == null || script == null) {
			yield break;
		}
		// Replaces the confirm window's text with localized string 110 before waiting.
		gWnd.m_Text = MLTable.GetString(110);

		while (script.Status == AllianceWindowBaseScript.STATUS.NONE) {
			yield return null;
		}
		AllianceWindowBaseScript.STATUS	result = script.Status;
		Destroy(window);
		switch (result) {
			case AllianceWindowBaseScript.STATUS.CANCEL:
			case AllianceWindowBaseScript.STATUS.CLOSE:
				yield break;
		}
		
		yield return StartCoroutine(m_AppScript.m_NetAccess.Access(m_NetLeaveReqCancel));
		if (m_NetLeaveReqCancel.IsError()) {
			yield break;
		}
		
		yield return StartCoroutine(CoRestart());
	}
}

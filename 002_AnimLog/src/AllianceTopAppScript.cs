/*
 * Top screen for the player's own alliance. On top of the shared top screen it adds comment
 * editing, name change, nation selection, donation, and shortcuts to the board, log, management
 * and recruiting scenes. The name, nation and donation flows open a window prefab, poll its Status
 * until it leaves MAX, and destroy the window. After a comment change, a name change or a
 * donation, the alliance record is fetched again into AllianceContextScript.s_SIMAlliance and
 * ReInitItems redraws the screen. The three request objects are fields reused across calls, so
 * each one is re-initialised with Init before every access.
 */
using UnityEngine;
using System;
using System.Collections;

[AddComponentMenu("")]
public class AllianceTopAppScript : AllianceTopAppBaseScript
{
	[SerializeField]	protected	UIButton				m_AllianceNameButton;
    
    [SerializeField]    protected   UIButton                m_NationButton;
    
	[SerializeField]	protected	SystemTextFieldScript	m_EditComment;
	[SerializeField]	protected	SpriteText				m_TextContribution;
	[SerializeField]    protected   UIPanelTab              m_CommentTab;
	public              UIButton                            m_BtnManage;
	
	protected AllianceNS.CNetNameChangeRequest	m_NetNameChangeRequest = new AllianceNS.CNetNameChangeRequest();
	protected AllianceNS.CNetCommentSetRequest	m_NetCommentSetRequest = new AllianceNS.CNetCommentSetRequest();
	protected AllianceNS.CNetAllianceRequest 		m_NetAllianceRequest = new AllianceNS.CNetAllianceRequest();
	
	void	TapBBS()
	{
		// Resets the stored ids for the three board kinds to -1 and passes the current alliance id
		// on before fading.
		AppGlobal.SetBBSTransition(AppGlobal.BBSTransition.AllianceBBS, true);
		AppGlobal.SetBBSUniqueID(AppGlobal.BBSTransition.AllianceBBS, -1);
		AppGlobal.SetBBSUniqueID(AppGlobal.BBSTransition.AllianceJoinBBS, -1);
		AppGlobal.SetBBSUniqueID(AppGlobal.BBSTransition.WorldBBS, -1);

		AllianceBBSContextScript.SendAllianceID(AllianceContextScript.s_SIMAlliance.alliance_id);
		StartCoroutine(WaitFadeOut("AllianceBBS_TOP"));		
	}
	
	void	TapLog()
	{
		// Clears the report context and switches it to alliance mode before the Report scene
		// loads.
		ReportContextScript.Clear();
		ReportContextScript.SetDestroyFlg(false);
		ReportContextScript.SetAllianceMode(true);
		StartCoroutine(WaitFadeOut("Report"));
	}
	
	void	TapManagement()
	{
		StartCoroutine(WaitFadeOut("AllianceManage"));
	}
	
	void	TapRecruitBBS()
	{
		StartCoroutine(WaitFadeOut("AllianceBBS_Recruiting"));
	}
	
	IEnumerator CoCommentChange(string newComment)
	{
		m_NetCommentSetRequest.Init(newComment);
		
		yield return StartCoroutine(m_NetAccess.Access(m_NetCommentSetRequest));
		// On failure the editor is reset to the comment still held in the cached alliance data.
		if (m_NetCommentSetRequest.IsError())	{
			//失敗したので、コメントをもとに戻す
			m_CommentTab.Value = true;
			m_EditComment.Text = AllianceContextScript.s_SIMAlliance.comment;
			yield break;
		}
		
		//連合情報を手に入れる
		m_NetAllianceRequest.Init(AllianceContextScript.s_AllianceID);
		yield return StartCoroutine(m_NetAccess.Access(m_NetAllianceRequest));
		if (m_NetAllianceRequest.IsError())		{ yield break; }
		//連合の情報をゲット
		AllianceContextScript.s_SIMAlliance =  m_NetAllianceRequest.ResponseData.data;
		//表示をリフレッシュ
		yield return StartCoroutine(ReInitItems());
	}
	
    /// <summary>
    /// Caps a comment at 8 lines and 480 width units, where a wide East Asian character counts 2
    /// and any other character counts 1. Lines after the eighth are dropped. The scan cuts just
    /// before the character that pushes the count over 480: 240 wide characters fit exactly, and a
    /// 241st would be cut.
    /// </summary>
    string ProcessComment(string inputcomment) {
        string newstring = string.Empty;
        string[] lines =inputcomment.Split(new Char[]{'\n'});
        int usableline = Math.Min(lines.Length, 8);
        
        int i = 0;
        for (i = 0; i < usableline - 1; i++) {
            newstring += lines[i] + "\n";
        }
        // Here i equals usableline - 1, so the last kept line is appended without a trailing
        // newline; with a single line the loop does not run and i is 0.
        newstring += lines[i];
        
        int jcharcount = 0;
        for (i = 0; i < newstring.Length; i++) {
            if (EasternAsianWidth.IsWide(newstring[i])) {
                jcharcount += 2;
            } else {
                jcharcount++;
            }
            if (jcharcount > 480) {
                newstring = newstring.Substring(0, i);
                break;
            }
        }
        return newstring;
    }
	/// <summary>
	/// Runs when the comment field changes. It trims the text with ProcessComment and sends it only
	/// when alliance data exists and the text differs from the stored comment.
	/// </summary>
	void EZValueChangedDelegate()
    {
		m_CommentTab.Value = true;
		
		m_EditComment.Text = ProcessComment(m_EditComment.Text);

		var sim = AllianceContextScript.s_SIMAlliance;
		if (sim == null)
			return;
		
		if (sim.comment == m_EditComment.Text)
			return;
		
		StartCoroutine(CoCommentChange(m_EditComment.Text));
	}
	
	void OnDestroy()
	{
		CommentPanelClose();
		RelatedPanelClose();
	}
	
	protected override IEnumerator InitItems()
	{
        yield return StartCoroutine(base.InitItems());
		
		// A non-zero preparation mode disables the manage button and hides the name-change button.
		if (AppGlobal.m_preparation_mode != 0)			// 参加連合解散準備中
		{
			m_BtnManage.controlIsEnabled = false;
			m_AllianceNameButton.gameObject.SetActive(false);
        }
		
		CommentPanelOpen();
		
		m_CommentTab.Value = true;
		
		// From here on, every change to the comment field runs EZValueChangedDelegate.
		m_EditComment.SetValueChangedDelegate(EZValueChangedDelegate);
		
		yield return null;
	}
	
	protected override IEnumerator ReInitItems()
	{
		yield return StartCoroutine(base.ReInitItems());
		
		var sim = AllianceContextScript.s_SIMAlliance;
		if (sim == null)
			yield break;
		
		m_TextContribution.Text = string.Format("{0}/{1}", sim.donation_now, sim.donation_next);

		m_CommentTab.Value = true;
		m_EditComment.Text = HTMLUtility.ProcessNewLine(sim.comment);
        // In NvN mode, a leader whose alliance has no nation (nation 0 or less) is prompted to
        // pick one; outside NvN mode the nation button is hidden.
        if (AppGlobal.IsEnableNvNMode()) {
            if (sim.leader_user_id == ServerComWork.userID && sim.nation <= 0) {
			    StartCoroutine(CoNationNotSet());
		    }
        } else {
            m_NationButton.gameObject.SetActive(false);
        }
		yield return null;
	}
	
	void TapAllianceNameChange()
	{
		StartCoroutine(CoNameChange());
	}
	
	
	IEnumerator CoNameChange()
	{
		var windowPrefab = ResourceManager.Load("SIM/Alliance/AllianceTop/Prefabs/AlcWindow_AlcNameChange") as GameObject;
		var window = Instantiate(windowPrefab) as GameObject;
		if (window == null)
			yield break;
		
		SceneManager.AppendSceneRoot(window);
		
		AllianceNameChangeWindowEditScript script = window.GetComponent<AllianceNameChangeWindowEditScript>();
		if (script == null)
			yield break;
		yield return null;
		// Waits one frame, then seeds the editor with the current name.
		if (AllianceContextScript.s_SIMAlliance != null)
		    script.m_EditComment.Text = AllianceContextScript.s_SIMAlliance.name;
		// STATUS.MAX means the window is still open; any other value is the player's answer.
		while (script.Status == AllianceWindowBaseScript.STATUS.MAX)
		{
			yield return null;
		}
		
		AllianceWindowBaseScript.STATUS result = script.Status;
		string	newName = script.m_EditComment.Text;
		Destroy(window);
		
		// Cancel and close end here; any other status counts as confirmation and sends the new
		// name.
		switch(result)
		{
		case AllianceWindowBaseScript.STATUS.CANCEL:
		case AllianceWindowBaseScript.STATUS.CLOSE:
			yield break;
			
		default:
			
			//連合名を変更する要求を作成し
			m_NetNameChangeRequest.Init(newName);
			
			yield return StartCoroutine(m_NetAccess.Access(m_NetNameChangeRequest));
			if (m_NetNameChangeRequest.IsError())	{ yield break; }
			
			//連合情報を手に入れる
			m_NetAllianceRequest.Init(AllianceContextScript.s_AllianceID);
			yield return StartCoroutine(m_NetAccess.Access(m_NetAllianceRequest));
			if (m_NetAllianceRequest.IsError()) 	{ yield break; }
	
			//連合の情報をゲット
			AllianceContextScript.s_SIMAlliance =  m_NetAllianceRequest.ResponseData.data;
			
			//表示をリフレッシュ
			yield return StartCoroutine(ReInitItems());
			break;
		}
	}
	
	IEnumerator CoNationNotSet()
	{
		// Input is locked for half a second before the prompt appears.
		UIManager.instance.LockInput();
		yield return new WaitForSeconds(0.5f);
		UIManager.instance.UnlockInput();
        
		//連合の国を設定していない場合、設定ウインドウを出す
		GameObject	gObj = Instantiate(ResourceManager.Load("SIM/Alliance/AllianceTop/Prefabs/AlcWindow_Message")) as GameObject;
        
		SceneManager.AppendSceneRoot(gObj);
		gObj.transform.position = new Vector3( 0, 0, -3.0f );
		
		PoleGenericWindowScript		window = gObj.GetComponent<PoleGenericWindowScript>();
		GenericWindow				genericWindow = gObj.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		
		genericWindow.m_Text = MLTable.GetString (563);
		
		// Whatever status closes the message, the flow goes on to region selection.
		while (window.Status == PoleGenericWindowScript.STATUS.MAX)
		{
			yield return null;
		}
		
		Destroy(gObj);
		
		//国選択へ移行
		StartCoroutine(CoRegionSelect());
	}
	
	/// <summary>
	/// 国選択処理
	/// </summary>
	void	TapNation()
	{
		StartCoroutine(CoRegionSelect());
	}
	
	IEnumerator	CoRegionSelect()
	{
		//広域国を選ぶ
		SIM_RegionList.SIM_RegionListItem retSelect = null;
		{
			var regionSelectWindow = Instantiate(ResourceManager.Load("SIM/Alliance/AllianceTop/Prefabs/AlcWindow_RegionSelect")) as GameObject;
			SceneManager.AppendSceneRoot(regionSelectWindow);
			regionSelectWindow.transform.position = new Vector3( 0, 0, -3.0f );
			
			var script = regionSelectWindow.GetComponent<AllianceRegionSelectWindowScript>();
			
			// Waits until the window closes or a region is tapped; a tap ends the wait at once and
			// the tapped region is used.
			while (script.Status == AllianceRegionSelectWindowScript.STATUS.MAX && script.SelectItem == null) 
			{ 
				yield return null; 
			}
			
			retSelect = script.SelectItem;
			
			Destroy(regionSelectWindow);
		}
		// Closing without a tap leaves retSelect null and ends the flow.
		if (retSelect == null)
		{
			yield break;	// キャンセルされた
		}
		
		//国を選ぶ
		{
			var windowObject = Instantiate(ResourceManager.Load("SIM/Alliance/AllianceTop/Prefabs/AlcWindow_NationSelect")) as GameObject;
			SceneManager.AppendSceneRoot(windowObject);
			windowObject.transform.position = new Vector3( 0, 0, -3.0f );
			
			var script = windowObject.GetComponent<AllianceNationSelectWindowScript>();
			script.Initialize(retSelect);
			
			while (script.Status == AllianceNationSelectWindowScript.STATUS.MAX)
			{
				yield return null;
			}
			
			// Only the flag display is updated from the chosen nation here; this coroutine sends
			// no request.
			var select = script.Result;
			
			if (select != null)
			{
				m_NationalFlag.Initialize(select.id, true);
			}
			
			Destroy(windowObject);
		}
	}
	
	/// <summary>
	/// 寄付処理
	/// </summary>
	void TapDonate()
	{
		StartCoroutine(CoDonate());
    }
	
	
	IEnumerator	CoDonate()
	{
		GameObject windowPrefab = ResourceManager.Load("SIM/Alliance/AllianceTop/Prefabs/Window_Donation") as GameObject;
		GameObject window = Instantiate(windowPrefab) as GameObject;
		if (window == null)
			yield break;
		
		SceneManager.AppendSceneRoot(window);
		
		AllianceDonationWindowScript script = window.GetComponentInChildren<AllianceDonationWindowScript>();
		if (script == null)
			yield break;
		
		// The window receives this screen and the current alliance data.
		script.Init(this, AllianceContextScript.s_SIMAlliance);
		
		while (script.Status == AllianceDonationWindowScript.STATUS.MAX)
		{
			yield return null;
		}
		
		AllianceDonationWindowScript.STATUS result = script.Status;
		Destroy(window);
		
		// Only an OK result leads to the new fetch and the redraw.
		if (result != AllianceDonationWindowScript.STATUS.OK)
			yield break;
		
		//連合情報を手に入れる
		m_NetAllianceRequest.Init(AllianceContextScript.s_AllianceID);
		yield return StartCoroutine(m_NetAccess.Access(m_NetAllianceRequest));
		if (m_NetAllianceRequest.IsError()) 	
			yield break;
		
		//連合の情報をゲット
		AllianceContextScript.s_SIMAlliance =  m_NetAllianceRequest.ResponseData.data;
		
		//表示をリフレッシュ
		yield return StartCoroutine(ReInitItems());
		
	}
}

/*
 * Shared top screen for an alliance. It fills labels, the flag and the state text from the
 * alliance data held in AllianceContextScript.s_SIMAlliance. It also manages a related-alliance
 * panel that lists alliances in two-column rows. InitItems loads the window frames and closes that
 * panel, then ReInitItems fills the labels; subclasses override both and call the base version
 * first. Tapping the leader, the master alliance or a listed alliance stores the target id in
 * AppGlobal and fades to another scene through WaitFadeOut.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
public class AllianceTopAppBaseScript : AllianceAppBaseScript
{
	[SerializeField]	private	SystemText_SharedScript	m_TextAllianceName;
	[SerializeField]	private	SystemText_SharedScript	m_TextLeaderName;
	[SerializeField]	private	SystemText_SharedScript m_TextMasterAllianceName;
	[SerializeField]	private	SpriteText	m_TextRank;
	[SerializeField]	private	SpriteText	m_TextSubOrdinate;
	[SerializeField]	private	SpriteText	m_TextState;	
	[SerializeField]	private	SpriteText	m_TextLevel;
	[SerializeField]	private	SpriteText	m_TextMember;
	[SerializeField]	private	SpriteText	m_TextExp;
	[SerializeField]	private	SpriteText	m_TextBonus;
    [SerializeField]	protected	NationalFlag	m_NationalFlag;

    //-------- ウィンドウ処理関係
	[SerializeField]	private	BoxCollider2D	m_AreaA_Window;
	[SerializeField]	private	BoxCollider2D	m_AreaB_Window;
	
	//-------- ウィンドウ処理関係
	[SerializeField]	private	GameObject		m_MastarAllianceTop;

	[SerializeField]	private	GameObject		m_AreaB_ListBase;
	[SerializeField]	private	ArrowSliderScript	m_AreaB_Slider;
	[SerializeField]	private	GameObject		m_AreaB_ListItemBase;

	void OnDestroy()
	{
		// Releases the frame windows that InitItems loaded into the two areas.
		NinePartsWindow.UnloadPrefabWindow(m_AreaA_Window.GetComponentInChildren<NinePartsWindow>());
		NinePartsWindow.UnloadPrefabWindow(m_AreaB_Window.GetComponentInChildren<NinePartsWindow>());
	}

	protected override IEnumerator InitItems()
	{
		NinePartsWindow.LoadPrefabWindow(NinePartsWindow.WindowType.WINDOW_NONE,m_AreaA_Window);
		NinePartsWindow.LoadPrefabWindow(NinePartsWindow.WindowType.WINDOW_NONE,m_AreaB_Window);
		
		// The list-item template stays inactive except while RelatedPanelOpen is copying it.
		m_AreaB_ListItemBase.SetActive(false);
		
		RelatedPanelClose();
		yield return StartCoroutine(ReInitItems());
	}
	
	protected virtual IEnumerator ReInitItems()
	{
		var sim = AllianceContextScript.s_SIMAlliance;
		// With no alliance data loaded, every label keeps its prefab text.
		if (sim == null)
			yield break;
		
		m_TextAllianceName.Text = sim.name;
		m_TextLeaderName.Text = sim.leader_name;
		
		m_TextRank.Text = sim.rank.ToString();
		m_TextSubOrdinate.Text = string.Format("{0}/{1}", sim.slave_member_num, sim.slave_num);
		m_TextLevel.Text = sim.level.ToString();
		m_TextMember.Text = string.Format("{0}/{1}", sim.member_num, sim.member_max);
		// Bonuses arrive as hundredths: a value of 150 is shown as 1.5.
		m_TextExp.Text = (sim.exp_bonus_m100 / 100.0f).ToString();
		m_TextBonus.Text = (sim.material_bonus_m100 / 100.0f).ToString();
		
		m_NationalFlag.Initialize(sim.nation, true);
		
		// Picks one of two string-table ids depending on whether the alliance has a master
		// alliance; an id of 0 means none.
		int statesymbol = (sim.master_alliance_id == 0) ? 1423 : 1424;
		
		m_TextState.Text = MLTable.GetString((ushort)statesymbol);
		
		// Without a master alliance the whole master block is hidden; otherwise only its name is
		// filled in.
		if (sim.master_alliance_id == 0) {
			m_MastarAllianceTop.SetActive(false);
		} else {
			m_TextMasterAllianceName.Text = sim.master_alliance_name;
		}
		
		yield return null;
	}
	
	
	void TapLeader()
	{
		var sim = AllianceContextScript.s_SIMAlliance;
		if (sim == null)
			return;
		
		// A leader user id of 0 means there is no profile to open.
		if (sim.leader_user_id == 0)
			return;
		
		AppGlobal.SetUserIDForProfile(sim.leader_user_id);
		StartCoroutine(WaitFadeOut("ProfileTop"));
	}
	
	void TapMasterAlliance()
	{
		var sim = AllianceContextScript.s_SIMAlliance;
		if (sim == null)
			return;
		
		if (sim.master_alliance_id == 0)
			return;
		
		AppGlobal.SetAllianceID(sim.master_alliance_id, "AllianceTOP");
		StartCoroutine(WaitFadeOut("AllianceBoot"));
	}
	
	public void CommentPanelOpen()
	{
		RelatedPanelClose();
	}
	
	public void CommentPanelClose()
	{
	}
	
	public void TapRelationName(int _alliance_id)
	{
		AppGlobal.SetAllianceID(_alliance_id, "AllianceTop");
		StartCoroutine(WaitFadeOut("AllianceBoot"));
	}
	
	protected	void	SetAllianceItem(GameObject _item_object, SIM_AllianceListInfo _info)
	{
		SystemText_Active2Script _text_script = _item_object.GetComponentInChildren<SystemText_Active2Script>();
		_text_script.Text = _info.name;
		
		CommonObjectDelegateInt _int_script = _item_object.GetComponent<CommonObjectDelegateInt>();
		_int_script.unique_num = _info.alliance_id;

		// The item's button calls TapRelationName with the alliance id stored in unique_num.
		_int_script.unique_delegate = new CommonObjectDelegateInt.DelegateInt(TapRelationName);
	}

	/// <summary>
	/// 指定した友好、利害をセットして開く。
	/// </summary>
	/// <param name="_alliance_list">Alliance list.</param>
	public void	RelatedPanelOpen(SIM_AllianceListInfo[] _alliance_list)
	{
		CommentPanelClose();
		
		m_AreaB_ListBase.SetActive(true);
		// The template is active only while copies are made, so each Instantiate copy starts
		// active; it is switched off again at the end.
		m_AreaB_ListItemBase.SetActive(true);
		
		var	scroll_list = m_AreaB_ListBase.GetComponentInChildren<UIScrollList>();
		
		if(scroll_list != null)
		{
			scroll_list.ClearList(true);
			scroll_list.ScrollListTo(0.0f);
			
			if(_alliance_list != null)
			{
				// Each pass builds one row. The left half gets entry _i, then _i is advanced
				// inside the loop for the right half. With 3 entries, row one shows entries 0 and
				// 1, and row two shows entry 2 with its right half hidden.
				for(int _i=0;_i<_alliance_list.Length;++_i)
				{
					GameObject _list_object = Instantiate(m_AreaB_ListItemBase) as GameObject;
					
					// ２つに分けないと、画面外から出現時のアイテムがフェードインしない
					GameObject _left_object = _list_object.transform.FindChild("Left").gameObject;
					SetAllianceItem(_left_object, _alliance_list[_i]);
					
					//いる場合だけ
					++_i;
					GameObject _right_object = _list_object.transform.FindChild("Right").gameObject;
					_right_object.SetActive(_i < _alliance_list.Length);
					if (_right_object.activeSelf) {
					SetAllianceItem(_right_object, _alliance_list[_i]);
						
					}
					scroll_list.AddItem(_list_object);
				}
			}
			
			m_AreaB_Slider.AdjustSlider();
		}
		
		m_AreaB_ListItemBase.SetActive(false);
	}
	
	/// <summary>
	/// 関係ケースパネルを閉じる
	/// </summary>
	public void	RelatedPanelClose()
	{
		// Returns early when the panel is not active in the hierarchy, so calling it twice is
		// harmless.
		if(m_AreaB_ListBase.activeInHierarchy == false)
		{
			return;
		}
		
		var	scroll_list = m_AreaB_ListBase.GetComponentInChildren<UIScrollList>();
		scroll_list.ClearList(true);
		
		m_AreaB_ListBase.SetActive(false);
	}

	void	TapMember()
	{
		StartCoroutine(WaitFadeOut("AllianceMember"));
	}
}

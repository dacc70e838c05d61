/*
 * Right-hand simulation menu. Start sets it up per scene: in FieldMapDetail it adds the detail
 * menu prefab as a child, and in Map and every other scene it unhides the tab and button set for
 * that view. Tab presses feed PushTab, which records the open tab and keeps a back-key handler
 * registered with QuitManager only while a tab is open. The other button handlers forward to
 * FieldMapDetail, City or WorldCameraControl found in the scene. SetJumpMode and DoneJumpMode
 * close the tabs and temporarily flip the minimap switch around a jump.
 */
using UnityEngine;

/// <summary>
/// シミュレーションメニューR
/// </summary>
public class UIMenuR : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Used as indices into UIMenuR_FieldMapDetail.m_Button: SORTIE is 0 through RETURN at 4, and
	/// MAX is 5. DETAIL equals BUILD, so both name slot 1.
	/// </summary>
	public enum FIELD_MAP_DETAIL_BUTTON : byte
	{
		SORTIE,
		BUILD,
		OPERATE,
		DESTROY,
		RETURN,
		
		MAX,
		DETAIL = BUILD
	};
	
	public UIPanelManager				m_PanelManager;					//! パネルマネージャー
	public UIPanelTab					m_BaseListTab;					//! 基地リストくん
	public UIInfoBaseListProxy			m_BaseListScript;				//!
	public UIPanelTab					m_TimeFacilityTab;				//! 時間情報くん（施設）
	public UIInfoTimeFacility			m_TimeFacilityScript;			//!
	public UIPanelTab					m_TimeMonsterTab;				//! 時間情報くん（モンスター）
	public UIInfoTimeMonster			m_TimeMonsterScript;			//!
	public UIPanelTab					m_MovePointTab;					//! 移動力
	public UIButton						m_BuildButton;
	public UIButton						m_MoveModeButton;
	public UIButton						m_PowerButton;
	public UIStateToggleBtn				m_MiniMapSw;
	
	private GameObject					m_FieldMapDetailObject;			//! フィールドマップ詳細メニュー
	
	public GameObject FieldMapDetailObject
	{
		get { return m_FieldMapDetailObject; }
	}

	/// <summary>
	/// True while OnBack is registered with QuitManager, so registering and unregistering each
	/// happen at most once per state change.
	/// </summary>
	protected bool m_RegisterdBackKey;
	
	//=========================================================================
	// private
	//=========================================================================
	protected UIPanelTab m_ActiveTab = null;
	
	//=========================================================================
	// 継承メソッド
	//=========================================================================

	/// <summary>
	/// 
	/// </summary>
	void Start()
	{
		// フィールドマップ詳細
		if ( SceneManager.GetCurrentSceneName() == "FieldMapDetail" )
		{
			m_FieldMapDetailObject = (GameObject)Instantiate( ResourceManager.Load("SIM/UI/MenuR_FieldMapDetail") );
			
			// Parenting keeps the world position, so the prefab's local position is saved first
			// and restored afterwards to keep its authored offset under this menu.
			Vector3 m_ObjLocalPos = m_FieldMapDetailObject.transform.localPosition;
			m_FieldMapDetailObject.transform.parent = transform;
			m_FieldMapDetailObject.transform.localPosition = m_ObjLocalPos;

		} else {
			switch ( SceneManager.GetCurrentSceneName() )
			{
			case "Map":
				// 戦場マップ
				m_BaseListTab.Hide( false );
				m_MovePointTab.Hide( false );
				m_TimeMonsterTab.Hide( false );
				m_MiniMapSw.Hide( false );
				m_PowerButton.Hide( false );
				m_PowerButton.Hide( true );	// 当該アクションを認めないとシーンが飛ぶので、使わないボタンは非表示にして対処
				
				// The toggle state is the inverse of the stored preference: preference 1 gives
				// state 0, which PushMinimapButton turns into a simple-map request.
				m_MiniMapSw.SetToggleState( 1^ServerComWork.UserPrefs.GetDispSimpleMap() );
				m_MiniMapSw.soundToPlay = SEManager.GetSEInstance("SE_00_SELECT").GetComponent<AudioSource>();
				break;

			default:
				// 拠点
				m_BaseListTab.Hide( false );
				m_TimeFacilityTab.Hide( false );
				m_TimeMonsterTab.Hide( false );
				m_BuildButton.Hide( false );
				m_MoveModeButton.Hide( false );
				break;
			}
		}
	}

	/// <summary>
	/// 
	/// </summary>
	void Update()
	{
		// タブ上書きチェック
		if ( m_PanelManager.CurrentPanel != null )
		{
			// While any panel is open, SimUI.SetControlled(true) is called every frame.
			SimUI.SetControlled( true );
		}
	}
	
#region -- publicメソッド --
	private void RegisterBackKeyDlgt() {
		if ( m_RegisterdBackKey ) { return; }
		
		m_RegisterdBackKey = true;
		QuitManager.RegisterBackDelegate( OnBack );
	}
	
	protected void UnregisterBackKeyDlgt() {
		if ( !m_RegisterdBackKey ) { return; }
		
		m_RegisterdBackKey = false;
		QuitManager.UnregisterBackDelegate( OnBack );
	}
	
    /// <summary>
    /// 各種タブを押した際処理
    /// </summary>
	public void PushTab()
	{
		// Takes the first open tab in a fixed order: base list, facility time, monster time, then
		// move point.
		m_ActiveTab = null;
		if ( m_BaseListTab.Value ) {
			m_ActiveTab = m_BaseListTab;
		} else if ( m_TimeFacilityTab.Value ) {
			m_ActiveTab = m_TimeFacilityTab;
		} else if ( m_TimeMonsterTab.Value ) {
			m_ActiveTab = m_TimeMonsterTab;
		} else if ( m_MovePointTab.Value ) {
			m_ActiveTab = m_MovePointTab;
		}
		
		// An open tab keeps the back key routed to OnBack; with no tab open, the handler is
		// removed.
		if ( m_ActiveTab != null )
		{
			// 外部割り込みを拒否
			RegisterBackKeyDlgt();
		}
		else
		{
			UnregisterBackKeyDlgt();
		}
		
		
		City cityScript = ( City )GameObject.FindObjectOfType(typeof(City));
		// If no panel is left open while City is in the time-info sub mode, City is returned to
		// normal mode. Scenes without City skip this step.
		if ( cityScript
			&& (!m_PanelManager.CurrentPanel)
			&& ( cityScript.SubMode == City.EXEC_SUB_MODE.ESM_INFO_TIME ) )
		{
			cityScript.SetSubMode( City.EXEC_SUB_MODE.ESM_NORMAL );
		}
	}
	
	void OnBack()
	{
		if ( m_ActiveTab != null )
		{
			m_ActiveTab.Value = false;
			m_ActiveTab = null;
		}

		// 外部割り込みを拒否
		UnregisterBackKeyDlgt();
	}
	
	/// <summary>
	/// Removing the delegate here stops QuitManager from calling into a destroyed menu.
	/// </summary>
	void OnDestroy()
	{
		UnregisterBackKeyDlgt();
	}
	
	public void PushTimeButton()
	{
		// 時間情報くんタブ
		PushTab();
		
		City cityScript = ( City )GameObject.FindObjectOfType(typeof(City));
		if ( cityScript )
		{
			// This runs after PushTab, so the panel state already reflects the press. An open
			// panel switches City to the time-info sub mode, and no open panel returns it to
			// normal.
			if ( m_PanelManager.CurrentPanel == null )
			{
				cityScript.SetSubMode( City.EXEC_SUB_MODE.ESM_NORMAL );
			}
			else
			{
				cityScript.SetSubMode( City.EXEC_SUB_MODE.ESM_INFO_TIME, null );
			}
		}
	}

	public void DismissPanels()
	{
		if ( m_BaseListTab.Value ) {
			m_BaseListTab.Value = false;
		}
		if ( m_TimeFacilityTab.Value ) {
			m_TimeFacilityTab.Value = false;
		}
		if ( m_TimeMonsterTab.Value ) {
			m_TimeMonsterTab.Value = false;
		}
		if ( m_MovePointTab.Value ) {
			m_MovePointTab.Value = false;
		}
	}
	
    /// <summary>
    /// 戻るボタンを押した際の処理
    /// </summary>
	public void PushBackButton()
	{
		FieldMapDetail script = GameObject.Find("FieldMapDetail").GetComponentInChildren<FieldMapDetail>();
		if ( script != null)
		{
			script.ReturnMap();
		}
	}

    /// <summary>
    /// 拠点へ戻るボタンを押した際の処理
    /// </summary>
	public void PushOperateButton()
	{
		FieldMapDetail script = GameObject.Find("FieldMapDetail").GetComponentInChildren<FieldMapDetail>();
		if ( script != null)
		{
			script.GotoCity();
		}
	}
	
    /// <summary>
    /// 建築ボタンを押した際の処理: the town lists the facilities it may build.
    /// </summary>
	public void PushBuildButton()
	{
		City cityScript = ( City )GameObject.FindObjectOfType(typeof(City));
		if ( cityScript )
		{
			cityScript.ChangeSelectFacilityMode();
		}
	}

    /// <summary>
    /// ミニマップ表示ボタンを押した際の処理
    /// </summary>
	public void PushMinimapButton()
	{
		GameObject obj = GameObject.Find("WorldControl");
		WorldCameraControl cameraControl = obj.GetComponent<WorldCameraControl>();
	
		// Switch state 0 requests the simple map; any other state requests the full map.
		cameraControl.RequestSimpleMap( (m_MiniMapSw.StateNum==0)?( true ):( false ) );
	}
	
	/// <summary>
	/// ジャンプモード時に自ら行うシーケンス
	/// </summary>
	public bool SetJumpMode()
	{
		if ( ( m_BaseListTab != null )
			&&( m_BaseListTab.Value == true ) )
		{
			m_BaseListTab.Value = false;
		}
		
		if ( ( m_TimeFacilityTab != null )
			&&( m_TimeFacilityTab.Value == true ) )
		{
			m_TimeFacilityTab.Value = false;
		}
		
		if ( ( m_TimeMonsterTab != null )
			&&( m_TimeMonsterTab.Value == true ) )
		{
			m_TimeMonsterTab.Value = false;
		}
		
		if ( ( m_MovePointTab != null )
			&&( m_MovePointTab.Value == true ) )
		{
			m_MovePointTab.Value = false;
		}

		// Only state 1 is flipped and applied. Returning true tells the caller to pass restore as
		// true to DoneJumpMode, which flips the switch once more and applies it again.
		if ( ( m_MiniMapSw != null )
			&&( m_MiniMapSw.StateNum == 1 ) )
		{
			m_MiniMapSw.ToggleState();
			PushMinimapButton();
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// ジャンプモードが終了した時の自分の処理
	/// </summary>
	public void DoneJumpMode( bool restore )
	{
		if ( restore == false )
		{
			return;
		}

		if ( m_MiniMapSw != null )
		{
			m_MiniMapSw.ToggleState();
			PushMinimapButton();
		}
	}
#endregion // publicメソッド
}

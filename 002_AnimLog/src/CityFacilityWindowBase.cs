/*
 * Base behaviour for facility popups. A back-key handler is registered on Awake and released on
 * destroy or before another screen opens. SetData works out what the upgrade button does and
 * whether it is enabled, using tile data, area state, pending tasks, resources and CP status. It
 * also fills the m_LevelUp* fields that subclasses display, and repurposes or destroys the extra
 * buttons by facility id. The Push* methods are what button methodToInvoke strings name. Start
 * decides the context: a City parent enables city actions, while a FieldMapDetail parent leaves
 * m_City and m_CityFacility null, and most actions then do nothing.
 */
using UnityEngine;
using System;

public class CityFacilityWindowBase : MonoBehaviour
{
	/// <summary>
	/// Indexes into m_Button. BREAK shares slot 1 with DETAIL, and MAX (4) bounds the loops over
	/// the slots.
	/// </summary>
	public enum BUTTON_TYPE : byte
	{
		LEVEL_UP,			// レベルアップ
		DETAIL,				// 詳細は機能で使用
		OTHER,				// その他は各タイルで使用
		OTHER2,				// その他は各タイルで使用
		MAX,
		BREAK = DETAIL,		// 壊す
	}

	/// <summary>
	/// Slots are in BUTTON_TYPE order; an entry is set to null once its object is destroyed, so
	/// every loop has to check for null.
	/// </summary>
	public UIButton[]				m_Button;

	public PackedSprite						m_CP;			// CP表示
	
	protected CityFacility.Data		m_Data;			// データ
	protected City					m_City;			// 街データ参照用	野外学習ではnull
	protected FieldMapDetail		m_FieldMapDetail;	// 窓データ参照用	街ではnull
	protected CityFacility			m_CityFacility;	// セットデータ用	野外学習ではnull
	protected SimUI					m_SimUI;		// 入力待ち用

	/// <summary>
	/// The level the tile reaches after the upgrade, or -1 when no upgrade is possible.
	/// </summary>
	protected int					m_LevelUpLevel;
	/// <summary>
	/// The tile id used for the cost lookup: the tile's own id, or its rebuild target.
	/// </summary>
	protected int					m_LevelUpId = -1;
	protected int					m_LevelUpWood;
	protected int					m_LevelUpStone;
	protected int					m_LevelUpIron;
	/// <summary>
	/// The m_LevelUp* costs stay unchanged unless a level cell is found; the time is in seconds.
	/// </summary>
	protected int					m_LevelUpTime;

	protected CityTileDataBase.Type	m_TileType;

	protected SCREEN_KIND			m_ScreenKind;

	// 画面構成
	public enum SCREEN_KIND : byte
	{
		FACILITY_WINDOW = 0,
		FACILITY_DETAIL,
	}

	/// <summary>
	/// Guards against pushing the delegate stack twice, so the register and unregister calls are
	/// safe to repeat.
	/// </summary>
	protected bool					m_RegisterdBackKey;		// バックキー登録済みか


	// getter
	public CityFacility.Data	DisplayData {get{ return m_Data; }}


	/// <summary>
	/// バックキー登録
	/// </summary>
	private void RegisterBackKeyDlgt()
	{
		if(m_RegisterdBackKey) {	return;	}
		m_RegisterdBackKey = true;
		// A new delegate level is pushed before PushClose is registered; the unregister path
		// undoes these in reverse order.
		QuitManager.PushBackDelegate();
        QuitManager.RegisterBackDelegate(PushClose);
	}

	/// <summary>
	/// バックキー登録解除
	/// </summary>
	protected void UnregisterBackKeyDlgt()
	{
		if(!m_RegisterdBackKey) {	return;	}
		m_RegisterdBackKey = false;
		QuitManager.UnregisterBackDelegate(PushClose);
		QuitManager.PopBackDelegate();
	}

	/// <summary>
	/// バックキー登録
	/// </summary>
	private void Awake()
	{
		RegisterBackKeyDlgt();
	}

	/// <summary>
	/// バックキー登録解除
	/// </summary>
	private void OnDestroy()
	{
		UnregisterBackKeyDlgt();
	}

	virtual protected void Start()
	{
		// Assumes a parent exists; a City component on it marks the city context.
		m_City = transform.parent.gameObject.GetComponent<City>();
		
		// 野外学習の時はnullのまま
		if(m_City != null)
		{
			m_CityFacility = m_City.gameObject.GetComponent<CityFacility>();
		}

		m_FieldMapDetail		= transform.parent.gameObject.GetComponent<FieldMapDetail>();
		m_SimUI = GameObject.FindObjectOfType(typeof(SimUI)) as SimUI;
	}
	virtual protected void Update()
	{
	}

	virtual public void SetData(CityFacility.Data item)
	{
		if(m_City == null && m_FieldMapDetail == null)
		{
			// SetData can run before Unity's Start, so Start is called here to resolve the
			// context; it only reassigns lookups, so Unity calling it again later repeats the same
			// work.
			Start();
		}

		m_Data = item;
		m_TileType = AppGlobal.GetCityTileType((int)item.m_Id);

		bool	can_level_up	= true;			// 見習いを出せるか

		// 区画が解放されているか
		bool	is_open			= CityAreaEx.IsOpen(item.m_Position[0], item.m_Position[1]);

		// 解体していたら見習いを出せないようにする
		bool is_break = (null != UIInfoTimeFacility.GetDestroyTask(item.m_Position[0], item.m_Position[1]));	// 解体

		// 建設中か
		bool	is_build	= (item.m_Level == 0 && UIInfoTimeFacility.GetTaskBuildNumber(item.m_Position[0],item.m_Position[1]) == 0);

		// 建設するタイルID
		m_LevelUpId			= item.m_Id;

		// 建設後のレベル
		m_LevelUpLevel		= item.m_Level + 1;
		//-- 見習い中はレベル表示をその分だけ増やす
		int num = UIInfoTimeFacility.GetTaskBuildNumber((int)item.m_Position[0],(int)item.m_Position[1]);
		// Queued tasks raise the target level. Example: level 2 with one queued task gives 4.
		m_LevelUpLevel += num;


		// ボタンの表示
		UIButton	upgrade_button	= m_Button[0];

		// 建設・建築・拡張
		upgrade_button.Text			= "BUTTON_LEVELUP";

		// 現在のタイルが最大レベルか・見習み中を加味
		if(m_TileType.lev_max != 0 && (item.m_Level + num) == m_TileType.lev_max)
		{
			// At effective max, the button becomes a rebuild into rebuild_after_tile at level 1;
			// without a rebuild target, no upgrade is possible.
			if(m_TileType.rebuild_after_tile != 0)
			{
				upgrade_button.Text			= "BUTTON_REBUILD";		// 再建築
				upgrade_button.methodToInvoke = "PushExBuild";

				// 建設後のタイルは rebuild_after_tile のタイル
				m_LevelUpId					= (int)m_TileType.rebuild_after_tile;

				// 建設後のレベルは 1 固定
				m_LevelUpLevel				= 1;

				// City.IsBuild must be true for the rebuild target, or the button is disabled with
				// the shortage label.
				if( !City.IsBuild(m_LevelUpId) )	// タイルを複数持てないモノが建っていないか
				{	can_level_up	= false;	upgrade_button.Text	= "BUTTON_ACADEMY_LV_SHORTAGE";		}	// 工場拡張レベルが足りません
				// Blocks a rebuild when max is only reached through queued tasks. Example: lev_max
				// 5, level 4 and one task is effective max but real level 4, so it is disabled.
				if(item.m_Level != m_TileType.lev_max)		// 見習いを考慮して正式にはみ出して押せないように
				{	can_level_up	= false;		upgrade_button.Text = "BUTTON_LEVELUP";	}
			}
			else
			{
				// レベルアップ不可
				m_LevelUpLevel = -1;
				can_level_up = false;
			}
		}
		else if(m_LevelUpLevel <= m_TileType.lev_max)
		{
			// The target is within range, but a locked area still disables the button.
			if(is_open == false)	{	can_level_up	= false;	}
		}

		// レベルアップしないタイル 現状は、誓いの広場

		else
		{
			// Also reached when lev_max is 0: the target is at least 1, which is above 0, so the
			// tile gets -1.
			m_LevelUpLevel =	-1;
			can_level_up	= false;
		}

		// 解体中、見習い中はレベルアップ不可
		if(is_break || is_build)
		{
			can_level_up = false;
		}

		if(m_LevelUpLevel != -1)
		{
			// The cost fields come from the target tile and level, and the button is disabled if
			// resources fall short.
			CityTileDataBase.Level	cell	= AppGlobal.GetCityTileLevel(m_LevelUpId, m_LevelUpLevel);
			if(cell != null)
			{
				m_LevelUpWood	= cell.wood;
				m_LevelUpStone	= cell.stone;
				m_LevelUpIron	= cell.iron;
				m_LevelUpTime	= cell.time;

				if(AppGlobal.IsBuildEnoughResources(m_LevelUpId, m_LevelUpLevel) == false)	// 必要資源が足りないか判定
				{
					can_level_up	= false;
				}
			}
		}

		// CP表示（空きの状態と範囲が選んでいるか）
		City.BUILD_STATUS	cps = (m_City != null) ? m_City.GetBuildStatus(true, item) : City.BUILD_STATUS.OK;
		// Without a City the status is OK. OK hides the CP icon; any other status shows it, and NG
		// also disables the upgrade. DisplayCpIcon hides the icon for id 10000 in every case.
		if(cps == City.BUILD_STATUS.OK)
		{
			DisplayCpIcon(false,item.m_Id);
		}
		else
		{
			DisplayCpIcon(true, item.m_Id);
			if(cps == City.BUILD_STATUS.NG)
			{
				can_level_up = false;
			}
		}
		if(can_level_up == false)
		{
			upgrade_button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			// A disabled upgrade also greys the CP icon.
			m_CP.SetColor(AppDef.COLOR_GRAY);
			
		}

		// 詳細ボタン
		UIButton	detail_button	= m_Button[(int)BUTTON_TYPE.OTHER];
		UIButton	other_button	= m_Button[(int)BUTTON_TYPE.OTHER2];
		// Listed ids repurpose the OTHER slot and drop OTHER2; the default case drops both. Slot 1
		// is left unchanged here.
		switch(item.m_Id)
		{
		// 情報屋は実行官詳細のみ
		case 20000:
		case 20100:
				detail_button.Text = "BUTTON_EMPLOYMENT";
				detail_button.methodToInvoke = "PushEmployCommander";
			GameObject.Destroy(other_button.gameObject);
			// Destroy completes at the end of the frame, so the slot is nulled now to keep later
			// loops from counting it.
			m_Button[(int)BUTTON_TYPE.OTHER2] = null;
			break;

		// 塔は包囲ボタンのみ
		case 5000:		// 塔
		case 5010:		// 塔
		case 5020:		// 塔
				detail_button.Text			= "BUTTON_CONFINEMENT";
				detail_button.methodToInvoke	= "PushCastleBesieged";
			GameObject.Destroy(other_button.gameObject);
			m_Button[(int)BUTTON_TYPE.OTHER2] = null;
			break;

		// 交易所は交易ボタンのみ
		case 11500:
				detail_button.Text			= "BUTTON_TRADE";
				detail_button.methodToInvoke	= "PushTrade";
			GameObject.Destroy(other_button.gameObject);
			m_Button[(int)BUTTON_TYPE.OTHER2] = null;
			break;

		// 難民キャンプは遺跡一覧ボタンのみ
		case 10800:
				detail_button.Text			= "BUTTON_RUINLIST";
				detail_button.methodToInvoke	= "PushRuinList";
			GameObject.Destroy(other_button.gameObject);
			m_Button[(int)BUTTON_TYPE.OTHER2] = null;
			break;

		// バリスタは防衛ボタンのみ
		case 21300:
				detail_button.Text			= "BUTTON_INTERCEPTION";
				detail_button.methodToInvoke	= "PushBallista";
			GameObject.Destroy(other_button.gameObject);
			m_Button[(int)BUTTON_TYPE.OTHER2] = null;
			break;

		// 訓練所は管理ボタンのみ
		case 10600:
				detail_button.Text			= "BUTTON_MANAGEMENT";
				detail_button.methodToInvoke	= "PushVitalityHouse";
			GameObject.Destroy(other_button.gameObject);
			m_Button[(int)BUTTON_TYPE.OTHER2] = null;
			break;

		// ギルドホールは階級表示のみ
		case 31200:
				detail_button.Text			= "BUTTON_SUPPORT_RANK";
				detail_button.methodToInvoke	= "PushGuildhall";
			GameObject.Destroy(other_button.gameObject);
			m_Button[(int)BUTTON_TYPE.OTHER2] = null;
			break;

		default:
			// 詳細表示できない
			GameObject.Destroy(detail_button.gameObject);
			m_Button[(int)BUTTON_TYPE.OTHER] = null;

			GameObject.Destroy(other_button.gameObject);
			m_Button[(int)BUTTON_TYPE.OTHER2] = null;
			break;
		}

		// 区画が解放されていない、または再建先が無い未建設タイルの場合は使用不可
		if(is_open == false || (AppGlobal.GetCityRebuildBeforeTileType(m_LevelUpId) == null && item.m_Level == 0))
		{
			// 詳細ボタンが使用不可であれば、他のボタンも使用不可
			if(detail_button != null)	{	detail_button.SetControlState(UIButton.CONTROL_STATE.DISABLED);	}
			// Locked when the area is closed, or when a level-0 tile has no rebuild-before type.
			if(other_button != null)	{	other_button.SetControlState(UIButton.CONTROL_STATE.DISABLED);	}
		}

		// 空き地は壊せない
		if(m_TileType.is_leave != 0)
		{
			// Removable tiles turn the upgrade slot into remove. It is disabled when an upgrade
			// would be allowed but the target is not 2.
			upgrade_button.Text = "BUTTON_REMOVE";
			if(can_level_up && m_LevelUpLevel != 2)
			{
				upgrade_button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}

			upgrade_button.methodToInvoke = "PushDestroy";
			// 解体時にチュートリアルでタイルを押させたいために矢印を表示
			if(m_City != null && m_City.TutorialMode == 1 &&
				m_City.TutorialValue == item.m_Id){
				// During the tutorial that targets this tile id, an arrow is attached above the
				// remove button.
				GameObject	arrow = GameObject.Instantiate(ResourceManager.Load("SIM/UI/TutorialArrow")) as GameObject;
				arrow.transform.parent		= upgrade_button.transform;
				arrow.transform.localPosition = new Vector3(0, 14f, -0.1f);
			}
		}
		// Any status other than these three disables whichever buttons are still in the NORMAL
		// state.
		if(item.m_Status != CityFacility.STATUS.STATUS_NORMAL &&
		   item.m_Status != CityFacility.STATUS.STATUS_LEVEL_UP &&
		   item.m_Status != CityFacility.STATUS.STATUS_EX_BUILD)
		{
			// 通常状態以外ならボタンはすべて使用不可
			if(upgrade_button != null && upgrade_button.controlState == UIButton.CONTROL_STATE.NORMAL)
			{
				upgrade_button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}

			if(detail_button != null && detail_button.controlState == UIButton.CONTROL_STATE.NORMAL)
			{
				detail_button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}

			if(other_button != null && other_button.controlState == UIButton.CONTROL_STATE.NORMAL)
			{
				other_button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
		}
	}

	//--------------------------------------------
	public void DisplayCpIcon(bool disp = true,int tile_id=0)
	{
		// CPマークを表示
		m_CP.transform.localScale = (disp && tile_id != 10000) ? Vector3.one : Vector3.zero;
	}

	//--------------------------------------------
	// 木	アイコンクリックで建築に変更
	public void PushBuild()
	{
		UnregisterBackKeyDlgt();
		// Looks up the CityBuild object by its scene name; nothing happens if it is missing.
		GameObject	obj = GameObject.Find("CityBuild");
		if(obj)	{	obj.GetComponent<CityBuild>().Build(m_TileType.name);	}
	}

	// レベルアップ
	public void PushLevelUp()
	{
		LevelUpFacility(0);
	}
	// 再建築
	public void PushExBuild()
	{
		// Passes 1 to mark a rebuild; PushLevelUp passes 0. The methodToInvoke string chosen in
		// SetData picks between them.
		LevelUpFacility(1);
	}

	private void LevelUpFacility(int ex_build = 0)
	{
		if(m_CityFacility != null)
		{
			// 見習いで使うCPの数
			var cp_num = m_City.GetBuildStatus(true, m_Data) == City.BUILD_STATUS.OK_USE_CP ? 1 : 0;

			// cp_num is 1 when the build status is OK_USE_CP, and 0 otherwise.
			m_CityFacility.StartLevelUp(m_Data, cp_num, ex_build);
		}
	}
	//--------------------------------------------
	// 木を壊すウィンドウで実行
	public void PushDestroy()
	{
		if(m_CityFacility != null){
			UnregisterBackKeyDlgt();
			// 見習いで使うCPの数
			var cp_num = m_City.GetBuildStatus(true, m_Data) == City.BUILD_STATUS.OK_USE_CP ? 1 : 0;

			// Removal uses the same CP rule as a level-up.
			m_CityFacility.StartRemove(m_Data, cp_num);
		}
	}

	//--------------------------------------------
	// 木	アイコンクリックで実行官雇用に変更
	public void PushEmployCommander()
	{
		UnregisterBackKeyDlgt();
		// Requires m_City; there is no null check.
		m_City.FrameUI.Common.PushCommanderEmployButton();
	}
	//--------------------------------------------
	// 木	アイコンクリックで部員雇用に変更
	public void PushEmployExecutive()
	{
		UnregisterBackKeyDlgt();
		m_City.FrameUI.Common.PushExecutiveEmployButton();
	}

	// 包囲
	public void PushCastleBesieged()
	{
		if(m_CityFacility != null)
		{
			UnregisterBackKeyDlgt();
			// This window's back-key handler is released before the new window opens.
			GameObject	detail_obj = GameObject.Instantiate(ResourceManager.Load("SIM/City/Prefabs/CastleBesiegedWindow")) as GameObject;
			SceneManager.AppendSceneRoot(detail_obj);
		}
	}

	// 交易ボタン
	public void PushTrade()
	{
		if(m_CityFacility != null)
		{
			UnregisterBackKeyDlgt();
			GameObject	detail_obj = GameObject.Instantiate(ResourceManager.Load("SIM/City/Prefabs/TradeWindow")) as GameObject;
			SceneManager.AppendSceneRoot(detail_obj);
		}
	}

	// バリスタ
	public void PushBallista()
	{
		if(m_CityFacility != null)
		{
			UnregisterBackKeyDlgt();
			GameObject	detail_obj = GameObject.Instantiate(ResourceManager.Load("SIM/City/Prefabs/BallistaWindow")) as GameObject;
			SceneManager.AppendSceneRoot(detail_obj);

			// The new window gets this facility's data.
			detail_obj.GetComponent<BallistaApplicationScript>().OpenWindow(m_Data);
		}
	}

	// 訓練所
	public void PushVitalityHouse()
	{
		if(m_CityFacility != null)
		{
			UnregisterBackKeyDlgt();
			GameObject	detail_obj = GameObject.Instantiate(ResourceManager.Load("SIM/City/Prefabs/CityVitalityHouseWindow")) as GameObject;
			SceneManager.AppendSceneRoot(detail_obj);

			detail_obj.GetComponent<CityVitalityHouse>().Facility = m_Data;
		}
	}

	// ギルドホール
	public void PushGuildhall()
	{
		if(m_CityFacility != null)
		{
			UnregisterBackKeyDlgt();
			GameObject	detail_obj = GameObject.Instantiate(ResourceManager.Load("SIM/City/Prefabs/CityGuildhallWindow")) as GameObject;
			SceneManager.AppendSceneRoot(detail_obj);
		}
	}

	// 遺跡
	public void PushRuinList()
	{
		if(m_City != null)
		{
			UnregisterBackKeyDlgt();
			m_City.FrameUI.Common.PushRuinButton();
		}
	}

	// 建物を壊す開始
	virtual protected void OnStartBreakWindow()	{}
	virtual protected void OnEndBreakWindow()	{}
	public void PushBreak()
	{
		// Hooks for subclasses that run around the confirm dialog.
		OnStartBreakWindow();

		// メッセージ表示
		CityTileDataBase.Type	type	= AppGlobal.GetCityTileType((int)m_Data.m_Id);
		string					message;

		// メイン ギルド だけ設定値追加
		if(m_Data.m_Id == 10000)
		{
			message = MLTable.GetString(56);	// ギルド本部はこわせません
		}
		else
		{
			message = AppGlobal.m_facility_break_msg;
		}
		// The [SHISETSU_01] placeholder becomes the tile name.
		message = message.Replace("[SHISETSU_01]", type.name);
		m_City.FrameUI.m_SimWindow.Open(message, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL, false);
		// The OK and Cancel handlers are bound by name; both close the dialog and call
		// OnEndBreakWindow.
		m_City.FrameUI.m_SimWindow.SetOkButtonMethodToInvoke	(this, "PushTileDestroyOk");
		m_City.FrameUI.m_SimWindow.SetCancelButtonMethodToInvoke(this, "PushTileDestroyCancel");
	}

	// 建物を壊す確定
	private void PushTileDestroyOk()
	{
		if(m_CityFacility != null)
		{
			// Destroying needs the city facility, but the dialog closes either way.
			m_CityFacility.StartDestroy(m_Data);
		}

		m_City.FrameUI.m_SimWindow.Close();
		OnEndBreakWindow();
	}

	// 建物を壊すキャンセル
	private void PushTileDestroyCancel()
	{
		m_City.FrameUI.m_SimWindow.Close();
		OnEndBreakWindow();
	}

	//--------------------------------------------
	// 閉じる
	public void PushClose()
	{
		UnregisterBackKeyDlgt();
		if(m_City != null)
		{
			// In a city, the window returns the sub mode to normal rather than calling Close.
			if(transform.parent != null)
			{	m_City.SetSubMode(City.EXEC_SUB_MODE.ESM_NORMAL);	}

			if(m_City.Mode == City.EXEC_MODE.EM_SELECT_FACILITY)
			{
				// In facility-select mode, the CityBuild object is reset to the origin.
				GameObject.Find("CityBuild").transform.position = Vector3.zero;
			}
		}
		else if(m_FieldMapDetail != null)
		{
			CityBuild	city_build_obj	= m_FieldMapDetail.GetComponentInChildren<CityBuild>();
			if(city_build_obj)	{	city_build_obj.transform.position = Vector3.zero;	}

			// Only the field-map branch destroys the window here.
			Close();
		}
	}

	public void Close()
	{
		// Destroying the object triggers OnDestroy, whose unregister does nothing if the handler
		// is already released.
		UnityEngine.Object.Destroy(this.gameObject);
	}


}

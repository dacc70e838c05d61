/*
 * Runs the city scene. Start either waits for a prefetched city response or sends its own request.
 * SetServerData then builds the scene from that response (ground, facilities, roads and UI task
 * lists) and shows a chain of modal windows before entering normal mode. The Mode property works
 * as a state machine: each assignment sets camera control and touch state, resets the sub mode on
 * a real change, remembers the mode to return to after an error, and refreshes the tutorial
 * arrows. Update handles taps in normal mode, leaves error mode once the error dialog is
 * acknowledged, blinks the selected expansion area, and starts a server reload when one is flagged
 * or the reload time runs out. A reload goes back through GotoCityRequest_dlgt and SetServerData
 * in EM_SERVER_RELOAD mode, which updates existing facilities instead of rebuilding them. Static
 * helpers reach the scene's City through FindObjectOfType, and static fields hold the field and
 * level data that IsBuild reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class City : MonoBehaviour
{
	public CityCamera m_Camera;
	public GameObject m_OneLineText256x32Prefab;
	/// <summary>
	/// Taken in Awake from components on this same GameObject, so the City prefab must carry
	/// CityArea, CityFacility and CityMoveChip alongside it.
	/// </summary>
	private CityArea m_Area;
	private CityFacility m_Facility;
	private CityMoveChip m_MoveChip;
	/// <summary>
	/// Found by name only after the additive UICommon scene has loaded in SetServerData. Until then
	/// it is null, which is why SetSubMode checks it before use.
	/// </summary>
	private SimUI m_SimUI;
	/// <summary>
	/// Started in Awake and awaited in SetServerData before SimUI is looked up.
	/// </summary>
	private AsyncOperation m_AsyncOperationSimUI;
	/// <summary>
	/// Set by DisplayErrorDialog and read by Update's error branch to decide whether to jump back
	/// to the map. It is reset to 0 once the dialog is acknowledged.
	/// </summary>
	private int m_LastErrorCode;
	public enum CHIP_SETTING_TYPE {
		CST_NONE = 0,
		CST_DATA_ASSIGN,	// CityTileDataBase.Type
	}
	public CHIP_SETTING_TYPE m_CreateType;
	public enum EXEC_MODE : byte {
		EM_SERVER_REQUEST = 0,
		EM_SERVER_RELOAD,
		EM_START,
		EM_NORMAL,
		EM_SELECT_FACILITY,
		EM_PUT_FACILITY,
		EM_MOVE_FACILITY,
		EM_QUEST,
		EM_MENU,
		EM_EMPLOY_COMMANDER,
		EM_CONFIRM_WINDOW,
		EM_OPEN_AREA_MENU,
		EM_BIRDVIEW_CAMERA,
		EM_EXTERNAL_TRANSFER,
		EM_ERROR,
		EM_MAX,
		// After a failed immediate build or build cancel from the timer panel: back to normal.
		TILE_BUILD_IMMEDIATE_SHIMIN = EM_NORMAL,
	};
 	/// <summary>
 	/// Written only by the Mode setter, so camera control, sub mode, saved error mode and tutorial
 	/// arrows always change together with it.
 	/// </summary>
 	private EXEC_MODE m_Mode;
	/// <summary>
	/// The mode restored when the error dialog ends with OK. The Mode setter fills it on entry to
	/// EM_ERROR, and DisplayErrorDialog's ret_mode or the BeforeErrorMode setter can override it.
	/// </summary>
	private EXEC_MODE m_BeforeErrorMode;
	public EXEC_MODE BeforeErrorMode {
		set	{m_BeforeErrorMode = value;}
	}

	public enum EXEC_SUB_MODE : byte {
		ESM_NORMAL = 0,
		ESM_FACILITY_WINDOW,
		ESM_FACILITY_DETAIL_WINDOW,
		ESM_INFO_TIME,
		ESM_CONFIRM_WINDOW,
		ESM_MAX,
	};
	private EXEC_SUB_MODE m_SubMode;
	/// <summary>
	/// Owned by the sub mode: SetSubMode destroys it on the next sub mode change, so a window
	/// handed over here must not be destroyed elsewhere as well.
	/// </summary>
	private GameObject m_SubGameObject;
	/// <summary>
	/// Seconds left during which taps in normal mode are ignored. SetSubMode sets it to 0.5 and
	/// Update counts it down to 0.
	/// </summary>
	private float m_SubModeChangeDisableCount;

	/// <summary>
	/// -1 means no expansion area is selected. Any other value makes Update blink that area's
	/// ground every frame.
	/// </summary>
	private int m_ExtendAreaNo = -1;
	/// <summary>
	/// Blink phase in radians. It advances by pi per second, so one full bright-dark-bright cycle
	/// takes 2 seconds.
	/// </summary>
	private float m_ExtendAreaBlink;
	/// <summary>
	/// Set by Reload and consumed by Update the next time the mode is EM_NORMAL.
	/// </summary>
	private bool m_ReloadFlag;

	/// <summary>
	/// Static so IsBuild and other callers can read them without a City instance. SetServerData
	/// overwrites them on every load and reload.
	/// </summary>
	private static int	m_FieldmapType;
	private static string m_FieldName;
	private static short m_CastleLevel;
	private static short m_UniversityLevel;
	/// <summary>
	/// Build slot limits from the server, in the order GetBuildStatus checks them: concurrent
	/// builds, free reservations and paid (CP) reservations.
	/// </summary>
	private byte m_BuildSametimeMax;
	private byte m_BuildReserveFreeMax;
	private byte m_BuildReserveCpMax;

	private int m_TutorialMode;
	private int m_TutorialValue;
	/// <summary>
	/// Three arrow objects created lazily by CheckTutorialMode. Their world targets are kept in
	/// m_TutorialArrowPosition.
	/// </summary>
	private GameObject[] m_TutorialArrow;
	private Vector3[] m_TutorialArrowPosition;
	/// <summary>
	/// Bitmask where bit i set means arrow i tracks m_TutorialArrowPosition[i] in LateUpdate.
	/// CheckTutorialMode clears it and rebuilds it on every mode change.
	/// </summary>
	private int m_TutorialArrowUsePosition;
	private const int TUTORIAL_ARROW_MAX = 3;
	
	private CitySupportBonus	m_SupportBonus = null;


	private SIM_GotoCityData m_TownData = null;

	/// <summary>
	/// Facilities whose touch request is still waiting for a response, in request order.
	/// TileTouch_dlgt removes one entry per response, failed ones included, so each response
	/// matches the oldest pending request.
	/// </summary>
	private Queue<CityFacility.Data> m_TouchFacilities = new Queue<CityFacility.Data>();

	//--------------------------------
	// property
	public SimUI FrameUI
	{
		get { return m_SimUI; }
	}
	
	public EXEC_MODE Mode
	{
		// The order of steps matters. Camera and touch state follow the new value first. The sub
		// mode resets only on a real mode change. The previous mode is saved before m_Mode is
		// overwritten. CheckTutorialMode must also see old and new values before the assignment.
		set
		{
			switch (value)
			{
				// Normal mode turns touch input and facility processing back on, undoing
				// StartReduceProcess.
				case EXEC_MODE.EM_NORMAL:
					m_Camera.Control = true;
					EndReduceProcess();
					break;
				// Quest and external transfer modes turn off touch and facility processing until
				// normal mode is set again.
				case EXEC_MODE.EM_EXTERNAL_TRANSFER:
				case EXEC_MODE.EM_QUEST:
					m_Camera.Control = false;
					StartReduceProcess();
					break;
				// Bird view lets the camera move but leaves touch and facility state as it was.
				case EXEC_MODE.EM_BIRDVIEW_CAMERA:
					m_Camera.Control = true;
					break;
				// Every other mode only locks the camera. Touch input stays in whatever state the
				// last reduce call left it.
				default:
					m_Camera.Control = false;
					break;
			}

			// SubModeは、同じModeのときは変化させない
			if (m_Mode != value)
			{
				SetSubMode(EXEC_SUB_MODE.ESM_NORMAL);
			}
			
			// Captures the mode being left, so Update can return to it when the error dialog is
			// confirmed.
			if (value == EXEC_MODE.EM_ERROR)
			{
				m_BeforeErrorMode = m_Mode;
			}
			
			CheckTutorialMode(m_Mode, value);
			
			m_Mode = value;
		}
		get
		{
			return m_Mode;
		}
	}
	
	/// <summary>
	/// Acts on the first City found in the scene and does nothing when there is none.
	/// </summary>
	public static void SetMode(EXEC_MODE mode)
	{
		City o = FindObjectOfType(typeof(City)) as City;
		if (o != null)
		{
			o.Mode = mode;
		}
	}
	
	public static void SetNormalMode()
	{
		SetMode(EXEC_MODE.EM_NORMAL);
	}
	
	/// <summary>
	/// Enters quest mode only from normal mode. A false result tells the caller that nothing
	/// changed, either because no City exists or because another mode is active.
	/// </summary>
	public static bool SetQuestMode()
	{
		City o = FindObjectOfType(typeof(City)) as City;
		if (o == null)
		{
			return false;
		}
		if (o.Mode != EXEC_MODE.EM_NORMAL)
		{
			return false;
		}
		o.Mode = EXEC_MODE.EM_QUEST;
		return true;
	}

	public static void SetExternalTransferMode()
	{
		SetMode(EXEC_MODE.EM_EXTERNAL_TRANSFER);
	}

	public EXEC_SUB_MODE SubMode { get { return m_SubMode; } }
	
	/// <summary>
	/// The previous sub object is destroyed before the new one is stored, so only one sub window
	/// exists at a time. Every sub mode except ESM_INFO_TIME also clears SimUI's displayed UI.
	/// Leaving the facility window hides the bonus percentage that OpenFacilitywindow showed.
	/// </summary>
	public void SetSubMode(EXEC_SUB_MODE mode, GameObject go = null)
	{
		if (m_SubGameObject != null)
		{
			Destroy(m_SubGameObject);
			m_SubGameObject = null;
		}
		m_SubGameObject = go;
		switch (mode)
		{
			case EXEC_SUB_MODE.ESM_INFO_TIME:
				break;
			
			default:
				if (m_SimUI != null)
					m_SimUI.EraseDisplayedUI();
				break;
		}
		if (m_SubMode == EXEC_SUB_MODE.ESM_FACILITY_WINDOW && mode != EXEC_SUB_MODE.ESM_FACILITY_WINDOW)
		{
			m_MoveChip.HideBonusPercentage();
		}
		m_SubMode = mode;
		m_SubModeChangeDisableCount = 0.5f; // ガラ空きになってしまう時があるから(^_^;
	}
	
	/// <summary>
	/// -2 clears the selection without touching any ground material. Any other value first resets
	/// the previously selected area to MT_DARK and then stores the new number. For example, setting
	/// -1 while area 3 is selected darkens area 3 and stops the blink in Update.
	/// </summary>
	public int ExtendAreaNo
	{
		set
		{
			if (value == -2)
			{
				m_ExtendAreaNo = -1;
				return;
			}

			if (m_ExtendAreaNo > 0)
			{
				m_Area.Ground.SetGroundMaterial(m_ExtendAreaNo, CityFacility.MATERIAL_TYPE.MT_DARK, false);
			}
			m_ExtendAreaNo = value;
		}
		get
		{
			return m_ExtendAreaNo;
		}
	}

	/// <summary>
	/// Only raises the flag. The request itself is sent from Update once the mode is EM_NORMAL, so
	/// a reload never interrupts another mode.
	/// </summary>
	public static void Reload()
	{
		City o = FindObjectOfType(typeof(City)) as City;
		if (o != null)
		{
			o.m_ReloadFlag = true;
		}
	}
	
	// フィールドタイプ
	public static int	FieldmapType { get { return m_FieldmapType; } }
	public static string FieldName { get { return m_FieldName; } }
	public static short CastleLevel { get { return m_CastleLevel; } }
	public static short UniversityLevel { get { return m_UniversityLevel; } }

	/// <summary>
	/// True only when both the castle level and the university level reach the tile type's
	/// requirements. For example, castle level 3 against a castle_lev of 4 gives false.
	/// </summary>
	public static bool IsBuild(int id)
	{
		CityTileDataBase.Type type = AppGlobal.GetCityTileType(id);
		if ((m_CastleLevel < type.castle_lev) ||
		    (m_UniversityLevel < type.university_lev)) {
			return false;
		}
		return true;
	}
	
	public enum BUILD_STATUS : byte{
		NG = 0,
		OK,
		OK_USE_CP,
	};
	/// <summary>
	/// While the reserve count is below the free limit the answer is always OK. Otherwise a full
	/// concurrent-build limit, or an existing build task on the item's tile when level_up is set,
	/// makes a paid slot necessary. Example with free 2, CP 1, sametime 1 and one build running:
	/// reserve 2 gives OK_USE_CP, because 2 &lt; 3, and reserve 3 gives NG. When level_up is true,
	/// item must not be null.
	/// </summary>
	public BUILD_STATUS GetBuildStatus(bool level_up = false, CityFacility.Data item = null)
	{
		// フリー建築枠がまだ残っている
		if (UIInfoTimeFacility.BuildReserve < m_BuildReserveFreeMax)
		{
			return BUILD_STATUS.OK;
		}
		
		// 中間チェック
		bool build_check = false;
		
		// 建築中数のチェック
		if (UIInfoTimeFacility.BuildNow >= m_BuildSametimeMax)
		{
			build_check = true;
		}
		
		//  対象施設への建築が重複していたらエラー
		if (level_up == true)
		{
			if (UIInfoTimeFacility.GetTaskBuildNumber(item.m_Position[0], item.m_Position[1]) != 0)
			{
				build_check = true;
			}
		}
					
		if (build_check == true)
		{
			// CP建築枠がまだ残っている
			if(UIInfoTimeFacility.BuildReserve < (m_BuildReserveFreeMax + m_BuildReserveCpMax))
			{
				return BUILD_STATUS.OK_USE_CP;
			}
			
			return BUILD_STATUS.NG;
		}
		
		return BUILD_STATUS.OK;
	}
	
	public int TutorialMode { get { return m_TutorialMode; } }
	public int TutorialValue { get { return m_TutorialValue; } }

	//-----------------------------
	// プロパティ
	public CitySupportBonus SupportBonus { get{ return m_SupportBonus; } }
	public SIM_GotoCityData TownData { get { return m_TownData; } }


	/// <summary>
	/// Starts the screen black and parks the camera far below the map, so nothing is visible until
	/// SetServerData moves it to the origin and fades in. Walkers stay inactive until setup has
	/// finished.
	/// </summary>
	void Awake()
	{
		SimIndicator.Start();
		FadeManager.SetBlack();
		
		m_Area = gameObject.GetComponent<CityArea>();
		m_Facility = gameObject.GetComponent<CityFacility>();
		m_MoveChip = gameObject.GetComponent<CityMoveChip>();

		m_Facility.m_HumanManager.gameObject.SetActive(false);
		m_Camera.gameObject.transform.position = new Vector3(0, -10000, 0);

		m_SupportBonus = new CitySupportBonus();

		BGMManager.Play( BGMManager.RequestID.BGM_010 );

		m_AsyncOperationSimUI = Application.LoadLevelAdditiveAsync("UICommon");
	}

	/// <summary>
	/// Disables the component so Update and LateUpdate do not run before SetServerData sets enabled
	/// back to true at its end. If a prefetch is active, its result is used. Otherwise a request is
	/// sent, and GotoCityRequest_dlgt continues from there when the response arrives.
	/// </summary>
	IEnumerator Start()
	{
		enabled = false;

		// 遷移
		if( CCityPrefetch.s_Mode != CCityPrefetch.EXEC_MODE.NONE )
		{
            // prefetchの終了をWAIT
            while (CCityPrefetch.s_Mode != CCityPrefetch.EXEC_MODE.DONE)
            {
                yield return null;
            }

            SimGotoCityResponse resp = CCityPrefetch.s_Result;
            CCityPrefetch.ERROR_MODE err = CCityPrefetch.s_LatestError;
            // The response and the error are already held in locals, so the prefetch state can be
            // reset before they are used.
            CCityPrefetch.Reset();
            if ( err == CCityPrefetch.ERROR_MODE.NONE )
            {
                yield return StartCoroutine(SetServerData(resp));
            }
            else
            {
                DisplayErrorDialog( resp, false, EXEC_MODE.EM_ERROR );
            }
        }
        else
        {
            //------------------------------------------
            // 通信要求
            ServerWebAccessMain.Wakeup();
            ServerWebRequest req = SimGotoCity.callDelegate(
                true, // aquireServerTime
                this.GotoCityRequest_dlgt,
                AppGlobal.fieldID
                );
            ServerWebAccessMain.Request(req);
        }
		// Normal mode is only reached at the end of SetServerData, so the march handling below
		// runs on a fully built city. After an error, that happens only once the error dialog
		// returns to normal.
		while (Mode != EXEC_MODE.EM_NORMAL)
		{
			yield return null;
		}

		// 兵ユニットを選択してココに移動していた場合、
		// パラメータ化した拡張可能エリアへ拡張予約する
		// dataはcatalog/Prefixd/CatalogPage.csのandUnitSelectWindow_OnClickDetailButton()にてセットされている
		AppGlobal.UnitToFieldMarchInfo march_info = AppGlobal.unitToFieldMarchInfo;
		// Coming from unit selection, the expansion area for the march type is selected and
		// blinked, and then the open-area flow starts with the march info.
		if(march_info != null)
		{
			StartCoroutine(SetExtendAreaNo( march_info.type ));
			ChangeOpenAreaMode( march_info );
		}
	}
	
	/// <summary>
	/// Resets the BGM listener that LateUpdate moves with the camera every frame.
	/// </summary>
	void OnDestroy()
	{
		BGMManager.SetListeningPosition(Vector3.zero);
	}
	
	/// <summary>
	/// Callback for both the first load and server-driven reloads. A field id that changes during a
	/// reload is turned into error 10203, and Update answers that code by jumping to the map for
	/// the current field. A transport failure enters error mode without recording an error code.
	/// </summary>
	private CIResponse GotoCityRequest_dlgt(ServerWebRequest req)
	{
		SimGotoCityResponse resp = new SimGotoCityResponse();
		
		if (req.isDone && req.error == null)
		{
			resp.Parse (req.stReturn);
			if (resp.res_code == 0)
			{
                if (Mode == EXEC_MODE.EM_SERVER_RELOAD &&
                    AppGlobal.fieldID != resp.m_gotoCityData.field_id)
                {
                    // サーバドリブンリロード中にジャンプコードによってcityのフィールドが変更になっている
                    resp.res_code = 10203; // FIELD_TYPE_MISMATCH とでも思ってくれ
                    resp.error = MLTable.GetString(374); // COMMON_MSG_ERROR_FIELD_TYPE_MISMATCH
                    DisplayErrorDialog( resp, false, EXEC_MODE.EM_ERROR );
                }
                else
                {
                    StartCoroutine(SetServerData(resp));
                }
			}
			else
			{
				DisplayErrorDialog( resp, false, EXEC_MODE.EM_ERROR );
			}
		}
		else
		{
			Mode = EXEC_MODE.EM_ERROR;
		}
		
		return resp;
	}
	
	
	/// <summary>
	/// Callback for tile touch requests. On success it may announce a supply result, and it always
	/// takes the oldest queued facility and stores the server's next allowed touch time on it. On
	/// any failure one queue entry is still removed, so later responses stay matched to their
	/// requests.
	/// </summary>
	private CIResponse TileTouch_dlgt(ServerWebRequest req)
	{
		SimCityTileTouch.Response resp = new SimCityTileTouch.Response();
		
		if (req.isDone && req.error == null)
		{
			resp.Parse (req.stReturn);
			if (resp.res_code == 0)
			{
				// 補給
				if (resp.m_SupplyStation != null)
				{
					// The message string id depends on whether overrun_num is positive. The item
					// name and count then replace their placeholders in the text.
					ushort msg_num = resp.m_SupplyStation.overrun_num > 0 ? (ushort)194 : (ushort)193;
					string message = MLTable.GetString(msg_num);
					message = message.Replace("[ITEM_01]", StatusUtil.GetItemName(resp.m_SupplyStation.item_id));
					message = message.Replace("[ITEM_COUNT_01]", resp.m_SupplyStation.num.ToString());
					m_SimUI.m_SimWindow.Open(message, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK);
					// The OK button calls WaitTouchAndCloseWindow by its method name, so renaming
					// that method breaks this link.
					m_SimUI.m_SimWindow.SetOkButtonMethodToInvoke(this, "WaitTouchAndCloseWindow");
				}

				CityFacility.Data data = m_TouchFacilities.Dequeue();
				if (data != null)
				{
					data.m_TouchEnableTime = resp.m_NextTouchTime;
				}
			}
			else
			{
				if (m_TouchFacilities.Count > 0)
				{
					m_TouchFacilities.Dequeue();
				}
				DisplayErrorDialog( resp, false, EXEC_MODE.EM_ERROR );
			}
		}
		else
		{
			if (m_TouchFacilities.Count > 0)
			{
				m_TouchFacilities.Dequeue();
			}
			Mode = EXEC_MODE.EM_ERROR;
		}
		
		return resp;
	}

	
	/// <summary>
	/// Invoked by name from the supply message's OK button. It closes the window and returns to
	/// normal mode.
	/// </summary>
	private void WaitTouchAndCloseWindow()
	{
		m_SimUI.m_SimWindow.Close();
		SetNormalMode();
	}
	
	public void DisplayErrorDialog(CIResponse err_resp, EXEC_MODE ret_mode)
	{
		DisplayErrorDialog(err_resp, false, ret_mode);
	}
	
	/// <summary>
	/// With display left false, no dialog is opened here. The error code is still recorded and
	/// error mode entered, and Update waits for ErrorDialog's last status to become OK. Passing
	/// EM_ERROR as ret_mode keeps the mode the Mode setter saved. Any other value replaces it.
	/// </summary>
	public void DisplayErrorDialog(CIResponse err_resp, bool display = false, EXEC_MODE ret_mode = EXEC_MODE.EM_ERROR)
	{
		FadeManager.SetClear();
		
		if (display == true)
		{
			ErrorDialog.Context context;
			context.fatal = false;
			context.text = err_resp.error;
			context.buttonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
			ErrorDialog.SetDialog(context);
		}
		
		m_LastErrorCode = err_resp.res_code;
		Mode = EXEC_MODE.EM_ERROR;
		
		if (ret_mode != EXEC_MODE.EM_ERROR)
		{
			m_BeforeErrorMode = ret_mode;
		}
	}
	
	/// <summary>
	/// Builds or refreshes the city from a city response. Global and static data are stored first,
	/// then ground loading starts (first load only), UICommon and one more frame are awaited, the
	/// UI task lists are refilled, and the coroutine waits until the ground is loaded. After that
	/// it either places every tile or updates the existing ones, and finally runs the queued
	/// windows before normal mode.
	/// </summary>
	IEnumerator SetServerData(SimGotoCityResponse resp)
	{
		m_TownData = resp.m_gotoCityData;
		ServerWebAccessMain.ServerTime = resp.m_gotoCityData.server_tm;
		ServerWebAccessMain.ReloadTime = resp.m_gotoCityData.reload_time;
		ServerWebAccessMain.AdjustRTC(resp.m_gotoCityData.server_tm);
		AppGlobal.fieldID = resp.m_gotoCityData.field_id;
		
		// フィールドタイプをサーバから取り寄せる
		m_FieldName = resp.m_gotoCityData.field_name;
      	m_FieldmapType = resp.m_gotoCityData.field_type;

		//範囲拡張用の領域を使うかどうか
		CityAreaEx.IsValid = (FieldmapType == 2) ? (true) : (false);

		// サーバドリブンリロード中
		if ( Mode != EXEC_MODE.EM_SERVER_RELOAD )
		{
			//----------------------------------
			// 地面
			StartCoroutine(m_Area.LoadGroundAndSetting(
				resp.m_gotoCityData.field_type,
				resp.m_gotoCityData.valid_size,
				resp.m_gotoCityData.lev,
				resp.m_gotoCityData.vari));
		}
		
		m_BuildSametimeMax = (byte)resp.m_gotoCityData.build_sametime;
		m_BuildReserveFreeMax = (byte)resp.m_gotoCityData.build_reserve_free;
		m_BuildReserveCpMax = (byte)resp.m_gotoCityData.build_reserve_cp;
		
		m_CastleLevel = (short)resp.m_gotoCityData.castle_tile_level;
		m_UniversityLevel = (short)resp.m_gotoCityData.university_tile_level;
		
		m_TutorialMode = resp.m_gotoCityData.tutorial_mode;
		m_TutorialValue = resp.m_gotoCityData.tutorial_val;
		
		m_Facility.SetWorkersHouseBoost(resp.m_gotoCityData.workers_house_boost);
		resp.m_gotoCityData.workers_house_boost = null; // デカイ配列だから解放

		//-------------
		yield return m_AsyncOperationSimUI;

		// シーン構築する前にUICommonを作っておくと表示するバナー1がおかしくなるので
		// 必ず1フレーム開けてから実行する
		yield return null;

		//-------------
		m_SimUI = GameObject.Find("SimUI").GetComponent<SimUI>();
		TouchManager.SetRayCamera(m_SimUI.m_Camera);
		
		// シーン構築に必要そうなデータはここでUIに突っ込む
		m_SimUI.SetResourceData(resp.m_gotoCityData.res);
		m_SimUI.SetSupportData(resp.m_gotoCityData.support);
		m_SupportBonus.Set(resp.m_gotoCityData);
		
		m_SimUI.SetNews(resp.m_gotoCityData.news);

		// Each task list is cleared and then filled again from the response, so a reload replaces
		// tasks and does not add to them. The static task arrays must be set before SetCityTask
		// runs, and also before tile placement, which calls GetTaskBuildNumber.
		UIMenuR menu_r = m_SimUI.m_Menu[(int)SimUI.MENU_DIRECTION.MD_RIGHT].GetComponent<UIMenuR>();
		UIInfoTimeFacility task_facility = menu_r.m_TimeFacilityScript;
		task_facility.ClearTaskAll();
		UIInfoTimeFacility.build_sametime = resp.m_gotoCityData.build_sametime;
		UIInfoTimeFacility.build_reserve_free = resp.m_gotoCityData.build_reserve_free;
		UIInfoTimeFacility.build_reserve_cp = resp.m_gotoCityData.build_reserve_cp;
		UIInfoTimeFacility.now_build_reserve = resp.m_gotoCityData.now_build_reserve;
		UIInfoTimeFacility.now_build_sametime = resp.m_gotoCityData.now_build_sametime;
		UIInfoTimeFacility.m_TaskBuild = resp.m_gotoCityData.task_build;
		UIInfoTimeFacility.m_TaskDestroy = resp.m_gotoCityData.task_destroy;
		task_facility.SetCityTask();
		UIInfoTimeMonster task_monster = menu_r.m_TimeMonsterScript;
		task_monster.ClearTaskAll();
		UIInfoTimeMonster.m_TaskCreate = resp.m_gotoCityData.task_create;
		UIInfoTimeMonster.m_TaskSortie = resp.m_gotoCityData.task_sortie;
		UIInfoTimeMonster.m_TaskReturn = resp.m_gotoCityData.task_return;
		task_monster.SetCityTask();
		BaseListScript base_list = menu_r.m_BaseListScript as BaseListScript;
		base_list.ClearTaskAll();
		base_list.SetOtherTask(resp.m_gotoCityData.other_town_task);
		
		// TileType数
		CityFacility.SetTileTypeCount(resp.m_gotoCityData.tile_type_count);
		
		// 道路表示
		m_Area.SetRoadEnable(resp.m_gotoCityData.road.road_enable);
		
		// Facilities are placed onto the ground, so placement waits until LoadGroundAndSetting has
		// finished.
		while (!m_Area.IsLoaded)
		{
			yield return null;
		}
		StartCoroutine(m_SimUI.SetQuestData(resp.m_gotoCityData.quest, resp.m_gotoCityData.skit));

		// ここまで来て、通常表示になる
		GameObject kingmode_camera = null;
		// First-load branch: every tile, build placeholder and road is created from scratch.
		if (Mode != EXEC_MODE.EM_SERVER_RELOAD)
		{
			if( FieldmapType == 2 )
			{
				m_Area.Ground.InitializeGroundMaterialAll();
			}

			// In king tutorial mode a separate camera sequence plays instead of the normal city
			// camera.
			if ( AppGlobal.m_is_tutrial_king_mode == true )
			{
				// KingMode用カメラシーケンス生成
				kingmode_camera = Instantiate( ResourceManager.Load( "SIM/City/Prefabs/CityKingModeCamera") ) as GameObject;
				SceneManager.AppendSceneRoot( kingmode_camera );

				m_Camera.gameObject.SetActive(false);
			}

			m_Camera.gameObject.transform.position = Vector3.zero;
			FadeManager.BlackIn(0.2f);

			// Placement is spread over frames. Real time is summed per tile, and control goes back
			// to the engine once 33 ms have passed. For example, at 5 ms per tile it yields after
			// the seventh tile, at 35 ms. King tutorial mode skips this and places everything
			// within one frame.
			float prevTime = Time.realtimeSinceStartup;
			float totalTime = 0.0f;
			for (int i = resp.m_gotoCityData.tiles.Length ; --i >= 0 ;)
			{
				SIM_CityTileData tileData = resp.m_gotoCityData.tiles[i];
				CityTileDataBase.Type tile_type = AppGlobal.GetCityTileType(tileData.tile);
				
				// Among category 3 tiles, ids 5000, 5010 and 5020 map to castle types 0, 1 and 2,
				// which load the matching wall and walker base point. Other ids in that category
				// skip this step.
				if (tile_type.category == 3)
				{
					int castle_type = -1;
					switch (tileData.tile)
					{
						case 5000:
							castle_type = 0;
							break;
						case 5010:
							castle_type = 1;
							break;
						
						case 5020:
							castle_type = 2;
							break;
					}
					
					if (castle_type != -1)
					{
						m_Area.LoadCastleWall(castle_type);
						m_Facility.m_HumanManager.SetCastleBasePoint(castle_type);
					}
				}
				
				if (m_Area.AddFacility((int)tileData.x, (int)tileData.y, tileData.tile, tileData.lev) == false)
				{
					continue;
				}
				
				CityFacility.Data data = m_Area.GetFacility(tileData.x, tileData.y);
				if (data == null)
				{
					continue;
				}
				// サーバから現在建築中か取ってくるのが正しい
				// Reloadと時々狂うので修正
				if (UIInfoTimeFacility.GetTaskBuildNumber(tileData.x, tileData.y) > 0)
				{
					// A tile with a running build task is shown under construction: EX_BUILD when
					// it is already at its type's maximum level, LEVEL_UP otherwise.
					data.m_Status = data.m_Level == tile_type.lev_max ? CityFacility.STATUS.STATUS_EX_BUILD : CityFacility.STATUS.STATUS_LEVEL_UP;
					m_Facility.ChangeModel(data, true);
				}
				
				data.m_UniqueId = tileData.uniq;
				data.m_TouchEnableTime = tileData.t1;
				data.m_TouchFullTime = tileData.t2;
				data.m_Item = (byte)tileData.item;
				if( FieldmapType == 2 )
				{
					m_Facility.InitializeMaterial( data );
				}
				
				if ( AppGlobal.m_is_tutrial_king_mode == false )
				{
					// 一軒ごとにIEnumeratorを経由すると30fpsとじゃ立たない
					// 33msec経過したら制御を返す
					float now = Time.realtimeSinceStartup;
					totalTime += now - prevTime;
					prevTime = now;
					if (totalTime >= 0.033f)
					{
						yield return null;
						totalTime = 0.0f;
						prevTime = Time.realtimeSinceStartup;
					}
				}
			}

			// 建築開始後実際の建物が設置されるまでの半透明表示
			if (UIInfoTimeFacility.m_TaskBuild != null)
			{
				for(int i=0; i<UIInfoTimeFacility.m_TaskBuild.Length; i++)
				{
					SIM_CityTaskBuild build = UIInfoTimeFacility.m_TaskBuild[i];
            		CityFacility.Data data = m_Area.GetFacility((int)build.tx, (int)build.ty);

					// 同じ番地の表示物がある
					if (data != null)
					{
						continue;
					}
					m_Area.AddFacility(build.tx, build.ty, build.tile, 0, true);
				}
			}

			// 道路設置
			for (int z = 0; z < 64; ++z)
			{
				for (int x = 0; x < 64; ++x)
				{
			        if ((resp.m_gotoCityData.road.roads[z] &
			             (0x8000000000000000ul >> x)) == 0)
					{
						continue;
					}
					m_Area.AddFacility(x, z, /*tile*/10000, /*level*/1);
				}
			}


			//-- 各施設が道路へアクセスするパターンを見てLODの道路変えるやつ --//
			//-- まずは道路置いた後にチェック --//
			foreach (CityFacility.Data data in m_Facility.DataList)
			{	
				m_Area.SetRoadPattern(data.m_Position[0], data.m_Position[1], CityFacility.ROAD_CONNECT_DIRECTION.RCD_NONE);
				
				if ( AppGlobal.m_is_tutrial_king_mode == false )
				{
					float now = Time.realtimeSinceStartup;
					totalTime += now - prevTime;
					prevTime = now;
					if (totalTime >= 0.033f)
					{
						yield return null;
						totalTime = 0.0f;
						prevTime = Time.realtimeSinceStartup;
					}
				}
			}

			// Called directly so the facility state is settled within this coroutine, without
			// waiting for the engine's own LateUpdate.
			m_Facility.LateUpdate();
		}
		else
		{
			// Reload branch: only facilities already at a tile's position are updated. Positions
			// without one are skipped, not created.
			for (int i = 0; i < resp.m_gotoCityData.tiles.Length; ++i)
			{
				SIM_CityTileData tileData = resp.m_gotoCityData.tiles[i];
				
				if (tileData.tile == 0 || tileData.tile == 100)
				{ // 不可視エリアを解放した時、海が切り替わるバグがあったので
					continue;
				}
				CityFacility.Data data = m_Area.GetFacility(tileData.x, tileData.y);
				if (data == null)
				{
					continue;
				}
				data.m_Id = (short)tileData.tile;
				data.m_Level = (short)tileData.lev;
				data.m_UniqueId = tileData.uniq;
				data.m_TouchEnableTime = tileData.t1;
				data.m_TouchFullTime = tileData.t2;
				
				// For a facility under construction: with no build task left, the build is done.
				// An EX_BUILD facility is then removed and added again with the chip width of its
				// new tile type, and the facility gets the normal model. With a task still
				// present, the build effect is removed while the task is not executing, and
				// otherwise the building model is shown.
				switch (data.m_Status)
				{
					case CityFacility.STATUS.STATUS_LEVEL_UP:
					case CityFacility.STATUS.STATUS_EX_BUILD:
						if (UIInfoTimeFacility.GetTaskBuildNumber(tileData.x, tileData.y) == 0)
						{
							if (data.m_Status == CityFacility.STATUS.STATUS_EX_BUILD)
							{
								m_Area.DeleteFacility(data);
								CityTileDataBase.Type tile_type = AppGlobal.GetCityTileType(tileData.tile);
								data.m_ChipSize = (short)tile_type.size_w;
								m_Area.AddFacility(data, (int)data.m_Position[0], (int)data.m_Position[1]);
							}
							data.m_Status = CityFacility.STATUS.STATUS_NORMAL;
							m_Facility.ChangeModel(data, false);
						}
						else
						{
							if (UIInfoTimeFacility.GetTaskBuildExecNumber(tileData.x, tileData.y) == 0)
							{
								m_Facility.DestroyBuildEffect(data);
							}
							else
							{
								m_Facility.ChangeModel(data, true);
							}
						}
						break;
				}
				
				// 城の戦闘が行われているならまずエフェクトを切ってしまう。
				if( data.m_TileType.is_battle != 0 && data.m_Level != 0 )
				{
					foreach( ParticleSystem ps in data.m_Object.GetComponentsInChildren<ParticleSystem>() )
					{
						ps.enableEmission = false;
					}
				}
			}
			
			// Removal happens in a second loop so DataList does not change while it is being
			// enumerated. Destroyed facilities with no destroy task, and level 0 placeholders with
			// no build task, are removed.
			List<CityFacility.Data> remove_list = new List<CityFacility.Data>();
			foreach (CityFacility.Data data in m_Facility.DataList)
			{
				if (data.m_Status == CityFacility.STATUS.STATUS_DESTROY)
				{
					if (UIInfoTimeFacility.GetDestroyTask(data.m_Position[0], data.m_Position[1]) == null)
					{
						remove_list.Add(data);
					}
				}
				else if (data.m_Status == CityFacility.STATUS.STATUS_LEVEL_UP)
				{
					if (data.m_Level == 0)
					{
						if (UIInfoTimeFacility.GetTaskBuildNumber(data.m_Position[0], data.m_Position[1]) == 0)
						{
							remove_list.Add(data);
						}
					}
				}
			}
			foreach (CityFacility.Data data in remove_list)
			{
				m_Area.DeleteFacility(data);
				m_Facility.Remove(data);
			}
		}

		// Also frees tiles on the reload path. No later step reads them.
		resp.m_gotoCityData.tiles = null; // デカイ配列だから解放
		m_Facility.m_HumanManager.InitializeAppearPoint();
		
		SimIndicator.Stop();

		yield return null;
		
		// Selection packs are shown one after another. Each window is awaited until it leaves
		// INIT, its telop and resulting resources are read, and the window is destroyed after a
		// 0.25 s pause. Its messages then go to the information bar for 1.5 s each.
		if (resp.m_gotoCityData.selection != null)
		{
			// メッセージ被ると、見にくいる

			// なんとなく固定
			// アタッチするのもキモいんだけど、他入れる場所がないので、、、
			GameObject obj = ResourceManager.Load("Window/InformationBar2") as GameObject;
			obj = Instantiate(obj) as GameObject;
			SceneManager.AppendSceneRoot(obj);
			obj.transform.position = new Vector3(0.0f, 0.0f, -11.0f);
			
			InformationBarImp2Script informationBar = obj.GetComponent<InformationBarImp2Script>();

			for (int i = 0; i < resp.m_gotoCityData.selection.Length; ++i)
			{
				GameObject windowObj = ResourceManager.Load("SIM/SelectionPack/Prefabs/SelectionPackWindow") as GameObject;
				windowObj = Instantiate(windowObj) as GameObject;
				
				SceneManager.AppendSceneRoot(windowObj);
				windowObj.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
				
				SelectionPackWindowScript windowScript = windowObj.GetComponentInChildren<SelectionPackWindowScript>();
				windowScript.SetInitData(resp.m_gotoCityData.selection[i], resp.m_gotoCityData.res);

				while (windowScript.Status == SelectionPackWindowScript.STEP.INIT)
				{
					yield return null;
				}
				
				string[] telop = windowScript.Telop;
				SIM_ResourceData resource = windowScript.Resource;

				yield return new WaitForSeconds(0.25f);
				DestroyObject(windowObj);
				
				// メッセージを表示して通常へ
				if (telop != null)
				{
					for (int j = 0; j < telop.Length; ++j)
					{
						informationBar.PushMessage(HTMLUtility.ProcessNewLine(telop[j]), 1.5f);
					}
				}

				m_SimUI.SetResourceData(resource);
			}
		}
		
		// EM_START falls into the setter's default case, so the camera stays locked while the
		// following windows run.
		Mode = EXEC_MODE.EM_START;

		// 戦争中サマリー
		SIM_AllianceBbsWarLog war_summary = resp.m_gotoCityData.war_summary;
		if( war_summary != null )
		{
			// Each window below blocks the coroutine until its GameObject is destroyed, so they
			// appear strictly one at a time in this order.
			yield return StartCoroutine( this.DisplayWarSummary( war_summary.message, war_summary.timestamp ) );
		}

		// ポップアップメッセージ表示
		if (resp.m_gotoCityData.popup_message_list != null)
		{
			yield return StartCoroutine(DisplayPopup(resp.m_gotoCityData.popup_message_list));
		}

		// どっちかしか来ない
		if (resp.m_gotoCityData.recommend_alliance != null)
		{
			// 同盟推奨アイコンがウィンドウになったお、祖国防衛
			GameObject ra_go = Instantiate( ResourceManager.Load("SIM/City/Prefabs/RecommendAlliance") ) as GameObject;
			SceneManager.AppendSceneRoot( ra_go );
			ra_go.GetComponent<RecommendAllianceApp>().SetData( resp.m_gotoCityData.recommend_alliance );
			while( ra_go != null ){ yield return null; }
		}
		else if (resp.m_gotoCityData.invite_alliance != null)
		{
            // 同盟勧誘アイコンがウィンドウになったお、祖国防衛
            GameObject ra_go = Instantiate(ResourceManager.Load("SIM/City/Prefabs/InvitationAlliance")) as GameObject;
			SceneManager.AppendSceneRoot( ra_go );
			ra_go.GetComponent<InvitationAllianceApp>().SetData( resp.m_gotoCityData.invite_alliance );
			while( ra_go != null ){ yield return null; }
		}
		
		if (resp.m_gotoCityData.commander_employment != null && resp.m_gotoCityData.commander_employment.Length > 0)
		{
 			GameObject ra_go = Instantiate( ResourceManager.Load("SIM/City/Prefabs/DebrisCommander") ) as GameObject;
			SceneManager.AppendSceneRoot( ra_go );
			ra_go.GetComponent<DebrisCommanderApp>().Init(resp.m_gotoCityData.commander_employment);
			while( ra_go != null ){ yield return null; }
		}
		
		if (resp.m_gotoCityData.feed != null)
		{
			GameObject feed_go = Instantiate( ResourceManager.Load("SIM/City/Prefabs/FeedWindow") ) as GameObject;
			SceneManager.AppendSceneRoot( feed_go );
			while( feed_go != null ){ yield return null; }
		}
		
		if (resp.m_gotoCityData.officer_message != null)
		{
			GameObject of_go = Instantiate( ResourceManager.Load("SIM/City/Prefabs/OfficerFinishWindow") ) as GameObject;
			SceneManager.AppendSceneRoot( of_go );
			of_go.GetComponent<OfficerFinishWindowScript>().Init(resp.m_gotoCityData.officer_message);
			while( of_go != null ){ yield return null; }
		}
		
		// In king tutorial mode, touch is disabled and the coroutine waits for the king camera
		// animation to finish before normal mode. The quest catalog, if present, is then tapped
		// for the player.
		if ( AppGlobal.m_is_tutrial_king_mode == true )
		{
			yield return null;
			StartReduceProcess();

			while( kingmode_camera.animation.isPlaying )
			{
				yield return null;
			}

			Mode = EXEC_MODE.EM_NORMAL;
			QuestCatalogScript quest_script = FindObjectOfType(typeof(QuestCatalogScript)) as QuestCatalogScript;
			if (quest_script)
			{
				quest_script.TapBox();
			}
		}
		else
		{
			Mode = EXEC_MODE.EM_NORMAL;
		}
		// Walkers and Update start only now, after the scene is complete and normal mode is set.
		m_Facility.m_HumanManager.gameObject.SetActive(true);
		
		enabled = true;
	}

	/// <summary>
	/// Shows popup messages one at a time. SetInvalidInputSecond is called with -1 before the first
	/// window and with 0.2 after the last. Monster or commander popups use a card window that is
	/// awaited until destroyed. Other popups use an info window that is destroyed here once its
	/// status leaves OPEN. Each popup is followed by a 0.2 s gap.
	/// </summary>
	private IEnumerator DisplayPopup(SIM_PopupMessageList[] popup_message_list)
	{
		if (popup_message_list == null)
		{
			yield break;
		}
		
		// ポップアップメッセージがある画面では、playerに対するタッチ操作をdisabledにする。
		m_SimUI.SetInvalidInputSecond(-1.0f, false, -4f);
		
		foreach(SIM_PopupMessageList popup in popup_message_list)
		{
			if ((popup.monster != null) || (popup.commander != null))
			{	// 将軍・モンスター入手の場合は表示窓を生成
				GameObject card_window = Instantiate( ResourceManager.Load("SIM/InfoWindow/Prefabs/InfoWindowCard") ) as GameObject;
				SceneManager.AppendSceneRoot( card_window );
				card_window.GetComponent<InfoWindowCardScript>().Init(popup);
				while( card_window != null ){ yield return null; }
				
			}
			else
			{
				GameObject OuterUI = Instantiate( ResourceManager.Load("SIM/InfoWindow/Prefabs/InfoWindow") ) as GameObject;
				if (OuterUI == null)
				{
					continue;
				}
	
				SceneManager.AppendSceneRoot( OuterUI );
				OuterUI.transform.position = new Vector3( 0.0f, 0.0f, -5.0f );
	
				InfoWindowScript info_window = OuterUI.GetComponentInChildren<InfoWindowScript>();
				info_window.Init( popup.msg1, popup.msg2, popup.msg3 );
				
				PoleGenericWindowScript window = OuterUI.GetComponent<PoleGenericWindowScript>();
				while( window.Status == PoleGenericWindowScript.STEP.OPEN )
				{
					yield return null;
				}
	
				Destroy( OuterUI );
			}
			
			yield return new WaitForSeconds(0.2f);
		}
		
		m_SimUI.SetInvalidInputSecond(0.2f, false, -1.5f);
	}

	void Update()
	{
		bool clear_extend_area = false;
		switch (Mode)
		{
			case EXEC_MODE.EM_NORMAL:
				// A recent sub mode change blocks taps for up to 0.5 s, so one tap cannot both
				// close and reopen a window.
				if (m_SubModeChangeDisableCount > 0.0f)
				{
					break;
				}
				// A tap counts only when the touch is not a scroll. A true result from CheckTap
				// clears the expansion area selection below.
				if (TouchManager.IsScrolling() == false && TouchManager.IsSingleTap())
				{
					clear_extend_area = CheckTap();
				}
				break;
			
			case EXEC_MODE.EM_ERROR:
				// 通信エラーの内容からリロードを促したい
				if( ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK )
				{
					switch( this.m_LastErrorCode )
					{
						// For both codes the current field is set as the jump target and the map
						// button is pressed. Any other code just returns to the saved mode.
						case 10200:
						case 10203:
							AppGlobal.fieldJumpID = AppGlobal.fieldID;
							this.m_SimUI.Common.PushMapButton();
							break;
					}

					m_LastErrorCode = 0;
					Mode = m_BeforeErrorMode;
				}
				break;
		}
		
		if (clear_extend_area)
		{
			ExtendAreaNo = -1;
		}
		// Brightness is sin(phase) * 0.25 + 0.75, between 0.5 and 1.0. For example, phase pi/2
		// gives 1.0 and phase 3pi/2 gives 0.5. Each material's own alpha is kept.
		if (ExtendAreaNo != -1)
		{
			GameObject extend_area = m_Area.Ground.GetGroundObject(ExtendAreaNo);
			Color blink_color = Color.white;
			blink_color.r = Mathf.Sin(m_ExtendAreaBlink) * 0.25f + 0.75f;
			blink_color.g = blink_color.b = blink_color.r;
			
			foreach (MeshRenderer render in extend_area.GetComponentsInChildren<MeshRenderer>())
			{
				foreach (Material material in render.materials)
				{
					Color color = material.color;
					blink_color.a = color.a;
					material.color = blink_color;
				}
			}
			
			m_ExtendAreaBlink += Time.deltaTime * Mathf.PI;
		}
		
		switch (SubMode)
		{
			// A scroll of squared length 1 or more, which means length 1 or more, closes the
			// facility window.
			case EXEC_SUB_MODE.ESM_FACILITY_WINDOW:
				if (TouchManager.IsScrolling())
				{
					if (TouchManager.GetScrollDeltaLength().sqrMagnitude >= 1.0f)
					{
						SetSubMode(EXEC_SUB_MODE.ESM_NORMAL);
					}
				}
				break;
		}
		
		// 連打防止
		if (m_SubModeChangeDisableCount > 0.0f)
		{
			m_SubModeChangeDisableCount -= Time.deltaTime;
			if (m_SubModeChangeDisableCount <= 0.0f)
			{
				m_SubModeChangeDisableCount = 0.0f;
			}
		}
		// リロード
		if (Mode == EXEC_MODE.EM_NORMAL)
		{
			// The mode switches to EM_SERVER_RELOAD straight after the request, so this branch
			// cannot fire again until SetServerData sets normal mode. GotoCityRequest_dlgt relies
			// on that mode to detect a field change.
			if (m_ReloadFlag || ServerWebAccessMain.ReloadTime <= 0)
			{
				SimIndicator.Start();
				ServerWebAccessMain.Wakeup();
				ServerWebRequest req = SimGotoCity.callDelegate(
					true, // aquireServerTime
					this.GotoCityRequest_dlgt,
					AppGlobal.fieldID
					);
				ServerWebAccessMain.Request(req);
				
				Mode = EXEC_MODE.EM_SERVER_RELOAD;
				m_ReloadFlag = false;
			}
		}
	}
	
	/// <summary>
	/// Moves the tutorial arrows whose bit is set onto their world targets. In tutorial mode 1 with
	/// value 3040, those arrows are hidden while a window for facility id 3040 is open or a build
	/// task for 3040 is executing.
	/// </summary>
	void LateUpdate()
	{
		if (m_TutorialArrowPosition != null && m_TutorialArrowUsePosition != 0)
		{
			if (m_TutorialMode == 1 && m_TutorialValue == 3040)
			{
				bool tutorial_arrow_dsp = true;
				
				// 施設設定ウィンドウを開いているならマルす
				if (m_SubGameObject != null)
				{
					if (m_SubGameObject.name.StartsWith("FacilityWindow") ||
					    m_SubGameObject.name.StartsWith("FacilityDetail"))
					{
						if (m_SubGameObject.GetComponent<CityFacilityWindowBase>() != null)
						{
							if (m_SubGameObject.GetComponent<CityFacilityWindowBase>().DisplayData.m_Id == 3040)
							{
								tutorial_arrow_dsp = false;
							}
						}
					}
				}

				// 兼兵舎を建築中なら非表示
				if (tutorial_arrow_dsp && UIInfoTimeFacility.GetTaskBuildExecNumber( 3040 ) >= 1 )
				{
					tutorial_arrow_dsp = false;
				}

				for (int i = 0; i < TUTORIAL_ARROW_MAX; ++i)
				{
					if ((m_TutorialArrowUsePosition & (1 << i)) == 0)
					{
						continue;
					}
					
					m_TutorialArrow[i].GetComponentInChildren<SimpleSprite>().Hide(tutorial_arrow_dsp == false);
				}
			}
			
			// Screen pixels are mapped into a 960 x 640 reference space centred on the origin,
			// using the larger of the two ratios. For example, on 1920 x 1080 the ratios are 0.5
			// and about 0.593, so 0.593 is used, and the screen centre (960, 540) maps to (0, 0).
			float sizeWRate = 960f / AppGlobal.GetScreenWidth();
			float sizeHRate = 640f / AppGlobal.GetScreenHeight();
			float sizeRate = Mathf.Max(sizeHRate, sizeWRate);
			for (int i = 0; i < TUTORIAL_ARROW_MAX; ++i)
			{
				if ((m_TutorialArrowUsePosition & (1 << i)) == 0)
				{
					continue;
				}
				
				// UIのためのワールドスクリーン座標
				Vector3 uiScreenPos = m_Facility.m_CameraObject.camera.WorldToScreenPoint(m_TutorialArrowPosition[i]);
				m_TutorialArrow[i].transform.position = new Vector3(
					(uiScreenPos.x - AppGlobal.GetScreenWidth() * 0.5f) * sizeRate,
					(uiScreenPos.y - AppGlobal.GetScreenHeight() * 0.5f) * sizeRate,
					uiScreenPos.z + 0.1f);
			}
		}
		
		// Keeps BGM positional audio centred on the camera's focus point.
		BGMManager.SetListeningPosition(m_Camera.m_TranslateObject.transform.position);
	}

	/// <summary>
	/// When the app is paused, an open sim window is cancelled through its cancel handler. On
	/// resume, a reload is flagged so the city data is fetched again.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			if (m_SimUI.m_SimWindow.IsOpen() == true)
			{
				m_SimUI.m_SimWindow.PushCancelButton();
				m_SimUI.m_SimWindow.CallCancelMethod();
			}
		}
		else
		{
			City.Reload();
		}
	}
	
	/// <summary>
	/// Paired with EndReduceProcess, which the Mode setter calls on entering normal mode.
	/// </summary>
	public void StartReduceProcess()
	{
		TouchManager.Disable();
		m_Facility.SetEnable(false);
	}
	
	public void EndReduceProcess()
	{
		TouchManager.Enable();
		m_Facility.SetEnable(true);
	}

	/// <summary>
	/// Stops Update and LateUpdate and parks the camera below the map, as in Awake.
	/// </summary>
	public void FadeOutEndAction()
	{
		enabled = false;
		m_Camera.gameObject.transform.position = new Vector3(0, -10000, 0);
	}
	
	/// <summary>
	/// A true result tells Update to clear the expansion selection: after a SimUI hit, an invalid
	/// position, or a tap on a locked area that cannot be expanded. In a locked area, the first tap
	/// selects and blinks the area and a second tap on the same area opens the open-area flow. In a
	/// visible area, a tap tries, in order, a touch action, a leave action and the facility window.
	/// </summary>
	bool CheckTap()
	{
		Vector3 tapPos = TouchManager.GetTapPosition();
		
		// SimUIがタッチされた
		if (m_SimUI.CheckGuiHit(tapPos))
		{
			return true;
		}
		
		Vector3 position;
		bool res = m_Area.GetPositionFromScreen(tapPos, out position);
		
		// 不正なポジション
		if (res == false)
		{
			return true;
		}
		
		int gridX, gridZ;
		CityArea.GetGridPosition(position, out gridX, out gridZ);
		
		int area_no = CityAreaEx.GetNo(gridX, gridZ);
		CityFacility.Data data = m_Area.GetFacility(gridX, gridZ);
		CityTileDataBase.Type tile_type = null; 
		
		// 未開拓エリアがタッチされた
		// data == null : 可視エリアに施設が配置された時間と同期の取れていない(ラグいとか電波とか)サーバから来たら表示もきたとかあるっぽい
		if (CityAreaEx.IsValid && CityAreaEx.IsOpen(area_no) == false)
		{
			if (data != null)
			{ // 囲まれた施設がタッチされると施設ウィンドウを開く(掘り抜き防止)
				OpenFacilitywindow(data);
				ExtendAreaNo = -1; // m_SubModeChangeDisableCount = 0.5秒を発動するために必要
			}
			else
			{
				if (m_Area.Ground.IsValidArea(area_no) == false)
				{	// 範囲拡張可能エリア以外
					return true;
				}
			
				if (area_no != ExtendAreaNo)
				{
					StartCoroutine(SetExtendAreaNo(area_no));
				}
				else
				{
					ChangeOpenAreaMode();
				}
			}
		}
		// 可視エリアがタッチされた
		else
		{
			if (data != null)
			{
				tile_type = data.m_TileType;

				// タッチ処理
				if (tile_type.is_touch != 0 &&
					data.m_TouchEnableTime != -1 &&
					data.m_Status != CityFacility.STATUS.STATUS_DESTROY &&
					ServerWebAccessMain.GetSecondsRemaining(data.m_TouchEnableTime) == 0 &&
					data.m_TouchActionIconStatus == CityFacility.TOUCH_ACTION_ICON_STATUS.TAIS_NORMAL)
				{
					SimIndicator.Start(true);
					ServerWebAccessMain.Wakeup();
					ServerWebRequest req = SimCityTileTouch.callDelegate(
						true, // aquireServerTime
						this.TileTouch_dlgt,
						AppGlobal.fieldID,
						data.m_Position[0],
						data.m_Position[1]
						);
					ServerWebAccessMain.Request(req);
					
					// 今はアイコンを非表示にするかどうか刑務所が決める前提
					m_Facility.GetTouchActionObject(data);
					
					m_TouchFacilities.Enqueue(data);
				}
				// 解体処理
				else if (tile_type.is_leave != 0 &&
						 data.m_Level == 2)
				{
					// A leave-capable facility at level 2 is handled by CityFacility's StartLeave
					// and gets no window.
					StartCoroutine(m_Facility.StartLeave(data));
				}
				// ステータス表示
				else
				{
					OpenFacilitywindow(data);
				}
			}
			// Every visible-area tap clears the expansion selection directly, so the true return
			// is not needed here.
			ExtendAreaNo = -1;
		}

		// 削除するのはステータスバーと移動モードの可否を呼び出し元で判断するので、ここでは行わず戻り値で返す
		return false;
	}

	/// <summary>
	/// Sets the blink material first and waits one frame before storing the number. Assigning
	/// ExtendAreaNo darkens the previously selected area, and the phase restarts at 0 so Update's
	/// blink begins mid-brightness.
	/// </summary>
	private IEnumerator SetExtendAreaNo( int area_no )
	{
		m_Area.Ground.SetGroundMaterial(area_no, CityFacility.MATERIAL_TYPE.MT_BLINK, false);
		yield return null; // テクスチャが変わり始めるまで中断(PowerManagerに使われてる時は変わらない)
		ExtendAreaNo = area_no;
		m_ExtendAreaBlink = 0.0f;
	}
	
	/// <summary>
	/// Places the window beside the facility. Two points, half a chip footprint along +z and along
	/// +x, are projected to the screen. The one nearer the centre horizontally is used, with the
	/// window to its left for the +z point or to its right for the +x point, clamped to ±280.
	/// Vertically the window is centred on the two points and kept inside 220 at the top and -300
	/// at the bottom. For example, a half height of 100 with a midpoint of 150 gives 250 &gt; 220,
	/// so y becomes 120.
	/// </summary>
	public void OpenFacilitywindow(CityFacility.Data item)
	{
		if (item == null)
		{
			return;
		}
		
		GameObject window = Instantiate(ResourceManager.Load("SIM/City/Prefabs/FacilityWindow")) as GameObject;
		SceneManager.AppendSceneRoot(window);
		
		Vector3 window_pos = window.transform.position;
		
		// 実際に触った位置と、ウィンドウを出す位置は違う
		// 2*2マスの施設の場合、ステータスバーの下に中心の高さを持ってくる
		float chip_half = (float)item.m_ChipSize * (CityArea.CHIP_SIZE * 0.5f);
		Vector3 chip_half_pos = item.m_Object.transform.position;
		chip_half_pos.z += chip_half;
		Vector3 chip_half_pos2 = item.m_Object.transform.position;
		chip_half_pos2.x += chip_half;

		Vector3 screen1 = m_MoveChip.GetScreenPosition(chip_half_pos);
		Vector3 screen2 = m_MoveChip.GetScreenPosition(chip_half_pos2);

		CityFacilityWindow script = window.GetComponent<CityFacilityWindow>();
		float window_half = script.m_Window.m_WindowSize.x * 0.5f;
		float pos_cut;
		if (Mathf.Abs(screen1.x) < Mathf.Abs(screen2.x))
		{
			pos_cut = screen1.x - window_half;
		}
		else
		{
			pos_cut = screen2.x + window_half;
		}
		window_pos.x = Mathf.Clamp(window_pos.x + pos_cut, -280f, 280f);
		window.transform.position = window_pos;
		// The window is parented to the City before localPosition is read, so the vertical clamp
		// works in this object's space.
		window.transform.parent = transform;
		script.SetData(item);
		
		window_pos = window.transform.localPosition;
		window_pos.y = (screen1.y + screen2.y) * 0.5f;
		float window_height = script.m_Window.Size.y * 0.5f;
		if (window_pos.y + window_height > 220)
		{
			window_pos.y = 220 - window_height;
		}
		else if (window_pos.y - window_height < -300)
		{
			window_pos.y = -300 + window_height;
		}
		
		window.transform.localPosition = window_pos;
		
		// Registers the window as the sub object, so the next sub mode change destroys it.
		SetSubMode(EXEC_SUB_MODE.ESM_FACILITY_WINDOW, window);
		
		m_MoveChip.ShowBonusPercentage(item);
	}
	
	/// <summary>
	/// Only available from normal mode. SimUI input is blocked and the CityBuild scene starts
	/// loading additively without being awaited, while the mode changes at once.
	/// </summary>
	public void ChangeSelectFacilityMode()
	{
		if (Mode != EXEC_MODE.EM_NORMAL)
		{
			return;
		}

		m_SimUI.SetInvalidInputSecondAll(-1f);

		SimIndicator.Start(false);
		Application.LoadLevelAdditiveAsync("CityBuild");
		Mode = EXEC_MODE.EM_SELECT_FACILITY;
	}
	
	public void ChangePutFacilityMode(CityTileDataBase.Type settings)
	{
		m_MoveChip.ReadyPut(settings, 1);
		Mode = EXEC_MODE.EM_PUT_FACILITY;
	}

	public void ChangeMoveFacilityMode(CityFacility.Data facility = null)
	{
		// The move chip is prepared before the mode change. Its move settings and button
		// transition are applied after it.
		m_MoveChip.ReadyMove(facility);
		Mode = EXEC_MODE.EM_MOVE_FACILITY;
		m_MoveChip.SetMoveModeSetting();
		m_MoveChip.ChangeTransitionAfterPushButton();
	}
	
	public void ChangeOpenAreaMode( AppGlobal.UnitToFieldMarchInfo info = null )
	{
		// The open-area manager is parented to the City, so it is destroyed together with the city
		// scene.
		GameObject obj = Instantiate( ResourceManager.Load( "SIM/City/Prefabs/CityOpenAreaManager") ) as GameObject;
		SceneManager.AppendSceneRoot( obj );
		obj.transform.parent = this.transform;
		CityOpenAreaManager script = obj.GetComponent< CityOpenAreaManager >();
		script.StartProc( info );
	}

	public void OpenWIndow(string str, GenericWindow.WINDOW_BUTTON_TYPE type, bool close_button)
	{
		// Confirm mode is set before opening, which locks the camera while the window is shown.
		Mode = EXEC_MODE.EM_CONFIRM_WINDOW;
		m_SimUI.m_SimWindow.Open(str, type, close_button);
	}
	
	public void CloseWindow(EXEC_MODE mode = EXEC_MODE.EM_NORMAL)
	{
		Mode = mode;
		
		m_SimUI.m_SimWindow.Close();
	}
	
	/// <summary>
	/// Runs on every mode change. The three arrows are created once, then all are hidden and the
	/// tracking mask is cleared. In build mode, some tutorial values point arrow 0 at the build
	/// button on entering normal mode while no facility with that id exists. The king-build value
	/// targets king castles instead, and in upgrade mode only those at level 2. Any other tutorial
	/// mode hands arrow 0 to SimUI.
	/// </summary>
	void CheckTutorialMode(EXEC_MODE now, EXEC_MODE next)
	{
		if (m_TutorialMode == (int)AppGlobal.TUTORIAL_MODE.MODE_NONE)
		{
			DisplayTutorialArrow (false);
			return;
		}
		
		if (m_TutorialArrow == null)
		{
			m_TutorialArrow = new GameObject[TUTORIAL_ARROW_MAX];
			m_TutorialArrowPosition = new Vector3[TUTORIAL_ARROW_MAX];
			m_TutorialArrowUsePosition = 0;
			for (int i = 0; i < TUTORIAL_ARROW_MAX; ++i)
			{
				m_TutorialArrow[i] = Instantiate( ResourceManager.Load( "SIM/UI/TutorialArrow" ) ) as GameObject;
				SceneManager.AppendSceneRoot(m_TutorialArrow[i]);
				m_TutorialArrowPosition[i] = Vector3.zero;
			}
		}

		DisplayTutorialArrow(false);
		m_TutorialArrowUsePosition = 0;
		
		bool tutorial_arrow_sim_ui = false;
		switch (m_TutorialMode)
		{
			case (int)AppGlobal.TUTORIAL_MODE.MODE_BUILD:
				switch (m_TutorialValue)
				{
					case 10100:
					case 10200:
					case 10300:
					case 10400:
					case 20200:
						if (next == EXEC_MODE.EM_NORMAL && m_Facility.GetData(m_TutorialValue) == null)
						{
							m_TutorialArrow[0].transform.parent = m_SimUI.m_Menu[(int)SimUI.MENU_DIRECTION.MD_RIGHT].GetComponent<UIMenuR>().m_BuildButton.transform;
							m_TutorialArrow[0].transform.localPosition = new Vector3(-40.5f, 30.5f, -1.1f);
							DisplayTutorialArrow(0, true);
						}
						break;

					case (int)AppGlobal.TUTORIAL_SPECIAL_VALUE.VALUE_KING_BUILD:
						tutorial_arrow_sim_ui = true;
						break;
				}
				break;
				
			case (int)AppGlobal.TUTORIAL_MODE.MODE_UPGRADE:
				if (m_TutorialValue == (int)AppGlobal.TUTORIAL_SPECIAL_VALUE.VALUE_KING_BUILD)
				{
					tutorial_arrow_sim_ui = true;
				}
				break;

			default:
				m_SimUI.SetTutorialArrow(m_TutorialArrow[0], TutorialMode, TutorialValue);
				break;
		}
		if (tutorial_arrow_sim_ui)
		{
			// The list index doubles as the arrow index and the mask bit. Each target is the
			// castle's grid position plus the centre offset for its chip size, which LateUpdate
			// then projects to the screen.
			List<CityFacility.Data> facilities_2040 = m_Area.GetFacilityInArea(0, (int)CityTileDataBase.TYPE.CASTLE_KING);
			for (int o = 0; o < facilities_2040.Count; ++o)
			{
				if (m_TutorialMode == (int)AppGlobal.TUTORIAL_MODE.MODE_UPGRADE && facilities_2040[o].m_Level != 2)
				{
					continue;
				}
				DisplayTutorialArrow(o, true);
				m_TutorialArrowPosition[o] = CityArea.GetPosition(facilities_2040[o].m_Position[0], facilities_2040[o].m_Position[1]);
				m_TutorialArrowPosition[o] += CityFacility.GetCenterPosition(facilities_2040[o].m_ChipSize);
				m_TutorialArrowUsePosition |= (1 << (o & 0x1F));
			}
		}
	}

	/// <summary>
	/// Before hiding, the sprite's own Hide flag is reset to false, so the next activation shows
	/// the arrow even after LateUpdate hid its sprite.
	/// </summary>
	public void DisplayTutorialArrow(int no, bool disp_flag = true)
	{
		if ((m_TutorialArrow == null) || (m_TutorialArrow[no] == null))
		{
			return;
		}
		if (!disp_flag)
		{
			SimpleSprite sprite = m_TutorialArrow[no].GetComponentInChildren<SimpleSprite>();
			if (sprite != null)
			{
				sprite.Hide(false);
			}
		}
		m_TutorialArrow[no].SetActive(disp_flag);
	}
	
	public void DisplayTutorialArrow(bool disp_flag = true)
	{
		for (int i = 0; i < TUTORIAL_ARROW_MAX; ++i)
		{
			DisplayTutorialArrow(i, disp_flag);
		}
	}

	// Bird Camera Mode のON/OFFを切り替える //
	public bool SetBirdViewCameraSetting(bool sw = true)
	{
		// Bird view can only be entered from normal mode. Leaving it is always allowed and forces
		// normal mode, which restores the UI menus, news icons, particles and walkers.
		if(sw && Mode != EXEC_MODE.EM_NORMAL)
		{
			return false;
		}
		
		SimUI.MENU_DIRECTION[] directions = new SimUI.MENU_DIRECTION[]{SimUI.MENU_DIRECTION.MD_DOWN, SimUI.MENU_DIRECTION.MD_LEFT, SimUI.MENU_DIRECTION.MD_RIGHT};
		
		
		m_Facility.SetDisplayFacilityLevelIcon(!sw);
		
		if(sw == true)
		{
			Mode = EXEC_MODE.EM_BIRDVIEW_CAMERA;
			m_SimUI.MoveOutside(directions);
			m_SimUI.SetHideNewsIcons(true);
			ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem p in particles)
			{
				p.Stop();
				p.Clear();
			}
			m_Facility.m_HumanManager.gameObject.SetActive(false);
		}
		else
		{
			SetNormalMode();
			m_SimUI.MoveInside(directions);
			m_SimUI.SetHideNewsIcons(false);
			ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem p in particles)
			{
				p.Play();
			}
			m_Facility.m_HumanManager.gameObject.SetActive(true);
		}
		
		return true;
	}

	/// <summary>
	/// Opens the scrolling text dialog at depth -20, waits while it stays active, then destroys it.
	/// If no dialog is created, it finishes at once.
	/// </summary>
	private IEnumerator DisplayWarSummary(string _message, long _timestamp)
	{
		const float POSITION = -20.0f;

		ScrollTextDialog dialog_script = ScrollTextDialog.CreateDefaultInstance( POSITION );
		if( dialog_script != null )
		{
			dialog_script.SetText( _message, _timestamp );
			while (dialog_script.gameObject.activeSelf)
			{
			    yield return null;
			}

			UnityEngine.Object.Destroy(dialog_script.gameObject);
		}
		yield break;
	}
}

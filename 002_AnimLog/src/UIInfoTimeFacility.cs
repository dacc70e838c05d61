/*
 * Runs the construction-time panel in the City scene. It lists building tasks from static arrays,
 * counts running and reserved builds, refreshes their remaining times every frame and offers an
 * immediate-completion purchase. The task arrays and limit counters are static, so the static
 * lookup helpers can read them without a panel instance. OnEnable needs Start to have found SimUI;
 * it then creates the frame and rebuilds the list through SetCityTask. SetCityTask sizes the
 * time-text arrays and calls AddFacilityData, which fills them for Update. The Clear methods drop
 * the arrays and the rows together.
 */
using UnityEngine;

public class UIInfoTimeFacility : UIInfoRoot
{
	public GameObject m_BuildPrefab;			// 建造をするためのボタン
	public GameObject m_SplitLine;				// 予約しているリストを区切る
	public GameObject m_CompBuildButton;		// 建設中の施設を完了するためのボタン
	
	// #2701対策
	public ArrowSliderScript  m_ArrowSliderObject;
	
	public GameObject		  m_TimeTab;
	
	/// <summary>
	/// Limits and current counts shown in the section titles, as running "now/build_sametime" and
	/// reserved "now/build_reserve_free(+build_reserve_cp)", for example "3/2(+1)".
	/// </summary>
	public static int build_sametime;		// (CityParameter.max_build_num)
	public static int build_reserve_free;	// (CityParameter.free_reserve_num)
	public static int build_reserve_cp;		// (CityParameter.reserve_num)
	public static int now_build_reserve;
	public static int now_build_sametime;

    /// <summary>
    /// Reset by Awake and by the Clear methods.
    /// </summary>
    public static SIM_CityTaskBuild[]        m_TaskBuild = null;
    public static SIM_CityTaskDestroy[]      m_TaskDestroy = null;
    
  	public SystemFontRenderManager	m_TextManagerObject = null;//仮使用
  	
  	/// <summary>
  	/// One time text per task, indexed like m_TaskBuild. AddFacilityData fills it and Update
  	/// refreshes it.
  	/// </summary>
  	public static SpriteText[]	m_TaskBuildTimeText = null;        // 建造時間
  	public static SpriteText[]	m_TaskDestroyTimeText = null;  	   // 破壊時間
  	
  	/// <summary>
  	/// Vertical offset in the shared text manager for the next task name. It starts at 0 and each
  	/// name adds 25.
  	/// </summary>
  	private float m_OffsetRenderV = 0;
  	
    private SimUI m_SimUI = null;

	private GameObject m_Window = null;

	/// <summary>
	/// Running (is_exec non-zero) and reserved task counts from the last AddFacilityData, which
	/// resets both to 0 at its start.
	/// </summary>
	private static byte m_BuildNow = 0;
	public static byte BuildNow {
		get { return m_BuildNow; }
	}
	private static byte m_BuildReserve = 0;
	public static byte BuildReserve {
		get { return m_BuildReserve; }
	}
	
	void Awake()
	{
		ClearTaskAll();
	}

	// Use this for initialization
	void Start()
	{
		m_SimUI = GameObject.Find("SimUI").GetComponent<SimUI> ();
		
		m_CompBuildButton.GetComponent<UIButton>().scriptWithMethodToInvoke = this;
	}
	
	void Update()
	{
		// タスクビルド
		if(m_TaskBuild != null && m_TaskBuildTimeText != null)
		{
	        // Every frame, each task's remaining seconds are turned into display text. The text
	        // array has the same length because SetCityTask sizes it from m_TaskBuild.
	        for (int i = 0; i < m_TaskBuild.Length; i++)
	        {
	 	        m_TaskBuildTimeText[i].Text 
	 	        	= ServerWebAccessMain.GetStringFromSecond( ServerWebAccessMain.GetSecondsRemaining( m_TaskBuild[i].tm ));
		    }
		}
		// タスク破壊
        if( m_TaskDestroy != null )
		{
	        for (int i = 0; i < m_TaskDestroy.Length; i++)
	        {
	        }
		}
	}
	
	public void OnEnable()
	{
		// SIM開始時にStartが呼ばれないため
		if(m_SimUI == null) return;
		
		// The frame is created only once; its size is 400+144 by 480+96, which is 544 x 576.
		if(m_Window == null)
		{
			GameObject go = GameObject.Instantiate( ResourceManager.Load("Window/Window04") ) as GameObject;
			go.GetComponent<NinePartsWindow>().m_WindowSize = new Vector2(400+144, 480+96);
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;

			m_Window = go;
		}

		// The list is cleared on every enable, but rows are rebuilt only in the City scene.
		m_ScrollList.ClearList(true);	// 左の時間リストの初期化
		
        // Webの小窓開く処理
        if (SceneManager.GetCurrentSceneName() == "City")
        {
   		    SetCityTask();
        }
	}
	
	void OnDisable ()
	{
		// Destroys the text area on disable. SetCityTask rebuilds the string list on the next
		// enable.
		m_TextManagerObject.DestroyTextArea();
	}
	
	// 施設建造管理をセットする処理
	public void SetCityTask()
	{
		// 最初にいるので初期化
		m_OffsetRenderV = 0;
		m_TextManagerObject.ClearStringList();
		
		// The text arrays are sized to the task arrays before AddFacilityData writes into them by
		// index.
		if(m_TaskBuild != null) m_TaskBuildTimeText = new SpriteText[m_TaskBuild.Length];
		// タスク破壊
		if(m_TaskDestroy != null) m_TaskDestroyTimeText = new SpriteText[m_TaskDestroy.Length];
		
		// 施設建造後のリストの追加
		AddFacilityData(m_TaskBuild);
		AddLineSpace(32);

		// The time tab shows only when build tasks exist. When hidden, its tab value is also
		// switched off.
		if(m_TaskBuild != null && m_TaskBuild.Length != 0) {
			m_TimeTab.SetActive(true);
		} else {
			m_TimeTab.SetActive(false);
			UIPanelTab panelTab = m_TimeTab.GetComponent<UIPanelTab>();
			if(panelTab.Value)	{
				panelTab.Value = false; 
			}
		}
		
		// Rendered once, after every task name has been added.
		m_TextManagerObject.RenderString();
	}
	
	// 新築作成＆新築解体情報消去
	// #7290 解体完了した際にエラー回避
	public void ClearTaskBuild()
	{
		// All text arrays are dropped here too, because the rows that own those texts are cleared.
		m_TaskBuild = null;
		m_TaskBuildTimeText = null;
		m_TaskDestroyTimeText = null;

		m_ScrollList.ClearList(true);
	}
	// 新築解体解体情報消去
	public void ClearTaskDestroy()
	{
		m_TaskDestroy = null;
		m_TaskBuildTimeText = null;
		m_TaskDestroyTimeText = null;

		m_ScrollList.ClearList(true);
	}
	// 全リストのクリア
	public void ClearTaskAll()
	{
		m_TaskBuild = null;
		m_TaskDestroy = null;
		m_TaskBuildTimeText = null;
		m_TaskDestroyTimeText = null;

		m_ScrollList.ClearList(true);
	}
	
	// 施設作成関連のデータSIM_CityTaskBuild[]より、リストにオブジェクトを追加するまで
	public void AddFacilityData(SIM_CityTaskBuild[] task_build)
	{
		// The counts reset even for null or empty input, so BuildNow and BuildReserve then read 0
		// and no title is added.
		m_BuildNow = 0;
		m_BuildReserve = 0;
		if(task_build == null || task_build.Length == 0)
		{
            return;
		}
			
		// 施設建造等のタイトルバーを最初に持ってくる
      	AddTitle(MLTable.GetString ( 887 ));
		
		// The first running task gets the running title, and the first reserved task gets a
		// 16-high space and the reserved title. Any other task after index 0 gets a split line.
		// For example, [running, running, reserved] gives title, row, line, row, space, title,
		// row.
		bool flg_exec_0 = false;
		bool flg_exec_1 = false;
		for(int i = 0; i < task_build.Length; i++)
		{
			SIM_CityTaskBuild data = task_build[i];
			string text;
			if(data.is_exec != 0 && !flg_exec_0)
			{
				text = MLTable.GetString( 1961 );
				text += " " + now_build_sametime + "/" + build_sametime;
				AddTitle( text, 16 );
				flg_exec_0 = true;
			}
			else if(data.is_exec == 0 && !flg_exec_1)
			{
				text = MLTable.GetString( 1962 );
				text += " " + now_build_reserve + "/" + build_reserve_free;
				text += "(+" + build_reserve_cp + ")";
				AddLineSpace( 16 );
				AddTitle( text, 16 );
				flg_exec_1 = true;
			}
			else if(i > 0)
			{
				// 区切り線を入れる
		        GameObject go = GameObject.Instantiate(m_SplitLine) as GameObject; //区切り線
				m_ScrollList.AddItem(go);
			}
				
			// プレハブ作成
			GameObject obj = GameObject.Instantiate(m_BuildPrefab) as GameObject;
			UIInfoTimeBuildListItemContainer item = obj.GetComponent<UIInfoTimeBuildListItemContainer>();
			// configから一部設定を取得
			CityTileDataBase.Type tile_type = AppGlobal.GetCityTileType(data.tile);
			// Each row gets the current AppGlobal.fieldID and the task id, which the row sends as
			// the batch id when cancelling.
			item.SetParameter(tile_type, AppGlobal.fieldID, data.id);
			
			// Children are matched by name, so the prefab's children must stay named Lv, Time,
			// CancelButton and Name.
			foreach(Transform child in obj.transform)
			{
				switch(child.gameObject.name)
				{
				case "Lv":
					string lv_str;
					// Tiles with a non-zero is_leave show a fixed string instead of the level.
					if( tile_type.is_leave != 0 ) {
						lv_str = MLTable.GetString(1703);
					} else {
						lv_str = MLTable.GetString( 1288 ).Replace("[Lv_01]", data.lev.ToString() );
					}
					child.gameObject.GetComponent<SpriteText>().Text = 
						"(" + lv_str + ")";
					break;
				case "Time":
					m_TaskBuildTimeText[i] = child.gameObject.GetComponent<SpriteText>();
					m_TaskBuildTimeText[i].Text 
	 	        	= ServerWebAccessMain.GetStringFromSecond( ServerWebAccessMain.GetSecondsRemaining( data.tm ));
					break;
				case "CancelButton":
					// A task with cancel == 0 gets a disabled cancel button.
					if( data.cancel == 0 ) {
						child.gameObject.GetComponent<UIButton>().SetControlState( UIButton.CONTROL_STATE.DISABLED );
					}
					break;
				case "Name":
					// テキストマネージャを探してテキストを設定
					SimpleSpriteSystemFontUV message = child.gameObject.GetComponent<SimpleSpriteSystemFontUV>();
					// Names stack in the shared text manager at offsets 0, 25, 50 and so on.
					message.Set(tile_type.name, m_OffsetRenderV);
					m_OffsetRenderV += 25;

					m_TextManagerObject.AddText( message );
					break;
				}
			}
			m_ScrollList.AddItem(obj);
			
			if(data.is_exec != 0) m_BuildNow++;
			else		  m_BuildReserve++;
		}
	}
	
	/// <summary>
	/// Counts tasks on the grid cell, whether running or reserved.
	/// </summary>
	public static int GetTaskBuildNumber( int grid_x, int grid_z )
	{
		int n = 0;
		if(m_TaskBuild != null)
		{
			foreach( SIM_CityTaskBuild task in m_TaskBuild ) {
				// とりあえずIDは無視
				if( task.tx == grid_x && task.ty == grid_z ) n++;
			}
		}
		return n;
	}

	public static int GetTaskBuildExecNumber( int grid_x, int grid_z )
	{
		int n = 0;
		if(m_TaskBuild != null)
		{
			foreach( SIM_CityTaskBuild task in m_TaskBuild ) {
				// とりあえずIDは無視
				if( task.is_exec == 0 ) continue;
				if( task.tx == grid_x && task.ty == grid_z ) n++;
			}
		}
		return n;
	}
	/// <summary>
	/// Counts every task with this tile id, whether running or reserved.
	/// </summary>
	public static int GetTaskBuildExecNumber( int tile_id )
	{
		int n = 0;
		if(m_TaskBuild != null)
		{
			foreach( SIM_CityTaskBuild task in m_TaskBuild ) {
				if( task.tile == tile_id ) n++;
			}
		}
		return n;
	}

	/// 新築解体タスク取得
	public static SIM_CityTaskDestroy GetDestroyTask( int grid_x, int grid_z ) {
		// Returns the first destroy task on the cell, or null when there is none.
		if( m_TaskDestroy != null )
		{
			foreach( SIM_CityTaskDestroy task in m_TaskDestroy ) {
				if( task.tx == grid_x  &&  task.ty == grid_z ) return task;
			}
		}
		return null;
	}

	/// 設置完了までの残り時間を取得:同じ座標の複数のデータの場合は最大で返す。
	public static long GetTaskBuildTime( int grid_x, int grid_z ) {
		// Returns a running task's tm as soon as one is found on the cell. Otherwise it returns
		// the largest reserved tm, or 0 if the cell has none; reserved times 120 and 300 give 300.
		long	result = 0;
		if(m_TaskBuild != null)
		{
			foreach( SIM_CityTaskBuild task in m_TaskBuild ) {
				if( task.tx != grid_x || task.ty != grid_z ) continue;
				if( task.is_exec != 0 ) return task.tm;
				result = System.Math.Max( result, task.tm );
			}
		}
		return result;
	}
	
	private void PushCompBuildButton()
	{
		// The immediate-finish price from AppGlobal.ItemPrice replaces [VALUE_01]. The OK and
		// Cancel handlers are called by method name.
		string msg = MLTable.GetString( 34 );
		msg = msg.Replace( "[VALUE_01]", AppGlobal.ItemPrice.build_finish_immediate.ToString() );
		
		m_SimUI.m_SimWindow.Open ( msg, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL, false );
		m_SimUI.m_SimWindow.SetOkButtonMethodToInvoke ( this, "PushCompBuildOkButton" );
		m_SimUI.m_SimWindow.SetCancelButtonMethodToInvoke ( this, "PushCompBuildCancelButton" );
	}
	
	private void PushCompBuildOkButton()
	{
		SimIndicator.Start(true);
		ServerWebAccessMain.Wakeup();
		// Requests immediate completion for the current field. The reply shows a telop on success
		// or the City error dialog on failure, and closes the window either way.
		ServerWebRequest request = SimCityBuildImmediate.callDelegate(
			true, BuildImmediate_dlgt, AppGlobal.fieldID );
		ServerWebAccessMain.Request( request );
	}
	
	private CIResponse BuildImmediate_dlgt( ServerWebRequest req )
	{
		SimCityBuildImmediate.Response response = new SimCityBuildImmediate.Response();
		response.Parse( req.stReturn );
		if( response.res_code == 0 ) {
			InformationBarGlobalScript.pushTelop( response.telop );
		} else {
			GameObject go = GameObject.Find("City");
			City city = go.GetComponentInChildren<City>();
			city.DisplayErrorDialog(response, false, City.EXEC_MODE.TILE_BUILD_IMMEDIATE_SHIMIN);
		}
		m_SimUI.m_SimWindow.Close();
		return response;
	}

	private void PushCompBuildCancelButton()
	{
		m_SimUI.m_SimWindow.Close();
	}
}

/*
 * Builds a scroll list of timed monster tasks: production grouped by army, then outgoing sorties,
 * then returning units. Each row's remaining-time label keeps ticking. The task arrays live in
 * static fields. OnEnable clears the list, creates the background window once, and calls
 * SetCityTask in the City scene or SetMapTask in any other scene. Those methods allocate label
 * arrays sized to the task arrays, and the Add methods fill each slot with that row's SpriteText,
 * so Update can rewrite every label each frame. The Clear methods null these arrays and empty the
 * list, which makes Update skip its loops.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 拠点情報/時間制限モンスター
/// </summary>
public class UIInfoTimeMonster : UIInfoRoot
{

	//=========================================================================
	// public
	//=========================================================================

	public GameObject		m_MonsterPrefab;					//! モンスターのプレハブ
	public GameObject		m_SallyButtonPrefab;				//! 出陣ボタンのプレハブ
	public GameObject		m_ReturnButtonPrefab;				//! 帰還ボタンのプレハブ
	public GameObject		m_SallyNumberTextPrefab;			//! 出陣数表示のプレハブ
	public GameObject		m_Sally;							//! 部隊が出陣中のプレハブ
	public GameObject		m_Return;							//! 部隊が帰還中のプレハブ
	public GameObject		m_SplitLine;						//! 出撃と帰還の間の区切り線
	public GameObject		m_SplitLineCreate;					//! モンスター生産データの区切り線
	public ArrowSliderScript m_ArrowSliderObject;				//! リスト位置
	public GameObject		m_TimeTab;							//! 時間制限の表示タブ
	public SystemText_ActiveManagerScript	m_TextManagerObject;	//! テキストマネージャー

	//=========================================================================
	// public static
	//=========================================================================
	public static SIM_CityTaskCreate[]	m_TaskCreate = null;	//! モンスター生産（街）
	public static SIM_CityTaskSortie[]	m_TaskSortie = null;	//! 出陣（街）
	public static SIM_CityTaskReturn[]	m_TaskReturn = null;	//! 帰還（街）
	/// <summary>
	/// Slot i of each label array is the time label of one listed row. Update writes into every
	/// slot up to its task array's length.
	/// </summary>
	public static SpriteText[]			m_TaskCreateTimeText = null;
	/// <summary>
	/// Holds production finish times in display order, not in m_TaskCreate order, because
	/// AddCreateMonsterData regroups tasks by army. Update reads this array instead of
	/// m_TaskCreate[i].tm so each label gets its own row's time.
	/// </summary>
	public static long[]				m_TaskCreateTime = null;
	public static SpriteText[]			m_TaskSortieTimeText = null;
	public static SpriteText[]			m_TaskReturnTimeText = null;
	/// <summary>
	/// Counts for the map scene's summary lines. SetMapTask passes them to AddSortieAndReturnData,
	/// where a value of 0 suppresses the line.
	/// </summary>
	public static int					m_TaskSortieCount = 0;			//! 出陣用 テンポラリ
	public static int					m_TaskSortieUnit = 0;			//! 出陣用 テンポラリ
	public static int					m_TaskReturnUnit = 0;			//! 出陣用 テンポラリ

	//=========================================================================
	// private
	//=========================================================================
	private SimUI m_SimUI;
	/// <summary>
	/// Background window, created on the first OnEnable that gets past the m_SimUI check and reused
	/// afterwards.
	/// </summary>
	private GameObject m_Window;


	//=========================================================================
	// public メソッド
	//=========================================================================
#region -- publicメソッド --

	/// <summary>
	/// 
	/// </summary>
	void Awake()
	{
		// 初期化
		ClearTaskAll();
	}

	/// <summary>
	/// 
	/// </summary>
	void Start()
	{
		// シミュレーションシステム
		m_SimUI = GameObject.Find( "SimUI" ).GetComponent<SimUI>();
	}

	/// <summary>
	/// Every frame, recomputes each remaining-time label from its task's time. Each loop relies on
	/// its label array being at least as long as its task array with every slot filled; SetCityTask
	/// or SetMapTask, together with the Add methods, arrange this.
	/// </summary>
	void Update()
	{
		if ( ( m_TaskCreate != null ) && ( m_TaskCreateTimeText != null ) && ( m_TaskCreateTime != null ) )
		{
			for ( int i=0; i<m_TaskCreate.Length; i++ )
				m_TaskCreateTimeText[i].Text = ServerWebAccessMain.GetStringFromSecond( ServerWebAccessMain.GetSecondsRemaining( m_TaskCreateTime[i] ) );
		}
		
		if ( ( m_TaskSortie != null ) && ( m_TaskSortieTimeText != null ) )
		{
			for ( int i=0; i<m_TaskSortie.Length; i++ )
				m_TaskSortieTimeText[i].Text = ServerWebAccessMain.GetStringFromSecond( ServerWebAccessMain.GetSecondsRemaining( m_TaskSortie[i].tm ) );
		}
		
		if ( ( m_TaskReturn != null ) && ( m_TaskReturnTimeText != null ) )
		{
			for ( int i=0; i<m_TaskReturn.Length; i++ )
				m_TaskReturnTimeText[i].Text = ServerWebAccessMain.GetStringFromSecond( ServerWebAccessMain.GetSecondsRemaining( m_TaskReturn[i].tm ) );
		}
	}

	/// <summary>
	/// 
	/// </summary>
	public void OnEnable()
	{
		// Unity calls OnEnable after Awake but before Start, so on the first activation m_SimUI is
		// still null and nothing is built. The list is built on later activations, once Start has
		// found SimUI, which the Add methods need as the button target.
		if ( m_SimUI == null ) return;

		// コンテンツの削除
		m_ScrollList.ClearList( true );
		
		// ウィンドウ背景
		if ( m_Window == null )
		{
			m_Window = (GameObject)Object.Instantiate( ResourceManager.Load( "Window/Window04" ) );
			m_Window.GetComponent<NinePartsWindow>().m_WindowSize = new Vector2( 520, 576 );
			m_Window.transform.parent = transform;
			m_Window.transform.localPosition = Vector3.zero;
		}
		
		// The City scene gets production, sortie and return sections. Every other scene gets
		// sortie and return only, plus the summary counts.
		if ( SceneManager.GetCurrentSceneName() == "City" )
			SetCityTask();
		else
			SetMapTask();
	}

	/// <summary>
	/// 
	/// </summary>
	void OnDisable()
	{
	}

	/// <summary>
	/// 街の時間情報
	/// </summary>
	public void SetCityTask()
	{
		// The label arrays are allocated before the Add methods run because those methods store
		// into them by index. A null task array leaves its label array unchanged.
		if ( m_TaskCreate != null )
		{
			m_TaskCreateTimeText 	= new SpriteText[m_TaskCreate.Length];
			m_TaskCreateTime 		= new long[m_TaskCreate.Length];
		}
		if ( m_TaskSortie != null )
			m_TaskSortieTimeText 	= new SpriteText[m_TaskSortie.Length];
		if ( m_TaskReturn != null )
			m_TaskReturnTimeText 	= new SpriteText[m_TaskReturn.Length];
		
		// モンスター生産
		AddCreateMonsterData( m_TaskCreate );
		// 出撃と帰還
		AddSortieAndReturnData( m_TaskSortie, m_TaskReturn );
		// 余白
		AddLineSpace( 32.0f );
		// タブ表示
		if ( ( ( m_TaskCreate != null ) && ( m_TaskCreate.Length != 0 ) )
			||( ( m_TaskSortie != null ) && ( m_TaskSortie.Length != 0 ) )
			||( ( m_TaskReturn != null ) && ( m_TaskReturn.Length != 0 ) ) )
		{
			// The tab is shown only if at least one of the three sections has rows.
			m_TimeTab.SetActive( true );
		}
		else
		{
			// With nothing to list, the tab is hidden and also switched off if it was selected.
			m_TimeTab.SetActive( false );
			UIPanelTab tabScript = m_TimeTab.GetComponent<UIPanelTab>();
			if ( tabScript.Value == true ) tabScript.Value = false;
		}
	}

	/// <summary>
	/// マップの時間情報
	/// </summary>
	public void SetMapTask()
	{
		if ( m_TaskSortie != null ) m_TaskSortieTimeText = new SpriteText[m_TaskSortie.Length];
		if ( m_TaskReturn != null ) m_TaskReturnTimeText = new SpriteText[m_TaskReturn.Length];
		
		// 出撃と帰還
		AddSortieAndReturnData( m_TaskSortie, m_TaskReturn, m_TaskSortieCount, m_TaskSortieUnit, m_TaskReturnUnit );
		// 余白
		AddLineSpace( 32.0f );
		// タブ表示
		if ( ( ( m_TaskSortie != null ) && ( m_TaskSortie.Length != 0 ) )
			||( ( m_TaskReturn != null ) && ( m_TaskReturn.Length != 0 ) ) )
		{
			m_TimeTab.SetActive( true );
		}
		else
		{
			m_TimeTab.SetActive( false );
			UIPanelTab tabScript = m_TimeTab.GetComponent<UIPanelTab>();
			if ( tabScript.Value == true ) tabScript.Value = false;
		}
	}
	
	/// <summary>
	/// 情報クリア
	/// </summary>
	public void ClearTaskCreate()
	{
		// Drops the production data and every label array but keeps the sortie and return tasks.
		// The labels are nulled because the rows holding them are cleared next, and null arrays
		// make Update skip its loops.
		m_TaskCreate 			= null;
		m_TaskCreateTimeText 	= null;
		m_TaskCreateTime 		= null;
		m_TaskSortieTimeText	= null;
		m_TaskReturnTimeText 	= null;

		// コンテンツの削除
		m_ScrollList.ClearList( true );
		
		m_TaskSortieCount = 0;
		m_TaskSortieUnit = 0;
	}
	/// <summary>
	/// Counterpart of ClearTaskCreate for marching tasks: the sortie and return arrays are dropped
	/// while m_TaskCreate is kept, though the production labels are still nulled.
	/// </summary>
	public void ClearTaskMarch()
	{
		m_TaskSortie 			= null;
		m_TaskReturn 			= null;
		m_TaskCreateTimeText 	= null;
		m_TaskCreateTime 		= null;
		m_TaskSortieTimeText	= null;
		m_TaskReturnTimeText 	= null;

		// コンテンツの削除
		m_ScrollList.ClearList( true );
		
		m_TaskSortieCount = 0;
		m_TaskSortieUnit = 0;
	}
	/// <summary>
	/// Resets every shared array. Awake calls it so a new instance starts without tasks left over
	/// in the static fields.
	/// </summary>
	public void ClearTaskAll()
	{
		m_TaskCreate 			= null;
		m_TaskSortie 			= null;
		m_TaskReturn 			= null;
		m_TaskCreateTimeText 	= null;
		m_TaskCreateTime 		= null;
		m_TaskSortieTimeText	= null;
		m_TaskReturnTimeText 	= null;

		// コンテンツの削除
		m_ScrollList.ClearList( true );
		
		m_TaskSortieCount = 0;
		m_TaskSortieUnit = 0;
	}
#endregion	// publicメソッド

	//=========================================================================
	// private メソッド
	//=========================================================================
#region -- privateメソッド --

	/// <summary>
	/// モンスター生産情報を追加
	/// </summary>
	public void AddCreateMonsterData( SIM_CityTaskCreate[] task_create )
	{
		// A null array is treated as empty, since SetCityTask calls this even when m_TaskCreate
		// is null.
		if ( ( task_create == null ) || ( task_create.Length == 0 ) )
			return;
		AddTitle( MLTable.GetString( 889 ), 0 );
		
		// Groups tasks by unit_idx, keeping array order within each group. Example: unit_idx
		// values 1, 0, 1 give group 1 holding tasks 0 and 2, and group 0 holding task 1.
		Dictionary<int, List<SIM_CityTaskCreate>> army_dict = new Dictionary<int, List<SIM_CityTaskCreate>>();

		for ( int i=0; i<task_create.Length; i++ )
		{
			SIM_CityTaskCreate task = task_create[i];
			
			if ( !army_dict.ContainsKey(task.unit_idx) )
				army_dict[task.unit_idx] = new List<SIM_CityTaskCreate>();
			
			army_dict[task.unit_idx].Add( task );
		}

		// Counts listed rows across all groups and gives each row's slot in m_TaskCreateTime and
		// m_TaskCreateTimeText. Both arrays need at least task_create.Length slots, as SetCityTask
		// allocates.
		int time_index = 0;
		
		// 軍単位で回す
		foreach ( KeyValuePair<int, List<SIM_CityTaskCreate>> kvp in army_dict )
		{
			int unit_idx = kvp.Key;
			
			// GameObject 生成
			GameObject title_obj = (GameObject)Instantiate( m_TitleNamePrefab );
			
			// タイトル文字列作成
			UIListItemContainer item_container = title_obj.GetComponent<UIListItemContainer>();
			// The army heading shows the unit number counting from 1, so unit_idx 2 appears as 3
			// after the looked-up prefix.
			item_container.Text = MLTable.GetString( 3292 ) + ( unit_idx + 1 );
			item_container.TextObj.Color = Color.white;
			
			// リストへ追加
			m_ScrollList.AddItem( title_obj );
			AddLineSpace( 8.0f );
			
			List<SIM_CityTaskCreate> army_task_list = kvp.Value;
			for ( int task_index = 0; task_index < army_task_list.Count; ++task_index )
			{
				// タスクリスト分回すが、１件目(index == 0)は無視する。
				if ( task_index > 0 )
				{
					// A separator goes between rows of the same army and never above the first.
					GameObject split_obj = (GameObject)Instantiate( m_SplitLineCreate );
					m_ScrollList.AddItem( split_obj );
				}
				
				SIM_CityTaskCreate task = army_task_list[task_index];
			
				GameObject createObj = (GameObject)Instantiate( m_MonsterPrefab );
			
				MonsterDataBase.Monster monster = AppGlobal.GetMonster( task.mons_id );
				string monster_name = Report.GetMonsterName( monster.id, task.mons_awake_level, task.mons_edition_type );
				
				foreach ( Transform childTransform in createObj.transform )
					switch ( childTransform.gameObject.name )
					{
					case "Count":
						// Child objects are matched by name. A num of 5 shows as (5).
						childTransform.gameObject.GetComponent<SpriteText>().Text = string.Format("({0})", task.num);
						break;
					
					case "Time":
						// The finish time and its label share one slot. The label is filled at
						// once so it is correct before the next Update.
						m_TaskCreateTime[time_index] = task.tm;
					
						// モンスター生産の経過時間
						m_TaskCreateTimeText[time_index] = childTransform.gameObject.GetComponent<SpriteText>();
						m_TaskCreateTimeText[time_index].Text = ServerWebAccessMain.GetStringFromSecond(ServerWebAccessMain.GetSecondsRemaining(m_TaskCreateTime[time_index]));
					
						++time_index;
						break;
					
					case "Name":
						SystemText_Active2Script name_script = childTransform.gameObject.GetComponent<SystemText_Active2Script>();
						name_script.m_Manager = m_TextManagerObject;
						name_script.m_Text = monster_name;
						break;
					}
				
				m_ScrollList.AddItem( createObj );
				AddLineSpace( 4.0f );
			}
		}

			// Both Add methods finish by setting the inherited m_LineHeight to 16.
			m_LineHeight = 16;
	}

	/// <summary>
	/// 出撃と帰還の情報を追加
	/// </summary>
	public void AddSortieAndReturnData( SIM_CityTaskSortie[] task_sortie, SIM_CityTaskReturn[] task_return, int sortie_count = 0, int sortie_unit = 0, int return_unit = 0 )
	{
		// A null array is treated as empty; SetMapTask and SetCityTask pass them unchecked.
		if ( task_sortie == null ) task_sortie = new SIM_CityTaskSortie[0];
		if ( task_return == null ) task_return = new SIM_CityTaskReturn[0];
		// Returns before adding a title when there is nothing to show.
		if ( ( task_sortie.Length == 0 )&&( task_return.Length == 0 ) )
			return;
		AddTitle( MLTable.GetString( 890 ), 0 );
		AddLineSpace( 8.0f );

		// 出撃
		if ( task_sortie.Length != 0 )
		{
			// 出撃ボタン
			GameObject obj = (GameObject)Instantiate( m_SallyButtonPrefab );
			// Button presses go to m_SimUI.Common, so m_SimUI must already be set; OnEnable's null
			// check ensures this.
			obj.GetComponentInChildren<UIButton>().scriptWithMethodToInvoke = m_SimUI.Common;
			m_ScrollList.AddItem( obj );
			AddLineSpace( 4.0f );
			
			for ( int i=0; i<task_sortie.Length; i++ )
			{
				// 区切り
				if ( i>0 )
				{
					GameObject split = (GameObject)Instantiate( m_SplitLine );
					m_ScrollList.AddItem( split );
					AddLineSpace( 4.0f );
				}
			
				SIM_CityTaskSortie task = task_sortie[i];
				GameObject item = (GameObject)Instantiate( m_Sally );
				UIInfoTimeSortieListItemContainer listItem = item.GetComponent<UIInfoTimeSortieListItemContainer>();
				// 出撃軍、出撃ユニットから、fromＩＤ、ユーザーユニットＩＤ、移動タイプとバッチＩＤを作成する
				listItem.SetParameter( task.from_field_id, task.unit_idx, 0, task.id, task.commander_id );
				// [UNIT_01] is replaced by unit_idx plus 1, so unit_idx 0 shows as 1.
				listItem.spriteText.Text = MLTable.GetString( 984 ).Replace( "[UNIT_01]", ( task.unit_idx + 1 ).ToString() );
				
				foreach ( Transform childTransform in item.transform )
					switch ( childTransform.gameObject.name )
					{
					case "Position":
						childTransform.gameObject.GetComponent<SpriteText>().Text = string.Format("({0},{1})", task.x, task.y);
						break;
					
					case "Time":
						// 出撃の残り時間
						m_TaskSortieTimeText[i] = childTransform.gameObject.GetComponent<SpriteText>();
						// Labels are stored by i, the same index as the array passed in. Both
						// callers pass the static m_TaskSortie, so Update pairs each label with
						// m_TaskSortie[i].tm.
						m_TaskSortieTimeText[i].Text = ServerWebAccessMain.GetStringFromSecond(ServerWebAccessMain.GetSecondsRemaining(task.tm));
						break;
					
					case "CancelButton":
						// 操作禁止状態
						if ( task.cancel == 0 )
						{
							// A cancel value of 0 leaves the cancel button shown but disabled.
							childTransform.gameObject.GetComponent<UIButton>().SetControlState( UIButton.CONTROL_STATE.DISABLED );
						}
						break;
					}
				
					m_ScrollList.AddItem( item );
					AddLineSpace( 4.0f );
			}
			
			// ５匹以上出ている場合の出撃部隊の数
			if ( sortie_count != 0 )
			{
				// This line appears only when sortie_count is non-zero, which can only happen
				// through SetMapTask, since City calls use the default 0. [VALUE_01] gets the
				// sortie count and [VALUE_02] the unit count.
				AddLineSpace( 16.0f );

				GameObject text = (GameObject)Instantiate( m_SallyNumberTextPrefab );
				string text_str = MLTable.GetString( 1866 );
				
				text_str = text_str.Replace( "[VALUE_01]", sortie_count.ToString() );
				text_str = text_str.Replace( "[VALUE_02]", sortie_unit.ToString() );
				text.GetComponent<UIListItemContainer>().Text = text_str;
				
				m_ScrollList.AddItem( text );
			}
		}

		// 帰還
		if ( task_return.Length != 0 )
		{
			// The extra gap is added only when a sortie section sits above.
			if ( task_sortie.Length != 0 )
			{
				AddLineSpace( 16.0f );
			}

			// 帰還ボタン
			GameObject obj = (GameObject)Instantiate( m_ReturnButtonPrefab );
			obj.GetComponentInChildren<UIButton>().scriptWithMethodToInvoke = m_SimUI.Common;
			m_ScrollList.AddItem( obj );
			AddLineSpace( 4.0f );
			
			for ( int i=0; i<task_return.Length; i++ )
			{
				// 区切り
				if ( i>0 )
				{
					GameObject split = (GameObject)Instantiate( m_SplitLine );
					m_ScrollList.AddItem( split );
					AddLineSpace( 4.0f );
				}
				
				SIM_CityTaskReturn task = task_return[i];
				GameObject item = (GameObject)Instantiate( m_Return );
				UIInfoTimeSortieListItemContainer listItem = item.GetComponent<UIInfoTimeSortieListItemContainer>();
				// Type 1 marks a return row; sorties pass 0. The item keeps the type for its
				// task-detail request.
				listItem.SetParameter( task.from_field_id, task.unit_idx, 1, task.id, task.commander_id );
				listItem.spriteText.Text = MLTable.GetString( 984 ).Replace( "[UNIT_01]", ( task.unit_idx + 1 ).ToString() );
				
				foreach ( Transform childTransform in item.transform )
					switch ( childTransform.gameObject.name )
					{
					case "Position":
						childTransform.gameObject.GetComponent<SpriteText>().Text = string.Format("({0},{1})", task.x, task.y);
						break;
					
					case "Time":
						// 帰還の残り時間
						m_TaskReturnTimeText[i] = childTransform.gameObject.GetComponent<SpriteText>();
						m_TaskReturnTimeText[i].Text = ServerWebAccessMain.GetStringFromSecond(ServerWebAccessMain.GetSecondsRemaining(task.tm));
						break;
					
					case "SpeedyReturnButton":
						// 即時帰還
						if ( task.immediate == 0 )
						{
						}
						break;
					}
					
				m_ScrollList.AddItem( item );
				AddLineSpace( 4.0f );
			}

			// ５匹以上出ている場合の出撃部隊の数
			if ( return_unit != 0 )
			{
				AddLineSpace( 16.0f );

				GameObject text = (GameObject)Instantiate( m_SallyNumberTextPrefab );
				// The return summary has a single placeholder, filled with return_unit.
				string text_str = MLTable.GetString( 1867 );
				
				text_str = text_str.Replace( "[VALUE_01]", return_unit.ToString() );
				text.GetComponent<UIListItemContainer>().Text = text_str;
				
				m_ScrollList.AddItem( text );
			}
			
		}

			m_LineHeight = 16;
	}

#endregion // privateメソッド
}

/*
 * Builds and lays out the facility popup for one city tile. SetData first runs the base setup,
 * which fills the tile type, target level, cost fields and button slots. It then writes rows into
 * the text area (name, level, optional build-task and action timers, resource costs, build time),
 * moving a running start_y offset down for each row. After drawing, it places the icon and button
 * groups at that offset and sizes the frame from the final offset plus one step per surviving
 * button. Finally it shifts the window to line up with the close button. Update refreshes the two
 * countdown labels every frame from the end times SetData stored.
 */
using UnityEngine;
using System;

public class CityFacilityWindow : CityFacilityWindowBase
{
	// 定数
	const float SYSTEM_FONT_START_Y			= 20f;		// フォント一番上のY座標
	const float NEXT_TO_CONTENTS_HEIGHT		= 30f;		// フォント内部のY座標差
	const float NEXT_TO_BUTTONS_HEIGHT		= 50f;		// テキストとボタンの間
	const float BETWEEN_CONTENTS_HEIGHT		= 25f;		// 文章と資源の間
	const float BETWEEN_RESOURCES_HEIGHT	= 30f;		// 資源の間
	const float BETWEEN_BUTTONS_HEIGHT		= 60f;		// ボタン同士の間
	const float WINDOW_LAST_BLANK			= 32f;		// ウィンドウ下の余り

	// GameObject
	public SimpleSpriteSystemFont	m_TextArea;		// 詳細文章エリア
	public NinePartsWindow			m_Window;		// 外枠
	public SpriteText				m_CountDownTimer;
	//建設工事残り
	public SpriteText				m_WorkTimer; 
	public GameObject				m_Icons;		// 「木」とか「石」とか「鉄」とか「時間」とか
	public GameObject				m_Buttons;		// ボタン一番上のノード
	public GameObject				m_CloseButton;	// 閉じるボタン

	/// <summary>
	/// End time of the current build task, fed to GetSecondsRemaining; -1 means there is no task,
	/// and UpdateWorkTimer then leaves the label untouched.
	/// </summary>
	private long m_WorkTime = -1;
	//--------------------------------------------
	protected override void Update()
	{
		//行動終了時間カウンター
		UpdateTimer();
		//建築残り時間カウンター
		UpdateWorkTimer();
	}
	//--------------------------------------------
	//行動終了時間カウンター更新
	private void UpdateTimer()
	{
		// SetData sets this field to null when the window has no action countdown, so this check
		// is what stops the per-frame update from touching the hidden label.
		if(null == m_CountDownTimer)
		{
			return;
		}
		if(m_Data.m_TouchEnableTime == -1)
		{
			m_CountDownTimer.Text = "-";
		}
		else
		{
			m_CountDownTimer.Text = ServerWebAccessMain.GetStringFromSecond(ServerWebAccessMain.GetSecondsRemaining(m_Data.m_TouchEnableTime));
		}
	}
	private void UpdateWorkTimer()
	{
		if( null != m_WorkTimer)
		{
			if(m_WorkTime >= 0 )
			{
				m_WorkTimer.Text = ServerWebAccessMain.GetStringFromSecond(
					ServerWebAccessMain.GetSecondsRemaining(	m_WorkTime ));
			}
		}
	}
	//--------------------------------------------
	public override void SetData(CityFacility.Data item)
	{
		m_ScreenKind = SCREEN_KIND.FACILITY_WINDOW;
		// The base call must run first: it fills m_TileType, m_LevelUpLevel and the cost fields,
		// and it nulls button slots, all of which the rest of this method reads.
		base.SetData(item);
		
		// BreakOnly removes the level-up button and the build-time row; no_resource removes the
		// cost rows and their icons.
		bool BreakOnly	= false;				// 壊すしか出来ない
		bool	no_resource	= false;			// 資源がない時
		// 空き地か区画が解放されてないなら「壊す」しか出来ない
		if(m_TileType.category == CityTileDataBase.TILE_CATEGORY.TILE_FIELD ||
			false == CityAreaEx.IsOpen(item.m_Position[0], item.m_Position[1]))
		{
			BreakOnly	= true;
			no_resource	= true;
		}
		// 資源レア売りの場合は資源表示不要
		else if(m_TileType.category == CityTileDataBase.TILE_CATEGORY.TILE_RARE_RESOURCE)
		{
			no_resource	= true;
		}

		// テキストエリアの初期化
		m_TextArea.InitializeTextSettings();
		// Every AddText call in this method sits between BeginDraw and EndDraw.
		m_TextArea.BeginDraw();

		// テキストエリアに詳細情報表示
		float	start_y	= SYSTEM_FONT_START_Y;
		// Text-area y grows downward from the top edge; the later placements turn it into local y
		// as areaY + height/2 - start_y.
		m_TextArea.AddText(new Vector2(m_TextArea.m_TextAreaSize.x * 0.5f, start_y), m_TileType.name, AppDef.COLOR_WHITE, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE);

		{
			// 表示レベルのタイルか？
			string	level_text;
			if( AppGlobal.IsDisplayLevel(m_TileType) )
			{
				// 現在のレベル
				level_text = MLTable.GetString(1288).Replace("[Lv_01]", item.m_Level.ToString());

				// 見習いが出ているか
				if( !BreakOnly && item.m_Level != m_LevelUpLevel )
				{
					// Adds the target level unless the tile is already at max and has no rebuild
					// target. Example: level 3 with m_LevelUpLevel 4 shows the current-level text,
					// string 1303, then "4". When the base set -1 (no level-up possible), lev_max
					// is shown instead.
					if( (m_TileType.rebuild_after_tile != 0) || (item.m_Level != m_TileType.lev_max) )
					{
						// 建設後のレベル
						int	exec_level	= ( m_LevelUpLevel == -1 ? m_TileType.lev_max : m_LevelUpLevel );
						level_text = level_text + MLTable.GetString(1303) + exec_level.ToString();
					}
				}
			}
			else
			{
				// レベル管理しない
				level_text	= "-";
			}
			start_y += BETWEEN_CONTENTS_HEIGHT;
			m_TextArea.AddText(new Vector2(m_TextArea.m_TextAreaSize.x * 0.5f, start_y), level_text, AppDef.COLOR_WHITE, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE);
		}
		
		//-----建設工事残り
		{
			// num counts queued build tasks at this cell; the label is string 1961 when one of
			// them is executing, and 1962 otherwise.
			int num = UIInfoTimeFacility.GetTaskBuildNumber((int)item.m_Position[0],(int)item.m_Position[1]);
			if( num > 0 )
			{
				//建設作業中か？
				int exec_num = UIInfoTimeFacility.GetTaskBuildExecNumber((int)item.m_Position[0],(int)item.m_Position[1]);
				var strLevel = "";
				if( exec_num > 0 )
				{
					strLevel = MLTable.GetString(1961);
				}
				else
				{
					strLevel = MLTable.GetString(1962);
				}
				
				m_WorkTime = UIInfoTimeFacility.GetTaskBuildTime(item.m_Position[0],item.m_Position[1]);
				
				// 表示レベル
				start_y += BETWEEN_CONTENTS_HEIGHT;
				// The label is right-aligned 8 units left of centre, and the timer is then moved
				// to x=12 on the same row, so the two read as one line.
				m_TextArea.AddText(new Vector2(m_TextArea.m_TextAreaSize.x * 0.5f-8f, start_y),
					strLevel , AppDef.COLOR_AQUA, FontRenderTexture.EAlign.ALIGN_RIGHT_MIDDLE);
				//カウンター移動
				m_WorkTimer.transform.localPosition = new Vector3(12.0f, 
					m_TextArea.gameObject.transform.localPosition.y
					+m_TextArea.m_TextAreaSize.y*0.5f 
					- start_y, -0.1f); 
				
				// Called right away so the timer shows a value before the first Update runs.
				UpdateWorkTimer();
			}
			else
			{
				m_WorkTime = -1;
				m_WorkTimer.Hide(true);
			}
		}
		
		//--------------------------------------------
		//行動完了までの時間
		//--------------------------------------------
		bool bUse = false;
		// タップすると時間カウントを開始するか否か
		// 0:しない 1:する(します)
		if(m_TileType.is_touch == 1)
		{
			// タップした場合のみ開始するようにしたので、メッセージ開始コード(例　10：に～ 20：あるば～)では無し
			switch(item.m_Id)
			{
			// Only these ids, and only when is_touch is 1, get an action countdown; any other id
			// leaves bUse false and the timer is removed.
			case 10700:	// 難民キャンプ
			case 11000:	// 商会
			case 11010:	// 研究所
			case 11100:	// 訓練所
			case 11110:	// 修練所
			case 11600:	// 妖精の輝き
			case 11610:	// 輝きの沼地
			case 11620:	// ワイヤレスセンター
				//行動完了まで時間はあるか？
				//	行動完了までの秒数がセットされているなら
				if(m_Data.m_TouchEnableTime != long.MaxValue)
				{
					// long.MaxValue marks that no completion time has been set, so that case gets
					// no row.
					start_y += 30f;
					m_TextArea.AddText(new Vector2(m_TextArea.m_TextAreaSize.x * 0.5f-8f, start_y), MLTable.GetString(1300),
										AppDef.COLOR_WHITE, FontRenderTexture.EAlign.ALIGN_RIGHT_MIDDLE);
					//カウンター移動
					m_CountDownTimer.transform.localPosition = new Vector3(12.0f, 
						m_TextArea.gameObject.transform.localPosition.y
						+m_TextArea.m_TextAreaSize.y*0.5f 
						- start_y, -0.1f); 
					
					UpdateTimer();
					
					//--
					bUse = true;
				}
				break;
			}
			
		}//if(m_TileType.is_touch == 1)
		
		//--
		if(bUse == false)
		{
			m_CountDownTimer.Hide(true);
			// Nulling the field makes UpdateTimer return early from now on.
			m_CountDownTimer = null;
		}
		//--------------------------------------------
		if(no_resource == false)
		{
			// 文章と資源の間
			start_y += 30f;
			
			//{ 次レベルに必要な資源を表示
			//位置
			m_Icons.transform.localPosition = new Vector3(
				m_Icons.transform.localPosition.x,
				m_TextArea.gameObject.transform.localPosition.y+m_TextArea.m_TextAreaSize.y*0.5f - start_y,
				m_Icons.transform.localPosition.z);
			
			// 木
			m_TextArea.AddText(new Vector2(192, start_y), m_LevelUpWood.ToString(), (AppGlobal.wood.ValueNow < m_LevelUpWood) ? AppDef.COLOR_RED : AppDef.COLOR_WHITE, FontRenderTexture.EAlign.ALIGN_RIGHT_MIDDLE);
			// Cost rows are 30 apart and right-aligned at x=192 beside the icons; a cost turns red
			// when stock is short. Example: wood cost 500 with 300 held is red.
			start_y += 30f;
			
			// 石
			m_TextArea.AddText(new Vector2(192, start_y), m_LevelUpStone.ToString(), (AppGlobal.stone.ValueNow < m_LevelUpStone) ? AppDef.COLOR_RED : AppDef.COLOR_WHITE, FontRenderTexture.EAlign.ALIGN_RIGHT_MIDDLE);
			start_y += 30f;
			
			// 鉄
			m_TextArea.AddText(new Vector2(192, start_y), m_LevelUpIron.ToString(), (AppGlobal.iron.ValueNow < m_LevelUpIron) ? AppDef.COLOR_RED : AppDef.COLOR_WHITE, FontRenderTexture.EAlign.ALIGN_RIGHT_MIDDLE);
			//}
		}
		else
		{
			//資源を出さない場合でもプレハブに画像が定義されている場合は削除
			GameObject.Destroy(m_Icons);
		}
		
		//資源を出さない場合でも時間は必要
		if(BreakOnly == false)
		{
			// 建設完了までにかかる時間表示
			start_y += BETWEEN_RESOURCES_HEIGHT;
			// is_leave tiles use string 1301 as the label and the others use 1299; m_LevelUpTime
			// is in seconds.
			m_TextArea.AddText(new Vector2(m_TextArea.m_TextAreaSize.x * 0.5f, start_y), MLTable.GetString((m_TileType.is_leave == 1) ? (ushort)1301 : (ushort)1299) + "   " + ServerWebAccessMain.GetStringFromSecond(m_LevelUpTime), AppDef.COLOR_WHITE, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE);
		}
		
		m_TextArea.EndDraw();



		// ボタン
		start_y += NEXT_TO_BUTTONS_HEIGHT;
		
		{
			// The button group's top edge is placed NEXT_TO_BUTTONS_HEIGHT below the last text
			// row.
			m_Buttons.transform.localPosition = new Vector3(
				m_Buttons.transform.localPosition.x,
				m_TextArea.gameObject.transform.localPosition.y+m_TextArea.m_TextAreaSize.y*0.5f - start_y,
				m_Buttons.transform.localPosition.z);
		}

		// 「壊す」のみの場合はボタン位置を変更
		if(BreakOnly == true)
		{
			int	i;
			// Runs from slot 3 down to 1 so each button takes its predecessor's original position
			// before that one moves. The remaining buttons climb one slot into the gap left by the
			// level-up button destroyed next.
			for(i = 3 ; i > 0 ; i--)
			{
				if(m_Button[i] == null || m_Button[i].gameObject == null)	{	continue;	}
				m_Button[i].gameObject.transform.localPosition = m_Button[i - 1].gameObject.transform.localPosition;
			}
			GameObject.Destroy(m_Button[0].gameObject);
			m_Button[0] = null;
		}
		
		// ボタン
		for(int i = 0 ; i < (int)BUTTON_TYPE.MAX ; i++)
		{
			// Destroyed buttons were nulled in m_Button, so only live ones add height. Example:
			// two remaining buttons add 120.
			if(m_Button[i] == null || m_Button[i].gameObject == null)	{	continue;	}
			
			start_y += BETWEEN_BUTTONS_HEIGHT;
		}

		// The frame height is the last offset plus a bottom margin; CreateWindow then rebuilds the
		// frame at that size.
		m_Window.m_WindowSize.y = start_y + WINDOW_LAST_BLANK;
		m_Window.CreateWindow();

		// 上下位置調整
		float up_down = m_CloseButton.transform.localPosition.y - m_Window.Size.y / 2;
		// The root moves to the close button's y minus half the frame height, and every child
		// moves by the opposite amount. Example: close button y 200 with height 300 gives up_down
		// 50.
		Vector3 pos = this.transform.localPosition;
		pos.y = up_down;
		this.transform.localPosition = pos;

		foreach(Transform child in this.transform)
		{
			child.localPosition = new Vector3(child.localPosition.x, child.localPosition.y - up_down, child.localPosition.z);
		}
	}

	/// <summary>
	/// 設備詳細画面表示
	/// </summary>
	public void PushDetail()
	{
		// Does nothing when the window has no parent.
		if(transform.parent != null)
		{
			UnregisterBackKeyDlgt();

			if(m_SimUI)
			{
				m_SimUI.SetInvalidInputSecondAll(-1);
			}

			GameObject	detail_obj = GameObject.Instantiate(ResourceManager.Load("SIM/City/Prefabs/FacilityDetail")) as GameObject;
			if(m_City != null)
			{
				// In a city, the detail screen is registered as the city's sub mode and parented
				// under it; otherwise it is appended to the scene root.
				m_City.SetSubMode(City.EXEC_SUB_MODE.ESM_FACILITY_DETAIL_WINDOW, detail_obj);
				detail_obj.transform.parent = m_City.transform;
			}
			else
			{
				SceneManager.AppendSceneRoot(detail_obj);
			}

			// The detail screen gets the same facility data this window shows.
			detail_obj.GetComponent<CityFacilityDetail>().SetBuildTIle(m_Data);
		}
	}
}

/*
 * Turns touch and keyboard input on the action stage's UI camera into game input, and draws player
 * markers and chat balloons over the 3D scene. On each Update, KeyPushCheck moves the virtual
 * stick after the touch that PressStick started. StickMoveLmit then turns the stick offsets into
 * axes, which are added to the keyboard axes and passed to ActDef.SetControler. ButtonPushCheck
 * then keeps the attack slots 4 to 7 of ActDef.m_act_pad held, and times the target button press
 * that PressTargetButton began. The Tap and Press handlers call into ActMain for dialogs, chat and
 * targeting, and in the JOB and KING tutorial modes they close the matching m_tut_fukidashi
 * balloon. UpdatePlayerUI3D and OpenChatBalloon place and fill the per-player markers and
 * balloons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActUIControllerScript : MonoBehaviour {


	public GameObject m_cStickLeft;					//左の移動スティック

	public GameObject m_StickLeftFrame;
	public GameObject m_cStickRight;				//右のカメラスティック

	public GameObject m_Controller;					//コントローラ

	public GameObject m_AttackBtn;					//攻撃ボタン
	public GameObject m_AttackBtnFrame;
	public GameObject[] m_AttackBtnList;			//攻撃ボタンリスト

	public GameObject m_TgtButton;					//ターゲットボタン

	private GameObject	m_cTargetObject = null;		// 敵対対象のオブジェクト

	/// <summary>
	/// This is the stick's travel radius in local units. StickMoveLmit clamps the stick to it,
	/// divides offsets by it, and treats anything under 10% of it as zero.
	/// </summary>
	private float	c_fStickRange = 100.0f;		//スティックの倒せる範囲

	public UIManager m_UIManager;

	/// <summary>
	/// Both axes are recomputed by StickMoveLmit on every Update, from wherever the stick objects
	/// were left.
	/// </summary>
	private Vector2 m_vAxisLeft		= Vector2.zero;	//左のスティックの移動ベクトル
	private Vector2	m_vAxisRight	= Vector2.zero;	//右のスティックの移動ベクトル

	private bool m_bRevertFogState = false;			//シーンのフォグの状態を記録

	/// <summary>
	/// This is the world position of the last touch the stick accepted. KeyPushCheck ignores a
	/// touch that jumps STICK_GAP_RADIUS or more away from it.
	/// </summary>
	private Vector3 m_oldStickPos = Vector3.zero;	//前フレームのスティックの位置
	private bool m_bDragStart = false;				//スティック操作開始の判定

	public float m_long_push_timer = 0;
	public bool  m_tgt_push_flag = false;			//ターゲットボタン押し続け判定
	/// <summary>
	/// This counts down each frame. While it is above zero, a tap in TapCharacterController counts
	/// as the second half of a double tap.
	/// </summary>
	public float m_tap_timer = 0;					//カメラ正面固定の二度押し

	/**
	 * プロパティ
	 */
	public Vector2 AxisLeft { get { return m_vAxisLeft; } }
	public Vector2 AxisRight{ get { return m_vAxisRight;} }
	public GameObject TargetObject{ get { return m_cTargetObject; } set { m_cTargetObject = value; } }

	/**
	 * プレイヤーのマーカー
	 */
	[SerializeField]
	protected PackedSprite[] spritePlayerMakers = new PackedSprite[4];
	
	/**
	 * 吹き出し
	 */
	[SerializeField]
	protected ActChatBalloon[] objectChatBalloons = new ActChatBalloon[4];

	/// <summary>
	/// These are vertical offsets from this object's position for the balloons of friends waiting
	/// while dead. The entry is chosen by the friend's UI index minus one, so only three slots
	/// exist.
	/// </summary>
	protected static readonly System.Collections.ObjectModel.ReadOnlyCollection<float> posY2D_FriendBalloons = System.Array.AsReadOnly(new float[]
	{
		200f,
		120f,
		 40f
	});

	/**
	 * Awake関数
	 */
	void Awake()
	{
		// カメラの背景を変更
		// （orthographic != Trueに対しては、Stencil Bufferをクリアしない（Graphics.exp #17））
		Camera cam = GetComponent<Camera>();
		if( cam ) {
			// With clear flags set to Nothing, this camera draws on top of what earlier cameras
			// rendered. Clearing the tag keeps Camera.main from returning this UI camera.
			cam.clearFlags = CameraClearFlags.Nothing;
			cam.tag = "Untagged";
		}
		
		if( m_UIManager != null ) m_UIManager.LockInput();
		
	}

	/**
	 * Start関数
	 */
	void Start ()
	{
		// チャットバルルーン、プレイヤーのマーカーを非表示
		foreach(PackedSprite sprite in spritePlayerMakers)
		{
			// Every marker and balloon slot must be assigned, because each element is dereferenced
			// here.
			sprite.gameObject.SetActive(false);
		}
		foreach(ActChatBalloon balloon in objectChatBalloons)
		{
			balloon.gameObject.SetActive(false);
		}

		// タッチUIカメラのサイズをブラウザサイズから算出する
		// タッチUIカメラは 自カメラ → タッチカメラ → fxカメラ
		Camera cam = GetComponent<Camera>();
		cam.orthographicSize = AppGlobal.GetStandardOrthographicSize();

		// m_cStickLeftを初期化 ---- 移動用モバイルコントローラ
		if(null == m_cStickLeft){
			// If not assigned in the inspector, this is looked up by a hierarchy path under this
			// object's own name.
			m_cStickLeft = GameObject.Find(this.gameObject.name + "/Controller/Circle/Stick");
		}
		
		// m_cStickRightを初期化 ---- カメラ操作用モバイルコントローラ
		if(null == m_cStickRight){
			m_cStickRight = GameObject.Find(this.gameObject.name + "/BG");
		}
		
		ActCamera act_cam = Camera.main.GetComponent<ActCamera>();
		if( act_cam )
		{
			// Registers this controller with the main camera's ActCamera, if the main camera has
			// one.
			act_cam.UICtrl = this;
		}

		StartCoroutine(ExecuteButtonDisable());
	}

	/**
	 * 攻撃ボタンのコリジョンを無効にする
	 */
	private IEnumerator ExecuteButtonDisable()
	{
		// attack1 の box collider でチュートリアル中の判定をする
		// 取得できるまで毎フレーム待つ
		BoxCollider bc = m_AttackBtn.GetComponent<BoxCollider>();
		// This polls once per frame until the attack button has a BoxCollider, then disables it
		// once and ends.
		while(bc == null)
		{
			yield return null;
			bc = m_AttackBtn.GetComponent<BoxCollider>();
		}
		bc.enabled = false;
	}
	
	/**
	 * Update関数
	 */
	void Update ()
	{
		//キー操作
		KeyPushCheck();

		//コントローラのスティック
		m_vAxisLeft = StickMoveLmit(m_cStickLeft);
		// KeyPushCheck runs first so that the stick positions read here already reflect this
		// frame's touch.
		m_vAxisRight = StickMoveLmit(m_cStickRight);

		// PCプレイに向けた標準の移動キー
		Vector3 direction 
            = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));

        // Keyboard and stick axes are added without clamping. For example, Horizontal 1 plus a
        // stick x of 0.5 gives 1.5.
        direction += new Vector3(AxisLeft.x, 0, AxisLeft.y);

        ActDef.SetControler(new Vector3(direction.x, 0, direction.z));

		// ボタン問い合わせ
		ButtonPushCheck();
	}
	
	/**
	 * OnPreRender関数
	 */
	void OnPreRender()
	{
		// フォグは描画しない
		m_bRevertFogState = RenderSettings.fog;
		// This is paired with OnPostRender: the scene's fog setting is saved and turned off while
		// this camera renders, then restored so other cameras still get fog.
		RenderSettings.fog = false;
	}

	/**
	 * OnPostRender関数
	 */
	void OnPostRender()
	{
		// 記録したフォグの状態を設定し描画に反映
		RenderSettings.fog = m_bRevertFogState;
	}

	/**
	 * キー操作
	 */
	private void KeyPushCheck()
	{
		// スティック
		if( m_bDragStart == true )
		{
			// This only runs while a drag is active. If no touch is accepted this frame, the drag
			// ends and the stick snaps back to the centre.
			bool touch_on = false;

			Camera ui_camera = GetComponent<Camera>();
			if( Input.touchCount >= 0x1 ) {
		
	 			Vector3 stk_pos = m_StickLeftFrame.transform.position;
	 			if( ActMain.CTLPRM != null ) { 
	 				float radius = ActMain.CTLPRM.STICK_RADIUS;
	 				float push_r = 0.0f;
	 				int cur_id = -1;
		
					// 1フレームに一つでもチェックで当たっていればOKとしてみる
					// 面倒なので一本目の指が出るまでとか、繋げて入力した等は考えない
					for( int i = 0; i < Input.touchCount; i++ ) {
						// スティックと入力点の座標の差分を計算
						Ray r1 = ui_camera.ScreenPointToRay( Input.GetTouch( i ).position );
		
						Vector3 move = r1.origin - stk_pos;
		
						// Among touches within STICK_RADIUS of the stick frame, this keeps the
						// nearest. For example, with a radius of 50 and touches at 30 and 10, it
						// first keeps touch 0 at 30, then replaces it with touch 1 at 10.
						if( cur_id == -1 || push_r > move.magnitude ) {
							if( move.magnitude < radius ) {
								cur_id = i;
								push_r = move.magnitude;
							}
						}
					}
		
					// タッチあった
					if( cur_id != -1 ) {
						// オフセット計算
						Ray r1 = ui_camera.ScreenPointToRay( Input.GetTouch( cur_id ).position );
		
						// 前回のタッチ分の差分
						Vector3 move = ( m_oldStickPos - r1.origin );
		
						// ゴミタッチの無視
						if( move.magnitude < ActMain.CTLPRM.STICK_GAP_RADIUS ) {
		
							UpdateStickLeft( r1.origin );//ワールド座標指定
		
							touch_on = true;	// 反応あった
						}
					}
				}
			}

			// 反応が無かったら押され無しなのでスティックを初期位置に
			if( !touch_on ) {
				m_bDragStart = false;
				
				// Resetting to zero makes StickMoveLmit report a zero axis from the next Update
				// on.
				m_cStickLeft.transform.localPosition = Vector3.zero;
			}
		}
	}
	
	/**
	 * ボタン操作
	 */
	private void ButtonPushCheck()
	{
		// Slots 4 to 7 match m_AttackBtnList[0] to [3]. push is cleared on each pass, so a push
		// set by a TapAttack handler lasts only until the next check. now stays true only while
		// some touch stays within BUTTON_RADIUS of that button.
		for( int i = 4; i <= 7; i++ ) {
			ActDef.m_act_pad.push[i] = false;
		
			if( ActDef.m_act_pad.now[i] == true ) {
				bool touch_on = false;

				Camera ui_camera = GetComponent<Camera>();
				if( Input.touchCount >= 0x1 ) {
			
					ActDef.m_act_pad.now[i] = true;
		
		 			Vector3 stk_pos = m_AttackBtnList[i-4].transform.position;
		 			if( ActMain.CTLPRM != null ) { 
		 				float radius = ActMain.CTLPRM.BUTTON_RADIUS;
		 				float push_r = 0.0f;
		 				int cur_id = -1;
			
						// 1フレームに一つでもチェックで当たっていればOKとしてみる
						// 面倒なので一本目の指が出るまでとか、繋げて入力した等は考えない
						for( int j = 0; j < Input.touchCount; j++ ) {
							// スティックと入力点の座標の差分を計算
							Ray r1 = ui_camera.ScreenPointToRay( Input.GetTouch( j ).position );
			
							Vector3 move = r1.origin - stk_pos;
			
							if( cur_id == -1 || push_r > move.magnitude ) {
								if( move.magnitude < radius ) {
									cur_id = j;
									push_r = move.magnitude;
								}
							}
						}
			
						// タッチあった
						if( cur_id != -1 ) {
							touch_on = true;	// 反応あった
						}
					}
				}
				// 反応が無かったら押され無しなのでフラグを降ろす
				if( !touch_on ) {
					ActDef.m_act_pad.now[i] = false;
				}
			}
		}

		// ターゲットボタン
        if (m_tgt_push_flag)
        {
            // While the target button is held, a touch within TGT_BUTTON_RADIUS adds deltaTime to
            // the timer. Reaching TGT_LONG_PUSH_TIME clears the target, which is a long press.
            // Releasing earlier runs TapTargetButton. For example, with a limit of 1.0 at about
            // 0.0167 per frame, this takes about 60 frames of holding.
            Camera ui_camera = GetComponent<Camera>();
            Vector3 stk_pos = m_TgtButton.transform.position;
            float push_r = 0.0f;
            int cur_id = -1;
            if (ActMain.CTLPRM != null)
            {
                float radius = ActMain.CTLPRM.TGT_BUTTON_RADIUS;
                // 1フレームに一つでもチェックで当たっていればOKとしてみる
                // 面倒なので一本目の指が出るまでとか、繋げて入力した等は考えない
                for (int i = 0; i < Input.touchCount; i++)
                {
                    // 入力点と自分の座標の差分を計算
                    Ray r1 = ui_camera.ScreenPointToRay(Input.GetTouch(i).position);

                    Vector3 move = r1.origin - stk_pos;

                    if (cur_id == -1 || push_r > move.magnitude)
                    {
                        if (move.magnitude < radius)
                        {
                            cur_id = i;
                            push_r = move.magnitude;
                        }
                    }
                }
            }
            if (ActMain.CTLPRM != null) { 
				// タッチあった
				if( cur_id != -1 ) {
					// 反応しているタイマ
					m_long_push_timer += UnityEngine.Time.deltaTime;

					// 長押し判定
					if( m_long_push_timer >= ActMain.CTLPRM.TGT_LONG_PUSH_TIME ) {
						// 押し終り
						m_tgt_push_flag = false;
						m_long_push_timer = 0.0f;
						ActMain.ResetTarget();
							
						// チュートリアル
						if( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
					   		ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING ) {
							if( ActMain.m_ui != null ) {
								if( ActMain.m_ui.m_lock_long_draw_flag == true ) {
									// Balloon 9 is closed only after TapTargetButton has set
									// m_lock_long_draw_flag during the tutorial.
									if( ActMain.m_ui.m_tut_fukidashi[9] != null ) {
										ActMain.m_ui.m_tut_fukidashi[9].SetExit();
									}
								}
							}
						}
					}
				} else {
					// タッチ無し
					TapTargetButton();
					m_tgt_push_flag = false;
					m_long_push_timer = 0.0f;
				}
			}
		}
		
		// 短押し反応管理
		if( m_tap_timer > 0.0f ) {
			// The timer can drop slightly below zero. Any value of zero or less counts as expired.
			m_tap_timer -= Time.deltaTime;
		}
	}
	
	/**
	 * 左スティックを描画位置を更新する
	 */
	private void UpdateStickLeft(Vector3 tap_pos)
	{
		Vector3 p_pos = m_Controller.transform.position;
		// The stick's local offset is the tap position minus the controller position, minus the
		// frame's local offset, with z dropped. StickMoveLmit clamps the result on the next
		// Update.
		Vector3 diff_pos = tap_pos - p_pos;
		
		Vector3 new_p = new Vector3(diff_pos.x, diff_pos.y, 0);
		new_p -= m_StickLeftFrame.transform.localPosition;
		m_cStickLeft.transform.localPosition = new_p;
		
		m_oldStickPos = tap_pos;
	}
	
	/**
	 * 描画位置からスティック移動を計算
	 */
	private Vector2 StickMoveLmit(GameObject cStick)
	{
		// スティックの移動地を戻り値にして返す
		Vector2 vAxis = Vector2.zero;
		
		// スティックの移動値を設定
		if(cStick){
			// For a range of 100: an offset of (150,0) is pulled back to (100,0) and gives an axis
			// of (1,0); (50,0) gives (0.5,0); (8,0) is within the 10 unit dead zone and gives
			// zero. A null stick also gives zero.
			float magnitude = cStick.transform.localPosition.magnitude;
			if(c_fStickRange < magnitude)
			{
				Vector3 v = cStick.transform.localPosition;
				v.Normalize();
				vAxis = new Vector2(v.x ,v.y);
				v *= c_fStickRange;
				cStick.transform.localPosition = v;
			}
			else if(c_fStickRange * 0.1f < magnitude)	// 10%までは範囲内
			{
				Vector3 v = cStick.transform.localPosition;
				v /= c_fStickRange;
				vAxis = new Vector2(v.x, v.y);
			}
			else			//スティックの微遊びはゼロに
			{
				vAxis = Vector2.zero;
			}
		}
		
		return vAxis;
	}
	
	/**
	 * スティック操作の開始判定
	 */
	private void PressStick()
	{
		// This starts the drag and snaps the stick to the first touch that falls inside the
		// frame's box of plus or minus width and height around its centre. KeyPushCheck then
		// follows that touch.
		m_bDragStart = true;
		
		Camera ui_camera = GetComponent<Camera>();
		
		for(int i = 0; i < Input.touchCount; i++){
			// タップ位置とスティックの座標の差分を計算

			Vector3 vPoint = Input.GetTouch( i ).position;
			Vector3 vWorldPoint = ui_camera.ScreenToWorldPoint( vPoint );

			UIButton stk = m_StickLeftFrame.GetComponent<UIButton>();

			Vector3 pos = m_StickLeftFrame.transform.position;
			Vector3 v = vWorldPoint - pos;
			if( ( v.x >= -stk.width ) && ( v.x <= stk.width ) &&
				( v.y <=  stk.height ) && ( v.y >= -stk.height ) ) {
			
				m_oldStickPos = vWorldPoint;
				
				UpdateStickLeft( vWorldPoint );//ワールド座標指定
				break;
			}
		}

		// チュートリアルの移動用スティック操作
		if( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
	   		ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING ) {
			if( ActMain.m_ui != null ) {
				if( ActMain.m_ui.m_tut_fukidashi[0] != null ) {
					ActMain.m_ui.m_tut_fukidashi[0].SetExit();
				}
			}
		}
	}
	
	/**
	 * 攻撃ボタン
	 */
	private void TapAttack1()
    {
		// All buttons are cleared first, so only slot 4 is set. now then stays true only as long
		// as ButtonPushCheck still finds a touch on the button.
		ActDef.m_act_pad.ButtonClear();
		
		ActDef.m_act_pad.push[4] = true;
		ActDef.m_act_pad.now[4] = true;

		// チュートリアルの攻撃ボタンの押し
		if( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
	   		ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING ) {
			if( ActMain.m_ui != null ) {
				if( ActMain.m_ui.m_tut_fukidashi[1] != null ) {
					ActMain.m_ui.m_tut_fukidashi[1].SetExit();
				}
			}
 		}
    }
	private void TapAttack2()
	{
		ActDef.m_act_pad.ButtonClear();
		
		ActDef.m_act_pad.push[5] = true;
		ActDef.m_act_pad.now[5] = true;
		
		// チュートリアルのボタン２の押下
		if( ActMain.m_player != null ){
			// For the MULTI skill set, buttons 2 to 4 close balloons 2 to 4 and mark
			// m_skill_tutorial_end 1 to 3. Other skill sets use balloons 5 to 7 and entries 4 to
			// 6.
			if( ActMain.m_player[ActDef.m_self_id].m_skill_set_type == ACT_SKILL_SET_TYPE.MULTI ) {
				if( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
			   		ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING ) {
					if( ActMain.m_ui != null ) {
						if( ActMain.m_ui.m_tut_fukidashi[2] != null ) {
							ActMain.m_ui.m_tut_fukidashi[2].SetExit();
							ActMain.m_ui.m_skill_tutorial_end[1] = true;
						}
					}
		 		}
			} else {
				if( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
			   		ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING ) {
					if( ActMain.m_ui != null ) {
						if( ActMain.m_ui.m_tut_fukidashi[5] != null ) {
							ActMain.m_ui.m_tut_fukidashi[5].SetExit();
							ActMain.m_ui.m_skill_tutorial_end[4] = true;
						}
					}
		 		}
			}
		}
	}
	private void TapAttack3()
	{
		ActDef.m_act_pad.ButtonClear();
		
		ActDef.m_act_pad.push[6] = true;
		ActDef.m_act_pad.now[6] = true;
		
		// チュートリアルのボタン３の押下
		if( ActMain.m_player != null ){
			if( ActMain.m_player[ActDef.m_self_id].m_skill_set_type == ACT_SKILL_SET_TYPE.MULTI ) {
				if( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
			   		ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING ) {
					if( ActMain.m_ui != null ) {
						if( ActMain.m_ui.m_tut_fukidashi[3] != null ) {
							ActMain.m_ui.m_tut_fukidashi[3].SetExit();
							ActMain.m_ui.m_skill_tutorial_end[2] = true;
						}
					}
		 		}
			} else {
				if( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
			   		ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING ) {
					if( ActMain.m_ui != null ) {
						if( ActMain.m_ui.m_tut_fukidashi[6] != null ) {
							ActMain.m_ui.m_tut_fukidashi[6].SetExit();
							ActMain.m_ui.m_skill_tutorial_end[5] = true;
						}
					}
		 		}
			}
		}
	}
	private void TapAttack4()
	{
		ActDef.m_act_pad.ButtonClear();
		
		ActDef.m_act_pad.push[7] = true;
		ActDef.m_act_pad.now[7] = true;
		
		// チュートリアルのボタン４の押下
		if( ActMain.m_player != null ){
			if( ActMain.m_player[ActDef.m_self_id].m_skill_set_type == ACT_SKILL_SET_TYPE.MULTI ) {
				if( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
			   		ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING ) {
					if( ActMain.m_ui != null ) {
						if( ActMain.m_ui.m_tut_fukidashi[4] != null ) {
							ActMain.m_ui.m_tut_fukidashi[4].SetExit();
							ActMain.m_ui.m_skill_tutorial_end[3] = true;
						}
					}
		 		}
			} else {
				if( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
			   		ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING ) {
					if( ActMain.m_ui != null ) {
						if( ActMain.m_ui.m_tut_fukidashi[7] != null ) {
							ActMain.m_ui.m_tut_fukidashi[7].SetExit();
							ActMain.m_ui.m_skill_tutorial_end[6] = true;
						}
					}
		 		}
			}
		}
	}

 	private void TapButtonExit()
 	{
		// ダイアログ描画 
		ActMain.OpenDialogCheckMySecede();
 		
		// チュートリアルのエグジットボタン
		if( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
	   		ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING ) {
			if( ActMain.m_ui != null ) {
				if( ActMain.m_ui.m_tut_fukidashi[11] != null ) {
					ActMain.m_ui.m_tut_fukidashi[11].SetExit();
				}
			}
 		}
 	}

 	private void TapSkillChange()
 	{
		// スキルスロットの切り替え
		ActMain.SetSkillChange();

		// チュートリアルのスキル切り替えボタン
		if( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
	   		ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING ) {
			if( ActMain.m_ui != null ) {
				if( ActMain.m_ui.m_tut_fukidashi[12] != null ) {
					ActMain.m_ui.m_tut_fukidashi[12].SetExit();
				}
			}
 		}
	}

 	private void TapDebugMenu()
 	{
		// This toggles the DebugMenuScript on this same object, which must exist there.
		bool is_switch = this.GetComponent<DebugMenuScript>().enabled;
		this.GetComponent<DebugMenuScript>().enabled = !is_switch;
	}

	/**
	 * キャラクタ操作スイッチ
	 */
 	private void TapCharacterController()
 	{
		// タッチ座標から適応するボタンを探す
		Vector3 v = TouchManager.GetTapPosition1st();
		// The tap position is forwarded first. Then, unless the camera is in a target mode, a
		// second tap within CAMERA_FRONT_DOUBLE_TAP_TIME of the first turns the camera to face
		// front.
		ActMain.TapScreen( v );

		// カメラを固定する
		if( ActMain.m_camera != null && ActMain.m_camera.m_mode != ACT_CAMERA.TARGET_LOCK && ActMain.m_camera.m_mode != ACT_CAMERA.TARGET ) {
			if( m_tap_timer > 0.0f ) {
				ActMain.SetCameraFront();
			} else {
				// 反応の猶予時間を設定
				if( ActMain.CTLPRM != null ) {
					m_tap_timer = ActMain.CTLPRM.CAMERA_FRONT_DOUBLE_TAP_TIME;
				}
			}
		}
	}

	/**
	 * コリジョンへのアクセサ
	 * チュートリアル中にUIへのタッチを制限するのに使う
	 */
	public void SetTouchFlag(bool flag)
	{
		// GetComponentsInChildren skips inactive objects by default, so colliders on hidden
		// children keep their state.
		BoxCollider[] boxes = this.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider box in boxes)
		{
			box.enabled = flag;
		}
	}

	// 生存リスタートを試す
	private void TapMyRevive_REVIVE()
	{
		// 復活試行
		ActMain.CloseDialogMyRevivalTry();
	}
	private void TapMyRevive_WAIT()
	{
		// 閉じる
		ActMain.CloseDialog();
	}
	private void TapMyRevive_END()
	{
		// やめる
		ActMain.CloseDialogMySecede();
	}
	private void TapFriendRevive_REVIVE()
	{
		// 復活試行
		ActMain.CloseDialogFriendRevivalTry();
	}
	private void TapFriendRevive_WAIT()
	{
		// 閉じる
		ActMain.CloseDialog();
	}
	private void TapFriendRevive_END()
	{
		// 閉じる
		ActMain.CloseDialog();
	}
	private void TapDiscontinuation_OK()
	{
		ActMain.SetPlayerExit();
	}
	private void TapDiscontinuation_CANCEL()
	{
		// やめる
		ActMain.CloseDialog();
	}

	// 生存リスタートを試す
	private void TapReviveButton()
	{
		ActMain.OpenDialogMyRevival();
	}

	private void TapReviveFriendButton_2()
	{
		// 2P援助
		ActMain.OpenDialogFriendRevival(1);
	}
	private void TapReviveFriendButton_3()
	{
		// 3P援助
		ActMain.OpenDialogFriendRevival(2);
	}
	private void TapReviveFriendButton_4()
	{
		// 4P援助
		ActMain.OpenDialogFriendRevival(3);
	}

	private void TapChatOpenButton()
	{
		ActMain.OpenDialogSimpleChat();

		// チュートリアルのチャット開く
		if( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
	   		ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING ) {
			if( ActMain.m_ui != null ) {
				if( ActMain.m_ui.m_tut_fukidashi[10] != null ) {
					ActMain.m_ui.m_tut_fukidashi[10].SetExit();
				}
			}
 		}
	}

	private void TapChatCloseButton()
	{
		ActMain.CloseDialog();
	}
	private void TapChatButton_1()
	{
		// シンプルチャット：俺、団長にまかせる
		ActMain.PushChatButton(ACT_CHAT_ID.CHAT_1);
	}
	private void TapChatButton_2()
	{
		// シンプルチャット：俺、団長に続く
		ActMain.PushChatButton(ACT_CHAT_ID.CHAT_2);
	}
	private void TapChatButton_3()
	{
		// シンプルチャット：ナイス
		ActMain.PushChatButton(ACT_CHAT_ID.CHAT_3);
	}
	private void TapChatButton_4()
	{
		// シンプルチャット：しまった！
		ActMain.PushChatButton(ACT_CHAT_ID.CHAT_4);
	}
	private void TapChatButton_5()
	{
		// シンプルチャット：助かった！
		ActMain.PushChatButton(ACT_CHAT_ID.CHAT_5);
	}

	private void TapTargetButton()
	{
		// ターゲット
		if( ActMain.m_camera != null && ActMain.m_camera.m_target_chara != null ) {
			// If the camera already has a target character, targeting is limited to what is on
			// screen. Otherwise a new target is picked automatically.
			ActMain.SetAutoTargetInScreen();
		} else {
			ActMain.SetAutoTarget();
		}
	
		// チュートリアルのターゲットボタン２の押下
		if( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
		   	ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING ) {
			if( ActMain.m_ui != null ) {
				if( ActMain.m_ui.m_tut_fukidashi[8] != null ) {
					ActMain.m_ui.m_tut_fukidashi[8].SetExit();
				}
			}
			if( ActMain.m_ui != null ) {
				// This is set only once, which arms the long-press balloon that ButtonPushCheck
				// closes.
				if( ActMain.m_ui.m_lock_long_draw_flag == false ) {
					ActMain.m_ui.m_lock_long_draw_flag = true;
					ActMain.m_ui.m_lock_long_draw_time = 1.0f;
				}
			}
		}
	}

	private void PressTargetButton()
	{
		// ターゲット押し続け判定
		m_tgt_push_flag = true;
		// The timer restarts so that each press is measured on its own.
		m_long_push_timer = 0.0f;
	}
	private void TapTgtButton_1()
	{
		// クリア（ターゲットの解除）
		ActMain.ResetTarget();
	}
	private void TapTgtButton_2()
	{
		// Player2 をターゲット
		ActMain.SetTargetPlayer(1);
	}
	private void TapTgtButton_3()
	{
		// Player3 をターゲット
		ActMain.SetTargetPlayer(2);
	}
	private void TapTgtButton_4()
	{
		// Player4 をターゲット
		ActMain.SetTargetPlayer(3);
	}

	private void TapErrorButton()
	{
		// ダイアログを閉じてタイトルに戻る指示
		ActMain.CloseDialog();
	}

	protected Vector3 CalcPosScreen3D(out Vector3 _pos_2d, Vector3 _pos_base, float _default_z, float _width, float _height, float _offset_x)
	{
		// The point is raised 2.1 units before projecting. _pos_2d gets the raw screen position
		// before _offset_x is added. In front of the camera, y is raised by (distance − 20) × 2,
		// so at distance 30 a screen y of 100 becomes 120, then it is clamped to plus or minus
		// _height around this object. Behind the camera, x is mirrored and y is pinned to the
		// bottom edge.
		Vector3 pos_base_offset = new Vector3(_pos_base.x, _pos_base.y + 2.1f, _pos_base.z);
		float pos_distance = (pos_base_offset - ActMain.m_camera.transform.position).magnitude;

		Vector3 pos_screen = CActMainUI.GetScreenPos(pos_base_offset);
		_pos_2d = pos_screen;
		pos_screen.x += _offset_x;

		float pos_x;
		float pos_y;
		if(pos_screen.z > 0.0f)
		{
			pos_y = ActDef.Clampf(pos_screen.y + (pos_distance - 20.0f) * 2.0f, base.transform.position.y - _height, base.transform.position.y + _height);
		}
		else
		{
			pos_screen.x = -pos_screen.x;
			pos_y = base.transform.position.y - _height;
		}
		// x is clamped to plus or minus _width around this object's x. z keeps the caller's depth
		// so the sprite's draw layer does not change.
		pos_x = base.transform.position.x + ActDef.Clampf(pos_screen.x, -_width, _width);

		return(new Vector3(pos_x, pos_y, _default_z));
	}

	public void UpdatePlayerUI3D()
	{
		// An infinite or NaN m00 in the main camera's projection means screen positions cannot be
		// computed, so all markers are hidden.
		bool is_3d_draw_off = (float.IsInfinity(Camera.main.projectionMatrix.m00) || (float.IsNaN(Camera.main.projectionMatrix.m00)));

		Vector3 pos_center_2d;
		foreach(CActPlayer player in ActMain.m_player)
		{
			if(player != null)
			{
				GameObject maker_player = spritePlayerMakers[player.m_index].gameObject;
				if(is_3d_draw_off == false)
				{
					// Only players that are computing or waiting while dead get a marker. The
					// continue skips the hiding below for them.
					if((player.IsCalc()) || (player.IsCalc_dead_wait()))
					{
						Vector3 pos_base_player = player.m_model.GetNodePos(ACT_NODE.VECTOR);
						maker_player.transform.position = CalcPosScreen3D(out pos_center_2d, pos_base_player, maker_player.transform.position.z, 450.0f, 280.0f, 0);
						maker_player.SetActive(true);

						GameObject balloon = objectChatBalloons[player.m_index].gameObject;
						if(balloon.activeSelf)
						{
							// A friend who is waiting while dead has a fixed balloon slot on the
							// left of the screen. Everyone else has a balloon that follows their
							// model, offset by 50.
							if(((player.m_index != ActDef.m_self_id)) && (player.IsCalc_dead_wait()))
							{
								// GetPlayerUiIndex is expected to give 1 to 3 here, so index_ui is
								// 0 to 2 for the three-entry table.
								int index_ui = CActMainUI.GetPlayerUiIndex(player.m_index) - 1;
								balloon.transform.position = new Vector3(base.transform.position.x - 260, base.transform.position.y + posY2D_FriendBalloons[index_ui], balloon.transform.position.z);
							}
							else
							{
								Vector3 pos_center_bf_2d;
								balloon.transform.position = CalcPosScreen3D(out pos_center_bf_2d, pos_base_player, balloon.transform.position.z, 380.0f, 270.0f, 50.0f);
								float dir_offset_x = maker_player.transform.position.x;
								if(pos_center_bf_2d.z <= 0.0f)
								{
									dir_offset_x += 50.0f;
								}
								float dir_x;
								// The balloon is flipped horizontally once the marker's x, plus 50
								// when behind the camera, reaches 380.
								if(dir_offset_x >= 380.0f)
								{
									dir_x = -1.0f;
								}
								else
								{
									dir_x = 1.0f;
								}
								objectChatBalloons[player.m_index].SetScale(dir_x, 1.0f);
							}
						}
						continue;
					}
				}
				maker_player.SetActive(false);
			}
		}
	}

	public void OpenChatBalloon(int _index_player, ACT_CHAT_ID _enum_chat_id)
	{
		string chat_message = ActChatInput.GetChatMessage(_enum_chat_id);
		// This only fills and opens the balloon. UpdatePlayerUI3D positions it on later frames
		// while it stays active.
		objectChatBalloons[_index_player].Open(chat_message);
	}
}

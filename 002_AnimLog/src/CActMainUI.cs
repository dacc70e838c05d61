/*
 * Drives named UI objects under the ActMainUI root by switching them on and off and setting
 * SpriteText captions. It also keeps a little state of its own: one open dialog with its close
 * callback, per-slot revive flags and face types, and a timer for the target long-press display.
 * Create must run first to find the root. Lookups try the root's children and fall back to a
 * scene-wide search, and when an object is missing the setter does nothing. GetPlayerUiIndex maps
 * player numbers to UI slots and GetPlayerIndex maps them back.
 */
using UnityEngine;

/// <summary>
/// The action game's screen UI over the touch controls (ActMain.ActUI): the time left, the revive
/// buttons and faces of each player's slot, the open dialog, status captions, the boss and friend
/// windows, treasure count, skill icons and the tutorial balloons. The own player is UI slot 0, the
/// others take slots 1.. in player order. Each part is an object found by name under "ActMainUI".
/// </summary>
public class CActMainUI
{
	/// <summary>
	/// Callback stored by OpenDialog and run by CloseDialog after the window is hidden.
	/// </summary>
	public delegate void OnCloseDialog();

	public const int	TUT_FUKIDASHI_MAX	= 13;
	public const int	SKILL_TUTORIAL_MAX	= 7;

	/// <summary>
	/// Filled by Create from TutFukidashi0 to TutFukidashi12; an entry stays null when its object
	/// or component is not found.
	/// </summary>
	public	ActTutorialFukidashi[]	m_tut_fukidashi			= new ActTutorialFukidashi[TUT_FUKIDASHI_MAX];	// チュートリアル吹き出し
	public	bool[]					m_skill_tutorial_end	= new bool[SKILL_TUTORIAL_MAX];					// スキルのチュートリアル済み
	public	ACT_NODE				m_target_node			= ACT_NODE.NONE;		// ボスのターゲットマーカーを付けるノード
	public	bool					m_lock_long_draw_flag	= false;				// ターゲット長押しの表示中
	public	float					m_lock_long_draw_time	= 0.0f;					// その残り時間

	private	GameObject				m_root					= null;
	private	OnCloseDialog			m_close_delegate		= null;
	private	ACT_WINDOW_TYPE			m_window_type;
	private	bool					m_window_open			= false;
	/// <summary>
	/// This array and the next are indexed by UI slot, not by player number, and sized by
	/// CLIENT_MAX.
	/// </summary>
	private	bool[]					m_revive_button			= new bool[ActDef.CLIENT_MAX];
	private	int[]					m_revive_face			= new int[ActDef.CLIENT_MAX];
	private	bool					m_revive_touch			= true;
	private	ACT_TIME_STATE			m_nokori_time			= ACT_TIME_STATE.NONE;
	private	bool					m_2d_on					= true;

	//--------------------------------------------------
	//	プレイヤー番号からUIの枠番号（自分が0）
	public static int GetPlayerUiIndex(int player_idx)
	{
		// Example with m_self_id 2: player 2 gets slot 0, players 0 and 1 move up to slots 1 and
		// 2, and player 3 keeps slot 3.
		if (player_idx == ActDef.m_self_id) {
			return 0;
		}
		return (player_idx < ActDef.m_self_id ? player_idx + 1 : player_idx);
	}

	//--------------------------------------------------
	//	UIの枠番号からプレイヤー番号
	public static int GetPlayerIndex(int ui_idx)
	{
		// Inverse of GetPlayerUiIndex: with m_self_id 2, slot 0 gives 2, slots 1 and 2 give 0 and
		// 1, and slot 3 gives 3.
		if (ui_idx == 0) {
			return ActDef.m_self_id;
		}
		return (ui_idx - 1 < ActDef.m_self_id ? ui_idx - 1 : ui_idx);
	}

	//--------------------------------------------------
	public static Vector3 GetScreenPos(Vector3 pos)
	{
		Camera cam = Camera.main;
		// With no main camera the result is the zero vector, which IsInScreen counts as off screen
		// because z is not positive.
		return (cam != null ? cam.WorldToScreenPoint(pos) : Vector3.zero);
	}

	//--------------------------------------------------
	public bool IsInScreen(Vector3 pos)
	{
		Vector3 sp = GetScreenPos(pos);
		// z > 0 keeps only points in front of the camera; points on the screen edges count as
		// inside.
		return sp.z > 0.0f && sp.x >= 0.0f && sp.x <= Screen.width && sp.y >= 0.0f && sp.y <= Screen.height;
	}

	//--------------------------------------------------
	public void Create()
	{
		// The other lookups depend on this root; if Create has not run or the object is absent,
		// Find goes straight to the scene-wide search.
		m_root = GameObject.Find("ActMainUI");
		for (int i = 0; i < TUT_FUKIDASHI_MAX; i++) {
			GameObject obj = Find("TutFukidashi" + i);
			m_tut_fukidashi[i] = (obj != null ? obj.GetComponent<ActTutorialFukidashi>() : null);
		}
	}

	//--------------------------------------------------
	public void Init()
	{
		for (int i = 0; i < ActDef.CLIENT_MAX; i++) {
			m_revive_button[i] = false;
			m_revive_face[i] = 0;
			SetActive("ReviveButton" + i, false);
		}
		m_lock_long_draw_flag = false;
		m_lock_long_draw_time = 0.0f;
		// Shows the treasure count already held in act_result_param.
		RecalcDrawTakaraNum();
	}

	//--------------------------------------------------
	public void Exec()
	{
		if (m_lock_long_draw_time > 0.0f) {
			m_lock_long_draw_time -= Time.deltaTime;
			// The flag drops only when the timer crosses to zero; a flag set with no positive time
			// stays on until something else clears it.
			if (m_lock_long_draw_time <= 0.0f) {
				m_lock_long_draw_flag = false;
			}
		}
	}

	//--------------------------------------------------
	public void LateExec()
	{
	}

	//--------------------------------------------------
	private GameObject Find(string name)
	{
		if (m_root != null) {
			// Transform.Find also reaches inactive children and paths under the root, while
			// GameObject.Find below finds only active objects, so parts under a hidden root are
			// still found through this branch.
			Transform t = m_root.transform.Find(name);
			if (t != null) {
				return t.gameObject;
			}
		}
		return GameObject.Find(name);
	}

	//--------------------------------------------------
	private void SetActive(string name, bool active)
	{
		GameObject obj = Find(name);
		if (obj != null) {
			obj.SetActive(active);
		}
	}

	//--------------------------------------------------
	private void SetText(string name, string text)
	{
		GameObject obj = Find(name);
		SpriteText st = (obj != null ? obj.GetComponent<SpriteText>() : null);
		if (st != null) {
			st.Text = text;
		}
	}

	//--------------------------------------------------
	//	2D UI の表示切り替え
	public void Set2dOn()
	{
		m_2d_on = true;
		if (m_root != null) { m_root.SetActive(true); }
	}
	public void Set2dOff()
	{
		m_2d_on = false;
		// Hides the whole root; its children can still be reached through Find because the root
		// reference is kept.
		if (m_root != null) { m_root.SetActive(false); }
	}

	//--------------------------------------------------
	//	残り時間
	public void SetNokoriTime(ACT_TIME_STATE state)
	{
		m_nokori_time = state;
		SetActive("NokoriTime", state != ACT_TIME_STATE.NONE);
	}
	public void SetNokoriTimeCount(int hour, int minit, int sec, int frame)
	{
		SetActive("NokoriTime", true);
		// Hours are unpadded, minutes and seconds take two digits: 1, 5, 7 shows 1:05:07.
		SetText("NokoriTimeText", string.Format("{0}:{1:00}:{2:00}", hour, minit, sec));
	}
	public void SetNokoriTimeOff()
	{
		m_nokori_time = ACT_TIME_STATE.NONE;
		SetActive("NokoriTime", false);
	}

	//--------------------------------------------------
	//	復活ボタン
	public void SetReviveButton(int ui_idx)
	{
		// ui_idx is a UI slot, so callers convert player numbers with GetPlayerUiIndex; a value of
		// CLIENT_MAX or more throws.
		m_revive_button[ui_idx] = true;
		SetActive("ReviveButton" + ui_idx, true);
	}
	public void CloseReviveButton(int ui_idx)
	{
		m_revive_button[ui_idx] = false;
		SetActive("ReviveButton" + ui_idx, false);
	}
	public void SetReviveFaceIcon(int ui_idx, int type)
	{
		m_revive_face[ui_idx] = type;
		// Type 0 hides the face; any other type shows it.
		SetActive("ReviveFace" + ui_idx, type != 0);
	}
	public void SetTouchFlagResurrectionButton(bool flag)
	{
		m_revive_touch = flag;
		for (int i = 0; i < ActDef.CLIENT_MAX; i++) {
			GameObject obj = Find("ReviveButton" + i);
			UIButton button = (obj != null ? obj.GetComponent<UIButton>() : null);
			if (button != null) {
				// Enables or disables touch on every revive button without changing whether it is
				// shown.
				button.controlIsEnabled = flag;
			}
		}
	}

	//--------------------------------------------------
	//	ダイアログ（開いていたら開かない）
	public bool OpenDialog(ACT_WINDOW_TYPE type, int player_idx, OnCloseDialog close_delegate)
	{
		// Only one dialog at a time: a call while one is open returns false, and its callback is
		// not stored.
		if (m_window_open) {
			return false;
		}
		m_window_open = true;
		m_window_type = type;
		m_close_delegate = close_delegate;
		// The object name uses the enum member's name, so an object named Window plus that name
		// must exist for the dialog to appear.
		SetActive("Window" + type, true);
		return true;
	}
	public void CloseDialog(OnCloseDialog invalid_close)
	{
		if (!m_window_open) {
			return;
		}
		m_window_open = false;
		SetActive("Window" + m_window_type, false);
		OnCloseDialog close = m_close_delegate;
		// The stored callback is cleared, and the window already marked closed, before the
		// callback runs, so a callback that opens a new dialog keeps the new one's callback.
		m_close_delegate = null;
		// 閉じる処理と同じものなら呼ばない
		if (close != null && close != invalid_close) {
			// Delegate equality compares target and method, so a separate delegate over the same
			// method of the same object also counts as invalid_close.
			close();
		}
	}

	//--------------------------------------------------
	public void SetStatusChangeMoji(Vector3 pos, ACT_STATUS_CHANGE_MOJI moji)
	{
		if (moji == ACT_STATUS_CHANGE_MOJI.NONE) {
			return;
		}
		GameObject obj = Find("StatusChangeMoji");
		if (obj != null) {
			// Places the caption at the screen position of the given world point.
			obj.transform.position = GetScreenPos(pos);
			obj.SetActive(true);
		}
	}

	//--------------------------------------------------
	//	ボスの情報ウィンドウ
	public void SetWindowInfo(ACT_ENB_JOB job)
	{
		// ACT_ENB_JOB.NONE hides the window; any other job shows it with that boss's name.
		SetActive("WindowInfo", job != ACT_ENB_JOB.NONE);
		if (job != ACT_ENB_JOB.NONE) {
			SetText("WindowInfoName", CActCharaBase.GetActEnemyBossDataName(job));
		}
	}
	//	仲間が来たウィンドウ
	public void SetWindowNakama(int player_idx)
	{
		SetActive("WindowNakama", true);
		// player_idx is a player number here and indexes act_load_param.player directly, not a UI
		// slot.
		SetText("WindowNakamaName", ActDef.act_load_param.player[player_idx].user_name);
	}
	public void SetWindowGameOver()
	{
		SetActive("WindowGameOver", true);
	}

	//--------------------------------------------------
	public void ChangeSkillIcon(ACT_SKILL_SET_TYPE type)
	{
		// Exactly one of the two icons shows for TYPE_1 or TYPE_2; any other value hides both.
		SetActive("SkillIcon" + ACT_SKILL_SET_TYPE.TYPE_1, type == ACT_SKILL_SET_TYPE.TYPE_1);
		SetActive("SkillIcon" + ACT_SKILL_SET_TYPE.TYPE_2, type == ACT_SKILL_SET_TYPE.TYPE_2);
	}

	//--------------------------------------------------
	//	フロアの敵の名前を出しておく
	public void CreateEnemyName(ACT_TOWER tower_id, int kaisou)
	{
		if (ActMain.m_boss == null) {
			return;
		}
		for (int i = 0; i < ActMain.m_boss.Length; i++) {
			CActEnemyBoss boss = ActMain.m_boss[i];
			// Writes one caption per boss slot, EnemyName0 upward, with empty text for an empty
			// slot.
			SetText("EnemyName" + i, boss != null ? CActCharaBase.GetActEnemyBossDataName((ACT_ENB_JOB)boss.m_job) : "");
		}
	}

	//--------------------------------------------------
	//	取った宝の数
	public void RecalcDrawTakaraNum()
	{
		SetText("TakaraNum", ActDef.act_result_param.item_count.ToString());
	}
	public void SetTresureEffect(int type)
	{
		SetActive("TresureEffect", true);
	}

	//--------------------------------------------------
	//	接続が切れたプレイヤー
	public void SetSetudanPlayer(int player_idx)
	{
		// Converts the player number to its UI slot first, so the mark appears on the same slot as
		// that player's revive parts.
		SetActive("Setudan" + GetPlayerUiIndex(player_idx), true);
	}
}

/*
 * Boots the action stage directly for testing, without the usual flow that leads into it. Awake
 * fills in defaults for any empty inspector arrays and copies the chosen tower, floor, players,
 * gear and flags into the shared ActDef.act_load_param. It then starts CoAwake, which runs a
 * startup check sequence, then an asset load sequence, and only then loads the ActStgBase scene.
 * HackStartupCheckSequence keeps the startup sequence from moving past its NEXT state, so the
 * coroutine can detect that it has finished and take over.
 */
using UnityEngine;
using System.Collections;

/**
 * テスト用の起動スクリプト
 *
 * 使い方
 * 1. Build Settings のScenesを追加
 *      ActStgTestは一番上に追加
 * 2. StartupCheckSequenceインスタンス化と終了を待機するための
 *     クラスを継承で作る
 * 3. AssetBundle系のLoadProgramScriptクラスを継承で作成して
 *     終了処理で ActStgBase を読み込むように
 * 4. テストしたいプレイヤー情報、ステージ情報をセットしてから起動
 *
 */
[AddComponentMenu("Scripts/Act/StgTest")]
public class ActStgTest : MonoBehaviour {
	// 拠点ステージの情報
	public ACT_TOWER tower_id;	// 0起算
	public int floor_index;	// 0起算
	public bool is_low_memory;
	public bool is_tutorial;

	// プレイヤーの情報
	public ACT_PLAYER_LEVEL[] player;

	// プレイヤーの装備
	public int[] armor;
	public int[] weapon;

	// ※1アクト分の活力を付与したりしないから
	// 初期値をTEST用に変更
	public int action_point = 10;

	// Use this for initialization
	void Awake () {
		// エディタで配列サイズを変更でき無いっぽいので
		// サイズチェックを行う
		if( player.Length == 0 )
		{
			// An empty array is rebuilt with four slots, because the loops below always index
			// slots 0 to 3.
			player = new ACT_PLAYER_LEVEL[4];
			for(int i = 3; i >= 0; --i)
			{
				player[i] = ACT_PLAYER_LEVEL.NONE;
			}
		}
		// サイズチェックを行う
		if( armor.Length == 0 )
		{
			armor = new int[4];
			for(int i = 3; i >= 0; --i)
			{
				armor[i] = 0;
			}
		}
		// サイズチェックを行う
		if( weapon.Length == 0 )
		{
			weapon = new int[4];
			for(int i = 3; i >= 0; --i)
			{
				weapon[i] = 0;
			}
		}
		// エディタで設定が無い場合は
		// 戦士lv1自分で他はプレイヤー無しで起動
		if( player[0] == ACT_PLAYER_LEVEL.NONE )
		{
			// If nothing is set in the inspector, the first player becomes a level 1 warrior and
			// the other three stay NONE.
			player[0] = ACT_PLAYER_LEVEL.WARRI_01_LV01;
		}
		// プレイヤー情報を作成
		for(int i = 3; i >= 0; --i)
		{
			ActLoadParamPlayer pp = ActDef.act_load_param.player[i];
			pp.test_level = player[i];
			pp.model_lv = armor[i];
			pp.buki_l_lv = weapon[i];
			// The same weapon level is used for both the left and the right weapon.
			pp.buki_r_lv = pp.buki_l_lv;
			// 数合わせ
			pp.shutugeki = 1;
		}
		// 拠点塔設定
		if( tower_id != ACT_TOWER.NONE )
		{
			ActDef.act_load_param.tower_id = tower_id;
		}
		else
		{
			ActDef.act_load_param.tower_id = ACT_TOWER.TOWER_0_LV1;
		}
		// チュートリアルのタイプを取得
		if( is_tutorial )
		{
			ActDef.act_load_param.tutrial_mode = ACT_TUTRIAL_MODE.JOB;
		}
		else
		{
			ActDef.act_load_param.tutrial_mode = ACT_TUTRIAL_MODE.NONE;
		}
		// 低速端末設定
		ActDef.act_load_param.is_test_low_memory = is_low_memory;
		// 開始フロア設定
		ActDef.act_load_param.start_floor = floor_index;
		// 音を鳴らさない
		ActDef.act_load_param.is_sound_off = true;

		// ※1アクト分の活力を付与したりしないから
		// 初期値をTEST用に変更
		ActDef.act_load_param.player[0].shutugeki = action_point;

		// 初期化シーケンス
		StartCoroutine(CoAwake());
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public IEnumerator CoAwake()
	{
		// 初期化チェックシーケンスを作成して
		// 終了待ち
		GameObject object_startup = new GameObject("Startup");
		// Each stage is polled once per frame with yield return null, and its GameObject is
		// destroyed only after IsEnd returns true.
		HackStartupCheckSequence script_startup = object_startup.AddComponent<HackStartupCheckSequence>();
		while(script_startup.IsEnd() == false)
		{
			yield return null;
		}
		Destroy(object_startup);

		// アセットバンドル読み込み ~ 初期化まで
		GameObject object_load = new GameObject("LoadAsset");
		HackLoadAssetSequence script_load = object_load.AddComponent<HackLoadAssetSequence>();
		while(script_load.IsEnd() == false)
		{
			yield return null;
		}
		Destroy(object_load);

		// 拠点シーンの読み込み
		SceneManager.LoadLevel("ActStgBase");
		yield return null;
	}
}

/**
 * 初期化終了後からの処理を無視するクラス
 * ActStgTestがインスタンス化して使う
 */
public class HackStartupCheckSequence : StartupCheckSequence
{
	/// <summary>
	/// Once m_state reaches NEXT, base.Update is no longer called, so the sequence stops in that
	/// state instead of going on.
	/// </summary>
	protected new void Update()
	{
		if(m_state != State.NEXT)
		{
			base.Update();
		}
	}

	public bool IsEnd()
	{
		// CoAwake polls this to tell when the startup check has reached NEXT.
		return (m_state == State.NEXT);
	}
}

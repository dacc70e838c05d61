/*
 * Fills one row of the duel list: card texture, challenge button, CP icon, recent-result image,
 * and either rank and grade text or custom message text. The Init overloads chain together. The
 * two-text version forwards to the three-text version with an empty middle line. Both the
 * three-text and the rank/grade versions set their own texts, hide the other set, and finish in
 * the four-argument Init. That Init stores the tap callback, the monster and the play state. Tap
 * passes this row to the stored callback, and SetDuelButtonEnable later switches the button and
 * its label.
 */
using UnityEngine;
using System;

[AddComponentMenu("Scripts/Arena/DuelList/ListItem")]
public class DuelListItemScript : MonoBehaviour {

	//========================================================
	// 変数（inspector指定）
	//＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊

	[SerializeField] private SimpleSprite m_CardIllust = null;
	[SerializeField] private SpriteText m_TextRank = null;
	[SerializeField] private SpriteText m_TextGrade = null;
	[SerializeField] private SystemText_Active2Script m_Custom1_1 = null;
	[SerializeField] private SystemText_Active2Script m_Custom1_2 = null;
	[SerializeField] private SystemText_Active2Script m_Custom2 = null;
	[SerializeField] private GameObject m_CPIcon = null;
	[SerializeField] private UIButton m_Button = null;
	[SerializeField] private GameObject m_PlaneResult = null;
	[SerializeField] private PackedSprite m_ImageResult = null;
	[SerializeField] private SpriteText m_TextButton = null;

	//========================================================
	// 変数（その他/本スクリプトでのみ有効）
	//＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊

	Action<DuelListItemScript> m_Tapped ;

	[HideInInspector]
	public SIM_ArenaDuelMonster m_Monster;
	[HideInInspector]
	public DuelListApplicationScript.DUEL_PLAY m_DuelPlay;

	//========================================================
	// publicメソッド
	//＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊
	public bool Init ( Action<DuelListItemScript> _delegate_tap, SIM_ArenaDuelMonster _duel_monster, DuelListApplicationScript.DUEL_PLAY _duel_play, SIM_ArenaDuelMonster.BATTLE_RESULT _result)
	{
		// This base Init always returns true, and so every overload does too.
		m_Tapped = _delegate_tap;
		m_Monster = _duel_monster;
		m_DuelPlay = _duel_play;

		// カード画像
		if (m_CardIllust != null) {
			// cid
			CommanderDataBase.Commander commander = AppGlobal.GetCommander(m_Monster.commander_id);
			// The texture comes from the commander's t_id. If that load fails, a fixed card
			// texture is used, and if that also fails the illustration keeps its current texture.
			string _tex_path = string.Format("Cards/Frame/Textures/c{0}",commander.t_id);
			UnityEngine.Object _tex_obj = ResourceManager.Load(_tex_path, typeof(Texture2D));
			if (_tex_obj == null) {
				// あやしいidがきても落ちないように
				_tex_obj = ResourceManager.Load("Cards/Frame/Textures/c20000100", typeof(Texture2D));
			}

			Texture2D _tex = (_tex_obj != null) ? _tex_obj as Texture2D : null;
			if (_tex != null) {
				m_CardIllust.SetTexture(_tex);
			}
		}


		// 「追跡」ボタン
		// 自分には表示できない
		m_Button.gameObject.SetActive(_duel_play != DuelListApplicationScript.DUEL_PLAY.MYSELF);
		// NG時は選択負荷
		if (m_Button.gameObject.activeSelf) {
			// The button stays visible but is disabled for NG; every other play state except
			// MYSELF leaves it usable.
			m_Button.controlIsEnabled = !(_duel_play == DuelListApplicationScript.DUEL_PLAY.NG);
		}

		// CPアイコン
		m_CPIcon.SetActive(_duel_play == DuelListApplicationScript.DUEL_PLAY.CP_OK);

		// 直近のバトル結果
		m_PlaneResult.SetActive(_result != SIM_ArenaDuelMonster.BATTLE_RESULT.NONE);
		// BATTLE_RESULT NONE is 0, so value n plays animation n-1; for example, value 1 plays
		// animation 0. The animation is paused at once after starting.
		if (m_PlaneResult.activeSelf) {
			m_ImageResult.PlayAnim(0, (int)_result - 1); // NONEが0になっているので
			m_ImageResult.PauseAnim();
		}


		return true;
	}

	// カスタムメッセージ2つ
	public bool Init ( Action<DuelListItemScript> _delegate_tap, SIM_ArenaDuelMonster _duel_monster, DuelListApplicationScript.DUEL_PLAY _duel_play, SIM_ArenaDuelMonster.BATTLE_RESULT _result, string _text1, string _text2)
	{
		// Passing string.Empty as the middle line hides m_Custom1_2 in the next overload.
		return Init(_delegate_tap, _duel_monster, _duel_play, _result, _text1, string.Empty, _text2);
	}

	// カスタムメッセージ
	public bool Init ( Action<DuelListItemScript> _delegate_tap, SIM_ArenaDuelMonster _duel_monster, DuelListApplicationScript.DUEL_PLAY _duel_play, SIM_ArenaDuelMonster.BATTLE_RESULT _result, string _text1_1, string _text1_2, string _text2)
	{
		m_Custom1_1.Text = HTMLUtility.ProcessNewLine(_text1_1);
		// The second line is shown only when its text is not empty.
		m_Custom1_2.gameObject.SetActive(_text1_2 != string.Empty);
		if (m_Custom1_2.gameObject.activeSelf) {
			// 2つあるts
			m_Custom1_2.Text = HTMLUtility.ProcessNewLine(_text1_2);
			// 座標修正
			m_Custom1_1.gameObject.transform.localPosition += new Vector3(0.0f, 12.0f, 0.0f);
			// The offsets are added to the current positions, so they add up again if Init runs a
			// second time on the same row.
			m_Custom1_2.gameObject.transform.localPosition += new Vector3(0.0f, -12.0f, 0.0f);
		}
		// normal非表示
		m_TextRank.gameObject.SetActive(false);
		// The custom layout hides rank and grade and uses m_Custom2 for the last text.
		m_Custom2.Text = HTMLUtility.ProcessNewLine(_text2);
		m_TextGrade.gameObject.SetActive(false);
		
		return Init(_delegate_tap, _duel_monster, _duel_play, _result);
	}
	// normal
	public bool Init ( Action<DuelListItemScript> _delegate_tap, SIM_ArenaDuelMonster _duel_monster, DuelListApplicationScript.DUEL_PLAY _duel_play, SIM_ArenaDuelMonster.BATTLE_RESULT _result, int _rank_num, SIM_ArenaDuelMonster.GRADE _grade)
	{
		ushort ml_id = 0;
		// Rank bands: up to 100 gives 2008, up to 200 gives 2009, up to 500 gives 2010, up to 1000
		// gives 2011, and above that 2012. For example, rank 150 gives 2009; zero or negative
		// ranks fall in the first band.
		if (_rank_num <= 100) {
			ml_id = 2008;
		} else if (_rank_num <= 200) {
			ml_id = 2009;
		} else if (_rank_num <= 500) {
			ml_id = 2010;
		} else if (_rank_num <= 1000) {
			ml_id = 2011;
		} else {
			ml_id = 2012;
		}
		m_TextRank.Text = MLTable.GetString(ml_id);

		// カスタム非表示
		m_Custom1_1.gameObject.SetActive(false);
		m_Custom1_2.gameObject.SetActive(false);

		ml_id = 0;
		switch (_grade) {
			// 上昇
		case SIM_ArenaDuelMonster.GRADE.UP:
			ml_id = 2013;
			break;
			// 変化なし
		case SIM_ArenaDuelMonster.GRADE.NONE:
			ml_id = 2014;
			break;
			// 下降
		case SIM_ArenaDuelMonster.GRADE.DOWN:
		// DOWN and any grade not listed share the same string.
		default:
			ml_id = 2015;
			break;
		}
		m_TextGrade.Text = MLTable.GetString(ml_id);
		// The rank/grade layout hides all custom texts before calling the shared Init.
		m_Custom2.gameObject.SetActive(false); // カスタム非表示

		return Init(_delegate_tap, _duel_monster, _duel_play, _result);
	}

	//========================================================
	// privateメソッド
	//＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊
	// タップされた
	private void Tap()
	{
		// Does nothing when no callback was supplied.
		if (m_Tapped != null) {
			m_Tapped(this);
		}
	}

	public void SetDuelButtonEnable(bool state)
	{
		m_Button.controlIsEnabled = state;
		// The label string is chosen by the enabled state, so the button and its text change
		// together.
		m_TextButton.Text = MLTable.GetString(state ? (ushort)(1181) : (ushort)(2000));
		
	}

}

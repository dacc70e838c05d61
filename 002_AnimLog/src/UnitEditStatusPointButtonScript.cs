/*
 * Drives one parameter row of the status point dialog. The player moves points between this row
 * and a RemainPoint pool shared with the other rows, by plus and minus taps or by typing a number.
 * initialize must run first: it sets the base and per-point growth values, wires the field's
 * validation and commit delegates, and sets the count to zero. Each change to Point rewrites the
 * input text, turns the value red while points are assigned, and shows base plus growth times
 * points as a three-decimal number.
 */
using UnityEngine;
using System;

/// <summary>
/// ステータスポイントボタンスクリプト
/// </summary>
public class UnitEditStatusPointButtonScript : MonoBehaviour {
	// ------------------------------------------------------
	#region SerializeField
	// ------------------------------------------------------

	/** パラメータ名テキスト */
	public SpriteText m_ParamNameText;
	/** パラメータ値テキスト */
	public SpriteText m_ParamValueText;
	/** 育成ランクテキスト */
	public SpriteText m_GrowthRankText;
	/** 育成値テキスト */
	public SpriteText m_GrowthValueText;
	/** 使用済みステータスポイント値テキスト */
	public SpriteText m_StatusValueText;

	/** [＋] ボタン */
	public UIButton m_ButtonPlus;
	/** [－] ボタン */
	public UIButton m_ButtonMinus;
	/** ステータスポイント入力フィールド */
	public UITextField m_InputField;

	// ------------------------------------------------------
	#endregion

	// ------------------------------------------------------
	#region MonoBehaviour
	// ------------------------------------------------------


	// ------------------------------------------------------
	#endregion

	// ------------------------------------------------------
	#region Public Field
	// ------------------------------------------------------

	public int Point {
		get { return m_Point; }
		private set {
			// Setting Point only redraws this row, and callers adjust the pool themselves; for
			// example, base 12000, growth 1500 and 2 points show 15.000 in red.
			m_Point = value;

			// 入力されている値の更新
			if (m_InputField != null) {
				m_InputField.Text = Point.ToString();
			}

			// 値の色を変更
			if (m_Point <= 0 ) {
				m_ParamValueText.Color = Color.white;
			}else {
				m_ParamValueText.Color = Color.red;
			}

			// パラメータの不完全な浮動小数点数で表示用の文字列を作成します.
			m_ParamValueText.Text = calcFloatText(m_ParamBase + (m_ParamUp * m_Point));
		}
	}

	// ------------------------------------------------------
	#endregion

	// ------------------------------------------------------
	#region Public Method
	// ------------------------------------------------------
	/// <summary>
	/// 初期化.
	/// </summary>
	public void initialize(string name, string rank, int param_m1000, int up_m1000, int used, UnitEditStatusPointWindowScript.RemainPoint remainPoint, bool buttonActive) {
		// The values are kept in thousandths and stored before Point is set to zero at the end,
		// because that setter reads them to draw the value text.
		m_ParamBase = param_m1000;
		m_ParamUp = up_m1000;
		m_RemainPoint = remainPoint;

		m_ParamNameText.Text = name;
		m_GrowthRankText.Text = rank;

		// パラメータの不完全な浮動小数点数で表示用の文字列を作成します.
		m_GrowthValueText.Text = "+" + calcFloatText(m_ParamUp);
		if(m_StatusValueText != null)
		{
			m_StatusValueText.Text = used.ToString();
		}

		// Rows built with buttonActive false, such as the window's Siege row, show no plus or
		// minus buttons.
		if(!buttonActive)
		{
			if(m_ButtonPlus != null)
				m_ButtonPlus.gameObject.SetActive(false);
			if(m_ButtonMinus != null)
				m_ButtonMinus.gameObject.SetActive(false);
		}

		// 入力フィールドのデリゲートを設定
		if (m_InputField != null) {
			m_InputField.type = TouchScreenKeyboardType.NumberPad;
			// Validation clamps typed text to what this row may hold, and the commit delegate then
			// settles the difference against the pool.
			m_InputField.SetValidationDelegate(PointValidation);
			m_InputField.SetCommitDelegate(PointInput);
		}

		// 初期値セット
		this.Point = 0;
	}

	/// <summary>
	/// [＋] ボタンを押下します.
	/// </summary>
	private void TapPlus() {
		// Adds a point only while the pool has one left; SubPoint fires the window's change
		// callback before this row redraws.
		if (m_RemainPoint.GetPoint() > 0) {
			// 残りステータスポイントを1減らし、自分のポイントを1増やす
			m_RemainPoint.SubPoint(1);
			this.Point++;
		}
	}

	/// <summary>
	/// [－] ボタンを押下します.
	/// </summary>
	private void TapMinus() {
		// The count never drops below zero, and each freed point goes back to the pool.
		if (this.Point > 0) {
			this.Point--;
			m_RemainPoint.AddPoint(1);
		}
	}

	/// <summary>
	/// ポイントをリセットし、初期値にもどします.
	/// </summary>
	public void Reset() {
		// Returns no points to the pool; the window's reset resets the pool itself before calling
		// this on every row.
		this.Point = 0;
	}
	// ------------------------------------------------------
	#endregion

	// ------------------------------------------------------
	#region Utility
	// ------------------------------------------------------

	/// <summary>
	/// パラメータの不完全な浮動小数点数で表示用の文字列を作成します.
	/// </summary>
	private static string calcFloatText(int int_m1000) {
		// Splits a thousandths value into whole and fractional parts: 12345 gives "12.345" and 5
		// gives "0.005".
		return ""+(int_m1000/1000) + "." + (int_m1000%1000).ToString("000");
	}
	// ------------------------------------------------------
	#endregion

	// ------------------------------------------------------
	#region 入力処理(共通部)
	// ------------------------------------------------------

	/// <summary>
	/// リソース入力共通処理
	/// </summary>
	private string ResourceValidation(int own_resource, string fieldtext) {
		// 数値 "0-主人公の所有値" に丸める
		if (fieldtext.Length <= 0) fieldtext = 0.ToString();
		int value;
		// Empty text counts as "0" and unparsable text as 0, and the result is clamped to
		// 0..own_resource; with own_resource 7, "12" becomes "7" and "-3" becomes "0".
		if(!int.TryParse(fieldtext, out value)) {
			value = 0;
		}
		int result = value;
		result = Math.Max( result, 0 );
		result = Math.Min( result, own_resource );

		return result.ToString();
	}
	// ------------------------------------------------------
	#endregion

	// ------------------------------------------------------
	#region ステータスポイント入力処理
	// ------------------------------------------------------

	//======================================
	// 入力バリデート処理
	//======================================
	/// <summary>
	/// 入力フィールドの入力検証デリゲート.
	/// </summary>
	public string PointValidation(UITextField field, string text, ref int insertionPoint) {
		// The ceiling adds this row's current points to the pool because a commit returns them
		// first; a pool of 3 with Point 2 allows up to 5.
		return ResourceValidation( m_RemainPoint.GetPoint()+this.Point, text );
	}

	//======================================
	// 入力時処理
	//======================================
	/// <summary>
	/// 入力フィールドの入力デリゲート.
	/// </summary>
	private void PointInput(IKeyFocusable control) {
		// 入力文字を数値に変換
		int value;
		// A failed parse counts as 0.
		if(!int.TryParse(m_InputField.Text, out value)) {
			value = 0;
		}
		// 現ポイント値分ポイントを戻し、入力分ポイントを引く
		m_RemainPoint.AddPoint(this.Point);
		// The old points are returned before the new ones are taken, so the pool is not
		// double-counted; with Point 2, pool 3 and input 5, the pool goes to 5 and then to 0.
		this.Point = value;
		m_RemainPoint.SubPoint(this.Point);
	}
	// ------------------------------------------------------
	#endregion

	#region Private Field

	/** 初期パラメータ データ情報 */
	private int m_ParamBase = 0;
	/** 現在のランクでのパラメータ上昇値 データ情報 */
	private int m_ParamUp = 0;
	/** 残りポイント */
	private UnitEditStatusPointWindowScript.RemainPoint m_RemainPoint = null;
	/** 現在のポイント値(デフォルトはゼロ) */
	private int m_Point = 0;
	#endregion
}

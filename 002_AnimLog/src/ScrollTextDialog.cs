using UnityEngine;
using System;

/// <summary>
/// Dialog that shows the date lines first and then the message, one list item per line.
/// </summary>
public class ScrollTextDialog : MonoBehaviour
{

	// スクロールリストクラス。
	[SerializeField]
	protected UIScrollList m_ScrollList = null;

	// アローボタンクラス。
	[SerializeField]
	protected ArrowSliderScript m_ArrowSlider = null;

	// テキスト行のベースオブジェクト。
	[SerializeField]
	protected SystemText_Active2Script m_BaseText;

	// WindowがInstance化された時に保持するスクリプト。
	GenericWindow m_WindowScript;

	// 戻るキー登録を解除済みかどうか。
	bool m_BackReleased = false;

    /// <summary>
    /// デストラクタ
    /// </summary>
	void OnDestroy()
	{
		// 閉じるボタンのバックキー登録を解除
		ReleaseBackDelegate();
	}

	/// <summary>
	/// Undoes the back-key registration from Awake once, so each dialog leaves the back-key stack as it found it.
	/// </summary>
	void ReleaseBackDelegate()
	{
		if( m_BackReleased )
		{
			return;
		}
		m_BackReleased = true;
		QuitManager.UnregisterBackDelegate(TapClose);
		QuitManager.PopBackDelegate();
	}

    /// <summary>
    /// 初期化
    /// </summary>
	void Awake()
	{
		// キャンセルボタンへ戻るキーを関連付け
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapClose);
	}

    /// <summary>
    /// 生成関数。
    /// </summary>
    /// <param name="_pos_z">生成Z位置。</param>
    /// <returns>ScrollTextDialogクラス。</returns>
	public static ScrollTextDialog CreateDefaultInstance( float _pos_z )
	{
		UnityEngine.Object prefab = ResourceManager.Load("SIM/UI/ScrollTextDialog");
		if( null != prefab )
		{
			GameObject instance = UnityEngine.Object.Instantiate(prefab) as GameObject;
			if( (null != instance) )
			{
				// 座標を教えます。
				instance.transform.localPosition = new Vector3(0f, 0f, _pos_z);
				// クラスを持ってきます。
				ScrollTextDialog component = instance.GetComponent<ScrollTextDialog>();
				// Called before returning, so a caller never receives an instance without its
				// window.
				component.InitializeInstance();
				return component;
			}
		}
		return null;
	}

	/// <summary>
	/// 各所を初期化させます。
	/// </summary>
	public void InitializeInstance()
	{
		// rectはbaseのGenericWindowからBoxCollider2D。

		// 既存のウインドウ部分をインスタンスして持ってきます。
		m_WindowScript = GenericWindow.LoadPrefab();

		// Windowの開閉地点をBGにさせる(要は閉じるボタンと同義になります。)
		m_WindowScript.m_IsBgPlate = true;

		// Windowの閉じるボタンを活性化させます。
		m_WindowScript.m_IsCloseButton = true;
		
		// WindowのButtonタイプをNoneにさせます。
		m_WindowScript.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		
		// 上部のタイトルに文を渡していますが、不要なので空にしておきます。
		m_WindowScript.m_Text = string.Empty;
		// CloseButtonを持ってきます。
		UIButton close_button = m_WindowScript.m_CloseButtonObject.GetComponent<UIButton>();
		// 関数を追加削除もできるみたいですが、とりあえず
		// 関数を呼ぶのはマニュアルです。
		close_button.scriptWithMethodToInvoke = this;
		close_button.methodToInvoke = "TapClose";

		// 外枠当たり判定と、Gフレームの当たり判定を連動させます。(ScrollListのスクロール判定を揃えます。)
		m_WindowScript.LinkBoxCollider(m_OutsideArea, 0.1f);
	}

	/// <summary>
	/// テキストをリストに追加。
	/// </summary>
	/// <param name="_text">テキスト。</param>
	/// <param name="_timestamp">日付時間。</param>
	public void SetText(string _text, long _timestamp)
	{
		// 先ず初期化しておきましょう。
		m_ScrollList.ClearList(true);

		// 基本テキストを活性化させます。
		m_BaseText.gameObject.SetActive(true);
		// テキストを行（改行）単位にテキスト配列を作ります。
		
		// 日付時間を埋め込んだテキストを作ります。
		string date_text = MLTable.GetString(ML.SYSTEM_MESSAGE_BOX_TIME_LIMIT);
		// "[time]" in the table text is replaced by the medium-style date, and the text is split
		// on newlines so each part is one item.
		string[] date_lines = date_text.Replace("[time]", BundleInfo.GetSystemDate0( _timestamp, BundleInfo.DateStyle.MEDIUM )).Split('\n');
		// 日付時間をひたすら追加して行きます。
		foreach(string line in date_lines)
		{
			AddTextItem(line);
		}
		
		// "<BR>" counts as a line break too. Empty lines stay as empty items.
		string[] lines = _text.Replace("<BR>", "\n").Split('\n');
		// テキスト行をひたすら追加して行きます。
		foreach(string line in lines)
		{
			AddTextItem(line);
		}

		// アローボタンクラスでスクロールシステムの再調整をさせます。
		m_ArrowSlider.AdjustSlider();

		// クローンを作り終わったからベーステキスト行を非活性化させます。
		m_BaseText.gameObject.SetActive(false);
	}

	/// <summary>
	/// テキスト行（リスト元）を複製し、テキスト文道体を設定し、リストに追加。
	/// </summary>
	/// <param name="_text">テキスト文道体。</param>
	void AddTextItem( string _text )
	{
		// m_BaseText must be active here, or the clones start inactive; SetText turns it on and
		// off around the calls.
		UnityEngine.GameObject clone = (UnityEngine.Object.Instantiate(m_BaseText.gameObject) as UnityEngine.GameObject);
		SystemText_Active2Script clone_text =  clone.GetComponent<SystemText_Active2Script>();
		clone_text.Text = _text;

		// プレートと改行行をリストに追加。
		m_ScrollList.AddItem(clone);
	}

	/// <summary>
	/// 外枠領域当たり判定BoxCollider2D。(戻る行動とか入ってます)
	/// </summary>
	[SerializeField]
	protected BoxCollider2D m_OutsideArea = null;

    /// <summary>
    /// 閉じるボタン処理
    /// </summary>
	void TapClose()
	{
		// The window is detached before it is destroyed; this dialog is only deactivated, so
		// the back-key registration is undone here rather than waiting for OnDestroy.
		ReleaseBackDelegate();
		m_WindowScript.transform.parent = null;
		// Windowを閉じます。
		UnityEngine.Object.Destroy(m_WindowScript.gameObject);

		// 次回Instanceをする場合にそこから再取り回しさせる仕様を流用しますが
		// 処理担当がStaticな画面に結びつくことを阻止させるために
		// ゲームオブジェクトを非活性化させてインスタンスは閉じさせない方法を模索中。
		this.gameObject.SetActive(false);
	}
}

/*
 * Runs a sell confirmation window. Set fills the count, the crystal change and the optional rarity
 * and strength warnings. The OK, cancel and close handlers record the choice internally. Update
 * publishes that choice through Status only once 0.25 seconds have built up after it was recorded,
 * so a caller polling Status keeps seeing NONE until then. TapCancel is registered as the back
 * action in Start, and each handler unregisters it.
 */
using UnityEngine;
using System;

public class WareSellWindowScript : MonoBehaviour
{
	public enum STATUS{
		NONE = 0,	// 有効
		OK,
		CANCEL,
		CLOSE,
	}
	/// <summary>
	/// The value callers read through Status; it stays NONE until Update copies the recorded
	/// choice.
	/// </summary>
	protected STATUS m_Status = STATUS.NONE;	// 外部参照用
	private STATUS m_InnerStatus = STATUS.NONE;	// 内部用
	private float m_Timer = 0f;

	public SpriteText m_WarningStrengthText;
	public SpriteText m_WarningRareText;
	public SpriteText m_SellConfirmText;
	public SpriteText m_SellCrystalConfirmText;
	public SpriteText m_SellCrystalIncrementalText;

	public STATUS Status
	{
		get{ return m_Status; }
	}

	// Use this for initialization
	void Awake ()
	{
		m_WarningStrengthText.Text = string.Empty;
		m_WarningRareText.Text = string.Empty;

		m_Status = STATUS.NONE;
		m_InnerStatus = STATUS.NONE;
	}
	void Start()
	{
		QuitManager.RegisterBackDelegate( new System.Action( TapCancel ) );
	}

	//OKボタンが押されたらウインドウを閉じる
	private void TapOK()
	{
		QuitManager.UnregisterBackDelegate( new System.Action( TapCancel ) );
		m_InnerStatus = STATUS.OK;
	}
	
	//キャンセルボタンが押されたらウインドウを閉じる
	private void TapCancel()
	{
		QuitManager.UnregisterBackDelegate( new System.Action( TapCancel ) );
		m_InnerStatus = STATUS.CANCEL;
	}
	
	//✕ボタンが押されたら閉じる
	private void TapClose()
	{
		QuitManager.UnregisterBackDelegate( new System.Action( TapCancel ) );
		m_InnerStatus = STATUS.CLOSE;
	}

	//セットする文章を決めるだけ　成功
	public void Set( int count, int crystal, int crystalIncremental, bool rarity, bool strength )
	{
		// The sell count fills the message's ｛数値｝ placeholder.
		m_SellConfirmText.Text = MLTable.GetString(2442).Replace( "｛数値｝", count.ToString () );

		//「250クリスタを入手し、現在の所持クリスタは8668となります。」
		string strCryst = MLTable.GetString(2443);
		int nCrystPos = strCryst.IndexOf( "｛数値｝" );
		// Only the text before the placeholder is kept; the numbers go to a separate text, so
		// crystal 1000 with an increment of 250 shows "1000 → 1250" with the second number tagged
		// green.
		m_SellCrystalConfirmText.Text = strCryst.Substring( 0, nCrystPos );
		m_SellCrystalIncrementalText.Text = string.Format( "{0} → [#00ff00ff]{1}", crystal, crystal + crystalIncremental );

		if( rarity )
		{
			m_WarningRareText.Text = MLTable.GetString(2445);
		}
		else
		{
			m_WarningRareText.Text = string.Empty;
		}

		if( strength )
		{
			m_WarningStrengthText.Text = MLTable.GetString(2444);
		}
		else
		{
			m_WarningStrengthText.Text = string.Empty;
		}
	}

	void Update()
	{
		if( m_InnerStatus == STATUS.NONE )
		{
			return;
		}

		// The timer runs only once a choice exists and is never reset, so the published status
		// stays in place from then on.
		m_Timer += Time.deltaTime;
		if( m_Timer < 0.25f )
		{
			return;
		}

		m_Status = m_InnerStatus;
	}
}

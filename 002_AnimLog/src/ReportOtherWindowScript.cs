using UnityEngine;

/// <summary>
/// The window the report list opens over itself for a notice that has no battle to replay: an
/// alliance or field notice (types 3, 28) or a lord battle result (types 24, 25). It shows who
/// the notice is from, the time and the whole text. OK and Close (and the back key) call their
/// delegate, Mail hands the sender's name to DlgtOnMail; each removes the window once.
/// </summary>
[AddComponentMenu("")]
public class ReportOtherWindowScript : MonoBehaviour
{
	public delegate void Callback();
	public delegate void MailCallback( string target_username );

	public Callback							DlgtOnOK;
	public MailCallback						DlgtOnMail;
	public Callback							DlgtOnClose;

	// パーツ
	public SpriteText						m_UserName;
	public SpriteText						m_AllianceName;
	public SpriteText						m_TimeStamp;
	public SpriteText						m_Caption;
	public SpriteText						m_Text;
	public UIButton							m_OkButton;
	public UIButton							m_MailButton;
	public UIButton							m_CloseButton;

	// The sender, to whom Mail writes.
	private string							m_UserNameText	= string.Empty;
	// Set by the first button; later taps and the back key are ignored.
	private bool							m_Done			= false;

	private void Awake()
	{
		SetInvokeMethod( m_OkButton,    "TapOK"    );
		SetInvokeMethod( m_MailButton,  "TapMail"  );
		SetInvokeMethod( m_CloseButton, "TapClose" );

		// A new back-key level so the back key reaches this window first; OnDestroy removes it.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate( TapClose );
	}

	private void OnDestroy()
	{
		QuitManager.UnregisterBackDelegate( TapClose );
		QuitManager.PopBackDelegate();
	}

	private void SetInvokeMethod( UIButton button, string method )
	{
		if( button == null ) { return; }

		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke           = method;
	}

	/// <summary>
	/// 設定: an alliance or field notice reads its alliance part, a lord battle its battle part
	/// (the attacking side as the sender).
	/// </summary>
	public void SetInitData( SIM_ReportList.SIM_Report report )
	{
		string	alliance_name;
		string	caption;
		string	text;
		switch( report.type ) {
		case 24:						// 領主戦:勝利
		case 25:						// 領主戦:敗北
			m_UserNameText	= report.battle.attack.user_name;
			alliance_name	= report.battle.attack.alliance_name;
			caption			= report.battle.caption;
			text			= report.battle._string;
			break;

		default:						// 連盟・フィールド
			m_UserNameText	= report.alliance.from_user_name;
			alliance_name	= report.alliance.from_alliance_name;
			caption			= report.alliance.caption;
			text			= report.alliance._string;
			break;
		}

		if( m_UserName ) {
			m_UserName.Text = m_UserNameText;
		}
		if( m_AllianceName ) {
			m_AllianceName.Text = alliance_name;
		}
		if( m_TimeStamp ) {
			m_TimeStamp.Text = BundleInfo.GetSystemDateTime0( report.timestamp, BundleInfo.DateStyle.MEDIUM );
		}
		if( m_Caption ) {
			m_Caption.Text = HTMLUtility.ProcessNewLine( caption );
		}
		if( m_Text ) {
			m_Text.Text = HTMLUtility.ProcessNewLine( text );
		}
	}

	private bool Finish()
	{
		if( m_Done ) {
			return false;
		}
		m_Done = true;
		// The delegates run after this, so they may already count the window as gone.
		Destroy( gameObject );
		return true;
	}

	public void TapOK()
	{
		if( Finish() && DlgtOnOK != null ) {
			DlgtOnOK();
		}
	}

	public void TapMail()
	{
		if( Finish() && DlgtOnMail != null ) {
			DlgtOnMail( m_UserNameText );
		}
	}

	public void TapClose()
	{
		if( Finish() && DlgtOnClose != null ) {
			DlgtOnClose();
		}
	}
}

using System;
using UnityEngine;

/// <summary>
/// The simple log: the battle of a report as plain text in a window, without the animated
/// replay. It follows the replay's text: the battle start, the script's text lines under each
/// turn's heading, then the result. Lines that the replay turns into actions (summons, damage,
/// skills) need the replay's parser and are not listed.
/// </summary>
[AddComponentMenu("")]
public class ReportBattleLogPlayerScript : MonoBehaviour
{
	// パーツ
	public GameObject					m_Window;		// ログのウィンドウ
	public ReportTextAreaSystemScript	m_TextArea;		// ログの文章

	private bool m_bBack = false;

	/// <summary>
	/// Opens the window with the log of the given battle. The back key closes it again.
	/// </summary>
	public void Play( SIM_ReportBattleDetail detail )
	{
		if( m_Window ) {
			m_Window.SetActive( true );
		}
		if( !m_bBack ) {
			m_bBack = true;
			QuitManager.PushBackDelegate();
			QuitManager.RegisterBackDelegate( TapClose );
		}

		m_TextArea.Clear();
		m_TextArea.AddLine( MLTable.GetString( 3411 ), Color.yellow );	// 戦闘開始

		string[] lines = detail.battle_script.Split( new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries );
		for( int i = 0 ; i < lines.Length ; i++ ) {
			string[] arguments = lines[i].Split( new char[] { Report.SCRIPT_SPLIT_CODE }, StringSplitOptions.RemoveEmptyEntries );
			if( arguments.Length <= 0 ) {
				continue;
			}
			switch( arguments[0] ) {
			case "STRING":
				{
					string[] words = new string[arguments.Length - 1];
					for( int w = 1 ; w < arguments.Length ; w++ ) {
						words[w - 1] = arguments[w].Replace( "<BR>", "\n" );
					}
					m_TextArea.AddLine( string.Join( " ", words ), Color.white );
				}
				break;
			case "TURN":
				// TURN 0 n: ターン開始 (ターン0は見出しなし)
				if( arguments[1] == "0" && arguments[2] != "0" ) {
					m_TextArea.AddSpace();
					m_TextArea.AddLine( MLTable.GetString( 3415 ).Replace( "[VALUE_01]", arguments[2] ), Color.yellow );
				}
				break;
			}
		}

		// 結果
		m_TextArea.AddSpace();
		m_TextArea.AddLine( MLTable.GetString( 3414 ), Color.yellow );
		ReportParseResult.Parser parser = new ReportParseResult.Parser();
		ReportParseResult.ColorMessage[] list = parser.Parse( detail );
		if( list != null ) {
			for( int i = 0 ; i < list.Length ; i++ ) {
				if( list[i] == null ) {
					continue;
				}
				m_TextArea.AddLine( list[i].col == Color.white ? list[i].message : "  " + list[i].message, list[i].col );
			}
		}
		m_TextArea.ToTop();
	}

	private void TapClose()
	{
		if( m_bBack ) {
			m_bBack = false;
			QuitManager.UnregisterBackDelegate( TapClose );
			QuitManager.PopBackDelegate();
		}
		if( m_Window ) {
			m_Window.SetActive( false );
		}
	}

	private void OnDestroy()
	{
		if( m_bBack ) {
			m_bBack = false;
			QuitManager.UnregisterBackDelegate( TapClose );
			QuitManager.PopBackDelegate();
		}
	}
}

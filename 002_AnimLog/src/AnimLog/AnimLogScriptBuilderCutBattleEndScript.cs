/*
 * Builds the battle-end text cut by appending script actions to the cut passed to the constructor.
 * Build adds an optional telop, then a yellow heading, then timestamp and result lines when a
 * report context exists. It then adds the colored lines parsed from the battle detail and closes
 * with two spaces.
 */
using System.Text;
using UnityEngine;

namespace AnimLog {
/// <summary>
/// 戦闘終了処理 文章表示 メモリ制限版
/// </summary>
public class AnimLogScriptBuilderCutBattleEndScript : AnimLog.CutBuilder {

	/// <summary>
	/// Build reads this twice: once for its telop text and once when it hands the whole object to
	/// the report parser.
	/// </summary>
	protected SIM_ReportBattleDetail m_SimData;		///< 計算処理の結果
	
	/// <summary>
	/// イニシャライザ
	/// </summary>
	///
	public AnimLogScriptBuilderCutBattleEndScript( SIM_ReportBattleDetail detail , AnimLog.Script.Cut cut ) : base( 0 , cut , UnityEngine.Color.white ) {
		m_SimData = detail;
	}
	
	/// <summary>
	/// テキストを積む
	/// </summary>
	/// <param name="message">メッセージ</param>
	/// <param name="color">色</param>
	public void PushMessage( string message , UnityEngine.Color color ) {
		Script.Message cut = new Script.Message();
		cut.m_String = message;
		cut.m_Color = color;
		m_CurrentCut.m_Actions.Add(cut);
	}
	
	/// <summary>
	/// Unlike the base overloads, these take the color on each call instead of using m_Color, which
	/// the constructor sets to white.
	/// </summary>
	public void PushMessage( string message , string message2 , UnityEngine.Color color ) {
		Script.Message cut = new Script.Message();
		cut.m_String = message;
		cut.m_String2 = message2;
		cut.m_Color = color;
		m_CurrentCut.m_Actions.Add(cut);
	}
	
	/// <summary>
	/// コンバートを行う
	/// </summary>
	public override void Build() {
		// The telop action is added only when the text is non-null and non-empty, and it comes
		// before any message.
		if( m_SimData.telop != null && m_SimData.telop.Length > 0 ) {
			Script.Telop cut = new Script.Telop();
			cut.m_String = m_SimData.telop;
			m_CurrentCut.m_Actions.Add(cut);
		}
		string message;
		// 文章
		PushParagraph();
		message = MLTable.GetString( 3414 );
		PushMessage( message , Color.yellow );
		// 戦闘終了時の文字列
		if( ReportContextScript.Current != null ) {
			PushMessage( Report.TimeStampText() , Color.white );
			PushMessage( Report.ResultText() ,Color.white );
		}
		// 流す
		ReportParseResult.Parser parser = new ReportParseResult.Parser();
		ReportParseResult.ColorMessage[] list = parser.Parse(m_SimData);
		parser = null;
		// A null parse result returns at once, so the two closing spaces are not pushed either.
		if( list == null ) {
			return;
		}
		for( int i = 0 ; i < list.Length ; i ++ ) {
			if( list[i] == null ) {
				continue;
			}
			// A white entry starts a new paragraph and then indents, so the non-white entries
			// after it sit under it. For example, white, red, red gives one paragraph, an indent
			// and two red lines.
			if( list[i].col == Color.white ) {
				PushParagraph();
				PushMessage(list[i].message,list[i].col);
				PushIndent();
			}
			else {
				PushMessage(list[i].message,list[i].col);
			}
		}
		// Two spaces end the text, but only when the parser returned a list.
		PushSpace();
		PushSpace();
	}
}
}

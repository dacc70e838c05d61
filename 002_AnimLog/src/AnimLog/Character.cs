/*
 * Holds one character named by the battle script. The string setters parse script arguments into
 * the ID, side and formation position. GetName builds a display name from those fields and from
 * the two shared commander names, which need to be set before a commander's name is asked for.
 */
using System;

namespace AnimLog
{
	/** 戦闘スクリプト上のキャラクター（ID・陣営・陣形位置） */
	public class Character
	{
		/** 攻撃側・防衛側の指揮官名（レポートから設定され、全キャラクターで共有） */
		public static string		m_CmdAttack;
		public static string		m_CmdDefense;

		/** 指揮官の位置 */
		public const int			COMMANDER_POS = 999;

		public int					m_ID;
		public Report.BTL_SIDE_KIND	m_Side;
		/** 陣形のビットマスク（前列 1,2,4 後列 8,16,32）、指揮官は 999 */
		public int					m_Pos;
		/** 設定されていればモンスター名の代わりに表示する名前 */
		public string				m_Name;

		/** スクリプトの文字列引数を数値に変換して設定する（数値でなければ FormatException） */
		public string ID
		{
			set { m_ID = int.Parse( value ); }
		}

		/** 0:攻撃側 1:防衛側（範囲外は 0 か 1 に丸める） */
		public string Side
		{
			set {
				int side = int.Parse( value );
				// Example: "2" becomes 1 and "-1" becomes 0, so any number ends up as one of the
				// two sides.
				side = Math.Max( side, 0 );
				side = Math.Min( side, 1 );
				m_Side = (Report.BTL_SIDE_KIND)side;
			}
		}

		public string Position
		{
			set { m_Pos = int.Parse( value ); }
		}

		/** 表示名：名前の指定があればそれ、指揮官の位置なら陣営の指揮官名、それ以外はモンスター名 */
		public string GetName()
		{
			if ( !string.IsNullOrEmpty( m_Name ) )
			{
				return m_Name;
			}
			if ( m_Pos == COMMANDER_POS )
			{
				return ( m_Side == Report.BTL_SIDE_KIND.ATTACK ) ? m_CmdAttack : m_CmdDefense;
			}
			// This is reached only when no name is set and the character is not in the commander's
			// position.
			return AppGlobal.GetMonster( m_ID ).name;
		}
	}
}

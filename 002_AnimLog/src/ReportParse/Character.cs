/*
 * Models the actors named in a battle report. String setters parse report fields into the integer
 * ID, side and position, and each subclass turns these into a display name. Monster looks up
 * awakening level and edition in the report context by side and position. Commander returns names
 * kept in static fields, and Ballista is fixed to the defense side.
 */
using System;



namespace ReportParse
{
	public abstract class Character
	{
		protected Character()
		{
		}

		public int m_ID;
		public string ID
		{
			set {
				m_ID = int.Parse( value );
			}
		}

		public Report.BTL_SIDE_KIND m_Side;
		public string Side
		{
			set {
				// A side outside 0..1 is clamped, e.g. 5 becomes 1 and -3 becomes 0; non-numeric
				// text makes int.Parse throw.
				int side = int.Parse( value );
				side = Math.Max( side, 0 );
				side = Math.Min( side, 1 );
				m_Side = (Report.BTL_SIDE_KIND)side;
			}
		}

		public abstract string GetNameString();

		public string GetString()
		{
			string str = string.Format( "{0}", GetNameString() );
			return str;
		}
	}

	public class Monster : Character
	{
		public int m_Position;

		public Monster()
			: base()
		{
		}
		public string Position
		{
			set {
				m_Position = int.Parse( value );
			}
		}
		public override string GetNameString()
		{
			int lev_awake = 0;
			int edition_type = 0;
			SIM_ReportBattleDetail.SIM_BattleMonster monster = ReportContextScript.GetMonster( m_Side, m_Position );
			// With no matching monster in the context, the name is built with awake level and
			// edition 0.
			if( monster != null ){
				lev_awake = monster.lev_awake;
				edition_type = monster.edition_type;
			}
			return Report.GetMonsterName( m_ID, lev_awake, edition_type );
	    }
	}

	public class Commander : Character
	{
		static public string m_AttackName;
		static public string m_DefenseName;


		public Commander()
			: base()
		{
		}

		public override string GetNameString()
		{
			// The names are static and shared by every Commander, so they must be set before any
			// name is asked for.
			if( m_Side == Report.BTL_SIDE_KIND.ATTACK ){
				return m_AttackName;
			}else{
				return m_DefenseName;
			}
	    }
	}

	public class Ballista : Character
	{
		public Ballista()
		{
			m_ID = 0;
			m_Side = Report.BTL_SIDE_KIND.DEFENSE;
		}

		public override string GetNameString()
		{
            return MLTable.GetString(3464);
	    }
	}
}

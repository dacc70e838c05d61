using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// M-LV-UP id side position level: a monster reached a new level.
	/// </summary>
	public class Sentence_M_LV_UP : SentenceBase
	{
		public override string Code() { return "M-LV-UP"; }

		public override ColorMessage Convert( string[] arguments )
		{
			ReportParse.Monster monster = new ReportParse.Monster();
			monster.ID = arguments[1];
			monster.Side = arguments[2];
			monster.Position = arguments[3];
			return new ColorMessage( string.Format( "{0} Lv UP! Lv {1}", monster.GetString(), arguments[4] ), Color.yellow );
		}
	}
}

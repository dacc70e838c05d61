using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// C-LV-UP id side level: a commander reached a new level.
	/// </summary>
	public class Sentence_C_LV_UP : SentenceBase
	{
		public override string Code() { return "C-LV-UP"; }

		public override ColorMessage Convert( string[] arguments )
		{
			ReportParse.Commander commander = new ReportParse.Commander();
			commander.ID = arguments[1];
			commander.Side = arguments[2];
			return new ColorMessage( string.Format( "{0} Lv UP! Lv {1}", commander.GetString(), arguments[3] ), Color.yellow );
		}
	}
}

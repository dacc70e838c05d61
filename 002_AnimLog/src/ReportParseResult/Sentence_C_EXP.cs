using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// C-EXP id side exp: the experience a commander gained.
	/// </summary>
	public class Sentence_C_EXP : SentenceBase
	{
		public override string Code() { return "C-EXP"; }

		public override ColorMessage Convert( string[] arguments )
		{
			ReportParse.Commander commander = new ReportParse.Commander();
			commander.ID = arguments[1];
			commander.Side = arguments[2];
			return new ColorMessage( string.Format( "{0} EXP +{1}", commander.GetString(), arguments[3] ), Color.cyan );
		}
	}
}

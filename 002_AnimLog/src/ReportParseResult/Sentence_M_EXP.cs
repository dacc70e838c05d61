using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// M-EXP id side position exp: the experience a monster gained.
	/// </summary>
	public class Sentence_M_EXP : SentenceBase
	{
		public override string Code() { return "M-EXP"; }

		public override ColorMessage Convert( string[] arguments )
		{
			ReportParse.Monster monster = new ReportParse.Monster();
			monster.ID = arguments[1];
			monster.Side = arguments[2];
			monster.Position = arguments[3];
			return new ColorMessage( string.Format( "{0} EXP +{1}", monster.GetString(), arguments[4] ), Color.cyan );
		}
	}
}

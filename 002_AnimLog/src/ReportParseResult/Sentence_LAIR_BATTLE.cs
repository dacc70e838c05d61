using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// LAIR_BATTLE: the battle against a lair. The line says nothing of who won; the message follows
	/// the player's result, which Parser.Parse sets before each report.
	/// </summary>
	public class Sentence_LAIR_BATTLE : SentenceBase
	{
		/// <summary>
		/// Static, so every line shows the result set by the most recent Parser.Parse call.
		/// </summary>
		static public Report.BTL_END_RESULT Result;

		public override string Code() { return "LAIR_BATTLE"; }

		public override ColorMessage Convert( string[] arguments )
		{
			switch( Result ){
			case Report.BTL_END_RESULT.WIN:		return new ColorMessage( "The lair was defeated.", Color.white );
			case Report.BTL_END_RESULT.LOSE:	return new ColorMessage( "The lair could not be defeated.", Color.white );
			default:							return new ColorMessage( "The battle with the lair was drawn.", Color.white );
			}
		}
	}
}

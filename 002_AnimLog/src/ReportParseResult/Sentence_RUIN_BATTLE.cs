using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// RUIN_BATTLE: the battle against a ruin. The line says nothing of who won; the message follows
	/// the player's result, which Parser.Parse sets before each report.
	/// </summary>
	public class Sentence_RUIN_BATTLE : SentenceBase
	{
		/// <summary>
		/// Static, so every line shows the result set by the most recent Parser.Parse call.
		/// </summary>
		static public Report.BTL_END_RESULT Result;

		public override string Code() { return "RUIN_BATTLE"; }

		public override ColorMessage Convert( string[] arguments )
		{
			switch( Result ){
			case Report.BTL_END_RESULT.WIN:		return new ColorMessage( "The ruin was defeated.", Color.white );
			case Report.BTL_END_RESULT.LOSE:	return new ColorMessage( "The ruin could not be defeated.", Color.white );
			default:							return new ColorMessage( "The battle with the ruin was drawn.", Color.white );
			}
		}
	}
}

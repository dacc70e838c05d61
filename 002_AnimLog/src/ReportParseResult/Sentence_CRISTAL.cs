using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// CRISTAL amount: the Crystal the player gained (a negative amount: lost) in the battle.
	/// </summary>
	public class Sentence_CRISTAL : SentenceBase
	{
		public override string Code() { return "CRISTAL"; }

		public override ColorMessage Convert( string[] arguments )
		{
			return AmountMessage( "Crystal", arguments[1] );
		}
	}
}

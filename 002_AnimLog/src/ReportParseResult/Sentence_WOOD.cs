using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// WOOD amount: the Wood the player gained (a negative amount: lost) in the battle.
	/// </summary>
	public class Sentence_WOOD : SentenceBase
	{
		public override string Code() { return "WOOD"; }

		public override ColorMessage Convert( string[] arguments )
		{
			return AmountMessage( "Wood", arguments[1] );
		}
	}
}

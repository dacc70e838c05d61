using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// STONE amount: the Stone the player gained (a negative amount: lost) in the battle.
	/// </summary>
	public class Sentence_STONE : SentenceBase
	{
		public override string Code() { return "STONE"; }

		public override ColorMessage Convert( string[] arguments )
		{
			return AmountMessage( "Stone", arguments[1] );
		}
	}
}

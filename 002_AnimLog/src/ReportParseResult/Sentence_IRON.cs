using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// IRON amount: the Iron the player gained (a negative amount: lost) in the battle.
	/// </summary>
	public class Sentence_IRON : SentenceBase
	{
		public override string Code() { return "IRON"; }

		public override ColorMessage Convert( string[] arguments )
		{
			return AmountMessage( "Iron", arguments[1] );
		}
	}
}

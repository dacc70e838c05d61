using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// DP amount: the DP the player gained (a negative amount: lost) in the battle.
	/// </summary>
	public class Sentence_DP : SentenceBase
	{
		public override string Code() { return "DP"; }

		public override ColorMessage Convert( string[] arguments )
		{
			return AmountMessage( "DP", arguments[1] );
		}
	}
}

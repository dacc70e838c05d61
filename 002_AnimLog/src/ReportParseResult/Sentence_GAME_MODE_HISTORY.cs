using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// GAME_MODE_HISTORY: the world is in its history period: no land changes hands.
	/// </summary>
	public class Sentence_GAME_MODE_HISTORY : SentenceBase
	{
		public override string Code() { return "GAME_MODE_HISTORY"; }

		public override ColorMessage Convert( string[] arguments )
		{
			return new ColorMessage( "The world is in its history period; no land changes hands.", Color.white );
		}
	}
}

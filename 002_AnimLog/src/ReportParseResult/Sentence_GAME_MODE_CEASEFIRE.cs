using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// GAME_MODE_CEASEFIRE: a ceasefire is in force: no land changes hands.
	/// </summary>
	public class Sentence_GAME_MODE_CEASEFIRE : SentenceBase
	{
		public override string Code() { return "GAME_MODE_CEASEFIRE"; }

		public override ColorMessage Convert( string[] arguments )
		{
			return new ColorMessage( "A ceasefire is in force; no land changes hands.", Color.white );
		}
	}
}

using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// INSUF_RULE: the player's rule does not reach far enough to take the land.
	/// </summary>
	public class Sentence_INSUF_RULE : SentenceBase
	{
		public override string Code() { return "INSUF_RULE"; }

		public override ColorMessage Convert( string[] arguments )
		{
			return new ColorMessage( "Not enough rule to take the land.", Color.white );
		}
	}
}

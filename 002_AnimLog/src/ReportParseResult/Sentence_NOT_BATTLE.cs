using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// NOT_BATTLE: no battle took place: nobody stood on the land.
	/// </summary>
	public class Sentence_NOT_BATTLE : SentenceBase
	{
		public override string Code() { return "NOT_BATTLE"; }

		public override ColorMessage Convert( string[] arguments )
		{
			return new ColorMessage( "No battle took place.", Color.white );
		}
	}
}

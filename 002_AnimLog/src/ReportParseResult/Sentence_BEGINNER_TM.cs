using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// BEGINNER_TM: the target is still in its beginner's protection time.
	/// </summary>
	public class Sentence_BEGINNER_TM : SentenceBase
	{
		public override string Code() { return "BEGINNER_TM"; }

		public override ColorMessage Convert( string[] arguments )
		{
			return new ColorMessage( "The target is under beginner protection.", Color.white );
		}
	}
}

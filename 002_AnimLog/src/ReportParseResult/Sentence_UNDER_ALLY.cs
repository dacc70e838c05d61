using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// UNDER_ALLY: the land belongs to an ally and was not attacked.
	/// </summary>
	public class Sentence_UNDER_ALLY : SentenceBase
	{
		public override string Code() { return "UNDER_ALLY"; }

		public override ColorMessage Convert( string[] arguments )
		{
			return new ColorMessage( "The land belongs to an ally.", Color.white );
		}
	}
}

using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// PROTECTION: the target is under protection and could not be attacked.
	/// </summary>
	public class Sentence_PROTECTION : SentenceBase
	{
		public override string Code() { return "PROTECTION"; }

		public override ColorMessage Convert( string[] arguments )
		{
			return new ColorMessage( "The target is under protection.", Color.white );
		}
	}
}

using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// NEXT: the troops go on to the next battle.
	/// </summary>
	public class Sentence_NEXT : SentenceBase
	{
		public override string Code() { return "NEXT"; }

		public override ColorMessage Convert( string[] arguments )
		{
			return new ColorMessage( "The troops go on to the next battle.", Color.white );
		}
	}
}

using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// BESIEGED: the castle is under siege, so the land was not taken.
	/// </summary>
	public class Sentence_BESIEGED : SentenceBase
	{
		public override string Code() { return "BESIEGED"; }

		public override ColorMessage Convert( string[] arguments )
		{
			return new ColorMessage( "The castle is under siege.", Color.white );
		}
	}
}

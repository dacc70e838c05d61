using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// REIGN: the attacker now reigns over the land.
	/// </summary>
	public class Sentence_REIGN : SentenceBase
	{
		public override string Code() { return "REIGN"; }

		public override ColorMessage Convert( string[] arguments )
		{
			return new ColorMessage( "Now reigns over the land.", Color.white );
		}
	}
}

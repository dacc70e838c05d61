using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// MAINTENANCE: the battle was not fought because of maintenance.
	/// </summary>
	public class Sentence_MAINTENANCE : SentenceBase
	{
		public override string Code() { return "MAINTENANCE"; }

		public override ColorMessage Convert( string[] arguments )
		{
			return new ColorMessage( "Not carried out because of maintenance.", Color.white );
		}
	}
}

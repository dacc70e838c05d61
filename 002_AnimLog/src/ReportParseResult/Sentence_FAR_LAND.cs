using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// FAR_LAND: the land is too far from the player's own land to be taken.
	/// </summary>
	public class Sentence_FAR_LAND : SentenceBase
	{
		public override string Code() { return "FAR_LAND"; }

		public override ColorMessage Convert( string[] arguments )
		{
			return new ColorMessage( "The land is too far away to be taken.", Color.white );
		}
	}
}

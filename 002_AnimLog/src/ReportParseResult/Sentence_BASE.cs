using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// BASE x y: the attacker took the base at the given coordinates.
	/// </summary>
	public class Sentence_BASE : SentenceBase
	{
		public override string Code() { return "BASE"; }

		public override ColorMessage Convert( string[] arguments )
		{
			return new ColorMessage( string.Format( "Took the base at ({0}, {1})", arguments[1], arguments[2] ), Color.white );
		}
	}
}

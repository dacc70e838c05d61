using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// SUP name...: a side was reinforced by the named player's troops.
	/// </summary>
	public class Sentence_SUP : SentenceBase
	{
		public override string Code() { return "SUP"; }

		public override ColorMessage Convert( string[] arguments )
		{
			string[] words = new string[arguments.Length - 1];
			System.Array.Copy( arguments, 1, words, 0, words.Length );
			return new ColorMessage( string.Format( "Reinforced by {0}", string.Join( " ", words ) ), Color.cyan );
		}
	}
}

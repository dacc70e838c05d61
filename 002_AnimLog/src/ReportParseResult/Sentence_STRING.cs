using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// STRING text...: a line of free text. The words after the code are joined with single
	/// spaces, and each "&lt;BR&gt;" becomes a new line.
	/// </summary>
	public class Sentence_STRING : SentenceBase
	{
		public override string Code() { return "STRING"; }

		public override ColorMessage Convert( string[] arguments )
		{
			string[] words = new string[arguments.Length - 1];
			for( int i=1 ; i<arguments.Length ; i++ ){
				words[i - 1] = arguments[i].Replace( "<BR>", "\n" );
			}
			return new ColorMessage( string.Join( " ", words ), Color.white );
		}
	}
}

using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// One kind of line of a battle report's result text ("CODE arg..."). The parser finds the
	/// sentence by the line's first word (Code) and hands it the split line, the code itself at
	/// index 0, to turn into a message.
	/// </summary>
	public abstract class SentenceBase
	{
		// 行の先頭の単語
		public abstract string Code();

		/// <summary>
		/// The message for the line, or null when the line shows nothing.
		/// </summary>
		public abstract ColorMessage Convert( string[] arguments );

		/// <summary>
		/// A gained (green) or lost (red) amount after its label, for example "Wood +120".
		/// </summary>
		protected static ColorMessage AmountMessage( string label, string value )
		{
			int amount = int.Parse( value );
			if( amount < 0 ){
				return new ColorMessage( string.Format( "{0} {1}", label, amount ), Color.red );
			}
			return new ColorMessage( string.Format( "{0} +{1}", label, amount ), Color.green );
		}
	}
}

using UnityEngine;

namespace ReportParseResult
{
	/// <summary>
	/// One line of a battle report's result text, ready to show: the text and its colour. White
	/// lines head a paragraph; coloured lines are the details under it.
	/// </summary>
	public class ColorMessage
	{
		public string	message;	// 表示する文章
		public Color	col;		// 文字色

		public ColorMessage( string message, Color col )
		{
			this.message = message;
			this.col = col;
		}
	}
}

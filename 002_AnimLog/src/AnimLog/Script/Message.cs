/*
 * Script data for one subtitle line; all three strings default to empty and the colour defaults to
 * white.
 */
using UnityEngine;

namespace AnimLog.Script
{
	/** 字幕に出す１行：２つ目・３つ目の文字列があれば段組みで表示する */
	public class Message : BaseAction
	{
		public string	m_String	= string.Empty;
		public string	m_String2	= string.Empty;
		public string	m_String3	= string.Empty;
		public Color	m_Color		= Color.white;
	}
}

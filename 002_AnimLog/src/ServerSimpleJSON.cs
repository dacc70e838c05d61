/*
 * Turns a JSON text into plain .NET values by recursive descent over one string and one shared
 * read position. parse resets the position and calls parseValue. parseValue looks at the next
 * non-space character and hands off to the object, array, string, literal or number reader. Those
 * readers call parseValue again for nested values, and each leaves m_pos just past what it read.
 * Bad input stops the whole parse with a FormatException that carries the position reached.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// Small JSON reader for server replies. Objects become Dictionary&lt;string,object&gt;, arrays
/// List&lt;object&gt;, numbers long (or int when useLong is false) or double, true/false bool and
/// null null.
/// </summary>
public class ServerSimpleJSON
{
	private string	m_json;		// 解析対象
	private int		m_pos;		// 読み込み位置
	private bool	m_useLong;	// 整数をlongで返すか

	public ServerSimpleJSON(string json, bool useLong)
	{
		// A null text is read as empty, so parse throws "unexpected end" rather than a null
		// reference exception.
		m_json = (json != null) ? json : string.Empty;
		m_pos = 0;
		m_useLong = useLong;
	}

	/// <summary>
	/// Parses the text as one top-level object. Throws FormatException on bad text or when the
	/// top level is not an object.
	/// </summary>
	public Dictionary<string, object> parse()
	{
		// Resetting the position lets one instance parse its text again; each reader expects m_pos
		// to start at its own value.
		m_pos = 0;
		object value = parseValue();
		skipSpace();
		// Rejects text after one complete value, such as {} {} or {"a":1}x.
		if (m_pos < m_json.Length) {
			throw error("unexpected text after the value");
		}
		var dic = value as Dictionary<string, object>;
		if (dic == null) {
			throw error("the reply is not a JSON object");
		}
		return dic;
	}

	private FormatException error(string mes)
	{
		return new FormatException("JSON: " + mes + " at " + m_pos);
	}

	private void skipSpace()
	{
		while (m_pos < m_json.Length && char.IsWhiteSpace(m_json[m_pos])) {
			m_pos++;
		}
	}

	private object parseValue()
	{
		skipSpace();
		if (m_pos >= m_json.Length) {
			throw error("unexpected end");
		}
		char c = m_json[m_pos];
		switch (c) {
		case '{':	return parseObject();
		case '[':	return parseArray();
		case '"':	return parseString();
		case 't':	expectWord("true");		return true;
		case 'f':	expectWord("false");	return false;
		case 'n':	expectWord("null");		return null;
		default:
			if (c == '-' || (c >= '0' && c <= '9')) {
				return parseNumber();
			}
			throw error("unexpected character '" + c + "'");
		}
	}

	private void expectWord(string word)
	{
		// CompareOrdinal compares only what is left of the text, so "tru" at the end fails here.
		// "trueX" passes, and the enclosing reader then rejects the X.
		if (string.CompareOrdinal(m_json, m_pos, word, 0, word.Length) != 0) {
			throw error("expected " + word);
		}
		m_pos += word.Length;
	}

	private Dictionary<string, object> parseObject()
	{
		var dic = new Dictionary<string, object>();
		m_pos++;	// {
		skipSpace();
		// An empty object returns at once. Otherwise the loop requires a key after each comma, so
		// {"a":1,} fails with "expected a key".
		if (m_pos < m_json.Length && m_json[m_pos] == '}') {
			m_pos++;
			return dic;
		}
		while (true) {
			skipSpace();
			if (m_pos >= m_json.Length || m_json[m_pos] != '"') {
				throw error("expected a key");
			}
			string key = parseString();
			skipSpace();
			if (m_pos >= m_json.Length || m_json[m_pos] != ':') {
				throw error("expected ':'");
			}
			m_pos++;
			// A repeated key keeps only its last value.
			dic[key] = parseValue();
			skipSpace();
			if (m_pos >= m_json.Length) {
				throw error("unexpected end in object");
			}
			if (m_json[m_pos] == ',') {
				m_pos++;
				continue;
			}
			if (m_json[m_pos] == '}') {
				m_pos++;
				return dic;
			}
			throw error("expected ',' or '}'");
		}
	}

	private List<object> parseArray()
	{
		var list = new List<object>();
		m_pos++;	// [
		skipSpace();
		// Works like objects: [] returns an empty list, and [1,] fails because parseValue meets
		// ']'.
		if (m_pos < m_json.Length && m_json[m_pos] == ']') {
			m_pos++;
			return list;
		}
		while (true) {
			list.Add(parseValue());
			skipSpace();
			if (m_pos >= m_json.Length) {
				throw error("unexpected end in array");
			}
			if (m_json[m_pos] == ',') {
				m_pos++;
				continue;
			}
			if (m_json[m_pos] == ']') {
				m_pos++;
				return list;
			}
			throw error("expected ',' or ']'");
		}
	}

	private string parseString()
	{
		var sb = new StringBuilder();
		m_pos++;	// "
		while (true) {
			if (m_pos >= m_json.Length) {
				throw error("unterminated string");
			}
			char c = m_json[m_pos++];
			if (c == '"') {
				return sb.ToString();
			}
			if (c != '\\') {
				sb.Append(c);
				continue;
			}
			if (m_pos >= m_json.Length) {
				throw error("unterminated escape");
			}
			char e = m_json[m_pos++];
			switch (e) {
			case '"':	sb.Append('"');		break;
			case '\\':	sb.Append('\\');	break;
			case '/':	sb.Append('/');		break;
			case 'b':	sb.Append('\b');	break;
			case 'f':	sb.Append('\f');	break;
			case 'n':	sb.Append('\n');	break;
			case 'r':	sb.Append('\r');	break;
			case 't':	sb.Append('\t');	break;
			// Four hex digits become one UTF-16 char; a surrogate pair written as two escapes is
			// rebuilt by appending both halves.
			case 'u':
				if (m_pos + 4 > m_json.Length) {
					throw error("bad \\u escape");
				}
				int code;
				if (!int.TryParse(m_json.Substring(m_pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code)) {
					throw error("bad \\u escape");
				}
				sb.Append((char)code);
				m_pos += 4;
				break;
			default:
				throw error("bad escape");
			}
		}
	}

	private object parseNumber()
	{
		int start = m_pos;
		// The scan accepts digits and the characters . e E + - in any order and leaves the order
		// checks to the TryParse calls below.
		bool isReal = false;
		if (m_json[m_pos] == '-') {
			m_pos++;
		}
		while (m_pos < m_json.Length) {
			char c = m_json[m_pos];
			if (c >= '0' && c <= '9') {
				m_pos++;
			}
			else if (c == '.' || c == 'e' || c == 'E' || c == '+' || c == '-') {
				isReal = true;
				m_pos++;
			}
			else {
				break;
			}
		}
		string s = m_json.Substring(start, m_pos - start);
		// Worked cases: "42" gives long 42, or int 42 when m_useLong is false. "3000000000" stays
		// long in both modes. "1.5e3" is real and gives double 1500. "99999999999999999999"
		// overflows long and falls through to double. A lone "-" fails both parses and throws.
		if (!isReal) {
			long l;
			if (long.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l)) {
				if (!m_useLong && int.MinValue <= l && l <= int.MaxValue) {
					return (int)l;
				}
				return l;
			}
		}
		double d;
		if (!double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) {
			throw error("bad number '" + s + "'");
		}
		return d;
	}
}

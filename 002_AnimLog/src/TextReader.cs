/*
 * Reads all text from a stream or byte array at construction and closes the source, then hands out
 * comma-terminated tokens in order, parsing each as the requested type; it reads the format that
 * TextWriter produces.
 */
using System;
using System.IO;

public class TextReader
{
		private int m_iPos;
		private string m_stData;
		
		public TextReader(System.IO.Stream stream)
		{
			StreamReader sr = new StreamReader(stream);
			m_stData = sr.ReadToEnd();
			stream.Close();
			m_iPos = 0;
		}
		
		public TextReader(byte[] buffer)
		{
			Stream st = new MemoryStream(buffer);
			StreamReader sr = new StreamReader(st);
			m_stData = sr.ReadToEnd();
			st.Close();
			m_iPos = 0;
		}
		
		public void Close()
		{
			m_stData = null;
		}
		
		private string GetToken()
		{
			int oldPos, length;
			oldPos = m_iPos;
			// Every token, the last one included, must end with a comma; for "3,ab," ReadInt32
			// returns 3 and ReadString then returns "ab".
			m_iPos = m_stData.IndexOf(',', m_iPos);
			length = m_iPos - oldPos;
			string ret = m_stData.Substring(oldPos, length);
			m_iPos++;//カンマの直後から読み込むように
			return ret;
		}
		
		public byte ReadByte()
		{
			return Byte.Parse(GetToken());
		}
		
		public sbyte ReadSByte() {
			return SByte.Parse(GetToken());
		}
		
		public short ReadInt16()
		{
			return Int16.Parse(GetToken());
		}
		
		public ushort ReadUInt16()
		{
			return UInt16.Parse(GetToken());
		}
		
		public int ReadInt32()
		{
			return Int32.Parse(GetToken());
		}
		
		public float ReadFloat()
		{
			return Single.Parse(GetToken());
		}
		
		public string ReadString()
		{
			return GetToken();
		}
}

/*
 * Writes values as text to a UTF-8 file, overwriting any existing file, and puts a comma after
 * each value so TextReader can split them back apart. Close flushes and releases the file and can
 * be called more than once.
 */
using System;
using System.IO;
using System.Text;

public class TextWriter {
		
		private System.IO.StreamWriter m_stream;
		
		public TextWriter(string filename)
		{
			m_stream = new System.IO.StreamWriter(filename, false, Encoding.UTF8);
		}
		
		public void Close()
		{
			if (m_stream != null)
			{
				m_stream.Close();
				m_stream = null;
			}
		}
		
		public void WriteByte(Byte val)
		{
			m_stream.Write(val);
			WriteCannma();
		}
		
		public void WriteSByte(SByte val) {
			m_stream.Write(val);
			WriteCannma();
		}
		
		public void WriteInt16(Int16 val)
		{
			m_stream.Write(val);
			WriteCannma();
		}
		
		public void WriteUInt16(UInt16 val)
		{
			m_stream.Write(val);
			WriteCannma();
		}
		
		public void WriteInt32(Int32 val)
		{
			m_stream.Write(val);
			WriteCannma();
		}

		public void WriteFloat(float val)
		{
			m_stream.Write(val);
			WriteCannma();
		}
		
		public void WriteString(String val)
		{
			m_stream.Write(val);
			WriteCannma();
		}
		
		/// <summary>
		/// Every Write method ends with this call, so the output always ends in a comma.
		/// </summary>
		public void WriteCannma()
		{
			m_stream.Write(",");
		}
}

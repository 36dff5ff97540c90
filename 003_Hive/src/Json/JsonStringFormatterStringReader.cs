/*
 * Serves characters from a string to JsonStringFormatter, with a position that the formatter steps
 * back and restores for lookahead. At the end ReadChar returns false and PeekChar returns NUL, and
 * Position is not range-checked.
 */
namespace Hive.Json
{
	internal class JsonStringFormatterStringReader : IJsonStringFormatterReader
	{
		private string _buffer;
		private int _pos;
		
		public JsonStringFormatterStringReader(string s)
		{
			_buffer = s;
			_pos = 0;
		}

		public int Position
		{
			get { return _pos; }
			set { _pos = value; }
		}

		public void MovePositionBy(int delta)
		{
			_pos += delta;
		}

		public bool ReadChar(out char c)
		{
			if (_pos >= _buffer.Length)
			{
				c = '\0';
				return false;
			}

			c = _buffer[_pos];
			_pos++;
			return true;
		}

		public char PeekChar()
		{
			if (_pos >= _buffer.Length)
				return '\0';

			return _buffer[_pos];
		}

		public void Close()
		{
			_buffer = null;
		}
	}
}

using System.IO;
using System.Text;

namespace Hive.Json
{
	/// <summary>
	/// Writes UTF-8 text without a byte order mark. Close flushes the text to the stream and leaves
	/// the stream open; it belongs to the caller.
	/// </summary>
	internal class JsonStringFormatterStreamWriter : IJsonStringFormatterWriter
	{
		private StreamWriter _writer;

		public JsonStringFormatterStreamWriter(Stream stream)
		{
			_writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, true);
		}

		public void Write(char c)
		{
			_writer.Write(c);
		}

		public void Close()
		{
			_writer.Dispose();
			_writer = null;
		}
	}
}

/*
 * Collects formatter output in a StringBuilder; ToString must be read before Close, which drops
 * the builder.
 */
using System.Text;

namespace Hive.Json
{
	internal class JsonStringFormatterStringWriter : IJsonStringFormatterWriter
	{
		private StringBuilder _writer;
		
		public JsonStringFormatterStringWriter()
		{
			_writer = new StringBuilder(); 
		}

		public void Write(char c)
		{
			_writer.Append(c);
		}

		public override string ToString()
		{
			return _writer.ToString();
		}

		public void Close()
		{
			_writer = null;
		}
	}
}

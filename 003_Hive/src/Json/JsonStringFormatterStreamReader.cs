using System.IO;

namespace Hive.Json
{
	/// <summary>
	/// Reads the whole stream as UTF-8 text up front, so Position may be set freely for backtracking
	/// as with a string. The stream stays open; it belongs to the caller.
	/// </summary>
	internal class JsonStringFormatterStreamReader : JsonStringFormatterStringReader
	{
		public JsonStringFormatterStreamReader(Stream stream)
			: base(new StreamReader(stream).ReadToEnd())
		{
		}
	}
}

/*
 * Converts between JSON text and a JsonNode tree in both directions. Deserialize wraps a stream or
 * string in a reader and pulls tokens through ReadChar, ReadNextTokenType and ReadNextToken, and
 * CreateNode builds arrays, objects and values from them recursively. Serialize walks the tree
 * with WriteNode and the per-kind writers, which emit tokens through WriteToken. Indentation comes
 * from _indentLevel and _newLine, which those calls share. The reader and writer live in fields
 * only for one call, so calls on one instance must not overlap.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Hive.Json
{
	public class JsonStringFormatter : IJsonFormatter
	{
		public const string JSON_LITERAL_NULL = "null";
		public const string JSON_LITERAL_TRUE = "true";
		public const string JSON_LITERAL_FALSE = "false";

		/// <summary>
		/// Used by the overloads that take no minify argument. The flag passed on is MinifyOutput,
		/// which skips spaces, so the text comes out compact.
		/// </summary>
		public bool Minify = true;

		/// <summary>
		/// Set only while a Deserialize call runs; every reading helper goes through it.
		/// </summary>
		private IJsonStringFormatterReader _reader;
		/// <summary>
		/// Set only while a Serialize call runs; every writing helper goes through it.
		/// </summary>
		private IJsonStringFormatterWriter _writer;
		/// <summary>
		/// Nesting depth of the output. It is raised after each '{' or '[' and lowered before the
		/// matching close; multiplied by _indentCharsCount it gives the spaces at the start of a
		/// line.
		/// </summary>
		private int _indentLevel;
		private int _indentCharsCount = 4;
		private char _indentChar = ' ';
		/// <summary>
		/// True right after a newline, so WriteIndent indents only at a line start. It starts true
		/// so the first token is indented at level 0.
		/// </summary>
		private bool _newLine = true;

		#region Reader (Deserializer)
		private bool ReadChar(out char c, out bool unescaped, JsonReaderFlags flags = JsonReaderFlags.None)
		{
			unescaped = false;

			if (!_reader.ReadChar(out c))
				return false;
			
			// Plain characters, and every character when unescaping is off, pass through as read.
			if (c != '\\' || (flags & JsonReaderFlags.DoNotUnescape) != 0)
				return true;

			if (!_reader.ReadChar(out c))
				return false;

			unescaped = true;

			// A letter not listed, such as a quote, backslash or slash after the backslash, comes
			// back as itself, marked unescaped. That is why ReadGenericToken does not take an
			// escaped quote as the closing quote.
			switch (c)
			{
				case '0':
					c = '\0';
					break;
				case 'n':
					c = '\n';
					break;
				case 'r':
					c = '\r';
					break;
				case 't':
					c = '\t';
					break;
				case 'b':
					c = '\b';
					break;
				case 'f':
					c = '\f';
					break;
				case 'u':
					string hex = string.Empty;
					for (var i = 0; i < 4; i++)
					{
						if (!_reader.ReadChar(out c))
						{
							return false;
						}

						hex += c;
					}

					var value = -1;
					if (!Int32.TryParse(hex, NumberStyles.HexNumber, null, out value))
						return false;

					c = (char)value;
					break;
			}

			return true;
		}

		/// <summary>
		/// Consumes characters while they are in chars, then steps back one so the first other
		/// character is read next. An escaped sequence is consumed as well. At end of input nothing
		/// is stepped back.
		/// </summary>
		private void SkipChars(JsonReaderFlags flags, params char[] chars)
		{
			char c;
			bool unescaped;

			while (ReadChar(out c, out unescaped, flags))
			{
				if (unescaped)
					continue;

				var skip = false;
				for (var i = 0; i < chars.Length; i++)
				{
					if (c != chars[i])
						continue;

					skip = true;
					break;
				}

				if (skip)
					continue;
	
				_reader.MovePositionBy(-1);
				break;

			}
		}

		/// <summary>
		/// Classifies the next token by its first non-blank character, reading raw so a backslash
		/// is not merged with what follows. Punctuation and the opening quote are consumed; for any
		/// other character the position steps back so ReadGenericToken sees it as the token's
		/// start. With SkipComments, comment bodies are read, dropped and the scan goes on. Returns
		/// false, with Unknown, only at end of input.
		/// </summary>
		private bool ReadNextTokenType(out TokenType tokenType, JsonReaderFlags flags = JsonReaderFlags.None)
		{
			char c;
			bool unescaped;

			while (ReadChar(out c, out unescaped, JsonReaderFlags.DoNotUnescape))
			{
				switch (c)
				{
					case ',':
						tokenType = TokenType.Separator;
						return true;
					case '/':
						var position = _reader.Position;
						ReadChar(out c, out unescaped);

						if (c == '/')
						{
							tokenType = TokenType.InlineComment;
							if ((flags & JsonReaderFlags.SkipComments) != 0)
							{
								string comment;
								ReadInlineCommentToken(out comment, flags | JsonReaderFlags.DoNotUnescape);
								continue;
							}
							return true;
						}
						else if (c == '*')
						{
							tokenType = TokenType.BlockComment;
							if ((flags & JsonReaderFlags.SkipComments) != 0)
							{
								string comment;
								ReadBlockCommentToken(out comment, flags | JsonReaderFlags.DoNotUnescape);
								continue;
							}
							return true;
						}

						_reader.Position = position - 1;
						tokenType = TokenType.SimpleToken;
						return true;
					case '{':
						tokenType = TokenType.ObjectBegin;
						return true;
					case ':':
						tokenType = TokenType.ObjectBinder;
						return true;
					case '}':
						tokenType = TokenType.ObjectEnd;
						return true;
					case '[':
						tokenType = TokenType.ArrayBegin;
						return true;
					case ']':
						tokenType = TokenType.ArrayEnd;
						return true;
					case '"':
						tokenType = TokenType.QuotedToken;
						return true;
					// Blanks and NUL between tokens are skipped.
					case '\0':
					case ' ':
					case '\t':
					case '\n':
					case '\r':
						continue;
					default:
						_reader.MovePositionBy(-1);
						tokenType = TokenType.SimpleToken;
						return true;
				}
			}

			tokenType = TokenType.Unknown;
			return false;	// EOF
		}

		/// <summary>
		/// Classifies like ReadNextTokenType but restores the position, so nothing is consumed, not
		/// even a skipped comment.
		/// </summary>
		private bool PeekNextTokenType(out TokenType tokenType, JsonReaderFlags flags = JsonReaderFlags.None)
		{
			var position = _reader.Position;
			var result = ReadNextTokenType(out tokenType, flags);
			_reader.Position = position;
			return result;
		}

		/// <summary>
		/// Reads a token's type and, for comments, quoted strings and bare words, its text.
		/// Punctuation tokens leave token null.
		/// </summary>
		private bool ReadNextToken(out TokenType tokenType, out string token, JsonReaderFlags flags = JsonReaderFlags.None)
		{
			token = null;

			if (!ReadNextTokenType(out tokenType, flags))
				return false;

			switch (tokenType)
			{
				case TokenType.InlineComment:
					ReadInlineCommentToken(out token, flags | JsonReaderFlags.DoNotUnescape);
					break;
				case TokenType.BlockComment:
					ReadBlockCommentToken(out token, flags | JsonReaderFlags.DoNotUnescape);
					break;
				case TokenType.QuotedToken:
					// A quoted string ends at the first unescaped quote, which is consumed;
					// escaped quotes stay in the text.
					ReadGenericToken(out token, flags, '"');
					break;
				case TokenType.SimpleToken:
					// A bare word such as true, 12 or -3.5 ends at a blank or at punctuation that
					// can follow a value.
					ReadGenericToken(out token, flags | JsonReaderFlags.SkipSpaces, ' ', '\t', '\n', '\r', ':', ',', ']', '}', '/');
					// Steps back over the terminator so a following ',' or '}' is returned as its
					// own token on the next call.
					_reader.MovePositionBy(-1);
					break;
			}

			return true;
		}

		/// <summary>
		/// Collects characters until one of endings is read unescaped or the input ends. The ending
		/// is consumed and not kept. SkipSpaces first drops leading spaces and tabs.
		/// </summary>
		private void ReadGenericToken(out string token, JsonReaderFlags flags, params char[] endings)
		{
			var buffer = new StringBuilder(64);

			if ((flags & JsonReaderFlags.SkipSpaces) != 0)
				SkipChars(flags, ' ', '\t');

			char c;
			bool unescaped;

			while (ReadChar(out c, out unescaped, flags))
			{
				var finish = false;
				if (!unescaped)
				{
					for (var i = 0; i < endings.Length; i++)
					{
						if (c != endings[i])
							continue;

						finish = true;
						break;
					}
				}

				if (finish)
					break;

				buffer.Append(c);
			}

			token = buffer.ToString();
		}

		private void ReadInlineCommentToken(out string token, JsonReaderFlags flags)
		{
			// An inline comment runs to the end of its line; the line break is consumed.
			ReadGenericToken(out token, flags | JsonReaderFlags.SkipSpaces, '\r', '\n');
		}

		/// <summary>
		/// Reads a block comment body up to the closing star-slash and consumes both characters; at
		/// end of input it returns what was read. PeekChar gives NUL at the end, so a trailing '*'
		/// does not match.
		/// </summary>
		private void ReadBlockCommentToken(out string token, JsonReaderFlags flags)
		{
			var buffer = new StringBuilder(64);

			if ((flags & JsonReaderFlags.SkipSpaces) != 0)
				SkipChars(flags, ' ', '\t');

			char c;
			bool unescaped;
			while (ReadChar(out c, out unescaped, flags))
			{
				if (c == '*' && _reader.PeekChar() == '/')
				{
					// enclosing
					_reader.ReadChar(out c);
					break;
				}

				buffer.Append(c);
			}

			token = buffer.ToString();
		}
		#endregion

		#region Writer (Serializer)
		/// <summary>
		/// Escapes backslash, quote and the control characters that ReadChar turns back, so written
		/// strings read back unchanged. DoNotEscape writes the character raw, which comment text
		/// uses.
		/// </summary>
		private void Write(char c, JsonWriterFlags flags)
		{
			if ((flags & JsonWriterFlags.DoNotEscape) != 0)
			{
				_writer.Write(c);
				return;
			}

			switch (c)
			{
				case '\\':
					_writer.Write('\\');
					_writer.Write('\\');
					break;
				case '"':
					_writer.Write('\\');
					_writer.Write('"');
					break;
				case '\n':
					_writer.Write('\\');
					_writer.Write('n');
					break;
				case '\r':
					_writer.Write('\\');
					_writer.Write('r');
					break;
				case '\t':
					_writer.Write('\\');
					_writer.Write('t');
					break;
				case '\b':
					_writer.Write('\\');
					_writer.Write('b');
					break;
				case '\f':
					_writer.Write('\\');
					_writer.Write('f');
					break;
				case '\0':
					_writer.Write('\\');
					_writer.Write('0');
					break;
				// Every other character, non-ASCII included, is written unchanged.
				default:
					_writer.Write(c);
					break;
			}
		}

		private void Write(string value, JsonWriterFlags flags)
		{
			for (var i = 0; i < value.Length; i++)
			{
				Write(value[i], flags);
			}
		}

		private void WriteNewLine(JsonWriterFlags flags)
		{
			// Marks the start of a line so the next WriteIndent indents.
			_writer.Write('\n');
			_newLine = true;
		}

		private void WriteIndent(JsonWriterFlags flags)
		{
			if (_newLine)
			{
				// Example: at _indentLevel 2 with 4 characters per level, eight spaces go out.
				var i = _indentLevel * _indentCharsCount;
				while (i > 0)
				{
					_writer.Write(_indentChar);
					--i;
				}
				_newLine = false;
			}
		}

		/// <summary>
		/// Emits one token and the layout around it. Without SkipSpaces, an object with key a and
		/// value 1 comes out as '{', newline, four spaces, "a": 1, newline, '}'. The binder adds a
		/// space, the value after it gets no indent because _newLine is false, and the close lowers
		/// the level before indenting. With SkipSpaces only the token characters are written.
		/// </summary>
		private void WriteToken(TokenType tokenType, string token = null, JsonWriterFlags flags = JsonWriterFlags.None)
		{
			var skipSpaces = (flags & JsonWriterFlags.SkipSpaces) != 0;
			// Without its trailing newline an inline comment would swallow everything after it, so
			// under SkipSpaces it is written as a block comment.
			if (skipSpaces && tokenType == TokenType.InlineComment)
			{
				tokenType = TokenType.BlockComment;
			}

			switch (tokenType)
			{
				case TokenType.InlineComment:
					if ((flags & JsonWriterFlags.SkipComments) != 0)
						break;
					if (!skipSpaces)
					{
						WriteIndent(flags);
					}
					_writer.Write('/');
					_writer.Write('/');
					if (!skipSpaces)
					{
						_writer.Write(' ');
					}
					Write(token, flags | JsonWriterFlags.DoNotEscape);
					if (!skipSpaces)
					{
						WriteNewLine(flags);
					}
					break;
				case TokenType.BlockComment:
					if ((flags & JsonWriterFlags.SkipComments) != 0)
						break;
					if (!skipSpaces)
					{
						// A block comment that follows other text on a line is set off by one
						// space instead of an indent.
						if (_newLine)
						{
							WriteIndent(flags);
						}
						else
						{
							_writer.Write(' ');
						}
					}
					_writer.Write('/');
					_writer.Write('*');
					Write(token, flags | JsonWriterFlags.DoNotEscape);
					_writer.Write('*');
					_writer.Write('/');
					if (!skipSpaces)
					{
						WriteNewLine(flags);
					}
					break;
				case TokenType.SimpleToken:
					if (!skipSpaces)
					{
						WriteIndent(flags);
					}
					Write(token, flags);
					break;
				case TokenType.QuotedToken:
					if (!skipSpaces)
					{
						WriteIndent(flags);
					}
					_writer.Write('\"');
					Write(token, flags);
					_writer.Write('\"');
					break;
				case TokenType.ObjectBegin:
					if (!skipSpaces)
					{
						WriteIndent(flags);
					}
					_writer.Write('{');
					_indentLevel++;
					if (!skipSpaces)
					{
						WriteNewLine(flags);
					}
					break;
				case TokenType.ObjectEnd:
					// The level drops before the newline and indent, so the closing brace lines up
					// with the line that opened it.
					_indentLevel--;
					if (!skipSpaces)
					{
						WriteNewLine(flags);
						WriteIndent(flags);
					}
					_writer.Write('}');
					break;
				case TokenType.Separator:
					_writer.Write(',');
					if (!skipSpaces)
					{
						WriteNewLine(flags);
					}
					break;
				case TokenType.ObjectBinder:
					_writer.Write(':');
					if (!skipSpaces)
					{
						_writer.Write(' ');
					}
					break;
				case TokenType.ArrayBegin:
					if (!skipSpaces)
					{
						WriteIndent(flags);
					}
					_writer.Write('[');
					_indentLevel++;
					if (!skipSpaces)
					{
						WriteNewLine(flags);
					}
					break;
				case TokenType.ArrayEnd:
					_indentLevel--;
					if (!skipSpaces)
					{
						WriteNewLine(flags);
						WriteIndent(flags);
					}
					_writer.Write(']');
					break;
				// Unknown and any other type cannot be written.
				default:
					throw new FormatException();
			}
		}
		#endregion

		#region Public Interface
		/// <summary>
		/// Reads one JSON value from the stream, skipping comments, and returns its tree. Empty
		/// input, input of only blanks and comments, and a bare null literal all give null. Text
		/// after the first value is not read. The reader is closed and cleared before any exception
		/// is rethrown.
		/// </summary>
		public JsonNode Deserialize(Stream stream)
		{
			JsonNode node = null;
			Exception exception = null;
			try
			{
				_reader = new JsonStringFormatterStreamReader(stream);

				TokenType tokenType;
				string token;
				if (ReadNextToken(out tokenType, out token, JsonReaderFlags.SkipComments))
					node = CreateNode(tokenType, token);
			}
			catch (Exception e)
			{ 
				exception = e;
			}

			if (_reader != null)
			{
				_reader.Close();
				_reader = null;
			}

			if (exception != null)
				throw exception;

			return node;
		}

		/// <summary>
		/// Works like the stream overload, reading from a string.
		/// </summary>
		public JsonNode Deserialize(string s)
		{
			JsonNode node = null;
			Exception exception = null;
			try
			{
				_reader = new JsonStringFormatterStringReader(s);

				TokenType tokenType;
				string token;
				if (ReadNextToken(out tokenType, out token, JsonReaderFlags.SkipComments))
					node = CreateNode(tokenType, token);
			}
			catch (Exception e)
			{ 
				exception = e;
			}

			if (_reader != null)
			{
				_reader.Close();
				_reader = null;
			}

			if (exception != null)
				throw exception;

			return node;
		}

		/// <summary>
		/// Builds the node that a token starts; begin tokens recurse into CreateArrayNode or
		/// CreateObjectNode, which consume up to their closing bracket. Any other token where a
		/// value is expected, such as ',' or ':', throws FormatException.
		/// </summary>
		private JsonNode CreateNode(TokenType tokenType, string token)
		{
			JsonNode node = null;

			switch (tokenType)
			{
				case TokenType.ArrayBegin:
					node = CreateArrayNode();
					break;
				case TokenType.ObjectBegin:
					node = CreateObjectNode();
					break;
				case TokenType.SimpleToken:
					node = CreateValueNode(token);
					break;
				case TokenType.QuotedToken:
					node = CreateStringNode(token);
					break;
				default:
					throw new FormatException();
			}

			return node;
		}

		/// <summary>
		/// Called after '[' is consumed; each pass reads an element, then requires ',' or ']'.
		/// Example: [1,2] adds 1, sees ',', adds 2, sees ']' and stops. A ']' where an element is
		/// expected also ends the array, so [] and [1,] are accepted. Input that ends right after
		/// '[' gives an empty array; input that ends after an element throws, since the type read
		/// is then Unknown.
		/// </summary>
		private JsonArray CreateArrayNode()
		{
			JsonArray arr = new JsonArray();

			TokenType tokenType;
			string token;
			while (ReadNextToken(out tokenType, out token, JsonReaderFlags.SkipComments))
			{ 
				if (tokenType == TokenType.ArrayEnd)
					break;

				arr.Add(CreateNode(tokenType, token));

				ReadNextToken(out tokenType, out token, JsonReaderFlags.SkipComments);
				if (tokenType == TokenType.ArrayEnd)
					break;

				if (tokenType != TokenType.Separator)
					throw new FormatException();
			}

			return arr;
		}

		/// <summary>
		/// Called after '{'; each member is a key, ':', a value, then ',' or '}'. Keys may be
		/// quoted or bare, so {a: 1} gets key a, but an empty key throws. As with arrays, '}' in
		/// key position ends the object, which allows {} and a trailing comma.
		/// </summary>
		private JsonObject CreateObjectNode()
		{
			var obj = new JsonObject();

			TokenType tokenType;
			string token;
			while (ReadNextToken(out tokenType, out token, JsonReaderFlags.SkipComments))
			{ 
				if (tokenType == TokenType.ObjectEnd)
					break;

				if ((tokenType != TokenType.SimpleToken && tokenType != TokenType.QuotedToken) 
					|| String.IsNullOrEmpty(token))
					throw new FormatException();
		
				var key = token;

				ReadNextToken(out tokenType, out token, JsonReaderFlags.SkipComments);
				if (tokenType != TokenType.ObjectBinder)
					throw new FormatException();

				ReadNextToken(out tokenType, out token, JsonReaderFlags.SkipComments);
				obj.Add(key, CreateNode(tokenType, token));

				ReadNextToken(out tokenType, out token, JsonReaderFlags.SkipComments);
				if (tokenType == TokenType.ObjectEnd)
					break;

				if (tokenType != TokenType.Separator)
					throw new FormatException();
			}

			return obj;
		}

		/// <summary>
		/// Turns a bare word into a value. null, true and false match in any case, so TRUE gives
		/// true, and the length check of 4 to 5 limits the comparisons to words that could match.
		/// null gives a C# null node, which WriteNode writes back as null. Everything else goes to
		/// JsonValue.Parse.
		/// </summary>
		private JsonValue CreateValueNode(string token)
		{
			if (token != null)
			{
				if (token.Length >= 4 && token.Length <= 5)
				{
					if (token.Equals(JSON_LITERAL_NULL, StringComparison.OrdinalIgnoreCase))
						return null;

					if (token.Equals(JSON_LITERAL_TRUE, StringComparison.OrdinalIgnoreCase))
						return new JsonValue(true);

					if (token.Equals(JSON_LITERAL_FALSE, StringComparison.OrdinalIgnoreCase))
						return new JsonValue(false);
				}
			}

			return JsonValue.Parse(token);
		}

		private JsonValue CreateStringNode(string token)
		{
			// Quoted text is always kept as a string, so "12" stays text rather than becoming a
			// number.
			return new JsonValue(token);
		}

		public void Serialize(Stream stream, JsonNode node)
		{
			Serialize(stream, node, Minify);
		}

		/// <summary>
		/// Resets the layout state before writing, so a previous call that failed partway cannot
		/// leave the indent level off. The writer is closed in every case, and any exception is
		/// rethrown after that.
		/// </summary>
		public void Serialize(Stream stream, JsonNode node, bool minify)
		{
			Exception exception = null;
			try
			{
				_newLine = true;
				_indentLevel = 0;
		
				_writer = new JsonStringFormatterStreamWriter(stream);
				WriteNode(node, minify ? JsonWriterFlags.MinifyOutput : JsonWriterFlags.None);
			}
			catch (Exception e)
			{ 
				exception = e;
			}

			if (_writer != null)
			{
				_writer.Close();
				_writer = null;
			}

			if (exception != null)
				throw exception;
		}

		public string Serialize(JsonNode node)
		{
			return Serialize(node, Minify);
		}

		/// <summary>
		/// Works like the stream overload but builds a string. The text is taken before Close,
		/// which discards the buffer; on failure the exception is thrown instead.
		/// </summary>
		public string Serialize(JsonNode node, bool minify)
		{
			Exception exception = null;
			try
			{
				_newLine = true;
				_indentLevel = 0;
		
				_writer = new JsonStringFormatterStringWriter();
				WriteNode(node, minify ? JsonWriterFlags.MinifyOutput : JsonWriterFlags.None);
			}
			catch (Exception e)
			{ 
				exception = e;
			}

			string result = null;
			if (_writer != null)
			{
				result = _writer.ToString();
				_writer.Close();
				_writer = null;
			}

			if (exception != null)
				throw exception;

			return result;
		}

		/// <summary>
		/// Dispatches on the node kind; a null node is written as the null literal, matching what
		/// CreateValueNode reads.
		/// </summary>
		private void WriteNode(JsonNode node, JsonWriterFlags flags = JsonWriterFlags.None)
		{
			if (node == null)
			{
				WriteToken(TokenType.SimpleToken, JSON_LITERAL_NULL, flags);
				return;
			}

			switch (node.NodeType)
			{
				case JsonNodeType.Array:
					WriteArrayNode((JsonArray)node, flags);
					break;
				case JsonNodeType.Object:
					WriteObjectNode((JsonObject)node, flags);
					break;
				case JsonNodeType.Boolean:
					WriteBooleanNode((JsonValue)node, flags);
					break;
				case JsonNodeType.Numeric:
					WriteNumericNode((JsonValue)node, flags);
					break;
				case JsonNodeType.String:
					WriteStringNode((JsonValue)node, flags);
					break;
				default:
					throw new FormatException();
			}
		}

		private void WriteArrayNode(JsonArray node, JsonWriterFlags flags = JsonWriterFlags.None)
		{
			// Separators go only between elements, so no trailing comma is written.
			WriteToken(TokenType.ArrayBegin, null, flags);

			var collection = node.GetCollection();
			for (var i = 0; i < collection.Count; i++)
			{
				if (i > 0)
				{
					WriteToken(TokenType.Separator, null, flags);
				}

				WriteNode(collection[i], flags);
			}

			WriteToken(TokenType.ArrayEnd, null, flags);
		}

		private void WriteObjectNode(JsonObject node, JsonWriterFlags flags = JsonWriterFlags.None)
		{
			// Keys are always written quoted, even ones that were read bare.
			WriteToken(TokenType.ObjectBegin, null, flags);

			var i = 0;
			foreach (var entry in node.GetCollection())
			{
				if (i > 0)
				{
					WriteToken(TokenType.Separator, null, flags);
				}

				WriteToken(TokenType.QuotedToken, entry.Key, flags);
				WriteToken(TokenType.ObjectBinder, null, flags);
				WriteNode(entry.Value, flags);

				i++;
			}

			WriteToken(TokenType.ObjectEnd, null, flags);
		}

		private void WriteBooleanNode(JsonValue node, JsonWriterFlags flags = JsonWriterFlags.None)
		{
			if (node.ToBoolean())
			{
				WriteToken(TokenType.SimpleToken, JSON_LITERAL_TRUE, flags);
			}
			else
			{
				WriteToken(TokenType.SimpleToken, JSON_LITERAL_FALSE, flags);
			}
		}

		private void WriteNumericNode(JsonValue node, JsonWriterFlags flags = JsonWriterFlags.None)
		{
			// Numbers are written through JsonValue.ToString, which converts with the invariant
			// culture, so 1.5f comes out as 1.5 in any locale.
			var value = node.ToString();
			if (null == value)
				value = "0";

			WriteToken(TokenType.SimpleToken, value, flags);
		}

		private void WriteStringNode(JsonValue node, JsonWriterFlags flags = JsonWriterFlags.None)
		{
			// A string value holding null is written as an empty quoted string.
			var value = node.ToString();
			if (null == value)
				value = string.Empty;

			WriteToken(TokenType.QuotedToken, value, flags);
		}
		#endregion
	}
}

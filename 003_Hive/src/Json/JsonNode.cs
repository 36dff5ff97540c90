namespace Hive.Json
{
    public abstract partial class JsonNode
    {
        public abstract JsonNodeType NodeType { get; }


        /// <summary>
        /// Any parse failure from the formatter reaches the caller as an exception. Use
        /// TryParseJsonString when malformed input is expected.
        /// </summary>
        public static JsonNode ParseJsonString( string s )
        {
            var formatter = new JsonStringFormatter();
            return formatter.Deserialize( s );
        }


        /// <summary>
        /// Catches every exception the formatter throws, not only syntax errors. On failure, json
        /// is null and the result is false, so check the return value before using json.
        /// </summary>
        public static bool TryParseJsonString( string s, out JsonNode json )
        {
            var formatter = new JsonStringFormatter();
            // The formatter is created outside the try, so only Deserialize is guarded.
            try {
                json = formatter.Deserialize( s );
            } catch {
                json = null;
                return false;
            }
            return true;
        }


        /// <summary>
        /// A container's typed reads take a JSON null element as an empty value, which fails or
        /// gives the default as a value of another type does.
        /// </summary>
        internal static JsonNode OrEmpty( JsonNode node )
        {
            return node ?? new JsonValue();
        }


        /// <summary>
        /// TryGet through the throwing Get: a missing, null or mistyped element gives false and the
        /// type's default.
        /// </summary>
        internal static bool TryRead<T>( System.Func<T> read, out T value )
        {
            try {
                value = read();
            } catch {
                value = default( T );
                return false;
            }
            return true;
        }


        /// <summary>
        /// minify defaults to true and gives compact text. Pass false for indented output.
        /// </summary>
        public string ToJsonString(bool minify = true)
        {
            var formatter = new JsonStringFormatter();
            return formatter.Serialize( this, minify );
        }
    }
}

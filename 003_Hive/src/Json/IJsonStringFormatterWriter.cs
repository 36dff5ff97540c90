/*
 * Character sink that JSON text output is written into one character at a time.
 */
namespace Hive.Json
{
    interface IJsonStringFormatterWriter
    {
        void Write( char c );

        void Close();
    }
}

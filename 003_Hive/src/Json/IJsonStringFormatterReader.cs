/*
 * Character source for JSON string parsing; its position can be read, set or shifted by a delta.
 */
namespace Hive.Json
{
    interface IJsonStringFormatterReader
    {
        int Position
        {
            get;
            set;
        }

        void MovePositionBy( int delta );

        bool ReadChar( out char c );

        char PeekChar();

        void Close();
    }
}

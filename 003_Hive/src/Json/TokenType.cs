/*
 * Token categories for JSON text, including two comment styles; Unknown is first, so it is the
 * default value.
 */
namespace Hive.Json
{
    enum TokenType
    {
        Unknown,
        Separator,
        ArrayBegin,
        ArrayEnd,
        ObjectBegin,
        ObjectBinder,
        ObjectEnd,
        SimpleToken,
        QuotedToken,
        InlineComment,
        BlockComment,
    }
}

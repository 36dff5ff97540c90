/*
 * Kinds of JSON value; there is no member for null.
 */
namespace Hive.Json
{
    public enum JsonNodeType
    {
        Object,
        Array,
        Boolean,
        Numeric,
        String
    }
}

using System;

namespace Hive.Json
{
    /// <summary>
    /// DoNotEscape writes string characters as they are, without escaping them. MinifyOutput gives
    /// compact text: no spaces, indents or line breaks.
    /// </summary>
    [Flags]
    enum JsonWriterFlags
    {
        None                = 0,
        SkipSpaces          = 1,
        SkipComments        = 2,
        DoNotEscape         = 4,
        MinifyOutput        = SkipSpaces
    }
}

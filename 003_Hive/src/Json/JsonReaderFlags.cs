/*
 * Combinable reader options: each named value is a distinct bit, and None is zero.
 */
using System;

namespace Hive.Json
{
    [Flags]
    enum JsonReaderFlags
    {
        None                = 0,
        SkipSpaces          = 1,
        SkipComments        = 2,
        DoNotUnescape       = 4
    }
}

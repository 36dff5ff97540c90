using System;

namespace Tween
{
    /// <summary>
    /// The colour channels a tween changes
    /// </summary>
    [Flags]
    public enum ColorChannels
    {
        R = 1,
        G = 2,
        B = 4,
        A = 8,
        RGBA = R | G | B | A
    }
}

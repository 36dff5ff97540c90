using System;
using UnityEngine;

namespace Tween
{
    /// <summary>
    /// The axes a tween changes
    /// </summary>
    [Flags]
    public enum Axes
    {
        X = 1,
        Y = 2,
        Z = 4,
        XY = X | Y,
        XYZ = X | Y | Z
    }

    internal static class AxesExtension
    {
        /// <summary>
        /// Takes the given axes from value and the others from other
        /// </summary>
        internal static Vector3 Pick(this Axes axes, Vector3 value, Vector3 other)
        {
            return new Vector3((axes & Axes.X) != 0 ? value.x : other.x,
                               (axes & Axes.Y) != 0 ? value.y : other.y,
                               (axes & Axes.Z) != 0 ? value.z : other.z);
        }
    }
}

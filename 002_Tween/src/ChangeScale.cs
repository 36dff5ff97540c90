using UnityEngine;

namespace Tween
{
    /// <summary>
    /// Scale tweens on some of the axes
    /// </summary>
    public static class ChangeScale
    {
        public static ScaleTo ToXY(float x, float y, float duration)
        {
            return new ScaleTo(new Vector3(x, y), duration, Axes.XY);
        }
    }
}

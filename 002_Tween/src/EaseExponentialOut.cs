/*
 * Eases a wrapped tween out fast, then slower.
 */
using UnityEngine;

namespace Tween
{
    /// <summary>
    /// Starts fast and slows down
    /// </summary>
    public class EaseExponentialOut : Ease
    {
        public EaseExponentialOut(IntervalTween tween)
            : base(tween)
        {
        }

        protected override float Remap(float progress)
        {
            // Progress 0.5 gives 1 - 2^-5, about 0.97; at 1, Ease passes 1 itself.
            return 1f - Mathf.Pow(2f, -10f * progress);
        }
    }
}

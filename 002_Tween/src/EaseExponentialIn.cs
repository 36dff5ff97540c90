/*
 * Eases a wrapped tween in slowly, then faster.
 */
using UnityEngine;

namespace Tween
{
    /// <summary>
    /// Starts slowly and speeds up
    /// </summary>
    public class EaseExponentialIn : Ease
    {
        public EaseExponentialIn(IntervalTween tween)
            : base(tween)
        {
        }

        protected override float Remap(float progress)
        {
            // Progress 0 gives 2^-10, about 0.001; 0.5 gives 2^-5, about 0.03.
            return Mathf.Pow(2f, 10f * (progress - 1f));
        }
    }
}

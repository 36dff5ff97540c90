/*
 * Scales the target's transform in its parent's space. OnStart reads the local scale and fixes the
 * end scale, and each step lerps between the two by the progress that IntervalTween gives.
 */
using UnityEngine;

namespace Tween
{
    /// <summary>
    /// Scales the target's transform to a scale, on all axes unless given
    /// </summary>
    public class ScaleTo : IntervalTween
    {
        private readonly Vector3 _scale;
        private readonly Axes _axes;
        private Transform _transform;
        private Vector3 _from;
        private Vector3 _to;

        public ScaleTo(float scale, float duration)
            : this(scale, duration, Axes.XYZ)
        {
        }

        public ScaleTo(float scale, float duration, Axes axes)
            : this(new Vector3(scale, scale, scale), duration, axes)
        {
        }

        internal ScaleTo(Vector3 scale, float duration, Axes axes)
            : base(duration)
        {
            _scale = scale;
            _axes = axes;
        }

        protected override void OnStart()
        {
            base.OnStart();
            _transform = ((Component)Target).transform;
            _from = _transform.localScale;
            // Axes that are not picked keep their start values, so with XY the z scale stays as it
            // was.
            _to = _axes.Pick(_scale, _from);
        }

        protected internal override void Apply(float progress)
        {
            // Example: scaling from 1 to 2, a progress of 0.25 gives 1.25 on each picked axis.
            _transform.localScale = Vector3.Lerp(_from, _to, progress);
        }
    }
}

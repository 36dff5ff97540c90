using UnityEngine;

namespace Tween
{
    /// <summary>
    /// Base of the position tweens: moves the target's transform from where it is at the start to
    /// the end that the subclass gives, in its parent's space (Self) or the world's
    /// </summary>
    public abstract class PositionTween : IntervalTween
    {
        private readonly Space _space;
        private Transform _transform;
        private Vector3 _from;
        private Vector3 _to;

        protected PositionTween(float duration, Space space)
            : base(duration)
        {
            _space = space;
        }

        protected override void OnStart()
        {
            base.OnStart();
            _transform = ((Component)Target).transform;
            _from = _space == Space.Self ? _transform.localPosition : _transform.position;
            _to = End(_from);
        }

        protected internal override void Apply(float progress)
        {
            var position = Vector3.Lerp(_from, _to, progress);
            if (_space == Space.Self)
                _transform.localPosition = position;
            else
                _transform.position = position;
        }

        protected abstract Vector3 End(Vector3 start);
    }
}

using UnityEngine;

namespace Tween
{
    /// <summary>
    /// Moves the target by an offset from where it is at the start, by default in its parent's space
    /// </summary>
    public class PositionBy : PositionTween
    {
        private readonly Vector3 _offset;

        public PositionBy(float dx, float dy, float duration)
            : this(dx, dy, duration, Space.Self)
        {
        }

        public PositionBy(float dx, float dy, float duration, Space space)
            : this(new Vector3(dx, dy), duration, space)
        {
        }

        internal PositionBy(Vector3 offset, float duration, Space space)
            : base(duration, space)
        {
            _offset = offset;
        }

        protected override Vector3 End(Vector3 start)
        {
            return start + _offset;
        }
    }
}

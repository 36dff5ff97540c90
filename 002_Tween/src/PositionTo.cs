using UnityEngine;

namespace Tween
{
    /// <summary>
    /// Moves the target to a position, by default in its parent's space
    /// </summary>
    public class PositionTo : PositionTween
    {
        private readonly Vector3 _position;
        private readonly Axes _axes;

        public PositionTo(Vector3 position, float duration)
            : this(position, duration, Space.Self)
        {
        }

        public PositionTo(Vector3 position, float duration, Space space)
            : this(position, duration, space, Axes.XYZ)
        {
        }

        /// <summary>
        /// Moves in x and y; z stays where it is.
        /// </summary>
        public PositionTo(float x, float y, float duration, Space space)
            : this(new Vector3(x, y), duration, space, Axes.XY)
        {
        }

        private PositionTo(Vector3 position, float duration, Space space, Axes axes)
            : base(duration, space)
        {
            _position = position;
            _axes = axes;
        }

        protected override Vector3 End(Vector3 start)
        {
            return _axes.Pick(_position, start);
        }
    }
}

using UnityEngine;

namespace Tween
{
    /// <summary>
    /// Drops the target to a world position: it speeds up on the way, as a falling body does
    /// </summary>
    public class PositionDropTo : PositionTo
    {
        public PositionDropTo(Vector3 position, float duration)
            : base(position, duration, Space.World)
        {
        }

        protected internal override void Apply(float progress)
        {
            base.Apply(progress * progress);
        }
    }
}

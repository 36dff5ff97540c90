using UnityEngine;

namespace Tween
{
    /// <summary>
    /// Position tweens along one axis
    /// </summary>
    public static class ChangePosition
    {
        public static PositionBy ByZ(float dz, float duration)
        {
            return new PositionBy(new Vector3(0f, 0f, dz), duration, Space.Self);
        }
    }
}

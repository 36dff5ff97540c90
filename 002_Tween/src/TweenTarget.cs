using UnityEngine;

namespace Tween
{
    /// <summary>
    /// A component that tweens run on: a game object that tweens itself, or the target that the
    /// extensions put on a transform, sprite or graphic
    /// </summary>
    public class TweenTarget : MonoBehaviour, ITarget
    {
        /// <summary>
        /// Returns the one T on the object, adding it the first time.
        /// </summary>
        public static T GetInstance<T>(GameObject gameObject) where T : TweenTarget
        {
            var instance = gameObject.GetComponent<T>();
            if (instance == null)
                instance = gameObject.AddComponent<T>();
            return instance;
        }

        public void RunTween(BaseTween tween, TimeMode timeMode = TimeMode.Default)
        {
            TweenManager.Instance.AddTween(this, tween, timeMode);
        }

        /// <summary>
        /// A target's tweens end with it.
        /// </summary>
        void OnDestroy()
        {
            TweenManager.Instance.RemoveTarget(this);
        }
    }
}

/*
 * Lets a transform run tweens, or stop all of them, through the one TransformTarget on its game
 * object, added on first use.
 */
using UnityEngine;

namespace Tween
{
    public static class TransformTargetExtension
    {
        public static void RunTween (this Transform obj, BaseTween tween)
        {
            TweenManager.Instance.AddTween (TweenTarget.GetInstance<TransformTarget> (obj.gameObject), tween);
        }

        public static void StopAllTweens (this Transform obj)
        {
            TweenManager.Instance.RemoveTarget (TweenTarget.GetInstance<TransformTarget> (obj.gameObject));
        }
    }
}

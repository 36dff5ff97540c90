using Tween;
using UnityEngine;
using UnityEngine.UI;

namespace Tween
{
    /// <summary>
    /// These extend Selectable and resolve a GraphicTarget on its game object exactly as
    /// GraphicTargetExtension does, so they tween the graphic on the selectable's object.
    /// </summary>
    public static class TweenTargetSelectableExtension
    {
        /// <summary>
        /// timeMode is handed to the manager unchanged along with the tween.
        /// </summary>
        public static void RunTween (this Selectable obj, BaseTween tween, TimeMode timeMode = TimeMode.Default)
        {
            TweenManager.Instance.AddTween (TweenTarget.GetInstance<GraphicTarget> (obj.gameObject), tween, timeMode);
        }

        public static void StopTween (this Selectable obj, BaseTween tween)
        {
            TweenManager.Instance.RemoveTween (TweenTarget.GetInstance<GraphicTarget> (obj.gameObject), tween);
        }

        public static void StopTween (this Selectable obj, int tag)
        {
            TweenManager.Instance.RemoveTween (TweenTarget.GetInstance<GraphicTarget> (obj.gameObject), tag);
        }

        public static void StopAllTweens (this Selectable obj)
        {
            TweenManager.Instance.RemoveTarget (TweenTarget.GetInstance<GraphicTarget> (obj.gameObject));
        }
    }
}

using Tween;
using UnityEngine;
using UnityEngine.UI;

namespace Tween
{
    /// <summary>
    /// These extend Graphic, not Selectable, and resolve a GraphicTarget exactly as
    /// GraphicTargetExtension does.
    /// </summary>
    public static class TweenTargetSelectableExtension
    {
        /// <summary>
        /// timeMode is handed to the manager unchanged along with the tween.
        /// </summary>
        public static void RunTween (this Graphic obj, BaseTween tween, TimeMode timeMode = TimeMode.Default)
        {
            TweenManager.Instance.AddTween (TweenTarget.GetInstance<GraphicTarget> (obj.gameObject), tween, timeMode);
        }

        public static void StopTween (this Graphic obj, BaseTween tween)
        {
            TweenManager.Instance.RemoveTween (TweenTarget.GetInstance<GraphicTarget> (obj.gameObject), tween);
        }

        public static void StopTween (this Graphic obj, int tag)
        {
            TweenManager.Instance.RemoveTween (TweenTarget.GetInstance<GraphicTarget> (obj.gameObject), tag);
        }

        public static void StopAllTweens (this Graphic obj)
        {
            TweenManager.Instance.RemoveTarget (TweenTarget.GetInstance<GraphicTarget> (obj.gameObject));
        }
    }
}

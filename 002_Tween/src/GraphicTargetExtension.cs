/*
 * Lets UI Graphic components run and stop tweens. Each method resolves the GraphicTarget for the
 * graphic's game object through TweenTarget.GetInstance and passes it to the shared TweenManager,
 * which adds a tween, removes one, or removes the whole target.
 */
using Tween;
using UnityEngine;
using UnityEngine.UI;
namespace Tween
{
	public static class GraphicTargetExtension
	{
		public static GraphicTarget GetTweenTarget (this Graphic obj)
		{
			return TweenTarget.GetInstance<GraphicTarget> (obj.gameObject);
		}

		public static void RunTween (this Graphic obj, BaseTween tween, TimeMode timeMode = TimeMode.Default)
		{
			TweenManager.Instance.AddTween (TweenTarget.GetInstance<GraphicTarget> (obj.gameObject), tween, timeMode);
		}

		public static void StopTween (this Graphic obj, BaseTween tween)
		{
			TweenManager.Instance.RemoveTween (TweenTarget.GetInstance<GraphicTarget> (obj.gameObject), tween);
		}

		/// <summary>
		/// Stops by tag instead of by tween instance, for callers that do not keep the tween
		/// object.
		/// </summary>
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

using Tween;

/// <summary>
/// In the global namespace, as tk2d is: callers reach these with only UnityEngine imported.
/// </summary>
public static class SpriteTargetExtension
{
    public static void RunTween (this tk2dBaseSprite obj, BaseTween tween)
    {
        TweenManager.Instance.AddTween (TweenTarget.GetInstance<SpriteTarget> (obj.gameObject), tween);
    }

    public static void StopTween (this tk2dBaseSprite obj, BaseTween tween)
    {
        TweenManager.Instance.RemoveTween (TweenTarget.GetInstance<SpriteTarget> (obj.gameObject), tween);
    }

    public static void StopAllTweens (this tk2dBaseSprite obj)
    {
        TweenManager.Instance.RemoveTarget (TweenTarget.GetInstance<SpriteTarget> (obj.gameObject));
    }
}

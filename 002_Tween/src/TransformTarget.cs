namespace Tween
{
    /// <summary>
    /// The target of the tweens run on a transform: they move and scale it
    /// </summary>
    public class TransformTarget : TweenTarget
    {
    }
}

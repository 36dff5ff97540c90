namespace Tween
{
    /// <summary>
    /// What tweens run on; the manager keeps a target's tweens by its reference
    /// </summary>
    public interface ITarget
    {
    }
}

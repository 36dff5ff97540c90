namespace Tween
{
    /// <summary>
    /// Waits for the given time
    /// </summary>
    public class Delay : IntervalTween
    {
        public Delay(float duration)
            : base(duration)
        {
        }

        protected internal override void Apply(float progress)
        {
        }
    }
}

namespace Tween
{
    /// <summary>
    /// Base of the tweens that last a given time: each step applies the progress made so far
    /// </summary>
    public abstract class IntervalTween : BaseTween
    {
        private float _elapsed;

        internal float Duration { get; private set; }

        protected IntervalTween(float duration)
        {
            Duration = duration;
        }

        protected override void OnStart()
        {
            _elapsed = 0f;
        }

        /// <summary>
        /// A tween of no length ends in the step that reaches it.
        /// </summary>
        protected override void Advance(float deltaTime)
        {
            _elapsed += deltaTime;
            if (_elapsed < Duration)
            {
                Apply(_elapsed / Duration);
                return;
            }
            Apply(1f);
            Finish(_elapsed - Duration);
        }

        /// <summary>
        /// Sets the target to the given progress, 0 at the start and 1 at the end
        /// </summary>
        protected internal abstract void Apply(float progress);
    }
}

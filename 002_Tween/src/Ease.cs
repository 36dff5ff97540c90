namespace Tween
{
    /// <summary>
    /// Base of the eases: lasts as long as the tween it wraps and hands it a remapped progress
    /// </summary>
    public abstract class Ease : IntervalTween
    {
        private readonly IntervalTween _tween;

        protected Ease(IntervalTween tween)
            : base(tween.Duration)
        {
            _tween = tween;
        }

        protected override void OnStart()
        {
            base.OnStart();
            _tween.Start(Target);
        }

        /// <summary>
        /// The end is passed unchanged, so the wrapped tween ends exactly at its end value.
        /// </summary>
        protected internal override void Apply(float progress)
        {
            _tween.Apply(progress < 1f ? Remap(progress) : 1f);
        }

        protected abstract float Remap(float progress);
    }
}

namespace Tween
{
    /// <summary>
    /// Restarts its tween each time it ends; it never ends itself
    /// </summary>
    public class RepeatForever : BaseTween
    {
        private readonly BaseTween _tween;

        public RepeatForever(BaseTween tween)
        {
            _tween = tween;
        }

        protected override void OnStart()
        {
            _tween.Start(Target);
        }

        /// <summary>
        /// The restarted tween is stepped with the time the ended one did not use.
        /// </summary>
        protected override void Advance(float deltaTime)
        {
            _tween.Step(deltaTime);
            if (_tween.Done)
            {
                var rest = _tween.Rest;
                _tween.Start(Target);
                _tween.Step(rest);
            }
        }

        /// <summary>
        /// Its tween stops with it.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            _tween.Stop();
        }
    }
}

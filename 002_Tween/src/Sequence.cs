namespace Tween
{
    /// <summary>
    /// Runs its tweens one after another, starting each when it is reached
    /// </summary>
    public class Sequence : BaseTween
    {
        private readonly BaseTween[] _tweens;
        private int _index;

        public Sequence(params BaseTween[] tweens)
        {
            _tweens = tweens;
        }

        protected override void OnStart()
        {
            _index = 0;
            if (_tweens.Length > 0)
                _tweens[0].Start(Target);
        }

        /// <summary>
        /// A tween that ends within the step hands the time it did not use to the next one, which
        /// is started and stepped at once: tweens of no length all run in the same step.
        /// </summary>
        protected override void Advance(float deltaTime)
        {
            while (_index < _tweens.Length)
            {
                var tween = _tweens[_index];
                tween.Step(deltaTime);
                if (!tween.Done)
                    return;
                deltaTime = tween.Rest;
                if (++_index < _tweens.Length)
                    _tweens[_index].Start(Target);
            }
            Finish(deltaTime);
        }

        /// <summary>
        /// Its tweens stop with it.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            foreach (var tween in _tweens)
                tween.Stop();
        }
    }
}

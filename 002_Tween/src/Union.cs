/*
 * Runs its tweens side by side on the same target. Each tween still running is stepped with the
 * same time, and one that is already done is skipped.
 */
using UnityEngine;

namespace Tween
{
    /// <summary>
    /// Runs its tweens together; it ends with the longest of them
    /// </summary>
    public class Union : BaseTween
    {
        private readonly BaseTween[] _tweens;

        public Union(params BaseTween[] tweens)
        {
            _tweens = tweens;
        }

        protected override void OnStart()
        {
            foreach (var tween in _tweens)
                tween.Start(Target);
        }

        protected override void Advance(float deltaTime)
        {
            // Starts as the whole step and shrinks to the least time left by any tween ending in
            // this step: leftovers of 0.05 and 0.08 give 0.05.
            var rest = deltaTime;
            var running = false;
            foreach (var tween in _tweens)
            {
                if (tween.Done)
                    continue;
                tween.Step(deltaTime);
                if (tween.Done)
                    rest = Mathf.Min(rest, tween.Rest);
                else
                    running = true;
            }
            // With no tweens, the union ends in its first step, with all of that step's time left
            // over.
            if (!running)
                Finish(rest);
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

using System;

namespace Tween
{
    /// <summary>
    /// Calls an action and ends at once, in the same step
    /// </summary>
    public class InvokeAction : BaseTween
    {
        private readonly Action _action;
        private readonly bool _onStart;

        public InvokeAction(Action action)
            : this(action, false)
        {
        }

        /// <summary>
        /// onStart calls the action when the tween is started (within RunTween for a tween run
        /// on its own) rather than in its first step.
        /// </summary>
        public InvokeAction(Action action, bool onStart)
        {
            _action = action;
            _onStart = onStart;
        }

        protected override void OnStart()
        {
            if (_onStart)
                _action();
        }

        protected override void Advance(float deltaTime)
        {
            if (!_onStart)
                _action();
            Finish(deltaTime);
        }
    }
}

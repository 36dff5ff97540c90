using System;

namespace Tween
{
    /// <summary>
    /// Calls a delegate with the tween's target and ends at once, in the same step
    /// </summary>
    public class InvokeDelegate : BaseTween
    {
        private readonly Action<ITarget> _action;

        public InvokeDelegate(Action<ITarget> action)
        {
            _action = action;
        }

        protected override void Advance(float deltaTime)
        {
            _action(Target);
            Finish(deltaTime);
        }
    }
}

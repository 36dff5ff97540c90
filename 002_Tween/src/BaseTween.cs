namespace Tween
{
    /// <summary>
    /// Base tween: started on a target, stepped until Done
    /// </summary>
    public abstract class BaseTween
    {
        private bool _stopped;

        public int Tag { get; set; }

        public bool Done { get; private set; }

        /// <summary>
        /// Time of the finishing step that the tween did not use, handed on to the tween after it
        /// </summary>
        internal float Rest { get; private set; }

        protected ITarget Target { get; private set; }

        /// <summary>
        /// Starts (or restarts) the tween. A tween takes its start values here, so a tween in a
        /// Sequence takes them when the Sequence reaches it.
        /// </summary>
        public void Start(ITarget target)
        {
            // Every tween the manager adds is started, so the driver that updates the manager
            // is made here.
            TweenDriver.Run();
            Target = target;
            Done = _stopped = false;
            OnStart();
        }

        public void Step(float deltaTime)
        {
            if (!Done && !_stopped)
                Advance(deltaTime);
        }

        /// <summary>
        /// Stops the tween where it is: its steps do nothing from now on and it never becomes Done,
        /// so the manager, which drops a tween that is Done, does not drop one twice when the
        /// tween's own action stopped it.
        /// </summary>
        public virtual void Stop()
        {
            _stopped = true;
        }

        protected virtual void OnStart()
        {
        }

        protected abstract void Advance(float deltaTime);

        protected void Finish(float rest)
        {
            Rest = rest;
            Done = !_stopped;
        }
    }
}

namespace Tween
{
    /// <summary>
    /// Which clock a tween is stepped by
    /// </summary>
    public enum TimeMode
    {
        /// <summary>
        /// Resolved by TweenManager.AddTween from IgnoreTimeScaleByDefault
        /// </summary>
        Default,
        /// <summary>
        /// Scaled time: stops while Time.timeScale is 0
        /// </summary>
        SimpleTime,
        /// <summary>
        /// Real time: runs on while the game is paused
        /// </summary>
        UnscaledTime,
        /// <summary>
        /// Game time: counts scaled time, as SimpleTime does
        /// </summary>
        Run
    }
}

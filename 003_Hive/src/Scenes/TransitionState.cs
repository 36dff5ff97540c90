/// <summary>
/// Tracks a scene transition's progress; SceneManager finishes a transition once it is Complete.
/// </summary>
public enum TransitionState
{
	NotLoaded,
	Busy,
	Complete
}

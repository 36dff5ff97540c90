/// <summary>
/// Loads a scene and starts its root's in animation, given as an animator bool. The animation plays
/// on in the loaded scene; the transition is complete once it has started.
/// </summary>
public class AnimationInTransition : SceneTransition
{
	private string _animationName = "AnimationIn";

	public AnimationInTransition()
		: base()
	{
	}

	public AnimationInTransition(string sceneName, object data, string animationName)
		: base(sceneName, data)
	{
		_animationName = animationName;
	}

	public override void Update()
	{
		base.Update();

		if (State == TransitionState.NotLoaded && _root != null)
		{
			_root.Animator.SetBool(_animationName, true);
			State = TransitionState.Complete;
		}
	}
}

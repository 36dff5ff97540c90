using UnityEngine.SceneManagement;

/// <summary>
/// Plays the out animation of a scene's root, given as an animator bool, and unloads the scene once the
/// root is hidden.
/// </summary>
public class AnimationOutTransition : SceneTransition
{
	private string _animationName = "AnimationOut";

	public AnimationOutTransition()
		: base()
	{
	}

	public AnimationOutTransition(Scene scene, object data, string animationName)
		: base(scene, data)
	{
		_animationName = animationName;
	}

	public override void Update()
	{
		base.Update();

		switch (State)
		{
			case TransitionState.NotLoaded:
				if (_root != null)
				{
					_root.Animator.SetBool(_animationName, true);
					_root.IsHided = false;
					State = TransitionState.Busy;
				}
				break;
			case TransitionState.Busy:
				if (_root.IsHided)
					State = TransitionState.Complete;
				break;
		}
	}
}

using UnityEngine.SceneManagement;

/// <summary>
/// Loads or unloads a scene with no animation.
/// </summary>
public class ImmediateSceneTransition : SceneTransition
{
	public ImmediateSceneTransition(Scene scene)
		: base(scene)
	{
	}

	public ImmediateSceneTransition(string sceneName)
		: base(sceneName)
	{
	}

	public override void Update()
	{
		base.Update();

		if (_root != null)
			State = TransitionState.Complete;
	}
}

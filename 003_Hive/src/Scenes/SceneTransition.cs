using UnityEngine;
using UnityEngine.SceneManagement;
using UnitySceneManager = UnityEngine.SceneManagement.SceneManager;

/// <summary>
/// Takes one scene in or out. A transition given a scene name loads that scene next to the ones loaded;
/// one given a loaded scene unloads it once complete. SceneManager calls Update once a frame until the
/// state is Complete.
/// </summary>
public class SceneTransition
{
	protected Scene _scene;
	protected string _sceneName;
	protected object _data;
	protected SceneLoadedHandler _onCompleted;
	protected string _sfx;
	/// <summary>
	/// The scene's SceneRoot, found once the scene is loaded; null when the scene has none.
	/// </summary>
	protected SceneRoot _root;

	private bool _started;

	public SceneTransition()
		: base()
	{

	}

	public SceneTransition(Scene scene, object data = null, SceneLoadedHandler onCompleted = null, string sfx = null)
		: base()
	{
		SetUp(scene, data, onCompleted);
		_sfx = sfx;
	}

	protected SceneTransition(string sceneName, object data = null, SceneLoadedHandler onCompleted = null, string sfx = null)
		: base()
	{
		SetUp(sceneName, data, onCompleted);
		_sfx = sfx;
	}

	public TransitionState State { get; protected set; }

	/// <summary>
	/// Sets a transition made without arguments up to load the named scene.
	/// </summary>
	internal SceneTransition SetUp(string sceneName, object data, SceneLoadedHandler onCompleted)
	{
		_sceneName = sceneName;
		_data = data;
		_onCompleted = onCompleted;
		return this;
	}

	/// <summary>
	/// Sets a transition made without arguments up to unload a loaded scene.
	/// </summary>
	internal SceneTransition SetUp(Scene scene, object data, SceneLoadedHandler onCompleted)
	{
		_scene = scene;
		_data = data;
		_onCompleted = onCompleted;
		return this;
	}

	/// <summary>
	/// Starts the load on the first call. While NotLoaded it finds the scene's root; with no root there
	/// is nothing to animate, and the transition is complete. An animation started on the root ends at
	/// once: the animators here play no clips, so nothing else would mark the root hidden.
	/// </summary>
	public virtual void Update()
	{
		if (!_started)
		{
			_started = true;

			if (_sfx != null)
				SoundManager.Instance.PlaySfx(_sfx);

			if (_sceneName != null)
			{
				UnitySceneManager.sceneLoaded += SceneLoaded;
				UnitySceneManager.LoadScene(_sceneName, LoadSceneMode.Additive);
			}
		}

		switch (State)
		{
			case TransitionState.NotLoaded:
				// Unity may load the scene a few frames later.
				if (_sceneName != null && !_scene.isLoaded)
					break;

				_root = FindRoot();
				if (_root == null)
					State = TransitionState.Complete;
				break;
			case TransitionState.Busy:
				_root.IsHided = true;
				break;
		}
	}

	/// <summary>
	/// Called by SceneManager once the state is Complete: unloads the scene of a transition that takes
	/// one out, then calls the handler.
	/// </summary>
	internal void Finish()
	{
		if (_sceneName == null)
			UnitySceneManager.UnloadSceneAsync(_scene);

		if (_onCompleted != null)
			_onCompleted(_scene, _data);
	}

	private void SceneLoaded(Scene scene, LoadSceneMode mode)
	{
		if (scene.name != _sceneName)
			return;

		UnitySceneManager.sceneLoaded -= SceneLoaded;
		_scene = scene;
	}

	private SceneRoot FindRoot()
	{
		foreach (GameObject go in _scene.GetRootGameObjects())
		{
			var root = go.GetComponent<SceneRoot>();
			if (root != null)
				return root;
		}

		return null;
	}
}

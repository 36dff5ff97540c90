using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The main object of the scene shown over everything while the app waits for an answer (an ad, a
/// purchase). Show loads that scene, Hide takes it out; Hide may come before the scene is in, even in
/// the same frame as Show, and the scene then goes as soon as it is in.
/// </summary>
public class WaitScreen : MonoBehaviour
{
	public const string SCENE_NAME = "WaitingScreen";

	/// <summary>
	/// The manager running the screen's transitions while the screen is wanted; null once hidden (or
	/// once the manager is gone, and its transitions with it).
	/// </summary>
	private static SceneManager _shownBy;
	private static Scene _scene;
	private static Func<SceneTransition> _createOut;

	protected virtual void Start()
	{
	}

	public static void Show<TIn, TOut>()
		where TIn : SceneTransition, new()
		where TOut : SceneTransition, new()
	{
		if (_shownBy != null)
			return;

		_shownBy = SceneManager.Instance;
		_createOut = () => new TOut();
		_shownBy.LoadScene(new TIn().SetUp(SCENE_NAME, null, Shown));
	}

	public static void Hide()
	{
		_shownBy = null;

		if (_scene.isLoaded)
			TakeOut(_scene);
	}

	private static void Shown(Scene scene, object data)
	{
		// A screen no longer wanted, or a second one, goes at once.
		if (_shownBy == null || _scene.isLoaded)
			TakeOut(scene);
		else
			_scene = scene;
	}

	private static void TakeOut(Scene scene)
	{
		if (scene == _scene)
			_scene = default(Scene);

		SceneManager.Instance.LoadScene(_createOut().SetUp(scene, null, null));
	}
}

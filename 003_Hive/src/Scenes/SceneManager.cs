using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the scene transitions, stepping each one a frame at a time until it is complete, and routes the
/// back button ("Cancel"): the topmost open dialog gets it first, else the screen shown last. Lives on
/// one object that outlives scene loads, made on first use.
/// </summary>
public class SceneManager : MonoBehaviour
{
	public enum TransitionType
	{
		/// <summary>
		/// The scene goes out first, then the next one comes in.
		/// </summary>
		NoTransition,
		/// <summary>
		/// Both run at once.
		/// </summary>
		CrossfadeTransition
	}

	private static SceneManager _instance;
	public static SceneManager Instance
	{
		get
		{
			if (_instance == null)
			{
				var go = new GameObject("SceneManager");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<SceneManager>();
			}

			return _instance;
		}
	}

	private readonly List<SceneTransition> _transitions = new List<SceneTransition>();
	private readonly Dictionary<SceneTransition, SceneTransition> _next = new Dictionary<SceneTransition, SceneTransition>();

	internal SceneScreen CurrentScreen { get; set; }

	/// <summary>
	/// The transition starts at the next frame.
	/// </summary>
	public void LoadScene(SceneTransition transition)
	{
		_transitions.Add(transition);
	}

	public void SwitchScene(SceneTransition from, SceneTransition to, TransitionType type = TransitionType.NoTransition)
	{
		LoadScene(from);

		if (type == TransitionType.CrossfadeTransition)
			LoadScene(to);
		else
			_next[from] = to;
	}

	void Update()
	{
		foreach (SceneTransition transition in _transitions.ToArray())
		{
			transition.Update();
			if (transition.State != TransitionState.Complete)
				continue;

			_transitions.Remove(transition);
			transition.Finish();

			SceneTransition next;
			if (_next.TryGetValue(transition, out next))
			{
				_next.Remove(transition);
				LoadScene(next);
			}
		}

		if (Input.GetButtonDown("Cancel"))
		{
			if (!DialogManager.Instance.OnBackButtonPressed() && CurrentScreen != null)
				CurrentScreen.OnBackButtonPressed();
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The app's cameras, on one object that outlives scene loads and is made on first use, and the default
/// sounds of buttons and dialogs.
/// </summary>
public class Game : MonoBehaviour
{
	/// <summary>
	/// A pressed button plays one of these, picked at random.
	/// </summary>
	public static List<AudioClip> DefaultButtonSfxs = new List<AudioClip>();
	public static List<AudioClip> DefaultDialogOpenSfxs = new List<AudioClip>();
	public static List<AudioClip> DefaultDialogCloseSfxs = new List<AudioClip>();

	private static Game _instance;
	public static Game Instance
	{
		get
		{
			if (_instance == null)
			{
				var go = new GameObject("Game");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<Game>();
			}

			return _instance;
		}
	}

	/// <summary>
	/// Shows the level.
	/// </summary>
	public Camera WorldCamera { get; private set; }

	/// <summary>
	/// Shows the dialogs and the HUD over the level.
	/// </summary>
	public Camera DialogCamera { get; private set; }

	void Awake()
	{
		WorldCamera = CreateCamera("WorldCamera");
		DialogCamera = CreateCamera("DialogCamera");
	}

	private Camera CreateCamera(string name)
	{
		var go = new GameObject(name);
		go.transform.SetParent(transform);
		return go.AddComponent<Camera>();
	}
}

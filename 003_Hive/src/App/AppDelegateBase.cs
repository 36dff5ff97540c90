using UnityEngine;

/// <summary>
/// The app's entry: put on an object of the first scene. It outlives scene loads, calls OnLaunch once
/// when it starts, and OnPause/OnResume as the app goes to the background and comes back.
/// </summary>
public class AppDelegateBase : MonoBehaviour
{
	void Start()
	{
		DontDestroyOnLoad(gameObject);
		OnLaunch();
	}

	void OnApplicationPause(bool paused)
	{
		if (paused)
			OnPause();
		else
			OnResume();
	}

	protected virtual void OnLaunch()
	{
	}

	protected virtual void OnPause()
	{
	}

	protected virtual void OnResume()
	{
	}
}

using UnityEngine;

/// <summary>
/// The main object of a screen's scene. The screen started last gets the back button while no dialog
/// is open.
/// </summary>
public class SceneScreen : MonoBehaviour
{
	protected virtual void Start()
	{
		SceneManager.Instance.CurrentScreen = this;
	}

	public virtual void OnBackButtonPressed()
	{
	}
}

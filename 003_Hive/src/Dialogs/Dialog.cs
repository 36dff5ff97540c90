using UnityEngine;

/// <summary>
/// The main object of a dialog's scene. When it starts it gets the data it was opened with; Close hands
/// the result to the handler it was opened with and takes its scene out.
/// </summary>
public class Dialog : MonoBehaviour
{
	private DialogShade _shade;

	protected virtual void Start()
	{
		_shade = GetComponentInChildren<DialogShade>();
		if (_shade != null)
			_shade.Show();

		DialogManager.Instance.Bind(this);
	}

	public virtual void OnLoaded(object data)
	{
	}

	/// <summary>
	/// Only the first call counts.
	/// </summary>
	public void Close(string result = null)
	{
		if (_shade != null)
			_shade.Hide();

		DialogManager.Instance.Close(this, result);
	}
}

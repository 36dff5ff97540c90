using UnityEngine;

/// <summary>
/// Dims what lies behind a dialog while the dialog is open. Show and Hide return false when the shade
/// is already shown or hidden; a subclass draws the change only when they return true.
/// </summary>
public class DialogShade : MonoBehaviour
{
	private bool _shown;

	public virtual bool Show()
	{
		if (_shown)
			return false;

		_shown = true;
		return true;
	}

	public virtual bool Hide()
	{
		if (!_shown)
			return false;

		_shown = false;
		return true;
	}
}

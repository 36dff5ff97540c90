/*
 * Shows a percentage label that is rewritten each time count is set, so 42 is shown as "42%".
 */
using UnityEngine;

public class CompletenessCounter : MonoBehaviour
{
	public TextLabel	text;

	private int		_count;

	public int count
	{
		get
		{
			return this._count;
		}

		set
		{
			this._count = value;
			this.UpdateText();
		}
	}

	private void UpdateText()
	{
		this.text.Text = string.Format("{0}%", this._count);
	}
}

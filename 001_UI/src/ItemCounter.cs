/*
 * Shows a count, optionally against a total, and pulses the sprite to double size and back each
 * time count is set; setting total redraws the text without the pulse.
 */
using UnityEngine;
using Tween;

public class ItemCounter : MonoBehaviour
{
	public TextLabel text;
	public tk2dSprite sprite;

	private int		_count;
	private int 	_total;

	public int count
	{
		get
		{
			return this._count;
		}

		set
		{
			this._count = value;
			this.sprite.RunTween(new Sequence(
				new ScaleTo(2.0f, 0.2f),
				new ScaleTo(1.0f, 0.2f)
			));

			this.UpdateText();
		}
	}

	public int total
	{
		get
		{
			return this._total;
		}

		set
		{
			this._total = value;
			this.UpdateText();
		}
	}

	private void UpdateText()
	{
		// A total of zero means no total: count 3 with total 10 shows "3 / 10", and with total 0
		// just "3".
		if (this._total != 0) {
			this.text.Text = string.Format("{0} / {1}", this._count, this._total); 
		} else {
			this.text.Text = string.Format("{0}", this._count);
		}
	}
}

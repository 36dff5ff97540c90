/*
 * Shows the key count, or in endless mode an infinity icon with empty text. Outside endless mode,
 * ShowTime can put a countdown in the same label in place of the number.
 */
using UnityEngine;
using Tween;

public class KeyCounter : MonoBehaviour
{
	public tk2dSprite sprite;
	public TextLabel text;
	public tk2dSprite infinityIcon;

	public float newKeyEachMinutes = 10.0f;

	private int _count;
	private bool _endlessKeys;

	public bool endlessKeys
	{
		get
		{
			return this._endlessKeys;
		}

		set
		{
			this._endlessKeys = value;

			if (this._endlessKeys) 
			{
				this.text.Text = string.Empty;
				this.infinityIcon.SetSprite("infinityIcon");
			} 
			else 
			{
				// Reassigning count through its setter restores the number text that endless mode
				// cleared, and it also replays the pulse.
				this.count = this.count;
				this.infinityIcon.SetSprite("emptyDot");
			}
		}
	}

	public int count
	{
		get
		{
			return this._count;
		}

		set
		{
			this._count = value;

			if (!this._endlessKeys) 
			{
				this.sprite.RunTween(new Sequence(
					new ScaleTo(2.0f, 0.2f),
					new ScaleTo(1.0f, 0.2f)
				));

				this.text.Text = string.Format("{0}", this._count);
			}
		}
	}

	public void ShowTime(int seconds) 
	{
		if (!this.endlessKeys)
			this.text.Text = Utils.SecondsToTime(seconds);
	}
}

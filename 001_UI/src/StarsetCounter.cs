/*
 * Reveals stars one at a time as count rises and pulses the newly shown one; a count of zero or
 * less hides them all.
 */
using UnityEngine;
using System.Collections.Generic;
using Tween;

public class StarsetCounter : MonoBehaviour
{
	public List<tk2dSprite> stars;
	public tk2dSprite icon;

	int _count;
	public int count 
	{
		get 
		{
			return this._count;
		}
		set 
		{
			this._count = value;

			if (this._count > 0)
			{
				// Counts above three keep targeting the third star (5 clamps to index 2), and
				// stars skipped by a jump in count are not shown.
				var target = this.stars[Mathf.Clamp(this._count - 1, 0, 2)];

				target.RunTween(new Sequence(
					new InvokeAction(() => target.gameObject.SetActive(true)),
					new ScaleTo(2.0f, 0.2f),
					new ScaleTo(1.0f, 0.2f)
				));
			}
			else 
			{
				foreach (var item in this.stars)
				{
					item.gameObject.SetActive(false);
				}
			}
		}
	}
}

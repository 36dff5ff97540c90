/*
 * After the delay, the star moves -1 on z while growing to double size. It then moves +0.5 on z
 * while shrinking back and plays the star sound. Each stage lasts 1/speed seconds.
 */
using UnityEngine;
using Tween;

public class VictoryStar : TweenTarget
{
	public void Show(float delay, float speed) 
	{
		var transitionTime = 1.0f / speed;

		this.RunTween(new Sequence(
			new Delay(delay),
			new Union(
				ChangePosition.ByZ(-1, transitionTime),
				ChangeScale.ToXY(2.0f, 2.0f, transitionTime)
			),
			new Union(
				ChangePosition.ByZ(+0.5f, transitionTime),
				ChangeScale.ToXY(1.0f, 1.0f, transitionTime),
				new InvokeDelegate((target) => {
					SoundManager.Instance.PlaySfx("Audio/Sound/ui_star");
				})
			)
		));
	}
}

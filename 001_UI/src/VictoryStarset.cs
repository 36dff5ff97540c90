/*
 * Plays the victory stars using GameState's star count, each staggered by 2/speed seconds. After
 * 8/speed seconds it spawns confetti attached to the world camera.
 */
using UnityEngine;
using Tween;
using System.Collections.Generic;

public class VictoryStarset : TweenTarget
{
	public List<VictoryStar> victoryStars;
	public float speed = 4.0f;

	void Start()
	{
		this.RunTween(new Sequence(
			new InvokeAction(() => 
				this.ShowStars()
			),
			new Delay(8.0f / this.speed),
			new InvokeAction(this.ShowConfetti)
		));
	}

	public void ShowStars()
	{
		var numberOfStars = GameState.Instance.numberOfStarsInStarset;

		for (int i = 0; i < numberOfStars; i++)
			this.victoryStars[i].Show((i + 1) * 2.0f / this.speed, this.speed);
	}

	private void ShowConfetti()
	{
		var confetti = GameObject.Instantiate(Resources.Load<ParticleSystem>("Particles/Confetti"));
		confetti.transform.position = Help.Translate(this.transform.position, 0, 100, -10);
		confetti.transform.parent = Game.Instance.WorldCamera.transform;
	}
}

/*
 * A wait screen that opens with an animation-in and blend-out transition pair and starts with its
 * color changer fully transparent.
 */
using UnityEngine;

public class WaitingScreen : WaitScreen
{
	public tk2dColorChanger ColorChanger;

	public static void Show()
	{
		Show<AnimationInTransition, BlendOutTransition>();
	}

	protected override void Start()
	{
		base.Start();

		ColorChanger.Color = Help.SetOpacity(ColorChanger.Color, 0f);
	}
}

/*
 * Swaps the icon to the sprite named with a Pressed suffix on press, for example play to
 * playPressed, and removes the suffix on release.
 */
using UnityEngine;


/// <summary>
/// Button with icon
/// </summary>
public class IconClickButton : Button
{
	public tk2dBaseSprite      Icon;

	protected override void PressEffect()
	{
		base.PressEffect();
		Icon.SetSprite(Icon.CurrentSprite.name + "Pressed");	
	}
	
	protected override void ReleaseEffect()
	{
		base.ReleaseEffect();
		Icon.SetSprite(Icon.CurrentSprite.name.Replace("Pressed", string.Empty));
	}
}

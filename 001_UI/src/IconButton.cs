/*
 * Tints the icon with PressedColor while the button is held and restores the colour captured at
 * Awake on release, which undoes any later tint changes.
 */
using UnityEngine;


/// <summary>
/// Button with icon
/// </summary>
[AddComponentMenu("Belvania/GUI/Buttons/Icon Button")]
public class IconButton : Button
{
	public tk2dBaseSprite      Icon;
	public Color               PressedColor;

	Color _baseColor;

	protected override void Awake()
	{
		base.Awake();
		_baseColor = Icon.color;
	}
	
	protected override void PressEffect()
	{
		base.PressEffect();
		Icon.color = PressedColor;	
	}
	
	protected override void ReleaseEffect()
	{
		base.ReleaseEffect();
		Icon.color = _baseColor;
	}
}

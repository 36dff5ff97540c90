/*
 * Declares an icon button whose checked state flips on each press. A checked icon shows its
 * starting colour and an unchecked one shows UncheckedColor. OnStateChanged is raised on every
 * assignment to IsChecked, including assignments that leave the state unchanged.
 */
using UnityEngine;


public delegate void IconToogleButtonHandler(IconToogleButton sender, bool isChecked);

/// <summary>
/// Button with icon
/// </summary>
[AddComponentMenu("Belvania/GUI/Buttons/Icon Togle Button")]
public class IconToogleButton : Button
{
	public tk2dBaseSprite      Icon;
	public Color               UncheckedColor 	= Color.white;
	public Color               PressedColor 	= Color.gray;

	public event IconToogleButtonHandler        OnStateChanged;

	Color _baseColor;
	bool _isChecked;

	public bool IsChecked
	{
		set
		{
			_isChecked = value;
		
			if (!_isChecked)
				Icon.color = UncheckedColor;
			else
				Icon.color = _baseColor;
			
			if (OnStateChanged != null)
				OnStateChanged(this, _isChecked);
			
		}
		get
		{
			return _isChecked;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		_baseColor = Icon.color;

		// This reapplies the serialized state so the icon colour matches it from the start;
		// handlers attached after Awake miss this first event.
		IsChecked = _isChecked;
		OnPressed += OnPressedAction;
	}
	
	protected override void PressEffect()
	{
		base.PressEffect();
		
		if (_isChecked)
			Icon.color = _baseColor * PressedColor;
		else
			Icon.color = UncheckedColor * PressedColor;
	}
	
	protected override void ReleaseEffect()
	{
		base.ReleaseEffect();
		if (_isChecked)
			Icon.color = _baseColor;
		else
			Icon.color = UncheckedColor;
	}

	protected virtual void OnPressedAction(object sender, System.EventArgs e)
	{
		IsChecked = !IsChecked;
	}

}

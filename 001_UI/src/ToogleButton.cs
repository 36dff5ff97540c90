/*
 * Declares a click button whose top part moves to a pressed position while held. On release it
 * rests at either the checked position or its original position, depending on a checked state that
 * each press flips. OnStateChanged is raised on every assignment to IsChecked.
 */
using UnityEngine;


public class ToogleButton : ClickButton
{
	[SerializeField][HideInInspector]
	bool 			_isChecked;
	
	[SerializeField]
	protected Vector3	_pressedPosition	= Vector3.zero;
	[SerializeField]
	protected Vector3	_checkedPosition	= Vector3.zero;

	public event ToogleButtonHandler        OnStateChanged;
	
	public bool IsChecked
	{
		set
		{
			_isChecked = value;
			
			if (!_isChecked)
				Top.transform.localPosition = _position;
			else
				Top.transform.localPosition = _checkedPosition;
			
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
		
		_position = Top.transform.localPosition;
		
		// A zero vector means unset, so these positions are derived from the resting position
		// through Help.Translate. As a result, a position of exactly zero cannot be chosen in the
		// Inspector.
		if (_pressedPosition == Vector3.zero)
			_pressedPosition = Help.Translate(_position, 0, 3 - Top.transform.localPosition.y, 0);
		
		if (_checkedPosition == Vector3.zero)
			_checkedPosition = Help.Translate(_position, 0, 5 - Top.transform.localPosition.y, 0);

		// This is applied only after all three positions are known, so the top starts at the right
		// place for the serialized state.
		IsChecked = _isChecked;
		OnPressed += OnPressedAction;
	}
	
	protected override void PressEffect()
	{
		base.PressEffect();
		Top.transform.localPosition = _pressedPosition;
	}
	
	protected override void ReleaseEffect()
	{
		base.ReleaseEffect();
		if (_isChecked)
			Top.transform.localPosition = _checkedPosition;
		else
			Top.transform.localPosition = _position;
	}
	
	protected virtual void OnPressedAction(object sender, System.EventArgs e)
	{
		IsChecked = !IsChecked;
	}
	
}

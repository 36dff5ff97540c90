/*
 * Shows a value against a maximum as a stretched foreground sprite with a "current / max" label.
 * The value setter clamps the value, resizes the fill and rewrites the text. Changing maxValue
 * does not redraw the bar until value is set again.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour
{
	#region Prefabs
	[Header("Prefabs")]

	[SerializeField]
	private tk2dSprite foregroung;
	[SerializeField]
	private tk2dSprite background;
	[SerializeField]
	private TextLabel description;

	#endregion

	#region Settings
	[Header("Settings")]

	[SerializeField]
	private float _maxValue;
	public float maxValue
	{
		get { return _maxValue;}
		// Only negatives are rejected; a zero maximum leaves the fill below empty.
		set { _maxValue = Mathf.Clamp(value, 0f, float.MaxValue); }
	}		
	[SerializeField]
	private float _currentValue;
	public float value 
	{
		get { return _currentValue; }
		set 
		{ 
			_currentValue = Mathf.Clamp(value, 0f, _maxValue);

			Vector3 newScale = foregroung.scale;
			// The fill uses the background width less 6. With max 100, value 25 and a background
			// scale of 106, the fill's x scale becomes 25.
			newScale.x = _maxValue > 0f ? _currentValue / _maxValue * (background.scale.x - 6f) : 0f;
			foregroung.scale = newScale;

			// Both numbers are truncated to whole numbers, so 7.9 shows as 7.
			description.Text = string.Format("{0} / {1}", (int)_currentValue, (int)_maxValue);
		} 
	}


	#endregion
}

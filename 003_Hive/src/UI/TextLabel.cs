using UnityEngine;

/// <summary>
/// A line of text on screen.
/// </summary>
public class TextLabel : MonoBehaviour
{
	[SerializeField]
	private string _text;
	[SerializeField]
	private Color _color = Color.white;

	public string Text
	{
		get { return _text; }
		set { _text = value; }
	}

	public Color Color
	{
		get { return _color; }
		set { _color = value; }
	}
}

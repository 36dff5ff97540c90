using System;
using TouchScript.Gestures;
using UnityEngine;

/// <summary>
/// A button pressed through the touch gestures on its object: a press shows the pressed look, the
/// release restores it, plays the default button sound and raises OnPressed.
/// </summary>
public class Button : MonoBehaviour
{
	public event EventHandler OnPressed;

	protected virtual void Awake()
	{
		var press = GetComponent<PressGesture>();
		if (press == null)
			press = gameObject.AddComponent<PressGesture>();

		var release = GetComponent<ReleaseGesture>();
		if (release == null)
			release = gameObject.AddComponent<ReleaseGesture>();

		press.Pressed += (sender, args) => PressEffect();
		release.Released += (sender, args) => Release();
	}

	private void Release()
	{
		ReleaseEffect();
		SoundManager.Instance.PlaySfx(Game.DefaultButtonSfxs);

		if (OnPressed != null)
			OnPressed(this, EventArgs.Empty);
	}

	protected virtual void PressEffect()
	{
	}

	protected virtual void ReleaseEffect()
	{
	}
}

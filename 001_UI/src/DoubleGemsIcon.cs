/*
 * Shows the double-gems status in one of three looks: endless, a running timer, or a greyed zero
 * with a repeating bounce. Update picks the look every frame from the player and game state. Each
 * Set method applies its one-time changes only on a state change, so the bounce tween starts once
 * rather than every frame. Pressing the icon opens the gem purchase dialog, but only if endless
 * double gems were not owned at Start.
 */
using UnityEngine;

public class DoubleGemsIcon: Button {
	enum State {
		Enabled,
		Disabled,
		Endless,
		Empty
	}
	[Header("Prefabs")]
	public tk2dSprite doubleGemsIcon;
	public TextLabel doubleGemsTime;
	public tk2dSprite infinityIcon;

	[Header("Settings")]
	public Color doubleGemsEnabled;
	public Color doubleGemsDisabled;

	/// <summary>
	/// Update never selects Empty, so the first frame always applies a full look.
	/// </summary>
	State currentState = State.Empty;
	Vector3 iconPosition;

	protected void Start()
	{
		iconPosition = doubleGemsIcon.transform.localPosition;
		infinityIcon.color = doubleGemsEnabled;
		if (Player.EndlessDoubleGems) {
			SetDoubleGemsEndless ();
		} else {
			OnPressed += delegate {
				OpenPurchaseJemsDialog();
			};
		}
	}

	void Update () {
		if (Player.EndlessDoubleGems) {
			SetDoubleGemsEndless ();
		} else if (GameState.Instance.doubleGemsTime > 0f) {
			SetDoubleGemsEnabled ();
		} else {
			SetDoubleGemsDisabled ();
		}
	}

	void OpenPurchaseJemsDialog()
	{
		GameState.Instance.OpenPurchaseJemsDialog ();
	}

	void SetDoubleGemsEnabled() {
		if (currentState != State.Enabled) {
			doubleGemsIcon.color = doubleGemsEnabled;
			doubleGemsTime.Color = doubleGemsEnabled;
			currentState = State.Enabled;
			infinityIcon.SetSprite ("emptyDot");
			// Stopping the tweens and restoring the position clears a bounce that the disabled
			// state may have left mid-air.
			doubleGemsIcon.StopAllTweens ();
			doubleGemsIcon.transform.localPosition = iconPosition;
		}
		// The timer text is refreshed every frame while enabled, outside the state guard.
		doubleGemsTime.Text = Utils.SecondsToTime((int)GameState.Instance.doubleGemsTime, true);
	}

	void SetDoubleGemsDisabled() {
		if (currentState != State.Disabled) {
			doubleGemsIcon.color = doubleGemsDisabled;
			doubleGemsTime.Color = doubleGemsDisabled;
			doubleGemsTime.Text = "0 : 00";
			infinityIcon.SetSprite ("emptyDot");
			currentState = State.Disabled;
			// The position from Start is the home of every bounce, so each ends back at the same
			// spot, wherever PositionBy moved it or a stopped bounce left it.
			doubleGemsIcon.RunTween (new Tween.RepeatForever(new Tween.Sequence(
				new Tween.Delay(1f),
				new Tween.EaseExponentialOut(new Tween.PositionBy(0f, 15f, 0.4f, Space.Self)),
				new Tween.EaseBounceOut(new Tween.PositionTo(iconPosition, 0.6f))
			)));
		}
	}

	void SetDoubleGemsEndless() {
		if (currentState != State.Endless) {
			doubleGemsIcon.color = doubleGemsEnabled;
			doubleGemsTime.Color = doubleGemsEnabled;
			doubleGemsTime.Text = string.Empty;
			infinityIcon.SetSprite ("infinityIcon");
			currentState = State.Endless;
			doubleGemsIcon.StopAllTweens ();
			doubleGemsIcon.transform.localPosition = iconPosition;
		}
	}
}

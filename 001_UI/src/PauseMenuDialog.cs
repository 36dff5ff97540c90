/*
 * Runs the in-game pause menu, with the same music, sound and control-scheme controls as the
 * options dialog. It closes with CANCELED from the close button, NEGATIVE from exit and POSITIVE
 * from resume.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenuDialog : Dialog
{
	public Button closeButton;
	public IconToogleButton musicButton;
	public IconToogleButton soundButton;
	public Button exitButton;
	public Button resumeButton;
	public Button setControlButton;
	public GameObject schemeIcons1;
	public GameObject schemeIcons2;
	public GameObject schemeIcons3;

	protected override void Start()
	{
		base.Start ();
		closeButton.OnPressed += delegate {
			Close ("CANCELED");
		};
		musicButton.OnStateChanged += delegate(IconToogleButton sender, bool args) {
			PlayerData.Instance.MusicEnabled = sender.IsChecked;
		};
		soundButton.OnStateChanged += delegate(IconToogleButton sender, bool args) {
			PlayerData.Instance.SfxEnabled = sender.IsChecked;
		};
		exitButton.OnPressed += delegate {
			Close ("NEGATIVE");
		};
		resumeButton.OnPressed += delegate {
			Close ("POSITIVE");
		};
		setControlButton.OnPressed += delegate {
			SwitchControl();
		};
		musicButton.IsChecked = PlayerData.Instance.MusicEnabled;
		soundButton.IsChecked = PlayerData.Instance.SfxEnabled;
		SwitchControlSchemeIcons (Player.ControlScheme);
	}

	void SwitchControlSchemeIcons(int scheme) {
		schemeIcons1.SetActive (scheme == 0);
		schemeIcons2.SetActive (scheme == 1);
		schemeIcons3.SetActive (scheme == 2);
	}

	void SwitchControl ()
	{
		int scheme = Player.ControlScheme;
		scheme = (scheme + 1) % 3;
		Player.ControlScheme = scheme;
		SwitchControlSchemeIcons (scheme);
		// Unlike the options dialog, this also applies the new scheme to TouchInput right away
		// with true, where the level select screen passes false.
		TouchInput.Instance.SetControlScheme (true);
	}
}

/*
 * Lets the player toggle music and sound, restore purchases, buy ad removal and cycle the control
 * scheme, writing each change straight into PlayerData or Player. Handlers are attached before the
 * toggles get their stored values, so any state-changed event raised by that first assignment
 * writes the same values back. The developer-mode toggle is wired and initialised, but then
 * hidden.
 */
using UnityEngine;


public class OptionsDialog: Dialog {
	public Button closeButton;
	public IconToogleButton musicButton;
	public IconToogleButton soundButton;
	public Button restorePurchasesButton;
	public ClickButton removeAdsButton;
	public Button setControlButton;
	public ToogleButton developerMode;
	public GameObject schemeIcons1;
	public GameObject schemeIcons2;
	public GameObject schemeIcons3;

	protected override void Start()
	{
		base.Start ();
		closeButton.OnPressed += delegate {
			Close();
		};
		musicButton.OnStateChanged += delegate(IconToogleButton sender, bool args) {
			PlayerData.Instance.MusicEnabled = sender.IsChecked;
		};
		soundButton.OnStateChanged += delegate(IconToogleButton sender, bool args) {
			PlayerData.Instance.SfxEnabled = sender.IsChecked;
		};
		restorePurchasesButton.OnPressed += delegate {
			RestorePurchases();
		};
		removeAdsButton.OnPressed += delegate {
			if (removeAdsButton.IsEnabled) {
				RemoveAds ();
			}
		};
		// Ad removal can be bought only while it has not been purchased yet.
		removeAdsButton.IsEnabled = !Player.IsNoAdsPurchased;
		setControlButton.OnPressed += delegate {
			SwitchControl();
		};
		developerMode.OnStateChanged += delegate (ToogleButton sender, bool args) {
			Player.DeveloperMode = developerMode.IsChecked;
			DeveloperTools.Instanse.activated = developerMode.IsChecked;
		};
		musicButton.IsChecked = PlayerData.Instance.MusicEnabled;
		soundButton.IsChecked = PlayerData.Instance.SfxEnabled;
		developerMode.IsChecked = Player.DeveloperMode;
		SwitchControlSchemeIcons (Player.ControlScheme);
		developerMode.gameObject.SetActive (false);
	}

	private void RestorePurchases() {
		GameState.Instance.OpenPurchasesDialog (delegate(bool result) {
					if (result) {
						// After a successful restore, the remove-ads button is enabled or disabled
						// again from the refreshed purchase flag.
						removeAdsButton.IsEnabled = !Player.IsNoAdsPurchased;
					}
				});
	}

	void SwitchControlSchemeIcons(int scheme) {
		schemeIcons1.SetActive (scheme == 0);
		schemeIcons2.SetActive (scheme == 1);
		schemeIcons3.SetActive (scheme == 2);
	}

	void SwitchControl ()
	{
		int scheme = Player.ControlScheme;
		// Schemes cycle 0, 1, 2 and back to 0. After this step exactly one of the three icon
		// groups is shown.
		scheme = (scheme + 1) % 3;
		Player.ControlScheme = scheme;
		SwitchControlSchemeIcons (scheme);
	}

	private void RemoveAds() {
		AdHelper.PurchaseInAppProduct(AdHelper.InAppProductType.RemoveAds, delegate(bool result) {
			// A successful purchase only plays the sound here. The button's state is otherwise set
			// at Start and after a restore.
			if (result) {
				SoundManager.Instance.PlaySfx("Audio/Sound/ui_buy");
			}
		});
	}
}

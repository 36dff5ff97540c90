using Tween;
using UnityEngine;

public class SpecialCharactersOfferDialog : Dialog
{
	public Button closeButton;

	public Button purchaseAllCharactersButton;
	public TextLabel offerTime;
	public TextLabel price;

	protected override void Start() 
	{
		base.Start();

		this.price.Text = AdHelper.GetPriceFor(InAppProducts.AllCharacters);
		this.closeButton.OnPressed += (sender, args) => 
		{
			this.Close("CANCELED");
		};

		this.purchaseAllCharactersButton.OnPressed += (sender, args) => 
		{
			this.Purchase();
		};
	}

	private void Update()
	{
		// The countdown is read from shared state every frame, so the label keeps ticking while
		// the dialog is open.
		this.offerTime.Text = Utils.SecondsToTime((int)GameState.Instance.currentOfferTime);
	}

	private void Purchase()
	{
		AdHelper.PurchaseInAppProduct(AdHelper.InAppProductType.AllCharacters, (bool isOK) => {
			if (isOK)
			{
				// Character icons are unlocked before the dialog closes so a level start screen
				// that is there shows them at once.
				if (LevelStartDialog.Instance != null)
					LevelStartDialog.Instance.UnlockAllCharacterIcons();
				SoundManager.Instance.PlaySfx("Audio/Sound/ui_buy");
				this.Close("POSITIVE");
			}
		});
	}
}

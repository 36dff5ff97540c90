/*
 * Time-limited offer dialog that sells the doubled-gems sale product. It shows the regular price
 * beside the sale price through a FullPriceLabel, which hides itself if that lookup returns "BUY".
 * Update shows the shared offer countdown each frame. A successful purchase closes the dialog with
 * "POSITIVE", and a failed one leaves it open.
 */
using Tween;
using UnityEngine;

public class SpecialJemsOfferDialog : Dialog
{
	public Button closeButton;

	public Button gemsForeverButton;
	public TextLabel offerTime;
	public FullPriceLabel fullPrice;
	public TextLabel discountPrice;

	protected override void Start() 
	{
		base.Start();
		this.closeButton.OnPressed += (sender, args) => 
		{
			this.Close("CANCELED");
		};

		this.gemsForeverButton.OnPressed += (sender, args) => 
		{
			this.Purchase();
		};

		this.discountPrice.Text = AdHelper.GetPriceFor(InAppProducts.DoubleCrystalsSale);
		this.fullPrice.SetPriceFor(InAppProducts.DoubleCrystals);
	}

	private void Update()
	{
		this.offerTime.Text = Utils.SecondsToTime((int)GameState.Instance.currentOfferTime);
	}

	private void Purchase()
	{
		AdHelper.PurchaseInAppProduct(AdHelper.InAppProductType.DoubleCrystalsSale, (bool isOK) => {
			if (isOK)
			{
				SoundManager.Instance.PlaySfx("Audio/Sound/ui_buy");
				this.Close("POSITIVE");
			}
		});
	}
}

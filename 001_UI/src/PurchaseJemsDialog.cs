/*
 * Dialog that offers doubled gems for ten minutes per rewarded video, or through an in-app
 * purchase. Start fills in the price, wires the three buttons and enables the video button only
 * when a video is available. Update shows the remaining shared doubleGemsTime each frame. A video
 * reward adds time and leaves the dialog open, while a successful purchase closes it.
 */
using UnityEngine;
using System;
using Tween;
using GameAnalyticsSDK;


public class PurchaseJemsDialog : Dialog 
{
	public Button closeButton;
	public ClickButton doubleGemsButton;
	public ClickButton gemsForeverButton;

	public TextLabel doubleGemsDuration;
	public TextLabel doubleGemsPrice;

	protected override void Start()
	{
		base.Start();

		this.doubleGemsPrice.Text = AdHelper.GetPriceFor(InAppProducts.DoubleCrystals);

		this.doubleGemsButton.IsEnabled = AdHelper.HasRewardedVideo;
		this.doubleGemsButton.OnPressed += (sender, args) => 
		{
			// Availability is checked again on each press, and the button state is refreshed
			// whether or not the video is then shown.
			this.doubleGemsButton.IsEnabled = AdHelper.HasRewardedVideo;
			if (this.doubleGemsButton.IsEnabled)
				this.AddDoubleGemsTime();
		};

		this.closeButton.OnPressed += (object sender, EventArgs args) => {
			this.Close();
		};

		this.gemsForeverButton.OnPressed += (object sender, EventArgs args) => {
			this.SetEndlessDoubleGems();
		};
	}

	private void Update()
	{
		if (GameState.Instance.doubleGemsTime != 0)
			this.doubleGemsDuration.Text = Utils.SecondsToTime((int)GameState.Instance.doubleGemsTime);
		else
			this.doubleGemsDuration.Text = "10 MIN";
	}

	private void AddDoubleGemsTime()
	{
		AdHelper.ShowRewaredVideo((result) => 
		{
			if (result)
			{
				// Adds 600 seconds, so two rewards starting from zero leave 1200 seconds on the
				// shared timer.
				GameState.Instance.doubleGemsTime += 10 * 60;
				SoundManager.Instance.PlaySfx("Audio/Sound/ui_buy");

				GameAnalytics.NewDesignEvent("RewardedVideo:DoubleCrystals", 1f);
			}
		});
	}

	private void SetEndlessDoubleGems()
	{
		AdHelper.PurchaseInAppProduct(AdHelper.InAppProductType.DoubleCrystals, (result) => 
		{
			if (result)
			{
				SoundManager.Instance.PlaySfx("Audio/Sound/ui_buy");
				this.Close();
			}
		});
	}
}

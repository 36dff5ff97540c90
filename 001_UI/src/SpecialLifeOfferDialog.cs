/*
 * Offers extra lives for the current session: a rewarded video sets two, or 100 coins set three.
 * Both paths assign the value rather than add to it, so buying again does not stack. Each success
 * plays a sound, logs an analytics event and closes the dialog; without a video or enough coins
 * the dialog stays open.
 */
using Tween;
using UnityEngine;
using GameAnalyticsSDK;

public class SpecialLifeOfferDialog : Dialog 
{
	public Button closeButton;
	public ClickButton extraLifeButton;
	public Button megaLifeButton;

	protected override void Start() {
		base.Start();

		this.closeButton.OnPressed += (sender, args) => {
			base.Close();
		};

		this.extraLifeButton.IsEnabled = AdHelper.HasRewardedVideo;
		this.extraLifeButton.OnPressed += (sender, args) => {
			this.extraLifeButton.IsEnabled = AdHelper.HasRewardedVideo;
			if (this.extraLifeButton.IsEnabled)
				this.PurchaseExtraLife();
		};

		this.megaLifeButton.OnPressed += (sender, args) => {
			this.PurchaseMegaLife();
		};
	}

	private void PurchaseExtraLife()
	{
		AdHelper.ShowRewaredVideo((result) => 
		{
			if (result) {
				SoundManager.Instance.PlaySfx("Audio/Sound/ui_buy");
				GameSessionState.Instance.extraLifes = 2;

				GameAnalytics.NewDesignEvent("RewardedVideo:Lives", 1f);
				base.Close();
			}
		});
	}

	private void PurchaseMegaLife()
	{
		// The 100-coin price is fixed here and is not taken from Units.
		if (GameState.Instance.numberOfCoins >= 100) 
		{
			SoundManager.Instance.PlaySfx("Audio/Sound/ui_buy");
			GameSessionState.Instance.extraLifes = 3;
			GameState.Instance.numberOfCoins -= 100;

			GameAnalytics.NewDesignEvent("CrystalsSpent:Lives", 1f);
			base.Close();
		}
	}
}

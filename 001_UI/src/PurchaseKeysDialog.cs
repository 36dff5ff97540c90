/*
 * Dialog that offers keys three ways: a fixed batch for gems, five keys per rewarded video, or an
 * in-app purchase. Start fills in the price labels, wires the buttons and requests local
 * notification permission. Update then copies GameState into the key counter, the next-key
 * countdown and the video button's enabled state on every frame. Each successful path closes with
 * "POSITIVE", and a failed or refused attempt leaves the dialog open.
 */
using UnityEngine;
using System;
using Tween;
using GameAnalyticsSDK;


public class PurchaseKeysDialog : Dialog {
	
	[Header("Prefabs")]
	public ItemCounter keysTotal;

	public TextLabel nextKeyAfter;

	public Button keysForGems;
	public ClickButton keysForMovie;
	public Button keysForRealMoney;

	public Button closeButton;

	[Header("Settings")]
	public TextLabel numberOfGemsForKeyText;
	public TextLabel infiniteKeysPrice;

	/// <summary>
	/// Batch size for the gem purchase. Both the shown price and the charged price are
	/// Units.KeyPrice times this, so a KeyPrice of 2 gives 30 gems.
	/// </summary>
	int numberOfKeysForGems = 15;

	protected override void Start() {
		base.Start();

		this.numberOfGemsForKeyText.Text = (Units.KeyPrice * this.numberOfKeysForGems).ToString();
		this.infiniteKeysPrice.Text = AdHelper.GetPriceFor(InAppProducts.InfiniteKeys);

		this.closeButton.OnPressed += (object sender, EventArgs args) => {
			this.Close();
		};

		this.keysForGems.OnPressed += (object sender, EventArgs args) => {
			this.PurchaseKeysForGems();
		};

		this.keysForMovie.IsEnabled = AdHelper.HasRewardedVideo;
		this.keysForMovie.OnPressed += (object sender, EventArgs args) => {
			this.PurchaseKeysForMovie();
		};

		this.keysForRealMoney.OnPressed += (object sender, EventArgs args) => {
			this.PurchaseKeysForRealMoney();
		};

		Hive.LocalNotifications.RequestPermissions();
	}

	private void Update()
	{
		this.UpdateState(GameState.Instance);
	}

	public void UpdateState(GameState gameState) 
	{
		// Assigning only when the value changes keeps the counter's pulse from replaying every
		// frame.
		if (this.keysTotal.count != gameState.numberOfKeys)
			this.keysTotal.count = gameState.numberOfKeys;

		this.nextKeyAfter.Text = Utils.SecondsToTime(gameState.nextKeyAfter);
		this.keysForMovie.IsEnabled = AdHelper.HasRewardedVideo;
	}

	private void PurchaseKeysForGems()
	{
		// With too few coins nothing happens and no feedback is given.
		if (GameState.Instance.numberOfCoins >= Units.KeyPrice * this.numberOfKeysForGems) 
		{
			SoundManager.Instance.PlaySfx("Audio/Sound/ui_buy");
			GameState.Instance.numberOfCoins -= Units.KeyPrice * this.numberOfKeysForGems;
			GameState.Instance.numberOfKeys += this.numberOfKeysForGems;

			GameAnalytics.NewDesignEvent("CrystalsSpent:Keys", 1f);
			this.Close("POSITIVE");
		}
	}

	private void PurchaseKeysForMovie()
	{
		AdHelper.ShowRewaredVideo((result) => 
		{
			if (result)
			{
				SoundManager.Instance.PlaySfx("Audio/Sound/ui_buy");
				GameState.Instance.numberOfKeys += 5;

				GameAnalytics.NewDesignEvent("RewardedVideo:Keys", 1f);
				this.Close("POSITIVE");
			}
		});
	}

	private void PurchaseKeysForRealMoney() {
		AdHelper.PurchaseInAppProduct(AdHelper.InAppProductType.InfiniteKeys, (result) => 
		{
			if (result)
			{
				SoundManager.Instance.PlaySfx("Audio/Sound/ui_buy");
				this.Close("POSITIVE");
			}
		});
	}
}

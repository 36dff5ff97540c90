/*
 * Shows a product's price, or hides the whole object when the price lookup returns "BUY".
 */
using Hive.InAppPurchases;
using UnityEngine;

public class FullPriceLabel : MonoBehaviour
{
	public TextLabel priceLabel;

	public void SetPriceFor(InAppProduct product)
	{
		var price = AdHelper.GetPriceFor(product);

		if (price != "BUY")
			priceLabel.Text = price;
		else 
			this.gameObject.SetActive(false);
	}
}

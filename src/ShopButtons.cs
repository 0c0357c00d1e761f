/*
 * Starts a store purchase for the configured product on press, using the Android product table.
 * Unlock-level is bought as a consumable and every other item as a nonconsumable; a successful
 * purchase is handed to ShopController.
 */
using UnityEngine;

public class ShopButtons : MonoBehaviour {

	public PluginsConfiguration.ShopItems product;

	void OnPress(bool pressed)
	{
		if(pressed)
		{
			if(product == PluginsConfiguration.ShopItems.unlockLevel) // unlock level is a consumable product
			{
				IAP.purchaseConsumableProduct(PluginsConfiguration.shopProductsAndroid[product],OnPurchaseCompleted);
			}
			else
				IAP.purchaseNonconsumableProduct(PluginsConfiguration.shopProductsAndroid[product],OnPurchaseCompleted);
		}
	}

	void OnPurchaseCompleted(bool succeded)
	{
		if(succeded)
		{
			ShopController.instance.ConsumeProduct(product);

		}
	}
}

/*
 * ConsumeProduct grants one item by changing GameManager state and PlayerPrefs. RestorePurchases
 * takes the product ids returned by IAP and passes each matching item back through ConsumeProduct.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Grants bought shop items and restores the non-consumable ones.
/// </summary>
public class ShopController : SingletonBehaviour<ShopController> {

	public void ConsumeProduct(PluginsConfiguration.ShopItems item)
	{
		GameManager gameManager = GameManager.instance;
		switch(item)
		{
		case PluginsConfiguration.ShopItems.unlockLevel:
			int[] unlocked = gameManager.levelsUnlocked[gameManager.selectedCar];
			// Finds the first locked level of the selected car; for example, flags {1,1,0,0…} give
			// index 2. When every level is unlocked, nothing changes.
			int level = System.Array.IndexOf(unlocked, 0);
			if(level >= 0)
			{
				unlocked[level] = 1;
				gameManager.SaveProgress();
			}
			break;
		case PluginsConfiguration.ShopItems.protection:
			gameManager.crashProtectionBought = true;
			PlayerPrefs.SetInt("ProtectionBought", 1);
			break;
		case PluginsConfiguration.ShopItems.modeFun:
			gameManager.UnlockMode(GameManager.GameModes.fun);
			break;
		case PluginsConfiguration.ShopItems.modeKids:
			gameManager.UnlockMode(GameManager.GameModes.kids);
			break;
		case PluginsConfiguration.ShopItems.modeBaby:
			gameManager.UnlockMode(GameManager.GameModes.baby);
			break;
		}
	}

	/// <summary>
	/// Grants every restored product that is not the consumable level unlock.
	/// </summary>
	public void RestorePurchases()
	{
		IAP.restoreCompletedTransactions(delegate(List<string> productIds)
		{
			foreach(string id in productIds)
			{
				foreach(PluginsConfiguration.ShopItems item in PluginsConfiguration.shopProductsIOS.Keys)
				{
					// An id matches if it equals either store's id for the item. The level unlock
					// is always skipped, so restoring never unlocks levels.
					if(item != PluginsConfiguration.ShopItems.unlockLevel &&
					   (PluginsConfiguration.shopProductsIOS[item] == id || PluginsConfiguration.shopProductsAndroid[item] == id))
						ConsumeProduct(item);
				}
			}
		}
		);
	}
}

/*
 * Maps each shop item to its store product id. The Android map is filled as a copy of the iOS map
 * when the class initializes, so both start with identical ids.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The shop items and their store product ids.
/// </summary>
public static class PluginsConfiguration {

	public enum ShopItems { unlockLevel, protection, modeFun, modeKids, modeBaby }

	public static Dictionary<ShopItems, string> shopProductsIOS = new Dictionary<ShopItems, string>
	{
		{ ShopItems.unlockLevel, "unlock_level" },
		{ ShopItems.protection, "protection" },
		{ ShopItems.modeFun, "mode_fun" },
		{ ShopItems.modeKids, "mode_kids" },
		{ ShopItems.modeBaby, "mode_baby" },
	};

	public static Dictionary<ShopItems, string> shopProductsAndroid = new Dictionary<ShopItems, string>(shopProductsIOS);
}

/*
 * Selects a game mode on press. An unlocked mode is selected and the level list opens. A locked
 * mode starts an in-app purchase of its shop item, and a successful purchase unlocks it.
 */
using UnityEngine;

public class SelectModeButton : MonoBehaviour {

    public GameManager.GameModes mode;

	void OnPress (bool pressed) {
        if (pressed)
        {
            if (GameManager.instance.IsModeUnlocked(mode))
            {
                GameManager.instance.selectedMode = mode;
                GUIController.instance.EnterLevels();
            }
            else
            {
                // The item is nullable, so a mode with no matching shop item skips the purchase.
                PluginsConfiguration.ShopItems? item = null;

                switch (mode)
                {
                    case GameManager.GameModes.fun:
                        item = PluginsConfiguration.ShopItems.modeFun;
                        break;
                    case GameManager.GameModes.kids:
                        item = PluginsConfiguration.ShopItems.modeKids;
                        break;
                    case GameManager.GameModes.baby:
                        item = PluginsConfiguration.ShopItems.modeBaby;
                        break;
                }

                if (item != null)
                {
                    // The product id is looked up in the Android product table.
                    IAP.purchaseNonconsumableProduct(PluginsConfiguration.shopProductsAndroid[(PluginsConfiguration.ShopItems)item], OnModePurchaseSucceded);
                }
            }
        }
	}

    private void OnModePurchaseSucceded(bool succeded)
    {
        if (succeded)
        {
            // This only unlocks the mode; it is not selected, so the player must press the button
            // again.
            GameManager.instance.UnlockMode(mode);
        }
    }
}

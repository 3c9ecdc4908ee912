/*
 * Drives one shop button. RefreshUI fills its name, description, price, amount and icon from
 * buttonFunction. OnClick starts a purchase for the matching product id, or for EarnFreeCoin
 * switches the visible panels to the offers screen. The labels are refreshed on Start, on every
 * game state change, after each click and whenever a purchase completes; a completed purchase also
 * notifies gameController.stamps. UpdatePrice prefers the store's localized price, then the
 * package price, and otherwise returns a fixed text, while Update keeps the button disabled until
 * prices have been acquired.
 */
using UnityEngine;
using Muneris.VirtualStore;

public class ShopButtonController : MonoBehaviour {
	/// <summary>
	/// Read by onPurchaseCompleted and getCoinRegenLevel, and both dereference it without a null
	/// check.
	/// </summary>
	public GameController gameController = null;
	
	/// <summary>
	/// Each member's numeric suffix is the product id string passed to PurchaseController and
	/// looked up in UpdatePrice, e.g. WallBox5_13 uses "13". EarnFreeCoin has no product id.
	/// </summary>
	public enum enShopButtonFunction {
		Coins210_1,
		Coins770_2,
		Coins2100_3,
		Slot_11,
		JellyBean_16,
		WallPack1_6,
		WallBox5_13,
		BigWallPack25_17,
		EarnFreeCoin,
	}
	
    /// <summary>
    /// Selects the branch taken by RefreshUI, OnClick and UpdatePrice for this button instance.
    /// </summary>
    public enShopButtonFunction buttonFunction = enShopButtonFunction.Coins210_1;
	
	public UISlicedSprite icon;
    public UILabel itemName;
	public UILabel itemDescription;
    public UILabel itemCost;
    public UILabel itemCount;
    public UILabel itemAmount;
    /// <summary>
    /// Optional: RefreshUI checks it for null, and only the three wall cases switch it on.
    /// </summary>
    public UISprite uis_itemSetBG;
	
	// Use this for initialization
	void Start () {		
		// The event is static, so the matching unsubscribe in OnDestroy is what stops a destroyed
		// button from still being called.
		GameController.GameStateChanged += gameStateChange;
        RefreshUI();
        addListeners();
	}

    void OnDestroy() {
        GameController.GameStateChanged -= gameStateChange;
        removeListeners();
    }

    private void addListeners() {
        PurchaseController.OnPurcahseCompleted += onPurchaseCompleted;
    }

    private void removeListeners() {
        PurchaseController.OnPurcahseCompleted -= onPurchaseCompleted;
    }

    /// <summary>
    /// productIndex is ignored. Any completed purchase refreshes this button and calls
    /// shopItemBought, so when several buttons are subscribed, each of them calls it for the same
    /// purchase.
    /// </summary>
    private void onPurchaseCompleted(string productIndex) {
        RefreshUI();
        gameController.stamps.shopItemBought();
    }
	
	public void gameStateChange() {
        RefreshUI();
	}
	
	public void RefreshUI() {

        Localization local = Localization.instance;

        // This is set on every refresh, but Update overwrites it each frame from
        // PurchaseController.pricesAcquired.
        gameObject.GetComponent<UIButton>().enabled = true;

        // Each case sets the localized name and description, the price text from UpdatePrice and
        // the icon sprite. The strings passed to Get are lookup keys for Localization.
        switch (buttonFunction) {
            case enShopButtonFunction.Coins210_1:

                itemName.text = local.Get("Standard Coins Package");
                itemDescription.text = local.Get("210 Coins");
                itemCost.text = UpdatePrice();


                icon.spriteName = "icon_iap_a";
                
                break;

            case enShopButtonFunction.Coins770_2:

                itemName.text = local.Get("Advanced Coins Package");
                itemDescription.text = local.Get("770 Coins");
                itemCost.text = UpdatePrice();

                icon.spriteName = "icon_iap_b";
                

                break;

            case enShopButtonFunction.Coins2100_3:

                itemName.text = local.Get("Big Coins Package");
                itemDescription.text = local.Get("2100 Coins");
                itemCost.text = UpdatePrice();



                icon.spriteName = "icon_iap_c";

                break;
			case enShopButtonFunction.Slot_11:

                itemName.text = local.Get("Spare Gift Box");
                itemDescription.text = local.Get("desc_powerup_spare_1Min_5Set");
                itemCost.text = UpdatePrice();
                // The gift-box cases write the x5 amount but, unlike the wall cases, do not enable
                // itemAmount or the set background, so the amount shows only if those are already
                // enabled.
                itemAmount.text = "x5";
				
                icon.spriteName = "UI_Icon_SpareSlot_1min";
				break;
            case enShopButtonFunction.JellyBean_16:

                itemName.text = local.Get("Jelly Beans Gift Box");
                itemDescription.text = local.Get("desc_powerup_jackpot_5Set");
                itemCost.text = UpdatePrice();
                itemAmount.text = "x5";
				
                icon.spriteName = "UI_Icon_Powerup_JackpotNumber";
				break;
            case enShopButtonFunction.WallPack1_6:

                itemName.text = local.Get("Wall Pack");
                itemDescription.text = local.Get("desc_powerup_wall_1Min");
                itemCost.text = UpdatePrice();
	
                // Wall cases switch the amount label on, and the set background when it is
                // assigned, before writing the count.
                itemAmount.enabled = true;

                if (uis_itemSetBG != null) {
                    uis_itemSetBG.enabled = true;
                }

                itemAmount.text = "x1";
				
                icon.spriteName = "UI_Icon_Powerup_Wall_1min";

				break;
			case enShopButtonFunction.WallBox5_13:

                itemName.text = local.Get("Wall Gift Box");
                itemDescription.text = local.Get("desc_powerup_wall_1Min_5Set");
                itemCost.text = UpdatePrice();

                if (uis_itemSetBG != null) {
                    uis_itemSetBG.enabled = true;
                }

                itemAmount.enabled = true;
                itemAmount.text = "x5";
				
                icon.spriteName = "UI_Icon_Powerup_Wall_1min";

				break;
			case enShopButtonFunction.BigWallPack25_17:

                itemName.text = local.Get("Big Wall Pack");
                itemDescription.text = local.Get("desc_powerup_wall_1Min_25Set");                
				itemCost.text = UpdatePrice();
				
                if (uis_itemSetBG != null) {
                    uis_itemSetBG.enabled = true;
                }

                itemAmount.enabled = true;
                itemAmount.text = "x25";

                icon.spriteName = "UI_Icon_Powerup_Wall_1min";
				
				break;
            // EarnFreeCoin leaves every label and the icon as they are. It never calls UpdatePrice
            // here, so its localized "Free" text is not written to itemCost by RefreshUI.
            case enShopButtonFunction.EarnFreeCoin:
                break;
		}
	}
	
	/// <summary>
	/// Invoked on click. The ids here must match those in UpdatePrice so that the shown price
	/// belongs to the product being bought. The purchase result arrives later through
	/// OnPurcahseCompleted, so the RefreshUI at the end only redraws the current state.
	/// </summary>
	void OnClick() {
		
		switch (buttonFunction) {
			case enShopButtonFunction.Coins210_1:

                PurchaseController.PurchaseInAppProduct("1");

				break;
			case enShopButtonFunction.Coins770_2:

                PurchaseController.PurchaseInAppProduct("2");

				break;
			case enShopButtonFunction.Coins2100_3:

                PurchaseController.PurchaseInAppProduct("3");

				break;
			case enShopButtonFunction.WallPack1_6:

                PurchaseController.PurchaseInAppProduct("6");

				break;
			case enShopButtonFunction.WallBox5_13:

                PurchaseController.PurchaseInAppProduct("13");

				break;
			case enShopButtonFunction.BigWallPack25_17:

                PurchaseController.PurchaseInAppProduct("17");

				break;
			case enShopButtonFunction.JellyBean_16:

                PurchaseController.PurchaseInAppProduct("16");

				break;
			case enShopButtonFunction.Slot_11:

                PurchaseController.PurchaseInAppProduct("11");

				break;
            case enShopButtonFunction.EarnFreeCoin:
                // Hides the promo, notice, main, shop, collections and missions panels and
                // activates the offers panel together with its children.
                GameController.SharedInstance.uiPromo.SetActive(false);
                GameController.SharedInstance.uiNotice.SetActive(false);
                GameController.SharedInstance.uiMain.SetActiveRecursively(false);
                GameController.SharedInstance.uiShop.SetActiveRecursively(false);
                GameController.SharedInstance.uiCollections.SetActiveRecursively(false);
                GameController.SharedInstance.uiMissions.SetActiveRecursively(false);      
                GameController.SharedInstance.uiOffers.SetActiveRecursively(true);      
                break;
		}
        RefreshUI();
	}
	
	/// <summary>
	/// Maps coinRegenerationSeconds to a level from 9 down to 1, one level per second below 29.1.
	/// For example, 25.0 fails the 22.1, 23.1 and 24.1 tests and passes 25.1, which gives 6; any
	/// value of 29.1 or more gives 1.
	/// </summary>
	int getCoinRegenLevel() {
		float seconds = gameController.coinRegenerationSeconds;
		int level = 0;
		
		if (seconds < 22.1f) {
			level = 9;
		} else if (seconds < 23.1f) {
			level = 8;
		} else if (seconds < 24.1f) {
			level = 7;
		} else if (seconds < 25.1f) {
			level = 6;
		} else if (seconds < 26.1f) {
			level = 5;
		} else if (seconds < 27.1f) {
			level = 4;
		} else if (seconds < 28.1f) {
			level = 3;
		} else if (seconds < 29.1f) {
			level = 2;
		} else {
			level = 1;
		}
		
		return level;
	}

    /// <summary>
    /// Returns the fixed text set for the case unless the product map has a package for the id. In
    /// that case it returns the localized price with currency, or the package price prefixed with
    /// "$" when that string is null or empty.
    /// </summary>
    private string UpdatePrice() {
        string cost = string.Empty;

        string prodId = string.Empty;
        switch (buttonFunction) {
            case enShopButtonFunction.Coins210_1:
                prodId = "1";
                cost = "$FREE$";
                
                break;
            case enShopButtonFunction.Coins770_2:
                prodId = "2";
                cost = "$FREE$";                

                break;
            case enShopButtonFunction.Coins2100_3:
                prodId = "3";
                cost = "$FREE$";

                break;
            case enShopButtonFunction.WallPack1_6:
                prodId = "6";
                cost = "$FREE$";
                break;
            case enShopButtonFunction.WallBox5_13:
                prodId = "13";
                cost = "$FREE$";
                break;
            case enShopButtonFunction.BigWallPack25_17:
                prodId = "17";
                cost = "$FREE$";
                break;
            case enShopButtonFunction.JellyBean_16:
                prodId = "16";
                cost = "$FREE$";
                break;
            case enShopButtonFunction.Slot_11:
                prodId = "11";
                cost = "$FREE$";
                break;
            case enShopButtonFunction.EarnFreeCoin:
                Localization local = Localization.instance;
                cost = local.Get("Free");
                break;
        }

        // prodId stays empty only for EarnFreeCoin, which therefore skips the store lookup and
        // keeps the localized "Free" text.
        if (prodId != string.Empty) {
            if (PurchaseController.Instance.productPackageIdMap != null && PurchaseController.Instance.productPackageIdMap[prodId] != null) {
                ProductPackage pkg = PurchaseController.Instance.productPackageIdMap[prodId];
                string localizedPrice = PurchaseController.Instance.localizedProductPackagePricesWithCurrency[prodId];
                // For example, an empty localized price and a package Price that formats as 0.99
                // yield "$0.99".
                cost = string.IsNullOrEmpty(localizedPrice) ? string.Format("${0}", pkg.Price) : localizedPrice;
            }
        }
        return cost;
    }

    /// <summary>
    /// Polled every frame, so the button stays disabled until PurchaseController.pricesAcquired is
    /// true, whatever RefreshUI set.
    /// </summary>
    void Update() {
        if (PurchaseController.pricesAcquired) {
            gameObject.GetComponent<UIButton>().enabled = true;
        } else {
            gameObject.GetComponent<UIButton>().enabled = false;
        }
    }

    void OnEnable() {
    }
}

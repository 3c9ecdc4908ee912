/*
 * Handles the in-app purchase flow and its rewards. PurchaseInAppProduct raises OnPurchaseLoading,
 * starts a store purchase and logs an analytics event named by GetPurchaseFlurryEventSuffix.
 * Rewards arrive through OnProductMessageReceive, which credits coins or power-ups per bundle,
 * saves inventory and queues a notice popup. The package query fills two dictionaries keyed by
 * package id with each package and its localized price, and both query callbacks set
 * pricesAcquired. Awake registers the single instance as a Muneris callback and keeps it across
 * scene loads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Muneris;
using Muneris.VirtualStore;

/// <summary>
/// Implements four Muneris callback interfaces in one component, registered once from Awake.
/// </summary>
public class PurchaseController : MonoBehaviour, IMunerisCallback, IProductMessageCallback, IPurchaseStatusCallback, IVirtualStoreCallback {

    /// <summary>
    /// Raised before each purchase request is sent, so a loading state can be shown.
    /// </summary>
    public static event Action OnPurchaseLoading;
    public static event Action<string> OnPurcahseCompleted;

    /// <summary>
    /// Filled by OnProductPackagesQuery; a repeated package id overwrites its entry rather than
    /// adding a new one.
    /// </summary>
    public readonly Dictionary<string, ProductPackage> productPackageIdMap = new Dictionary<string, ProductPackage>();
    /// <summary>
    /// Uses the same keys as productPackageIdMap; a value is null when a package has no
    /// AppStoreInfo.
    /// </summary>
    public readonly Dictionary<string, string> localizedProductPackagePricesWithCurrency = new Dictionary<string, string> ();

    /// <summary>
    /// Static so it can be read without an instance. Awake resets it to false, and either query
    /// callback sets it true whatever its exception argument.
    /// </summary>
    private static bool _pricesAcquired;
    public static bool pricesAcquired {
        get {return _pricesAcquired;}
        set {_pricesAcquired = value;}
    }
	
    private static PurchaseController _Instance;
    public static PurchaseController Instance{
        get{ return _Instance; }
    }
	
	/// <summary>
	/// DontDestroyOnLoad keeps this object and its callback registration alive across scenes. A
	/// later Awake on another instance would replace _Instance and register again.
	/// </summary>
	private void Awake(){
		DontDestroyOnLoad(gameObject);
		_Instance = this;
        _pricesAcquired = false;
		Muneris.Muneris.AddCallback(this);
	}

    /// <summary>
    /// Success passes an empty info string; failure and cancellation pass a label.
    /// </summary>
    private void onPurchaseSucceeded(string result){
		intrepretIAPResult (true, result, string.Empty);
	}
	
	private void onPurchaseFailed(string result){
		intrepretIAPResult (false, result, "failed");
	}
	
	private void onPurchaseCancelled(string result){
		intrepretIAPResult (false, result, "cancelled");
	}

	//purchase
	public static void PurchaseInAppProduct(string productIndex){
        // Listeners are notified before the store call, so a loading display can appear first.
        if (OnPurchaseLoading != null) {
            OnPurchaseLoading();
        }
        Debug.Log ("Muneris.VirtualStore.VirtualStore.Purchase(productIndex);: " + productIndex );
		// The product index string goes straight to the store, and the same string names the
		// analytics event.
		VirtualStore.Purchase (productIndex);
		// Example: on iOS with SKU prefix P and index 3, the event reads itunesiap: package "P3"
		// selected, where P is the configured prefix.
		FlurryController.LogEvent(GetPurchaseFlurryEventSuffix(productIndex) + "\" selected"); //Purchase attempt
	}

	/// <summary>
	/// On success, logs the purchased event and applies the reward matched by itemName; a name with
	/// no case gets only the log.
	/// </summary>
	private void intrepretIAPResult(bool succeed, string itemName, string additionalInfo){
		if(succeed){
			Debug.Log ("!IAP bought: " + itemName);
			FlurryController.LogEvent(GetPurchaseFlurryEventSuffix(itemName) + "\" purchased"); //The item is successfully purchased

			// Cases 1 to 5 credit vendor points in fixed amounts. The others raise a power-up
			// count and then call saveAll.
			switch (itemName ){
				case "1": GameController.GetVenderPoints(210, string.Empty);break;
				case "2": GameController.GetVenderPoints(770, string.Empty);break;
				case "3": GameController.GetVenderPoints(2100, string.Empty);break;
				case "4":GameController.GetVenderPoints(5900, string.Empty);break;
				case "5":GameController.GetVenderPoints(12500, string.Empty);break;
				// Notice text is built from localized pieces plus the count: Hurray as title, then
				// You have received, a newline, 1, wall and an exclamation mark.
				case "6":GameController.SharedInstance.inventoryController.powerUpCount_Wall_1Min++;GameController.SharedInstance.inventoryController.saveAll();NoticePopUpController.ShowNoticePopUp(new NoticePopUpInfo(Localization.instance.Get("Hurray"), Localization.instance.Get("You have received") + "\n 1 " + Localization.instance.Get("wall")+"!"));break;
				// Cases 7, 9 and 12 update inventory but queue no notice popup.
				case "7":GameController.SharedInstance.inventoryController.powerUpCount_Wall_3Min++;GameController.SharedInstance.inventoryController.saveAll();break;
				case "8":GameController.SharedInstance.inventoryController.powerUpCount_Spare_1Min++;GameController.SharedInstance.inventoryController.saveAll();NoticePopUpController.ShowNoticePopUp(new NoticePopUpInfo(Localization.instance.Get("Hurray"), Localization.instance.Get("You have received") + "\n 1 " + Localization.instance.Get("spare")+"!"));break;
				case "9":GameController.SharedInstance.inventoryController.powerUpCount_Spare_3Min++;GameController.SharedInstance.inventoryController.saveAll(); break;
				case "10":GameController.SharedInstance.inventoryController.powerUpCount_JackPotNumber++;GameController.SharedInstance.inventoryController.saveAll();NoticePopUpController.ShowNoticePopUp(new NoticePopUpInfo(Localization.instance.Get("Hurray"), Localization.instance.Get("You have received") + "\n 1 " + Localization.instance.Get("jackpot number")+"!"));break;
				// Adds 5 to the same counter that case 8 raises by one, with a matching count in
				// the notice.
				case "11":GameController.SharedInstance.inventoryController.powerUpCount_Spare_1Min+=5;GameController.SharedInstance.inventoryController.saveAll(); NoticePopUpController.ShowNoticePopUp(new NoticePopUpInfo(Localization.instance.Get("Hurray"), Localization.instance.Get("You have received") + "\n 5 " + Localization.instance.Get("spare")+"!"));break;
				case "12":GameController.SharedInstance.inventoryController.powerUpCount_Puzzles_15Min++;GameController.SharedInstance.inventoryController.saveAll(); break;

				case "13":GameController.SharedInstance.inventoryController.powerUpCount_Wall_1Min+=5;GameController.SharedInstance.inventoryController.saveAll();NoticePopUpController.ShowNoticePopUp(new NoticePopUpInfo(Localization.instance.Get("Hurray"), Localization.instance.Get("You have received") + "\n 5 " + Localization.instance.Get("wall")+"!"));break;
				case "16":GameController.SharedInstance.inventoryController.powerUpCount_JackPotNumber+=5; GameController.SharedInstance.inventoryController.saveAll();NoticePopUpController.ShowNoticePopUp(new NoticePopUpInfo(Localization.instance.Get("Hurray"), Localization.instance.Get("You have received") + "\n 5 " + Localization.instance.Get("jackpot number")+"!"));break;
				case "17":GameController.SharedInstance.inventoryController.powerUpCount_Wall_1Min+=25;GameController.SharedInstance.inventoryController.saveAll();NoticePopUpController.ShowNoticePopUp(new NoticePopUpInfo(Localization.instance.Get("Hurray"), Localization.instance.Get("You have received") + "\n 25 " + Localization.instance.Get("wall")+"!"));break;
				case "20":GameController.SharedInstance.inventoryController.powerUpCount_Wall_1Min+=75;GameController.SharedInstance.inventoryController.saveAll();NoticePopUpController.ShowNoticePopUp(new NoticePopUpInfo(Localization.instance.Get("Hurray"), Localization.instance.Get("You have received") + "\n 75 " + Localization.instance.Get("wall")+"!"));break;
				case "19":GameController.SharedInstance.inventoryController.powerUpCount_Wall_1Min+=150;GameController.SharedInstance.inventoryController.saveAll();NoticePopUpController.ShowNoticePopUp(new NoticePopUpInfo(Localization.instance.Get("Hurray"), Localization.instance.Get("You have received") + "\n 150 " + Localization.instance.Get("wall")+"!"));break;
				// Unlike the other cases, this calls buyNonConsumableItem on GameController
				// instead of changing an inventory counter.
				case "21":GameController.SharedInstance.buyNonConsumableItem();NoticePopUpController.ShowNoticePopUp(new NoticePopUpInfo(Localization.instance.Get("Hurray"), Localization.instance.Get("reduce_gen_coin_recieved")));break;
			}
		}else{
		}
	}
	
	/// <summary>
	/// Builds the analytics event prefix from a store label chosen by runtime platform, then the
	/// configured SKU prefix and the product index. On Android, the app config's platform separates
	/// Amazon from Google. Any platform other than Android, iPhone or the OS X and Windows editors
	/// gets the generic iap label.
	/// </summary>
	public static string GetPurchaseFlurryEventSuffix(string productIndex){
		string suffix = string.Empty ;
					
		if(Application.platform == RuntimePlatform.Android){
			if(AppConfigController.GetCurrentAppConfig().platform == Platform.Android_Amazon){
				suffix = "amazoniap: package \"";
			}
			else{
				suffix = "googleiap: package \"";
			}
		}else if(Application.platform == RuntimePlatform.IPhonePlayer){
			suffix = "itunesiap: package \"";
		}else if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) {
			suffix = "editoriap: package \"";
		}else {
			suffix = "iap: package \"";
		}
		
		// The opening quote comes from the suffix; callers append the closing quote together with
		// their action word.
		return suffix + AppConfigController.GetCurrentAppConfig().productSKUPrefix + productIndex ;
	}
	
    /// <summary>
    /// Stamps are updated before the null check, so a message with no bundles still calls
    /// shopItemBought.
    /// </summary>
    public void OnProductMessageReceive(ProductMessage productMessage) {
		GameController.SharedInstance.stamps.shopItemBought();
        Debug.Log("OnProductMessageReceiveOnProductMessageReceive" );
        if (productMessage.ProductPackageBundles != null){		
			// Each bundle is handled by product id. A missing Quantity counts as 0, and ids with
			// no branch are skipped silently.
			foreach (ProductPackageBundle ppb in productMessage.ProductPackageBundles) {
				Product product = ppb.Product;
                Debug.Log ("purchase successed: " + product.ProductId);
				// The gift text is read once per bundle and, when not empty, is appended after a
				// blank line in the notice.
				string text_gift = productMessage.GetText(string.Empty);
				if( product.ProductId == "coins") {
					// Coins go through GetVenderPoints with the gift text as the reason; no popup
					// is queued here.
					GameController.GetVenderPoints(ppb.Quantity.GetValueOrDefault(0), text_gift);
				} else if (product.ProductId == "sparex5") {
					// Example: a sparex5 bundle with Quantity 5 adds 5 to powerUpCount_Spare_1Min;
					// the amount comes from Quantity, not from the id.
					GameController.SharedInstance.inventoryController.powerUpCount_Spare_1Min += ppb.Quantity.GetValueOrDefault(0);
					GameController.SharedInstance.inventoryController.saveAll();
					NoticePopUpController.ShowNoticePopUp(new NoticePopUpInfo(Localization.instance.Get("Hurray"), Localization.instance.Get("You have received") + "\n " + ppb.Quantity.GetValueOrDefault(0) + " " + Localization.instance.Get("spare")+"!"+      ( string.IsNullOrEmpty(text_gift) ? string.Empty : "\n\n"+text_gift )    ));
				} else if (product.ProductId == "jellyx5") {
					// Adds to the jackpot-number counter, while the notice uses the jelly bean
					// label.
					GameController.SharedInstance.inventoryController.powerUpCount_JackPotNumber += ppb.Quantity.GetValueOrDefault(0); 
					GameController.SharedInstance.inventoryController.saveAll();
					NoticePopUpController.ShowNoticePopUp(new NoticePopUpInfo(Localization.instance.Get("Hurray"), Localization.instance.Get("You have received") + "\n " + ppb.Quantity.GetValueOrDefault(0) + " " + Localization.instance.Get("jelly bean")+"!"+      ( string.IsNullOrEmpty(text_gift) ? string.Empty : "\n\n"+text_gift )    ));
				} else if (product.ProductId == "wallx1") {
					// All three wall ids add their Quantity to the same wall counter and show the
					// same notice.
					GameController.SharedInstance.inventoryController.powerUpCount_Wall_1Min += ppb.Quantity.GetValueOrDefault(0); 
					GameController.SharedInstance.inventoryController.saveAll();
					NoticePopUpController.ShowNoticePopUp(new NoticePopUpInfo(Localization.instance.Get("Hurray"), Localization.instance.Get("You have received") + "\n " + ppb.Quantity.GetValueOrDefault(0) + " " + Localization.instance.Get("wall")+"!"+      ( string.IsNullOrEmpty(text_gift) ? string.Empty : "\n\n"+text_gift )    ));
				} else if (product.ProductId == "wallx5") {
					GameController.SharedInstance.inventoryController.powerUpCount_Wall_1Min += ppb.Quantity.GetValueOrDefault(0); 
					GameController.SharedInstance.inventoryController.saveAll();
					NoticePopUpController.ShowNoticePopUp(new NoticePopUpInfo(Localization.instance.Get("Hurray"), Localization.instance.Get("You have received") + "\n " + ppb.Quantity.GetValueOrDefault(0) + " " + Localization.instance.Get("wall")+"!"+      ( string.IsNullOrEmpty(text_gift) ? string.Empty : "\n\n"+text_gift )    ));
				} else if (product.ProductId == "wallx25") {
					GameController.SharedInstance.inventoryController.powerUpCount_Wall_1Min += ppb.Quantity.GetValueOrDefault(0); 
					GameController.SharedInstance.inventoryController.saveAll();
					NoticePopUpController.ShowNoticePopUp(new NoticePopUpInfo(Localization.instance.Get("Hurray"), Localization.instance.Get("You have received") + "\n " + ppb.Quantity.GetValueOrDefault(0) + " " + Localization.instance.Get("wall")+"!"+      ( string.IsNullOrEmpty(text_gift) ? string.Empty : "\n\n"+text_gift )    ));
				}
			}
		}
	}

	/// <summary>
	/// A non-null exception routes the package id to onPurchaseFailed; a null one takes no action
	/// in this method.
	/// </summary>
	public void OnProductPackagePurchase(ProductPackage productPackage, VirtualStoreException exception) {
		Debug.Log ("OnProductPackagePurchase!");

		//If exception is null, then the purchase is successfully completed.
		if (exception != null) {
			//Failed to purchase/Purchase cancelled. See exception for error message.
			onPurchaseFailed (productPackage.PackageId);
		}
		else {
			//Hide your purchase loading display here.
		}
	}
	
	/// <summary>
	/// Both branches are empty, so a deferred purchase is only logged; the restore callback below
	/// behaves the same way.
	/// </summary>
	public void OnProductPackageDefer(ProductPackage productPackage, VirtualStoreException exception) {
		Debug.Log ("OnProductPackageDefer!");

		//If exception is null, then the purchase is successfully completed.
		if (exception != null) {
			//Failed to purchase/Purchase cancelled. See exception for error message.
		}
		else {
			//Hide your purchase loading display here.
		}
	}
	
	public void OnProductPackageRestore(List<ProductPackage> productPackages, VirtualStoreException exception) {
		Debug.Log("OnProductPackageRestore!");

		//If exception is null, then the purchase is successfully completed.
		if (exception != null) {
			//Failed to purchase/Purchase cancelled. See exception for error message.
		}
		else {
			//Hide your purchase loading display here.
		}
	}
	
	/// <summary>
	/// Marks prices as acquired without reading the product list or the exception.
	/// </summary>
	public void OnProductsQuery(List<Product> products, VirtualStoreException exception) {
        _pricesAcquired = true;
	}

	/// <summary>
	/// Requires productPackages to be non-null, because the loop reads its Count regardless of the
	/// exception.
	/// </summary>
	public void OnProductPackagesQuery(List<ProductPackage> productPackages, VirtualStoreException exception) {
        _pricesAcquired = true;
        Debug.Log ("Package information queried.");
        for (int i = 0; i < productPackages.Count; i++) {
            AppStoreInfo asi = productPackages[i].AppStoreInfo;
            // A package without AppStoreInfo still gets an entry, with a null price.
            string localizedPriceWithCurrency = asi==null?null:asi.LocalPriceWithCurrency;
            // Uses Add for a new id and the indexer for a known one, so re-querying updates
            // entries instead of throwing on duplicate keys.
            if (!productPackageIdMap.ContainsKey(productPackages[i].PackageId)) {
                productPackageIdMap.Add(productPackages[i].PackageId, productPackages[i]);
                localizedProductPackagePricesWithCurrency.Add(productPackages[i].PackageId, localizedPriceWithCurrency);
            }
            else {
                productPackageIdMap[productPackages[i].PackageId] = productPackages[i];
                localizedProductPackagePricesWithCurrency[productPackages[i].PackageId] = localizedPriceWithCurrency;
            }
            Debug.Log("Package information queried. PackageId: " + productPackages[i].PackageId + ". localizedPrice: " + localizedPriceWithCurrency + ".");
        }
	}
}

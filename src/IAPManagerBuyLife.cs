/*
 * Sells the life upgrade and the starter pack through Unity IAP, granting hearts or coins and gems
 * and updating the map and the win or lose screens when a purchase lands. OnEnable clears the
 * static controller and registers both products. OnInitialized then stores the controller and
 * writes the two localized prices into GameSetting slots 10 and 9 and into the labels. buyIAPs
 * checks connectivity and picks the product from the selected button's name; the store answers
 * through ProcessPurchase, which calls addCoinGem. RestorePurchases uses Apple's restore flow on
 * Apple platforms and elsewhere checks receipts and shows popups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.EventSystems;

public class IAPManagerBuyLife : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Static and kept apart from IAPManager's fields of the same name; OnEnable sets it to null so
	/// every enable re-initializes.
	/// </summary>
	private static IStoreController m_StoreController;          // Reference to the Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // Reference to store-specific Purchasing subsystems.

	private string _Currency;

	/// <summary>
	/// The Text fields are checked before use, so one component can serve a screen that shows only
	/// the life offer or only the starter pack; buttonBuy is used without a check.
	/// </summary>
	public Text lifePrice;
	public Text lifeCurrency;
	public Text numberLife;
	public GameObject buttonBuy;

	/// <summary>
	/// When set, it marks this object as the starter-pack popup, which addCoinGem destroys after
	/// granting the pack.
	/// </summary>
	public Text startPackPrice;
	private List<string> localPriceArray = new List<string>();

	public static IAPManagerBuyLife instance { get; set; }

	public static string kProductIDConsumable = "consumable"; 
	public static string kProductIDNonConsumable = "nonconsumable";
	public static string kProductIDSubscription = "subscription";

	private static string kProductNameAppleSubscription = "com.fenroza.HamburgerFever";
	private static string kProductNameGooglePlaySubscription = "com.fenroza.HamburgerFever";

	// Use this for initialization
	void Awake () {
		instance = this;
	}

	/// <summary>
	/// The cached life price and currency are shown only when online, while the starter-pack label
	/// is filled either way.
	/// </summary>
	void Start()
	{
		if (SkeletonIRVExample.HasInternet ()) {
			if (lifeCurrency) {
				lifeCurrency.text = GameSetting.IAP_Currency;
			}
			if (lifePrice) {
				lifePrice.text = GameSetting.localPriceArray [10];
			}


		}

		if (startPackPrice) {
			// For example, a cached currency USD and price 0.99 give the text "USD 0.99".
			startPackPrice.text = GameSetting.IAP_Currency + " " + GameSetting.localPriceArray[9];
		}
	}


	void OnEnable()
	{
		// As in IAPManager, this forces a fresh initialization on every enable.
		m_StoreController = null;
		InitializePurchasing();
	}

	public void InitializePurchasing()
	{
		if (IsInitialized ()) {
			return;
		}

		var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
		// Both products are non-consumable, so their receipts persist and RestorePurchases can
		// check them.
		builder.AddProduct ("com.fenroza.hamburgerfever.upgradelifes", ProductType.NonConsumable);
		builder.AddProduct ("com.fenroza.hamburgerfever.starterpack", ProductType.NonConsumable);

		builder.AddProduct(kProductIDSubscription, ProductType.Subscription, new IDs(){
			{ kProductNameAppleSubscription, AppleAppStore.Name },
			{ kProductNameGooglePlaySubscription, GooglePlay.Name },
		});	

		UnityPurchasing.Initialize (this, builder);
	}

	private bool IsInitialized()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	/// <summary>
	/// When offline it shows the no-internet popup before any store call; otherwise ButtonBuy buys
	/// upgradelifes and btnBuyStarterPack buys the starter pack.
	/// </summary>
	public void buyIAPs(string name){

		SoundManager.instance.SoundButtonClick ();
		if (!SkeletonIRVExample.HasInternet ()) {
			GameSetting.showNoInternetPopup();
			return;
		}

		switch(EventSystem.current.currentSelectedGameObject.name){
		case "ButtonBuy":
			this.BuyProductID ("com.fenroza.hamburgerfever.upgradelifes");
			break;
		case "btnBuyStarterPack":
			this.BuyProductID ("com.fenroza.hamburgerfever.starterpack");
			break;


		}
	}

	/// <summary>
	/// upgradelifes sets the life label to 5, hides the buy button, records PlayerPrefs flags and
	/// adds 5 hearts; the starter pack adds 4000 coins and 25 gems and sets its own flags.
	/// </summary>
	public void addCoinGem(string name){
		switch(name){
		case "com.fenroza.hamburgerfever.upgradelifes":
			if (numberLife) {
				numberLife.text = "5";
			}
			buttonBuy.SetActive(false);
			PlayerPrefs.SetInt ("is_buy_life",1);
			PlayerPrefs.SetInt ("RestoreHeart",1);
			SoundManager.instance.Sound_BuyIAP();
			PlayerPrefs.SetInt ("BoostShopHeart", 1);
			GameConstan.AddHeart (5);
			if (TopBarMap.instance) {
				TopBarMap.instance.updateHeart ();
			}
			break;
		case "com.fenroza.hamburgerfever.starterpack":
			GameConstan.AddCoin(4000);
			GameConstan.AddGem(25);
			PlayerPrefs.SetInt("is_buy_starter_pack", 1);
			PlayerPrefs.SetInt ("RestoreSP",1);
			SoundManager.instance.Sound_BuyIAP();
			if (startPackPrice) {
				// Destroy takes effect at the end of the frame, so the win and lose handling below
				// still runs on this call.
				Destroy (this.gameObject);
			}
			// If the purchase happened while the win screen was open, GameWin runs again; if the
			// lose screen was open, the player is sent back to the map.
			if (GameManage.instance && GameManage.instance._gameWin.activeSelf) {
				GameManage.instance.GameWin ();
			} else if (GameManage.instance && GameManage.instance._gameLose.activeSelf) {
				GameLost.intance.BackMap ();
			}

			break;
		}
	}

	/// <summary>
	/// Repeats addCoinGem's effects step for step for each id, including the object destroy and the
	/// screen handling.
	/// </summary>
	public void RestoreAddCoinGem(string name){
		switch(name){
		case "com.fenroza.hamburgerfever.upgradelifes":
			if (numberLife) {
				numberLife.text = "5";
			}
			buttonBuy.SetActive(false);
			PlayerPrefs.SetInt ("is_buy_life",1);
			PlayerPrefs.SetInt ("RestoreHeart",1);
			SoundManager.instance.Sound_BuyIAP();
			PlayerPrefs.SetInt ("BoostShopHeart", 1);
			GameConstan.AddHeart (5);
			if (TopBarMap.instance) {
				TopBarMap.instance.updateHeart ();
			}
			break;
		case "com.fenroza.hamburgerfever.starterpack":
			GameConstan.AddCoin(4000);
			GameConstan.AddGem(25);
			PlayerPrefs.SetInt("is_buy_starter_pack", 1);
			PlayerPrefs.SetInt ("RestoreSP",1);
			SoundManager.instance.Sound_BuyIAP();
			if (startPackPrice) {
				Destroy (this.gameObject);
			}
			if (GameManage.instance && GameManage.instance._gameWin.activeSelf) {
				GameManage.instance.GameWin ();
			} else if (GameManage.instance && GameManage.instance._gameLose.activeSelf) {
				GameLost.intance.BackMap ();
			}

			break;
		}
	}

	public void BuyProductWithID(string id)
	{
		BuyProductID(id);
	}

	/// <summary>
	/// Only starts the purchase; rewards arrive later through ProcessPurchase.
	/// </summary>
	private void BuyProductID(string productId)
	{
		// If Purchasing has been initialized ...
		if (IsInitialized())
		{
			// ... look up the Product reference with the general product identifier and the Purchasing 
			// system's products collection.
			Product product = m_StoreController.products.WithID(productId);

			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product id : '{0}'", product.definition.id));
				// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
				// asynchronously.
				m_StoreController.InitiatePurchase(product);
			}
			else
			{
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}

	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
	// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
	public void RestorePurchases()
	{
		// If Purchasing has not yet been set up ...
		if (!IsInitialized())
		{
			// ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			// ... begin restoring purchases
			Debug.Log("RestorePurchases started ...");

			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions((result) => {
				// The first phase of restoration. If no more responses are received on ProcessPurchase then 
				// no purchases are available to be restored.
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		// Otherwise ...
		else
		{
			// On non-Apple platforms the restore reads the receipts of the two non-consumable
			// products from the initialized controller.
			Product product_3 = m_StoreController.products.WithID("com.fenroza.hamburgerfever.starterpack");
			Product product4 = m_StoreController.products.WithID("com.fenroza.hamburgerfever.upgradelifes");

			// The life-upgrade popup is shown even when offline, while the starter-pack result and
			// the nothing-found message need internet.
			if (product4 != null && product4.hasReceipt == true ) {
				Debug.Log ("Already bought......" + product4);
				GameSetting.PopupRestoreLife ("", "Successfully UPGRADE LIFES restored.", "Ok");
			}
			if(SkeletonIRVExample.HasInternet()){
				if (product_3 != null && product_3.hasReceipt == true ) {
					Debug.Log ("Already bought......" + product_3);
					GameSetting.PopupRestoreSP ("", "Successfully STARTER PACK restored.", "Ok");
				}
				// Shown only when neither product has a receipt; if either has one, that product's
				// own popup is shown instead.
				if (product_3.hasReceipt == false && product4.hasReceipt == false) {
					GameSetting.PopupAlertConfirm ("", "You don't seem to have purchased this yet.", "Ok");
				}
			} else {
				GameSetting.showNoInternetPopup ();
			}
		}
	}

	//  
	// --- IStoreListener
	//

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		Debug.Log("OnInitialized: PASS");

		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;

		// Collects prices of available products in catalog order; the code below expects
		// upgradelifes at index 0 and the starter pack at index 1, and a skipped product shifts
		// those positions.
		foreach (Product product in controller.products.all) {
			if(product.availableToPurchase){
				Debug.Log(string.Join(" LOCAL PRICEEEE::::: ",
					new string[] {product.metadata.localizedTitle,
						product.metadata.localizedDescription,
						product.metadata.isoCurrencyCode,
						product.metadata.localizedPrice.ToString(),
						product.metadata.localizedPriceString,
						product.transactionID,
						product.receipt
					}));
				_Currency = product.metadata.isoCurrencyCode;
				localPriceArray.Add(product.metadata.localizedPrice.ToString());
			}

		}
		GameSetting.IAP_Currency = _Currency;
		// Slot 10 holds the life price and slot 9 the starter-pack price; IAPManager also writes
		// slot 9 from its seventh price, so whichever component initializes last sets that slot.
		GameSetting.localPriceArray [10] = localPriceArray [0];
		GameSetting.localPriceArray [9] = localPriceArray [1];


		if (lifeCurrency) {
			lifeCurrency.text = this._Currency;
		}
		if (lifePrice) {
			lifePrice.text = localPriceArray [0];
		}
		if (startPackPrice) {
			startPackPrice.text = this._Currency + " "+localPriceArray [1];
		}

	}


	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}


	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// Ordinal match on the general product id; any other id is logged and still returned as
		// Complete.
		if (String.Equals (args.purchasedProduct.definition.id, "com.fenroza.hamburgerfever.upgradelifes", StringComparison.Ordinal)) {
			Debug.Log (string.Format ("Success Purchase: Product: '{0}'", args.purchasedProduct.definition.id));

			this.addCoinGem ("com.fenroza.hamburgerfever.upgradelifes");
		} else if (String.Equals (args.purchasedProduct.definition.id, "com.fenroza.hamburgerfever.starterpack", StringComparison.Ordinal)) {
			Debug.Log (string.Format ("Success Purchase: Product: '{0}'", args.purchasedProduct.definition.id));

			this.addCoinGem ("com.fenroza.hamburgerfever.starterpack");
		} else {
			Debug.Log ("Error no product !");
		}
		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
		// saving purchased products to the cloud, and when that save is delayed. 
		return PurchaseProcessingResult.Complete;
	}



	public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}
}

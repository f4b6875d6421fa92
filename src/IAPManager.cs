/*
 * Sells coin and chef-pack products through Unity IAP and credits the player when the store
 * confirms a purchase. Enabling the component clears the shared static store controller and
 * registers the product catalog with UnityPurchasing. UnityPurchasing later calls back
 * OnInitialized, which keeps the controller and copies localized prices into GameSetting and the
 * shop labels. A UI button calls buyIAPs, which picks a product from the name of the currently
 * selected object and starts a purchase. The store then answers through ProcessPurchase, which
 * passes the product id to addCoinGem to grant coins and gems, or through OnPurchaseFailed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.EventSystems;

public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so every IAPManager instance shares it; OnEnable sets it to null, so IsInitialized
    /// reports false until OnInitialized stores the new controller.
    /// </summary>
    private static IStoreController m_StoreController;          // Reference to the Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // Reference to store-specific Purchasing subsystems.
    
    public static string kProductIDConsumable = "consumable"; 
    public static string kProductIDNonConsumable = "nonconsumable";
    /// <summary>
    /// Cross-platform id under which InitializePurchasing registers the subscription; the
    /// store-specific ids below map it to each store.
    /// </summary>
    public static string kProductIDSubscription = "subscription";
    
    /// <summary>
    /// Both store-specific ids are the same string, so the subscription resolves to one identifier
    /// on both the Apple and Google Play stores.
    /// </summary>
    private static string kProductNameAppleSubscription = "com.fenroza.HamburgerFever";
    private static string kProductNameGooglePlaySubscription = "com.fenroza.HamburgerFever";
    
    /// <summary>
    /// Set in Awake to the most recently awakened component, giving other scripts a static handle
    /// to it.
    /// </summary>
    public static IAPManager instance { get; set; }

    /// <summary>
    /// Start and OnInitialized write entries 0 to 5 of both arrays, so each array needs at least
    /// six labels assigned in the inspector.
    /// </summary>
    public Text[] arrayCurrencyText;
    public Text[] arrayPriceText;
    /// <summary>
    /// Filled in OnInitialized with one localized price per available product, in the order the
    /// controller lists them; index 0 goes to arrayPriceText[0] and to
    /// GameSetting.localPriceArray[3].
    /// </summary>
    private List<string> localPriceArray = new List<string>();

    private string[] arrayCurrency;

    private string _Currency;
   
	public Text startPackPrice;

	
    // Use this for initialization
    void Awake () {
		instance = this;
	}

	void Start()
	{
		// Shows values already cached in GameSetting so the labels are not empty before the store
		// answers; OnInitialized overwrites them once prices arrive.
		for (int i = 0; i < 6; ++i) {
			this.arrayCurrencyText [i].text = GameSetting.IAP_Currency;
		}

		// GameSetting slots 3 to 8 hold this shop's prices: slot 3 feeds label 0 and slot 8 feeds
		// label 5, the same offset of 3 that OnInitialized writes with.
		this.arrayPriceText[0].text = GameSetting.localPriceArray[3];
		this.arrayPriceText[1].text = GameSetting.localPriceArray[4];
		this.arrayPriceText[2].text = GameSetting.localPriceArray[5];
		this.arrayPriceText[3].text = GameSetting.localPriceArray[6];
		this.arrayPriceText[4].text = GameSetting.localPriceArray[7];
		this.arrayPriceText[5].text = GameSetting.localPriceArray[8];
	}



    void OnEnable()
    {
        // Dropping the controller makes IsInitialized fail, so every enable re-runs store
        // initialization and refreshes prices instead of reusing the earlier controller.
        m_StoreController = null;
        InitializePurchasing();
    }

    /// <summary>
    /// Registers the product catalog and starts asynchronous initialization; the result comes back
    /// through OnInitialized or OnInitializeFailed on this object, which is passed as the listener.
    /// </summary>
    public void InitializePurchasing()
    {
		if (IsInitialized ()) {
			return;
		}

		// The six coin and chef packs are consumable, so each can be bought repeatedly; the
		// starter pack is non-consumable, so a store allows it once per account.
		var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
		builder.AddProduct ("com.fenroza.hamburgerfever.2500coins", ProductType.Consumable);
		builder.AddProduct ("com.fenroza.hamburgerfever.4500coins", ProductType.Consumable);
		builder.AddProduct ("com.fenroza.hamburgerfever.10000coins", ProductType.Consumable);
		builder.AddProduct ("com.fenroza.hamburgerfever.juniorchefpack", ProductType.Consumable);
		builder.AddProduct ("com.fenroza.hamburgerfever.masterchefpack", ProductType.Consumable);
		builder.AddProduct ("com.fenroza.hamburgerfever.souschefpack", ProductType.Consumable);
		builder.AddProduct ("com.fenroza.hamburgerfever.starterpack", ProductType.NonConsumable);

		builder.AddProduct(kProductIDSubscription, ProductType.Subscription, new IDs(){
			{ kProductNameAppleSubscription, AppleAppStore.Name },
			{ kProductNameGooglePlaySubscription, GooglePlay.Name },
		});	

		// Returns at once; nothing can be bought until OnInitialized has run, because BuyProductID
		// checks IsInitialized first.
		UnityPurchasing.Initialize (this, builder);
    }
		
    private bool IsInitialized()
    {
        // Both references are needed: the controller for buying, and the extension provider for
        // the Apple restore in RestorePurchases.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

	/// <summary>
	/// The product comes from the name of the object the EventSystem reports as selected, not from
	/// the name argument, so this must be called from a click that leaves that button selected.
	/// </summary>
	public void buyIAPs(string name){
		
		SoundManager.instance.SoundButtonClick ();
		Debug.Log("Name of button:::"+EventSystem.current.currentSelectedGameObject.name);
		// Button names map to product ids, e.g. a button named 3000Coins buys the 4500coins
		// product; a name with no case does nothing beyond the click sound.
		switch(EventSystem.current.currentSelectedGameObject.name){
		case "500Coins":
			this.BuyProductID ("com.fenroza.hamburgerfever.2500coins");
			break;
		case "3000Coins":
			this.BuyProductID ("com.fenroza.hamburgerfever.4500coins");
			break;
				
		case "6000Coins":
			this.BuyProductID ("com.fenroza.hamburgerfever.10000coins");
			break;
		case "juniorpack":
			this.BuyProductID ("com.fenroza.hamburgerfever.juniorchefpack");
			break;
		case "masterpack":
			this.BuyProductID ("com.fenroza.hamburgerfever.masterchefpack");
			break;
		case "sounspack":
			this.BuyProductID ("com.fenroza.hamburgerfever.souschefpack");
			break;
		case "btnBuyStarterPack":
			this.BuyProductID ("com.fenroza.hamburgerfever.starterpack");
			break;

		}
	}

	/// <summary>
	/// Grants the reward for a store product id; ProcessPurchase calls it after each transaction
	/// the store delivers.
	/// </summary>
	public void addCoinGem(string name){
		// The check only guards the log line, so the call does not fail when no EventSystem or
		// selection exists, as when the store calls back outside a click.
		if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject != null) {
			Debug.Log("Name of button:::"+EventSystem.current.currentSelectedGameObject.name);
		}
		// Amounts are fixed per product, e.g. the juniorchefpack id adds 50000 coins and 500 gems;
		// an id with no case grants nothing but still reaches the flag below.
		switch(name){
		case "com.fenroza.hamburgerfever.2500coins":
			GameConstan.AddCoin(2500);
			SoundManager.instance.Sound_BuyIAP();
			break;
		case "com.fenroza.hamburgerfever.4500coins":
			GameConstan.AddCoin(4500);
			SoundManager.instance.Sound_BuyIAP();
			break;
		
		case "com.fenroza.hamburgerfever.10000coins":
			GameConstan.AddCoin(10000);
			SoundManager.instance.Sound_BuyIAP();
			break;
		case "com.fenroza.hamburgerfever.juniorchefpack":
			GameConstan.AddCoin(50000);
			GameConstan.AddGem(500);
			SoundManager.instance.Sound_BuyIAP();
			break;
		case "com.fenroza.hamburgerfever.masterchefpack":
			GameConstan.AddCoin(100000);
			GameConstan.AddGem(1000);
			SoundManager.instance.Sound_BuyIAP();
			break;
		case "com.fenroza.hamburgerfever.souschefpack":
			GameConstan.AddCoin(200000);
			GameConstan.AddGem(1000);
			SoundManager.instance.Sound_BuyIAP();
			break;
		case "btnBuyStarterPack":
			GameConstan.AddCoin(4000);
			GameConstan.AddGem(25);
			PlayerPrefs.SetInt("is_buy_starter_pack", 1);
			SoundManager.instance.Sound_BuyIAP();
			break;
		}
		// Set after every call, whatever the id, to record that the player has bought something.
		PlayerPrefs.SetInt ("buyAnyThing", 1);
	}
		
    /// <summary>
    /// Public entry for callers that already know the product id, bypassing the button-name lookup
    /// in buyIAPs.
    /// </summary>
    public void BuyProductWithID(string id)
    {
        BuyProductID(id);
    }

    /// <summary>
    /// Only starts the purchase; the reward is granted later in ProcessPurchase, never here.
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
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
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
		
		// Collects one price per purchasable product in catalog order; an unavailable product is
		// skipped, which shifts every later price down one index. The currency kept is that of the
		// last available product.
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
				// localizedPrice is a decimal, so the stored text is the bare number with no
				// currency symbol; the currency code goes on separate labels.
				localPriceArray.Add(product.metadata.localizedPrice.ToString());
			}

		}
		// Copies seven prices into GameSetting slots 3 to 9, e.g. localPriceArray[0] to slot 3 and
		// [6] to slot 9; the list must hold at least seven entries or the indexer throws.
		// IAPManagerBuyLife also writes slot 9.
		GameSetting.IAP_Currency = _Currency;
		for (int i = 0; i < 7; ++i)
			GameSetting.localPriceArray [3 + i] = localPriceArray [i];
		for (int i = 0; i < 6; ++i) {
			this.arrayCurrencyText [i].text = this._Currency;
		}

		// Only the first six prices get labels here; the seventh is kept only in GameSetting slot
		// 9.
		this.arrayPriceText[0].text = this.localPriceArray[0];
		this.arrayPriceText[1].text = this.localPriceArray[1];
		this.arrayPriceText[2].text = this.localPriceArray[2];
		this.arrayPriceText[3].text = this.localPriceArray[3];
		this.arrayPriceText[4].text = this.localPriceArray[4];
		this.arrayPriceText[5].text = this.localPriceArray[5];

    }


	/// <summary>
	/// No retry is made here; purchasing stays uninitialized until the component is enabled again
	/// and OnEnable calls InitializePurchasing.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

	
    /// <summary>
    /// Unity IAP calls this for each transaction it delivers; the product id is matched with an
    /// ordinal, case-sensitive comparison and handed to addCoinGem.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
		if (String.Equals (args.purchasedProduct.definition.id, "com.fenroza.hamburgerfever.5gems", StringComparison.Ordinal)) {
			Debug.Log (string.Format ("Success Purchase: Product: '{0}'", args.purchasedProduct.definition.id));
						
			this.addCoinGem ("com.fenroza.hamburgerfever.5gems");
		} else if (String.Equals (args.purchasedProduct.definition.id, "com.fenroza.hamburgerfever.45gems", StringComparison.Ordinal)) {
			Debug.Log (string.Format ("Success Purchase: Product: '{0}'", args.purchasedProduct.definition.id));
						
			this.addCoinGem ("com.fenroza.hamburgerfever.45gems");
		} else if (String.Equals (args.purchasedProduct.definition.id, "com.fenroza.hamburgerfever.100gems", StringComparison.Ordinal)) {
			Debug.Log (string.Format ("Success Purchase: Product: '{0}'", args.purchasedProduct.definition.id));
						
			this.addCoinGem ("com.fenroza.hamburgerfever.100gems");
		} else if (String.Equals (args.purchasedProduct.definition.id, "com.fenroza.hamburgerfever.2500coins", StringComparison.Ordinal)) {
			Debug.Log (string.Format ("Success Purchase: Product: '{0}'", args.purchasedProduct.definition.id));
			this.addCoinGem ("com.fenroza.hamburgerfever.2500coins");
		} else if (String.Equals (args.purchasedProduct.definition.id, "com.fenroza.hamburgerfever.4500coins", StringComparison.Ordinal)) {
			Debug.Log (string.Format ("Success Purchase: Product: '{0}'", args.purchasedProduct.definition.id));
			this.addCoinGem ("com.fenroza.hamburgerfever.4500coins");
		} else if (String.Equals (args.purchasedProduct.definition.id, "com.fenroza.hamburgerfever.10000coins", StringComparison.Ordinal)) {
			Debug.Log (string.Format ("Success Purchase: Product: '{0}'", args.purchasedProduct.definition.id));
			this.addCoinGem ("com.fenroza.hamburgerfever.10000coins");
		} else if (String.Equals (args.purchasedProduct.definition.id, "com.fenroza.hamburgerfever.juniorchefpack", StringComparison.Ordinal)) {
			Debug.Log (string.Format ("Success Purchase: Product: '{0}'", args.purchasedProduct.definition.id));
			this.addCoinGem ("com.fenroza.hamburgerfever.juniorchefpack");
		} else if (String.Equals (args.purchasedProduct.definition.id, "com.fenroza.hamburgerfever.masterchefpack", StringComparison.Ordinal)) {
			Debug.Log (string.Format ("Success Purchase: Product: '{0}'", args.purchasedProduct.definition.id));
			this.addCoinGem ("com.fenroza.hamburgerfever.masterchefpack");
		} else if (String.Equals (args.purchasedProduct.definition.id, "com.fenroza.hamburgerfever.souschefpack", StringComparison.Ordinal)) {
			Debug.Log (string.Format ("Success Purchase: Product: '{0}'", args.purchasedProduct.definition.id));
			this.addCoinGem ("com.fenroza.hamburgerfever.souschefpack");
		}  else {
			// An unmatched id is only logged, yet Complete is still returned below, so the store
			// treats that transaction as finished.
			Debug.Log ("Error no product !");
		}
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }



    /// <summary>
    /// Logs the store-specific id rather than the general id registered in the catalog; nothing is
    /// granted.
    /// </summary>
    public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}

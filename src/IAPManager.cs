/*
 * Handles in-app purchases through Unity IAP for three products: a non-consumable no-ads product
 * and two consumable credit packs. Start triggers initialization once, and OnInitialized stores
 * the controller and extensions in static fields that every method checks before acting. The buy
 * methods only start a purchase, and the store reports the outcome later through ProcessPurchase
 * or OnPurchaseFailed. ProcessPurchase grants credits through GameDataManager and saves them, or
 * calls AdManager.RemoveAds.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;


/**
 * This script contains the necessary functions to allow purchasing in app purchases
 * */

public class IAPManager : MonoBehaviour, IStoreListener {
    /// <summary>
    /// Both fields are static, so they outlive any one component; Start skips initialization once
    /// the controller is set.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;


    //Products
    public static string productNoAds = "noads";
    /// <summary>
    /// The same strings are registered in InitializePurchasing and compared ordinally in
    /// ProcessPurchase, so the two uses must match.
    /// </summary>
    public static string productCredits200 = "credits200";
    public static string productCredits800 = "credits800";


    /// <summary>
    /// Set in Awake, so the most recently woken component is the one exposed.
    /// </summary>
    public static IAPManager Instance { get; set; }

    void Awake() {
        Instance = this;
    }

    void Start () {
        if (m_StoreController == null) {
            InitializePurchasing();
        }
    }


    /// <summary>
    /// Returns "?" when the store is not initialized or reports an empty price string.
    /// </summary>
    public string GetItemPrice(string productId) {
        if (IsInitialized()) {
            string price = m_StoreController.products.WithID(productId).metadata.localizedPriceString;
            if (!string.IsNullOrEmpty(price)) {
                return price;
            }
        }
        return "?";
    }

    /// <summary>
    /// Initialization is asynchronous: it completes through OnInitialized or OnInitializeFailed,
    /// and until then IsInitialized stays false.
    /// </summary>
    public void InitializePurchasing() {
        if (IsInitialized()) {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        //These are the products for sale with their productIDs
        builder.AddProduct(productNoAds, ProductType.NonConsumable);
        builder.AddProduct(productCredits200, ProductType.Consumable);
        builder.AddProduct(productCredits800, ProductType.Consumable);

        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Both fields are assigned together in OnInitialized, so checking both guards every store
    /// call.
    /// </summary>
    private bool IsInitialized() {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyCredits200() {
        BuyProductID(productCredits200);
    }

    public void BuyCredits800() {
        BuyProductID(productCredits800);
    }

    public void BuyNoAds() {
        BuyProductID(productNoAds);
    }


    /// <summary>
    /// Only starts the purchase; when the store isn't ready or the product can't be bought, it just
    /// logs and the player gets no feedback.
    /// </summary>
    private void BuyProductID(string productId) {
        if (IsInitialized()) {
            Product product = m_StoreController.products.WithID(productId);


            if (product != null && product.availableToPurchase) {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases() {
        if (!IsInitialized()) {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Explicit restore runs only on iOS and macOS players; on every other platform this just
        // logs.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {

            Debug.Log("RestorePurchases started ...");


            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //
    // Game-specific handling of each purchased product (using its productID)
    //
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {

        // Product ids are matched by exact ordinal comparison. Credit packs add 200 or 800
        // credits, save at once and refresh the shop display, so 100 credits plus the 800 pack
        // gives 900 saved.
        if (String.Equals(args.purchasedProduct.definition.id, productCredits200, StringComparison.Ordinal)) {
            
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Debug.Log("Bought 200 coins");
            GameDataManager gameData = FindObjectOfType<GameDataManager>();
            gameData.credits += 200;
            gameData.SaveUserData();
            ShopController sc = FindObjectOfType<ShopController>();
            sc.UpdateCredits();

        }
        else if (String.Equals(args.purchasedProduct.definition.id, productCredits800, StringComparison.Ordinal)) {
            Debug.Log("Bought 800 coins");
            GameDataManager gameData = FindObjectOfType<GameDataManager>();
            gameData.credits += 800;
            gameData.SaveUserData();
            ShopController sc = FindObjectOfType<ShopController>();
            sc.UpdateCredits();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, productNoAds, StringComparison.Ordinal)) {
            Debug.Log("Bought remove-ads");
            //Give user the rights for removing ads forrever
            AdManager adManager = FindObjectOfType<AdManager>();
            adManager.RemoveAds();
        }
        else {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Complete is returned for every branch, including unknown ids, which tells the store the
        // transaction is finished and need not be delivered again.
        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// Called by Unity IAP once the store is ready; from here on IsInitialized returns true.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error) {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error );
    }


    /// <summary>
    /// Only logs; no credits, ad settings or saved data change on failure.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }


}

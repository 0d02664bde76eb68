using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Bridges Unity IAP to the shop. It registers the products, fills the price labels once the store
/// answers, and hands each completed purchase to GM.gm.shopm. Awake overwrites Instance with the
/// newest component, so only the last one created is reachable through it.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so the store connection outlives this component, and a later instance skips
    /// re-initialising in Start.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// These IDs must match the product IDs set up in the stores. If one does not match, WithID
    /// finds nothing for that entry.
    /// </summary>
    public static string PRODUCT_GEM_PACK_2 = "gem_pack_2";
    public static string PRODUCT_GEM_PACK_3 = "gem_pack_3";
    public static string PRODUCT_GEM_PACK_4 = "gem_pack_4";
    public static string PRODUCT_GEM_PACK_5 = "gem_pack_5";
    public static string PRODUCT_GEM_PACK_6 = "gem_pack_6";
    public static string PRODUCT_EXTRA_STORY_2 = "extra_story_2";
    public static string PRODUCT_EXTRA_STORY_3 = "extra_story_3";
    public static string PRODUCT_EXTRA_STORY_4 = "extra_story_4";
    public static string PRODUCT_NO_ADS = "no_ads";
    public static string PRODUCT_STARTER_PACK = "starter_pack";

    /// <summary>
    /// Per instance, unlike the store references. A new instance therefore writes its labels again
    /// even when the store was already connected.
    /// </summary>
    public bool pricesSet;

    public Text IAPText_GemShop_pack_2;
    public Text IAPText_GemShop_pack_3;
    public Text IAPText_GemShop_pack_4;
    public Text IAPText_GemShop_pack_5;
    public Text IAPText_GemShop_pack_6;
    public Text IAPText_GemShop_pack_2_bottom;
    public Text IAPText_GemShop_pack_3_bottom;
    public Text IAPText_GemShop_pack_4_bottom;
    public Text IAPText_GemShop_pack_5_bottom;
    public Text IAPText_GemShop_pack_6_bottom;

    public Text IAPText_BuyStory;

    public Text IAPText_NotEnoughShop_pack_2;
    public Text IAPText_NotEnoughShop_pack_3;
    public Text IAPText_NotEnoughShop_pack_4;
    public Text IAPText_NotEnoughShop_pack_5;
    public Text IAPText_NotEnoughShop_pack_6;
    public Text IAPText_NotEnoughShop_pack_6_Best;

    public Text IAPText_NoAds;
    public Text IAPText_NoAdsGemShop;
    public Text IAPText_NoAdsGemShop_bottom;
    public Text IAPText_StarterPack;

    void Awake()
    {
        // Set this class to be a global variable
        Instance = this;
    }

    public static Purchaser Instance
    {
        get; set;
    }

    // Use this for initialization
    void Start()
    {
        // Every scene's price labels are filled once the store is ready.
        pricesSet = false;
        // Polls every 2 seconds, starting after 2 seconds, because initialization answers
        // asynchronously. InvokeRepeating and CancelInvoke take the method name as a string, so
        // renaming CheckProductLocalPrices silently stops the poll.
        InvokeRepeating("CheckProductLocalPrices", 2.0f, 2.0f);
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    /// <summary>
    /// Writes the localized price strings into every price label. It does nothing until both store
    /// references are set, and it runs only once per instance.
    /// </summary>
    public void SetProductLocalPrices()
    {
        if (m_StoreController != null)
            if (!pricesSet)
                if (IsInitialized())
                {

                    // Each pack's first label is filled from the store, and its copies read that
                    // label back. The first assignment in each group must therefore stay ahead of
                    // its copies.
                    IAPText_GemShop_pack_2.text = m_StoreController.products.WithID(Purchaser.PRODUCT_GEM_PACK_2).metadata.localizedPriceString;
                    IAPText_NotEnoughShop_pack_2.text = IAPText_GemShop_pack_2.text;
                    IAPText_GemShop_pack_2_bottom.text = IAPText_GemShop_pack_2.text;
                    IAPText_GemShop_pack_3.text = m_StoreController.products.WithID(Purchaser.PRODUCT_GEM_PACK_3).metadata.localizedPriceString;
                    IAPText_NotEnoughShop_pack_3.text = IAPText_GemShop_pack_3.text;
                    IAPText_GemShop_pack_3_bottom.text = IAPText_GemShop_pack_3.text;
                    IAPText_GemShop_pack_4.text = m_StoreController.products.WithID(Purchaser.PRODUCT_GEM_PACK_4).metadata.localizedPriceString;
                    IAPText_NotEnoughShop_pack_4.text = IAPText_GemShop_pack_4.text;
                    IAPText_GemShop_pack_4_bottom.text = IAPText_GemShop_pack_4.text;
                    IAPText_GemShop_pack_5.text = m_StoreController.products.WithID(Purchaser.PRODUCT_GEM_PACK_5).metadata.localizedPriceString;
                    IAPText_NotEnoughShop_pack_5.text = IAPText_GemShop_pack_5.text;
                    IAPText_GemShop_pack_5_bottom.text = IAPText_GemShop_pack_5.text;
                    IAPText_GemShop_pack_6.text = m_StoreController.products.WithID(Purchaser.PRODUCT_GEM_PACK_6).metadata.localizedPriceString;
                    IAPText_NotEnoughShop_pack_6.text = IAPText_GemShop_pack_6.text;
                    IAPText_NotEnoughShop_pack_6_Best.text = IAPText_GemShop_pack_6.text;
                    IAPText_GemShop_pack_6_bottom.text = IAPText_GemShop_pack_6.text;

                    IAPText_NoAds.text = m_StoreController.products.WithID(Purchaser.PRODUCT_NO_ADS).metadata.localizedPriceString;
                    IAPText_NoAdsGemShop.text = IAPText_NoAds.text;
                    IAPText_NoAdsGemShop_bottom.text = IAPText_NoAds.text;
                    IAPText_StarterPack.text = m_StoreController.products.WithID(Purchaser.PRODUCT_STARTER_PACK).metadata.localizedPriceString;

                    // Once the flag is set, later calls return early even if the cancel below were
                    // removed. The cancel only stops the repeated polling.
                    pricesSet = true;
                    CancelInvoke("CheckProductLocalPrices");
                }
    }

    public void CheckProductLocalPrices()
    {
        SetProductLocalPrices();
    }

    /// <summary>
    /// Registers all ten products and starts the asynchronous connect, returning at once if already
    /// connected. The result arrives in OnInitialized or OnInitializeFailed.
    /// </summary>
    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // You can continue to add stores, then build at the end.
        builder.AddProduct(Purchaser.PRODUCT_GEM_PACK_2, ProductType.Consumable);
        // Gem packs are consumable, so each can be bought repeatedly. The stories, no-ads and
        // starter pack are non-consumable: bought once per account and restorable.
        builder.AddProduct(Purchaser.PRODUCT_GEM_PACK_3, ProductType.Consumable);
        builder.AddProduct(Purchaser.PRODUCT_GEM_PACK_4, ProductType.Consumable);
        builder.AddProduct(Purchaser.PRODUCT_GEM_PACK_5, ProductType.Consumable);
        builder.AddProduct(Purchaser.PRODUCT_GEM_PACK_6, ProductType.Consumable);
        builder.AddProduct(Purchaser.PRODUCT_EXTRA_STORY_2, ProductType.NonConsumable);
        builder.AddProduct(Purchaser.PRODUCT_EXTRA_STORY_3, ProductType.NonConsumable);
        builder.AddProduct(Purchaser.PRODUCT_EXTRA_STORY_4, ProductType.NonConsumable);
        builder.AddProduct(Purchaser.PRODUCT_NO_ADS, ProductType.NonConsumable);
        builder.AddProduct(Purchaser.PRODUCT_STARTER_PACK, ProductType.NonConsumable);

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyConsumableGemPack2()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(Purchaser.PRODUCT_GEM_PACK_2);
    }
    public void BuyConsumableGemPack3()
    {
        BuyProductID(Purchaser.PRODUCT_GEM_PACK_3);
    }
    public void BuyConsumableGemPack4()
    {
        BuyProductID(Purchaser.PRODUCT_GEM_PACK_4);
    }
    public void BuyConsumableGemPack5()
    {
        BuyProductID(Purchaser.PRODUCT_GEM_PACK_5);
    }
    public void BuyConsumableGemPack6()
    {
        BuyProductID(Purchaser.PRODUCT_GEM_PACK_6);
    }
    public void BuyNonConsumableExtraStory2()
    {
        BuyProductID(Purchaser.PRODUCT_EXTRA_STORY_2);
    }
    public void BuyNonConsumableExtraStory3()
    {
        BuyProductID(Purchaser.PRODUCT_EXTRA_STORY_3);
    }
    public void BuyNonConsumableExtraStory4()
    {
        BuyProductID(Purchaser.PRODUCT_EXTRA_STORY_4);
    }
    public void BuyNonConsumableNoAds()
    {
        BuyProductID(Purchaser.PRODUCT_NO_ADS);
    }
    public void BuyNonConsumableStarterPack()
    {
        BuyProductID(Purchaser.PRODUCT_STARTER_PACK);
    }


    /// <summary>
    /// Only logs when the store is not initialized or the product is unknown or unavailable. A tap
    /// before the store answers is therefore dropped, not queued.
    /// </summary>
    void BuyProductID(string productId)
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
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases.
    // Apple currently requires explicit purchase restoration for IAP.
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
    }


    /// <summary>
    /// Only logs. The store references stay null, so every later buy, restore and price fill
    /// returns early until another instance's Start tries again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Matches IDs ordinally, which is exact and case-sensitive, and grants through GM.gm.shopm.
    /// Complete is returned for every product, unrecognized ones included, so the store treats each
    /// transaction as finished and will not deliver it again at next launch. The grant must
    /// therefore be done before this returns.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, Purchaser.PRODUCT_GEM_PACK_2 , StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            Debug.Log("Bough gem pack 2");
            GM.gm.shopm.SuccessBuyGemPack2();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, Purchaser.PRODUCT_GEM_PACK_3 , StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            Debug.Log("Bough gem pack 3");
            GM.gm.shopm.SuccessBuyGemPack3();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, Purchaser.PRODUCT_GEM_PACK_4 , StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            Debug.Log("Bough gem pack 4");
            GM.gm.shopm.SuccessBuyGemPack4();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, Purchaser.PRODUCT_GEM_PACK_5 , StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            Debug.Log("Bough gem pack 5");
            GM.gm.shopm.SuccessBuyGemPack5();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, Purchaser.PRODUCT_GEM_PACK_6 , StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            Debug.Log("Bough gem pack 6");
            GM.gm.shopm.SuccessBuyGemPack6();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, Purchaser.PRODUCT_EXTRA_STORY_2 , StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            Debug.Log("Bough extra story 2");
            GM.gm.shopm.SuccessBuyExtraStory2();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, Purchaser.PRODUCT_EXTRA_STORY_3 , StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            Debug.Log("Bough extra story 3");
            GM.gm.shopm.SuccessBuyExtraStory3();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, Purchaser.PRODUCT_EXTRA_STORY_4 , StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            Debug.Log("Bough extra story 4");
            GM.gm.shopm.SuccessBuyExtraStory4();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, Purchaser.PRODUCT_NO_ADS , StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            Debug.Log("Bough no ads");
            GM.gm.shopm.SuccessNoAds();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, Purchaser.PRODUCT_STARTER_PACK , StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            Debug.Log("Bough starter pack");
            GM.gm.shopm.SuccessStarterPack();
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }


        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }




    /// <summary>
    /// Logs the store-specific ID rather than the definition.id used in ProcessPurchase, so logs
    /// for the same product may show different IDs.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}

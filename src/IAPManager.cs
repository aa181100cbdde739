/*
 * Wraps Unity IAP. The constructor registers three products and starts asynchronous
 * initialization, and OnInitialized later stores the controller and extensions that Purchase and
 * RestorePurchase depend on. Completed purchases arrive in ProcessPurchase, which maps the product
 * ID to a static IAPActions reward.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : IStoreListener
{

    private IStoreController controller;
    private IExtensionProvider extensions;

    public IAPManager()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // The prize is consumable and can be bought repeatedly; the other two products are
        // one-time purchases.
        builder.AddProduct(GET_PRIZE, ProductType.Consumable);
        builder.AddProduct(REMOVE_ADS, ProductType.NonConsumable);
        builder.AddProduct(UNLOCK_GAME, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        this.extensions = extensions;
    }

    /// <summary>
    /// Goes through the Apple extension and needs OnInitialized to have run first, because
    /// extensions is null until then.
    /// </summary>
    public void RestorePurchase()
    {
        extensions.GetExtension<IAppleExtensions>().RestoreTransactions((result) =>
        {
        });
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    /// <summary>
    /// Compares IDs ordinally, so case must match exactly. An unmatched ID grants nothing, and
    /// every purchase is returned as Complete, so the store treats it as finished.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (string.Equals(e.purchasedProduct.definition.id, GET_PRIZE, StringComparison.Ordinal))
        {
            IAPActions.GetPrize();
        }
        else if (string.Equals(e.purchasedProduct.definition.id, REMOVE_ADS, StringComparison.Ordinal))
        {
            IAPActions.RemoveAds();
        }
        else if (string.Equals(e.purchasedProduct.definition.id, UNLOCK_GAME, StringComparison.Ordinal))
        {
            IAPActions.UnlockGame();
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
    }

    [NonSerialized]
    readonly string GET_PRIZE = "trippytrap.inapp.getprize";
    [NonSerialized]
    readonly string REMOVE_ADS = "trippytrap.inapp.noads";
    [NonSerialized]
    readonly string UNLOCK_GAME = "trippytrap.inapp.unlockgame";

    /// <summary>
    /// Requires controller, which is set only in OnInitialized. If WithID finds no product, or the
    /// product is not available for purchase, the method only logs and starts no purchase.
    /// </summary>
    public void Purchase(string productId)
    {
        Product product = controller.products.WithID(productId);

        if (product != null && product.availableToPurchase)
        {
            Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
            controller.InitiatePurchase(product);
        }
        else
        {
            Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
        }
    }
}

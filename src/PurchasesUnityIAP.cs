/*
 * Gates content behind one non-consumable product using Unity IAP. Start registers productID and
 * initializes purchasing with this object as listener. OnInitialized stores the controller and
 * unlocks the content if any product already has a receipt, and ProcessPurchase unlocks on a
 * purchase and returns Pending. InitiatePurchase starts a purchase, picks a product whose
 * transactionID equals the given id, locks the content and confirms that product. Locking toggles
 * the block's Button and the images on its first two children.
 */
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine;

public class PurchasesUnityIAP : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Null until OnInitialized runs; InitiatePurchase and ConfirmPendingPurchase use it, so they
    /// depend on initialization having succeeded.
    /// </summary>
    private IStoreController controller;

    public Transform blockContent;

    public string productID;

    private Product needProduct;

    public void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(productID, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// ConfirmPendingPurchase
    /// </summary>
    public void ConfirmPendingPurchase()
    {
        BlockContent();
        controller.ConfirmPendingPurchase(needProduct);
    }

    public void InitiatePurchase(string productID)
    {
        controller.InitiatePurchase(productID);
        // If no product's transactionID matches, needProduct keeps the product chosen earlier.
        foreach (Product product in controller.products.all)
        {
            if (product.transactionID == productID)
            {
                needProduct = product;
            }
        }
        ConfirmPendingPurchase();
    }

    /// <summary>
    /// IStore ovverride
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        foreach (Product product in controller.products.all)
        {
            if (product.hasReceipt)
            {
                UnBlockContent();
            }

            // needProduct ends as the last product in the list, whether or not it has a receipt.
            needProduct = product;
        }

        this.controller = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        print("OnInitializeFailed");
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        UnBlockContent();

        // Pending leaves the purchase open until ConfirmPendingPurchase is called for that
        // product; Unity IAP may deliver it to ProcessPurchase again on a later launch.
        return PurchaseProcessingResult.Pending;
    }

    /// <summary>
    /// Unlocked: the button responds, and the images on the first two children are hidden;
    /// BlockContent reverses all three.
    /// </summary>
    private void UnBlockContent()
    {
        blockContent.GetComponent<Button>().enabled = true;
        blockContent.GetChild(0).GetComponent<Image>().enabled = false;
        blockContent.GetChild(1).GetComponent<Image>().enabled = false;
    }

    private void BlockContent()
    {
        blockContent.GetComponent<Button>().enabled = false;
        blockContent.GetChild(0).GetComponent<Image>().enabled = true;
        blockContent.GetChild(1).GetComponent<Image>().enabled = true;
    }


   

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        print("OnPurchaseFailed Reason = " + reason);
    }

    public void OnLogin(UnityEngine.Store.UserInfo userInfo)
    {
        print("OnLogin");
        print(userInfo.userId);
        print(userInfo.channel);
    }
}

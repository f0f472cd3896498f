// Stand-in for the Unity engine's in-app purchasing: the types that PurchasesUnityIAP names.
// Billing is not rebuilt.
namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason { PurchasingUnavailable }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum PurchaseProcessingResult { Complete, Pending }

    public interface IExtensionProvider { }

    public class Product
    {
        public string transactionID;
        public bool hasReceipt;
    }

    public class ProductCollection
    {
        public Product[] all;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }
}

namespace UnityEngine.Store
{
    public class UserInfo
    {
        public string userId, channel;
    }
}

// Stand-in for the Unity engine's in-app purchasing: the types that PurchasesUnityIAP names and
// a store that answers every purchase unpaid. Billing is not rebuilt: only a test's own call sets
// testPays or testReceipts; the start and the scene never do.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { NonConsumable }

    public enum InitializationFailureReason { PurchasingUnavailable }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum PurchaseProcessingResult { Complete, Pending }

    public interface IExtensionProvider { }

    public class Product
    {
        internal string id;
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
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> ids = new List<string>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            ids.Add(id);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static bool testPays;
        public static readonly HashSet<string> testReceipts = new HashSet<string>();

        /// <summary>
        /// OnInitialized is called before Initialize returns, with null extensions, whereas Unity
        /// initializes asynchronously and reports later.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) =>
            listener.OnInitialized(new Store(listener, builder.ids.Select(id => new Product { id = id, hasReceipt = testReceipts.Contains(id) })), null);

        /// <summary>Answers each purchase on the next frame: unpaid, unless a test made it pay.</summary>
        private class Store : IStoreController
        {
            private readonly IStoreListener listener;

            public Store(IStoreListener listener, IEnumerable<Product> products)
            {
                this.listener = listener;
                this.products = new ProductCollection { all = products.ToArray() };
            }

            public ProductCollection products { get; }

            public void InitiatePurchase(string productId)
            {
                Product product = products.all.First(p => p.id == productId);
                Engine.Later(0, () =>
                {
                    if (!testPays)
                    {
                        listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                        return;
                    }
                    product.hasReceipt = true;
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                });
            }

            /// <summary>
            /// Does nothing here; in Unity this completes a purchase that ProcessPurchase left
            /// pending.
            /// </summary>
            public void ConfirmPendingPurchase(Product product) { }
        }
    }
}

namespace UnityEngine.Store
{
    public class UserInfo
    {
        public string userId, channel;
    }
}

// Stand-in for Plugin.InAppBilling and Plugin.InAppBilling.Abstractions: a billing service that answers unpaid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Plugin.InAppBilling.Abstractions;

namespace Plugin.InAppBilling
{
    public static class CrossInAppBilling
    {
        private static readonly InAppBillingImplementation Implementation = new InAppBillingImplementation();

        public static IInAppBilling Current => Implementation;

        /// <summary>Stand-in only, for tests: makes GetPurchasesAsync report the product as bought. The app never calls it.</summary>
        public static void TestMarkPurchased(string sku) => Implementation.Purchased.Add(sku);

        /// <summary>Stand-in only, for tests: forgets every product marked by TestMarkPurchased.</summary>
        public static void TestClearPurchases() => Implementation.Purchased.Clear();
    }

    /// <summary>No store is reachable here: nothing can be paid, so a purchase never completes.</summary>
    public class InAppBillingImplementation : IInAppBilling
    {
        internal readonly HashSet<string> Purchased = new HashSet<string>();
        private int _connections;

        /// <summary>No purchase flow is ever started, so there is no result to complete.</summary>
        public static void HandleActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public Task<bool> ConnectAsync()
        {
            _connections++;
            return Task.FromResult(true);
        }

        public Task DisconnectAsync()
        {
            _connections = Math.Max(0, _connections - 1);
            return Task.CompletedTask;
        }

        public async Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType, IInAppBillingVerifyPurchase verifyPurchase = null)
        {
            EnsureConnected();
            var purchases = new List<InAppBillingPurchase>();
            foreach (var sku in Purchased.ToList())
            {
                var purchase = new InAppBillingPurchase {ProductId = sku};
                if (verifyPurchase == null || await verifyPurchase.VerifyPurchase(string.Empty, string.Empty, sku, sku))
                {
                    purchases.Add(purchase);
                }
            }
            return purchases;
        }

        /// <summary>The products the store offers for sale, with their local prices.</summary>
        private static readonly Dictionary<string, string> Catalogue = new Dictionary<string, string>
        {
            ["com.telvonia.calculator2_premium"] = "€4.99",
            ["com.telvonia.calculator2_financial"] = "€2.99",
            ["com.telvonia.calculator2_currency"] = "€2.99"
        };

        /// <summary>Details of the asked products that the store's catalogue holds.</summary>
        public Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds)
        {
            EnsureConnected();
            return Task.FromResult<IEnumerable<InAppBillingProduct>>(productIds.Where(Catalogue.ContainsKey)
                .Select(id => new InAppBillingProduct {ProductId = id, LocalizedPrice = Catalogue[id]}).ToList());
        }

        /// <summary>Nothing can be paid: the purchase ends without a result (unpaid).</summary>
        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload, IInAppBillingVerifyPurchase verifyPurchase = null)
        {
            EnsureConnected();
            return Task.FromResult<InAppBillingPurchase>(null);
        }

        public void Dispose() => _connections = 0;

        private void EnsureConnected()
        {
            if (_connections == 0)
            {
                throw new InAppBillingPurchaseException(PurchaseError.ServiceUnavailable, "Not connected to the billing service.");
            }
        }

        public static class InAppBillingSecurity
        {
            /// <summary>Decodes nothing: the input is handed back unchanged.</summary>
            public static string TransformString(string key, int i) => key;

            /// <summary>No signature can be checked here, so every purchase is refused.</summary>
            public static bool VerifyPurchase(string publicKey, string signedData, string signature) => false;
        }
    }
}

namespace Plugin.InAppBilling.Abstractions
{
    public enum ItemType
    {
        InAppPurchase,
        Subscription
    }

    public enum PurchaseError
    {
        GeneralError,
        ServiceUnavailable
    }

    public interface IInAppBilling : IDisposable
    {
        Task<bool> ConnectAsync();
        Task DisconnectAsync();
        Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType, IInAppBillingVerifyPurchase verifyPurchase = null);
        Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds);
        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload, IInAppBillingVerifyPurchase verifyPurchase = null);
    }

    public interface IInAppBillingVerifyPurchase
    {
        Task<bool> VerifyPurchase(string signedData, string signature, string productId = null, string transactionId = null);
    }

    public class InAppBillingProduct
    {
        public string ProductId { get; set; }
        public string LocalizedPrice { get; set; }
    }

    public class InAppBillingPurchase
    {
        public string ProductId { get; set; }
    }

    public class InAppBillingPurchaseException : Exception
    {
        public InAppBillingPurchaseException(PurchaseError error, string message = null) : base(message ?? error.ToString())
        {
            PurchaseError = error;
        }

        public PurchaseError PurchaseError { get; }
    }
}

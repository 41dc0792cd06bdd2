/*
 * Connects the app's product licensing to in-app billing through the CrossInAppBilling plugin.
 * Each public billing operation connects, does its work and disconnects in a finally block.
 * Results go out on Rx subjects rather than as return values: prices on ProductDataObservable,
 * purchase outcomes on ProductPurchaseObservable and restore failures on
 * ProductRestoreFailedObservable. Two dictionaries translate between store SKUs and ProductId
 * values, and any SKU that billing returns but they lack is dropped. Purchase signatures are
 * checked by the injected verifier, and activity results are handed on to the plugin through
 * HandleActivityResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Calculator2.Domain.Products;
using Calculator2.Infrastructure.Products;
using Plugin.CurrentActivity;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using IInAppBillingVerifyPurchase = Plugin.InAppBilling.Abstractions.IInAppBillingVerifyPurchase;

namespace Calculator2.Droid.Infrastructure.Products {

internal sealed partial class AndroidProductLicenceService : IProductLicenceService, IProductDataService {

    /// <summary>
    /// Developer payload sent with every purchase request.
    /// </summary>
    private const string Payload = "VerifyCalculator2Purchase";

    private const string PremiumProductSku = "com.telvonia.calculator2_premium";
    private const string FinancialProductSku = "com.telvonia.calculator2_financial";
    private const string CurrencyProductSku = "com.telvonia.calculator2_currency";

    /// <summary>
    /// Maps a store SKU to its ProductId. It also acts as the filter that decides which returned
    /// products and purchases count.
    /// </summary>
    private static readonly IDictionary<string, ProductId> ProductIdsBySku = new Dictionary<string, ProductId> {
        {PremiumProductSku, ProductId.Premium},
        {FinancialProductSku, ProductId.Financial},
        {CurrencyProductSku, ProductId.Currency}
    };

    /// <summary>
    /// Reverse lookup that picks the SKU to buy. A ProductId missing here would throw
    /// KeyNotFoundException inside RequestPurchaseAsync, and the general catch there reports that
    /// as a failed purchase.
    /// </summary>
    private static readonly IDictionary<ProductId, string> ProductSkusById = new Dictionary<ProductId, string> {
        {ProductId.Premium, PremiumProductSku},
        {ProductId.Financial, FinancialProductSku},
        {ProductId.Currency, CurrencyProductSku}
    };

    private readonly IInAppBillingVerifyPurchase _purchaseVerifier;

    /// <summary>
    /// Plain subjects replay nothing, so only observers subscribed before an emission receive it.
    /// </summary>
    private readonly Subject<ProductData> _productDataSubject = new Subject<ProductData>();
    private readonly Subject<ProductPurchase> _productPurchaseSubject = new Subject<ProductPurchase>();

    private readonly Subject<Unit> _productRestoreFailedSubject = new Subject<Unit>();

    /// <summary>
    /// Raised when RestoreProductsAsync cannot reach billing or its query fails.
    /// </summary>
    public IObservable<Unit> ProductRestoreFailedObservable => _productRestoreFailedSubject;

    public AndroidProductLicenceService(IInAppBillingVerifyPurchase purchaseVerifier) {
        _purchaseVerifier = purchaseVerifier;

        ProductDataObservable = _productDataSubject;
        ProductPurchaseObservable = _productPurchaseSubject;
    }

    public IObservable<ProductData> ProductDataObservable { get; }

    /// <summary>
    /// Does nothing here; product data is emitted only as a side effect of
    /// GetPurchasedProductIdsAsync.
    /// </summary>
    public Task RequestProductDataAsync() {
        return Task.CompletedTask;
    }

    public IObservable<ProductPurchase> ProductPurchaseObservable { get; }

    public async Task<IEnumerable<ProductId>> GetPurchasedProductIdsAsync() {
        IInAppBilling billing = CrossInAppBilling.Current;

        // Both sequences start empty, so a refused connection or an exception still leaves them
        // usable and the method returns an empty result.
        var purchases = Enumerable.Empty<InAppBillingPurchase>();
        var products = Enumerable.Empty<InAppBillingProduct>();

        try {
            if (await billing.ConnectAsync()) {
                // A null result from billing is replaced by an empty sequence, so the filtering
                // below never sees null.
                purchases = await billing.GetPurchasesAsync(ItemType.InAppPurchase) ?? Enumerable.Empty<InAppBillingPurchase>();
                products = await billing.GetProductInfoAsync(ItemType.InAppPurchase, new[] {PremiumProductSku, FinancialProductSku, CurrencyProductSku}) ?? Enumerable.Empty<InAppBillingProduct>();
            }
        }
        catch (System.Exception) {
            // Don't blow up just because User couldn't connect
        }
        finally {
            // Disconnect runs on every path, including when ConnectAsync returned false or threw.
            await billing.DisconnectAsync();
        }

        // Prices for known SKUs are published before the purchased ids are returned.
        foreach (var product in products.Where(p => ProductIdsBySku.ContainsKey(p.ProductId))) {
            var productId = ProductIdsBySku[product.ProductId];
            _productDataSubject.OnNext(new ProductData(productId, product.LocalizedPrice));
        }

        // LINQ defers this work, so the filter and mapping run when the caller enumerates the
        // result. For example, purchases of the currency SKU and of an unknown SKU yield just
        // ProductId.Currency.
        return purchases.Where(p => ProductIdsBySku.ContainsKey(p.ProductId)).Select(p => ProductIdsBySku[p.ProductId]);
    }

    public async Task RequestPurchaseAsync(ProductId productId) {
        IInAppBilling billing = CrossInAppBilling.Current;

        try {
            // A refused connection is reported as a failed purchase at once; the finally block
            // still disconnects.
            if (!await billing.ConnectAsync()) {
                _productPurchaseSubject.OnNext(new ProductPurchase(productId, false));
                return;
            }

            InAppBillingPurchase purchaseResult =
                await billing.PurchaseAsync(ProductSkusById[productId], ItemType.InAppPurchase, Payload, _purchaseVerifier);

            // A null result from PurchaseAsync counts as a failure, and any other result counts as
            // a success.
            _productPurchaseSubject.OnNext(new ProductPurchase(productId, purchaseResult != null));
        }
        catch (InAppBillingPurchaseException) {
            // User cancelled, ignore error
        }
        catch (System.Exception) {
            // Something went wrong, inform caller
            _productPurchaseSubject.OnNext(new ProductPurchase(productId, false));
        }
        finally {
            await billing.DisconnectAsync();
        }
    }

    /// <summary>
    /// Looks the purchases up again; each one of a known SKU is reported as a successful purchase,
    /// so nothing is unlocked unless billing returns it.
    /// </summary>
    public async Task RestoreProductsAsync() {
        // Unlike a purchase, a failure here is signalled on the restore-failed subject rather than
        // as a ProductPurchase.
        IInAppBilling billing = CrossInAppBilling.Current;

        try {
            if (!await billing.ConnectAsync()) {
                _productRestoreFailedSubject.OnNext(Unit.Default);
                return;
            }

            // Only purchase outcomes are emitted here; no product prices are published.
            var purchases = await billing.GetPurchasesAsync(ItemType.InAppPurchase) ?? Enumerable.Empty<InAppBillingPurchase>();
            foreach (var purchase in purchases.Where(p => ProductIdsBySku.ContainsKey(p.ProductId))) {
                _productPurchaseSubject.OnNext(new ProductPurchase(ProductIdsBySku[purchase.ProductId], true));
            }
        }
        catch (System.Exception) {
            // Any exception from connecting or from the query raises the restore-failed signal.
            _productRestoreFailedSubject.OnNext(Unit.Default);
        }
        finally {
            await billing.DisconnectAsync();
        }
    }

    /// <summary>
    /// Passes the activity's result on to the billing plugin's static handler.
    /// </summary>
    public void HandleActivityResult(int requestCode, Result resultCode, Intent data) {
        InAppBillingImplementation.HandleActivityResult(requestCode, resultCode, data);
    }

}

/// <summary>
/// Checks purchase signatures for the billing plugin. It turns four string constants into a key
/// with the library's TransformString, giving each constant its own numeric argument, joins the
/// results in order, and has the library verify the signed data against the signature.
/// </summary>
public sealed class InAppBillingPurchaseVerifier : IInAppBillingVerifyPurchase {

    private const string Key1 = "HLLGLoDKGbntmnlB<r5GDT@CDDJFDT=DHLLGFbNFDT@D|uNaBK7Gr0KtR=S21}mcF4BciPp`CA7an11qlGt3f*=VBf2ua3HwTL.R]5uJjIAjrjp7Ua0D";
    private const string Key2 = "x;SEeoLbhy`x1ZC9mhE8&feZ?cp}fOQ_N9hXl<1KoDmnG|zK\\>&{ZCfNd8O;<yaq\u007F`&EEmbJkyq=>{QoCG|P\"b\\\"m`CqmcB{0za:QM\"`aKY]pjA&jz\\_";
    private const string Key3 = "Kbr(HtCpnMw]VT0_lfw07I^nwNN5a]McQA^PCB6coLQR1b}Vtt0OIsM]>NivbPtr>Et>w(KmtcR2U4^okDb_bC3~LbQh2VFqUoN1CnLUmdS_nk]N0RRu";
    private const string Key4 = "M5yqR3ATzOVr2OLN7Q2UEfqHvQygpJrfMT4aWRJGBRBA";

    public Task<bool> VerifyPurchase(string signedData, string signature, string productId = null,
        string transacti71Id = null) {
        string key1 = InAppBillingImplementation.InAppBillingSecurity.TransformString(Key1, 5);
        string key2 = InAppBillingImplementation.InAppBillingSecurity.TransformString(Key2, 9);
        string key3 = InAppBillingImplementation.InAppBillingSecurity.TransformString(Key3, 7);
        string key4 = InAppBillingImplementation.InAppBillingSecurity.TransformString(Key4, 3);

        // The productId and transaction id parameters are not used; only the signed data and the
        // signature take part in the check.
        return Task.FromResult(InAppBillingImplementation.InAppBillingSecurity.VerifyPurchase(key1 + key2 + key3 + key4, signedData, signature));
    }

}

}

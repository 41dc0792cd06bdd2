/*
 * Remembers purchased products in a SecureDataStore named ProductLicenceCache, keyed by the string
 * form of each product id.
 */
using Calculator2.Domain.Products;
using Calculator2.Infrastructure.Products;

namespace Calculator2.Droid.Infrastructure.Products {

internal sealed class AndroidProductLicenceCache : IProductLicenceCache {

    private const string Filepath = "ProductLicenceCache";

    private readonly SecureDataStore _secureDataStore;

    public AndroidProductLicenceCache() {
        _secureDataStore = new SecureDataStore(Filepath);
    }

    public void RecordPurchase(ProductId productId) {
        _secureDataStore.SetValue(productId.ToString(), true.ToString());
    }

    public bool IsProductPurchased(ProductId productId) {
        // Only the presence of the key counts; the stored "True" value is not read back here.
        return _secureDataStore.HasKey(productId.ToString());
    }

}

}

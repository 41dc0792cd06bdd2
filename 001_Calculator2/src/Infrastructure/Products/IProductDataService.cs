/*
 * Product data is exposed as an observable stream, with a separate async method to request it.
 */
using System;
using System.Threading.Tasks;
using Calculator2.Domain.Products;

namespace Calculator2.Infrastructure.Products
{
    public interface IProductDataService
    {
        IObservable<ProductData> ProductDataObservable { get; }

        Task RequestProductDataAsync();
    }
}

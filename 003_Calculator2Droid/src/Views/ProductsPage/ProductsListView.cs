/*
 * Product list: the constructor gives the recycler view a vertical linear layout manager, and
 * BindTo creates an adapter over the page view model and attaches it. Dispose releases the adapter
 * when one was bound.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using AndroidX.RecyclerView.Widget;
using Calculator2.Views.ProductsPage;

namespace Calculator2.Droid.Views.ProductsPage
{
    internal sealed class ProductsListView : RecyclerView
    {
        private ProductsListAdapter _adapter;

        public ProductsListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            using var layoutManager = new LinearLayoutManager(Context);
            SetLayoutManager(layoutManager);
        }

        public void BindTo(ProductsPageViewModel viewModel)
        {
            _adapter = new ProductsListAdapter(viewModel);
            SetAdapter(_adapter);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Null-conditional because no adapter exists until BindTo runs.
                _adapter?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}

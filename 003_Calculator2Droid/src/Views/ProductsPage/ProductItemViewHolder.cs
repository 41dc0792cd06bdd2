/*
 * Holds the views of one product row, which it looks up once in the constructor from the inflated
 * row layout. The adapter writes each row's values through the set-only properties every time it
 * binds the holder. A tap on the buy button calls the action passed in with the holder's position,
 * and Dispose releases the click subscription and the view wrappers.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Calculator2.Droid.Views.ProductsPage
{
    /// <summary>
    /// Row holder for one product; a tap on the buy button reports the row's position.
    /// </summary>
    internal sealed class ProductItemViewHolder : RecyclerView.ViewHolder
    {
        private readonly TextView _descriptionTextView;
        private readonly TextView _priceTextView;
        private readonly Button _purchaseButton;
        private readonly IDisposable _subscription;
        private readonly TextView _titleTextView;

        public ProductItemViewHolder(View itemView, Action<int> purchaseClickAction)
            : base(itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.productTitleTextView);
            _descriptionTextView = itemView.FindViewById<TextView>(Resource.Id.productDescriptionTextView);
            _priceTextView = itemView.FindViewById<TextView>(Resource.Id.productPriceTextView);
            _purchaseButton = itemView.FindViewById<Button>(Resource.Id.productPurchaseButton);
            // AdapterPosition is read when the tap arrives, not when the subscription is made. A
            // holder that is reused for another row therefore reports the row it shows now,
            // without subscribing again.
            _subscription = _purchaseButton.ObserveClick()
                .Subscribe(_ => purchaseClickAction(AdapterPosition));
        }

        public string TitleText
        {
            set => _titleTextView.Text = value;
        }

        public string DescriptionText
        {
            set => _descriptionTextView.Text = value;
        }

        public string PriceText
        {
            set => _priceTextView.Text = value;
        }

        public string PurchaseButtonText
        {
            set => _purchaseButton.Text = value;
        }

        /// <summary>
        /// The adapter sets this from the purchase command's CanExecute on every bind. A disabled
        /// button takes no tap, so the purchase action is not called for that row.
        /// </summary>
        public bool IsPurchaseEnabled
        {
            set => _purchaseButton.Enabled = value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The click subscription is disposed before the button it listens to, so no later
                // tap reaches the purchase action.
                _subscription.Dispose();
                _titleTextView.Dispose();
                _descriptionTextView.Dispose();
                _priceTextView.Dispose();
                _purchaseButton.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}

/*
 * Holds one row of the favourite currency conversions list. It looks up the row's two text views
 * and two flag image views once, when it is created. It exposes them as string properties that the
 * adapter sets during binding. A tap anywhere on the row calls the supplied action with the
 * holder's AdapterPosition read at tap time, so the caller gets the row's current position rather
 * than the one it had when the holder was made. Dispose ends the click subscription and releases
 * the four view wrappers.
 */
using System;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Calculator2.Droid.Widgets;

namespace Calculator2.Droid.Views.MainPage.Calculators.Currency.Favourites {
    public sealed class FavouriteCurrencyConversionItemViewHolder : RecyclerView.ViewHolder {
        private readonly TextView _conversionNameTextView;
        private readonly TextView _conversionTextView;
        private readonly ResourceImageView _convertFromFlagImageView;
        private readonly ResourceImageView _convertToFlagImageView;
        private readonly IDisposable _subscription;

        public FavouriteCurrencyConversionItemViewHolder(View itemView, Action<int> itemClickAction)
        : base(itemView) {
            _conversionNameTextView = itemView.FindViewById<TextView>(Resource.Id.favourite_currency_conversion_list_item_name_text_view);
            _conversionTextView = itemView.FindViewById<TextView>(Resource.Id.favourite_currency_conversion_list_item_convert_to_text_view);
            _convertFromFlagImageView = itemView.FindViewById<ResourceImageView>(Resource.Id.favourite_currency_conversion_list_item_convert_from_flag_image_view);
            _convertToFlagImageView = itemView.FindViewById<ResourceImageView>(Resource.Id.favourite_currency_conversion_list_item_convert_to_flag_image_view);

            // AdapterPosition is read inside the handler, not captured here, because a holder is
            // reused for different items. It can be RecyclerView.NoPosition while a refresh is
            // pending, which the action must handle.
            _subscription = itemView.ObserveClick()
               .Subscribe(_ => itemClickAction(AdapterPosition));
        }

        public string ConversionNameText {
            get => _conversionNameTextView.Text;
            set => _conversionNameTextView.Text = value;
        }

        public string ConversionText {
            get => _conversionTextView.Text;
            set => _conversionTextView.Text = value;
        }

        /// <summary>
        /// These values are resource names passed to ResourceImageView as strings, not numeric
        /// resource ids.
        /// </summary>
        public string ConvertFromFlagImageResource {
            get => _convertFromFlagImageView.ImageResource;
            set => _convertFromFlagImageView.ImageResource = value;
        }

        public string ConvertToFlagImageResource {
            get => _convertToFlagImageView.ImageResource;
            set => _convertToFlagImageView.ImageResource = value;
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                // The subscription goes first, so no tap can reach the action while the views are
                // being released.
                _subscription.Dispose();
                _conversionNameTextView.Dispose();
                _conversionTextView.Dispose();
                _convertFromFlagImageView.Dispose();
                _convertToFlagImageView.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

/*
 * Holds one favourite unit conversion row: its name and conversion text views are exposed as
 * string properties, and taps on the whole row call back into the adapter with the row's current
 * position.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Calculator2.Droid.Views.MainPage.Calculators.Units.Favourites
{
    public sealed class FavouriteUnitConversionItemViewHolder : RecyclerView.ViewHolder
    {
        private readonly TextView _conversionNameTextView;
        private readonly TextView _conversionTextView;
        private readonly IDisposable _subscription;

        public FavouriteUnitConversionItemViewHolder(View itemView, Action<int> itemClickAction)
            : base(itemView)
        {
            _conversionNameTextView = itemView.FindViewById<TextView>(Resource.Id.favouritesItemNameTextView);
            _conversionTextView = itemView.FindViewById<TextView>(Resource.Id.favouritesItemConversionTextView);
            _subscription = itemView.ObserveClick()
                .Subscribe(_ => itemClickAction.Invoke(AdapterPosition));
        }

        public string ConversionNameText
        {
            get => _conversionNameTextView.Text;
            set => _conversionNameTextView.Text = value;
        }

        public string ConversionText
        {
            get => _conversionTextView.Text;
            set => _conversionTextView.Text = value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Releases the click subscription and the managed wrappers of both text views.
                _subscription.Dispose();
                _conversionNameTextView.Dispose();
                _conversionTextView.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}

/*
 * ListView with fast scrolling, which shows the grouped currencies through CurrenciesListAdapter
 * once bound. A tap runs SelectCurrencyCommand with the tapped currency. Dispose ends the click
 * subscription and releases the adapter that BindTo created.
 */
using System;
using System.Reactive.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Calculator2.Common;
using Calculator2.Views.MainPage.Calculators.Currency.GroupedCurrencies;

namespace Calculator2.Droid.Views.MainPage.Calculators.Currency.GroupedCurrencies {
    internal sealed class CurrenciesListView : ListView {
        private IDisposable _subscription;

        public CurrenciesListView(Context context, IAttributeSet attrs) : base(context, attrs) {
            FastScrollEnabled = true;
        }

        public void BindTo(GroupedCurrenciesViewModel viewModel, LayoutInflater inflater) {
            Adapter = new CurrenciesListAdapter(inflater, viewModel);

            _subscription = this
               .ObserveItemClick()
               .Subscribe(e => {
                   // Taps on disabled row views select nothing.
                   if (!e.View.Enabled) {
                       return;
                   }

                   // No header views are added here, so the click position indexes
                   // CurrencyViewModels directly, the same list the adapter draws.
                   var currencyViewModel = viewModel.CurrencyViewModels[e.Position];
                   viewModel.SelectCurrencyCommand.Execute(currencyViewModel);
               });
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                _subscription?.Dispose();
                // The adapter is disposed here because this view created it in BindTo.
                Adapter?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

/*
 * Mirrors the store's history list into HistoryViewModel.ItemViewModels. The numeric type used to
 * check each entry depends on the calculator, so entries whose number cannot be read by that
 * calculator appear disabled.
 */
using System;
using System.Linq;
using Calculator2.Common;
using Calculator2.Core;
using Calculator2.Core.Decimal;
using Calculator2.Core.Double;
using Calculator2.Core.Long;
using Calculator2.Domain;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.Clipboard;
using Calculator2.Domain.History;
using Flux;

namespace Calculator2.Views.MainPage.Calculators.History
{
    internal static class HistoryViewModelExtensions
    {
        public static IDisposable CreateSubscription( this HistoryViewModel viewModel, IStore<State> store, IDispatcher dispatcher, Calculator calculator )
        {
            // Basic, Financial and Currency parse as decimal, Scientific and Units as double, and
            // Programmer as long. Any other calculator value throws ArgumentOutOfRangeException.
            switch( calculator )
            {
                case Calculator.Basic:
                case Calculator.Financial:
                case Calculator.Currency:
                    return viewModel.CreateSubscription<decimal>( store, dispatcher, DecimalParser.TryParse );

                case Calculator.Scientific:
                case Calculator.Units:
                    return viewModel.CreateSubscription<double>( store, dispatcher, DoubleParser.TryParse );

                case Calculator.Programmer:
                    return viewModel.CreateSubscription<long>( store, dispatcher, LongParser.TryParse );

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// On every history change, each entry is paired with an existing item view model where one
        /// matches by ==, and otherwise a new one is built. For example, in the Programmer
        /// calculator an entry whose Number LongParser rejects gets IsEnabled false.
        /// </summary>
        private static IDisposable CreateSubscription<T>( this HistoryViewModel viewModel, IStore<State> store, IDispatcher dispatcher, TryParse<T> tryParse ) =>
            store
                .ObserveState( state => state.History )
                .SubscribeForUI( history =>
                {
                    var historyItemViewModels = history
                        .Select( historicCalculation =>
                        {
                            // A reused item keeps its original callbacks and IsEnabled, so these
                            // are not recomputed for entries that are already shown.
                            var viewModelHistoryItem = viewModel.ItemViewModels.FirstOrDefault( x => x.HistoricCalculation == historicCalculation );
                            if ( viewModelHistoryItem == null )
                            {
                                viewModelHistoryItem = new HistoryItemViewModel
                                {
                                    HistoricCalculation = historicCalculation,
                                    OnDelete = c => dispatcher.Dispatch( new DeleteHistoricCalculationAction( c ) ),
                                    OnCopy = e => dispatcher.Dispatch( new CopyToClipboardAction( e ) ),
                                    IsEnabled = tryParse( historicCalculation.Number, out T _ )
                                };
                            }
                            return viewModelHistoryItem;
                        } );
                    // Items are shown in the reverse of state.History order. ToArray runs the lazy
                    // Select, which searches ItemViewModels, before UpdateFrom starts changing
                    // that same collection.
                    viewModel.ItemViewModels.UpdateFrom( historyItemViewModels.Reverse().ToArray() );
                } );
    }
}

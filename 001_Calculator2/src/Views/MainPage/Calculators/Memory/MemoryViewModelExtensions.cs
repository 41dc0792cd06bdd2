/*
 * Mirrors the store's memory entries into MemoryViewModel.ItemViewModels, formatting each number
 * with the given calculator's number format options. The calculator decides which parser and
 * formatter pair is used. Entries that fail to parse are shown as their raw text and disabled, and
 * existing item view models are reused when nothing visible about them changed.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Calculator2.Common;
using Calculator2.Core;
using Calculator2.Core.Decimal;
using Calculator2.Core.Double;
using Calculator2.Core.Long;
using Calculator2.Domain;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.Clipboard;
using Calculator2.Domain.Memory;
using Flux;

namespace Calculator2.Views.MainPage.Calculators.Memory
{
    internal static class MemoryViewModelExtensions
    {
        public static IDisposable CreateSubscription( this MemoryViewModel viewModel, IStore<State> store, IDispatcher dispatcher, Calculator calculator )
        {
            // Basic, Financial and Currency use decimal, Scientific and Units use double, and
            // Programmer uses long. Any other calculator value throws ArgumentOutOfRangeException.
            switch( calculator )
            {
                case Calculator.Basic:
                case Calculator.Financial:
                case Calculator.Currency:
                    return viewModel.CreateSubscription<decimal>( store, dispatcher, calculator, DecimalParser.TryParse, DecimalFormatter.Format );

                case Calculator.Scientific:
                case Calculator.Units:
                    return viewModel.CreateSubscription<double>( store, dispatcher, calculator, DoubleParser.TryParse, DoubleFormatter.Format );

                case Calculator.Programmer:
                    return viewModel.CreateSubscription<long>( store, dispatcher, calculator, LongParser.TryParse, LongFormatter.Format );

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Re-runs whenever memory or the calculator's format options change, and rebuilds the full
        /// item list each time.
        /// </summary>
        private static IDisposable CreateSubscription<T>( this MemoryViewModel viewModel, IStore<State> store, IDispatcher dispatcher, Calculator calculator,
            TryParse<T> tryParse,
            Func<NumberFormatOptions, Format<T>> format ) =>
            store
                .ObserveState( state => new { state.Memory, NumberFormatOptions = state.NumberFormatOptions( calculator ) } )
                .SubscribeForUI( state =>
                {
                    var memoryItemViewModels = state.Memory
                        .Select( item =>
                        {
                            // For example, in the Programmer calculator an entry whose Number is
                            // not a valid long leaves itemParses false. That entry then shows its
                            // raw text and is created disabled.
                            var itemParses = tryParse( item.Number, out T itemAmount );
                            var symbol = itemParses ? format( state.NumberFormatOptions )( itemAmount ) : item.Number;

                            // Items are matched by reference and by their text, so an existing
                            // view model is kept until the format options change its Symbol.
                            var existingMemoryItemViewModel = viewModel.ItemViewModels.FirstOrDefault( x => x.MemoryItem == item && x.Symbol == symbol );
                            if ( existingMemoryItemViewModel != null )
                            {
                                // Reusing the instance keeps its callbacks and IsEnabled as first
                                // set.
                                return existingMemoryItemViewModel;
                            }

                            // A new item is built for new entries and also for existing entries
                            // whose Symbol changed, so the replaced view model is dropped by
                            // UpdateFrom.
                            return new MemoryItemViewModel
                            {
                                MemoryItem = item,
                                OnDelete = i => dispatcher.Dispatch( new DeleteMemoryItemAction( i ) ),
                                OnCopy = s => dispatcher.Dispatch( new CopyToClipboardAction( s ) ),
                                IsEnabled = itemParses,
                                Symbol = symbol
                            };
                        } );
                    // Items keep state.Memory order, unlike history, which is reversed. ToArray
                    // finishes the lookups into ItemViewModels before UpdateFrom changes it.
                    viewModel.ItemViewModels.UpdateFrom( memoryItemViewModels.ToArray() );
                } );
    }
}

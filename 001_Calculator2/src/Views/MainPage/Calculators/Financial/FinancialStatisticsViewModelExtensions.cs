/*
 * Recomputes the net present value and internal rate of return rows whenever memory, financial
 * format preferences or the interest rate change. Each row holds a memory function id. A row gets
 * an invariant value plus a formatted display symbol if its function returns a number, and it is
 * disabled otherwise.
 */
using System;
using Calculator2.Core;
using Calculator2.Core.Decimal;
using Calculator2.Core.Financial;
using Calculator2.Domain;
using Calculator2.Domain.Memory;
using Calculator2.Views.MainPage.Calculators.Memory;
using Flux;

namespace Calculator2.Views.MainPage.Calculators.Financial
{
    internal static class FinancialStatisticsViewModelExtensions
    {
        public static IDisposable CreateSubscription( this StatisticsViewModel viewModel, IStore<State> store ) =>
            store
                .ObserveState( state => new
                {
                    state.Memory,
                    NumberFormatOptions = state.Preferences.FinancialNumberFormatOptions(),
                    InterestRate = state.Preferences.ToInterestRate()
                } )
                .SubscribeForUI( state =>
                {
                    foreach ( var vm in viewModel.ItemViewModels )
                    {
                        var value = FindValue( vm.MemoryFunctionId );
                        if ( value != null )
                        {
                            // The invariant decimal text becomes the row's internal Value, and the
                            // preference-formatted text becomes the Number that the user sees.
                            var returnValueString = DecimalFormatter.InvariantFormat( (decimal)value, NumberBase.Decimal );
                            var returnValueSymbol = DecimalFormatter.Format( state.NumberFormatOptions )( (decimal)value );
                            vm.SetNumber( returnValueString, returnValueSymbol );
                        }
                        else
                        {
                            vm.Disable();
                        }
                    }

                    // Any exception from the financial function, such as one raised on memory
                    // contents it cannot evaluate, becomes null. That disables the row instead of
                    // ending the whole subscription.
                    decimal? FindValue( MemoryFunctionId id )
                    {
                        try
                        {
                            return MemoryItemsExtensions.ExecuteFinancialFunction( state.InterestRate )( state.Memory, id );
                        }
                        catch
                        {
                            return null;
                        }
                    }
                } );
    }
}

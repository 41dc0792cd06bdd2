/*
 * Builds and owns the unit converter page's view model and keeps it in sync with the store. The
 * constructor creates the page-specific children and then chains the converter wiring and the
 * shared wiring, both for Calculator.Units. After that it starts every store subscription. Dispose
 * stops all of those subscriptions together, so the orchestrator owns their lifetime.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using Calculator2.Domain;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.CalculatorPage;
using Calculator2.Domain.Memory;
using Calculator2.Domain.UnitConverter;
using Calculator2.Domain.Units;
using Calculator2.Views.MainPage.Calculators.Constants;
using Calculator2.Views.MainPage.Calculators.Units.Favourites;
using Calculator2.Views.MainPage.Calculators.Units.GroupedUnits;
using Calculator2.Views.Resources;
using Flux;

namespace Calculator2.Views.MainPage.Calculators.Units
{
    public class UnitsCalculatorOrchestrator : IPageOrchestrator<UnitsCalculatorViewModel>, IDisposable
	{
		private readonly IDisposable _subscriptions;

		internal UnitsCalculatorOrchestrator(IStore<State> store, IDispatcher dispatcher,
			IResourceLoader resourceLoader)
		{
			// WithBaseConverterProperties runs before WithBaseProperties, and both return the same
			// instance. The units page passes no memory function ids, so its statistics list is
			// empty.
			ViewModel = new UnitsCalculatorViewModel
			{
				DisplayViewModel =
					DisplayViewModelFactory.Create(Calculator2.Domain.Calculator.Calculator.Units, dispatcher),
				GroupedUnitsViewModel = new GroupedUnitsViewModel
				{
					UnitGroupViewModels = Calculator2.Domain.Units.Units.All.ToGroupedUnitViewModels(resourceLoader),
					OnUnitSelect = unitId =>
					{
						// Choosing a unit sets whichever side, from or to, is being selected, then
						// closes the unit list by returning to the default panel.
						dispatcher.Dispatch(new SetConvertFromOrToUnitAction(unitId));
						dispatcher.Dispatch(new UpdateVisibleContentAction(Content.Default));
					}
				},
				FavouriteUnitConversionsViewModel = new FavouriteUnitConversionsViewModel
				{
					OnSelect = unitConversion =>
						dispatcher.Dispatch(new SetUnitConversionAction(unitConversion))
				},
				GroupedConstantsViewModel = GroupedConstantsViewModelFactory.Create(dispatcher,
					Calculator2.Domain.Calculator.Calculator.Units,
					resourceLoader)
			}
			.WithBaseConverterProperties(Calculator2.Domain.Calculator.Calculator.Units, dispatcher)
			.WithBaseProperties(Calculator2.Domain.Calculator.Calculator.Units,
				Enumerable.Empty<MemoryFunctionId>(), dispatcher, resourceLoader);

			// The conversion subscription groups the converter model, the value, the target unit's
			// symbol and the format options into one projection, so UpdateConversion receives them
			// together. Unit names are resolved through the resource loader whenever a unit id
			// changes. The base subscriptions are added last, after the view model is fully wired.
			_subscriptions = new CompositeDisposable
			{
				ViewModel.FavouriteUnitConversionsViewModel.CreateSubscription(store, dispatcher, resourceLoader),
				store.ObserveState(state => state.UnitsCalculatorDisplay())
					.SubscribeForUI(display => ViewModel.DisplayViewModel.DisplayText = display),
				store.ObserveState(state => state.UnitsCalculatorExpression)
					.SubscribeForUI(expression => ViewModel.Expression = expression),
				store.ObserveState(state => new
					{
						state.UnitConverterModel,
						ConvertFromUnitId = state.UnitConverterModel.ConvertFromUnitId,
						ConvertToUnitId = state.UnitConverterModel.ConvertToUnitId,
						Value = state.UnitsCalculatorValue,
						Symbol = state.UnitConverterModel.ConvertToUnit.Symbol,
						state.Preferences.DigitGrouping,
						NumberFormatOptions = state.Preferences.ScientificNumberFormatOptions()
					})
					.SubscribeForUI(state => ViewModel.UpdateConversion(state.UnitConverterModel, state.Value,
						state.Symbol, state.NumberFormatOptions)),
				store.ObserveState(state => state.UnitConverterModel.ConvertFromUnitId)
					.SubscribeForUI(unitId => ViewModel.ConvertFromName = resourceLoader.GetUnitString(unitId)),
				store.ObserveState(state => state.UnitConverterModel.ConvertToUnitId)
					.SubscribeForUI(unitId => ViewModel.ConvertToName = resourceLoader.GetUnitString(unitId)),
				store.ObserveState(state =>
						new
						{
							CurrentContent = state.ContentMode(Calculator2.Domain.Calculator.Calculator.Units),
							IsConvertFromSelected = state.CalculatorPageState.UnitsCalculator.IsConvertFromSelected
						})
					.SubscribeForUI(state =>
						ViewModel.UpdateHighlights(state.CurrentContent, state.IsConvertFromSelected)),
				ViewModel.CreateSubscription(store, dispatcher, Calculator2.Domain.Calculator.Calculator.Units)
			};
		}

		public UnitsCalculatorViewModel ViewModel { get; }

		/// <summary>
		/// Disposing the composite ends every subscription made in the constructor.
		/// </summary>
		public void Dispose()
		{
			_subscriptions?.Dispose();
		}
	}
}

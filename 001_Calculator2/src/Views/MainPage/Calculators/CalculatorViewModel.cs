/*
 * Provides the view model shared by the calculator pages and the extension methods that wire it to
 * the store. The view model only holds what the view shows. User input arrives as commands that
 * call delegate properties, and WithBaseProperties fills those with closures that dispatch actions
 * for one fixed Calculator. State comes back through CreateSubscription, which observes the store
 * and assigns properties on the UI thread. WithBaseProperties must run before CreateSubscription,
 * because the subscription reads the History, Memory and Shortcuts view models it creates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using Calculator2.Common;
using Calculator2.Core;
using Calculator2.Domain;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.CalculatorPage;
using Calculator2.Domain.Clipboard;
using Calculator2.Domain.CurrencyConverter;
using Calculator2.Domain.History;
using Calculator2.Domain.Memory;
using Calculator2.Domain.UnitConverter;
using Calculator2.Domain.Units;
using Calculator2.Views.MainPage.Calculators.History;
using Calculator2.Views.MainPage.Calculators.Memory;
using Calculator2.Views.MainPage.Calculators.Shortcuts;
using Calculator2.Views.MainPage.CommandBar;
using Calculator2.Views.Resources;
using Flux;

namespace Calculator2.Views.MainPage.Calculators
{
	public class CalculatorViewModel : NotifyingModel
	{
		/// <summary>
		/// Shown on the equals button while a two-argument function waits for its next argument,
		/// and compared against by the action command.
		/// </summary>
		internal const string NextFunctionArgumentContent = ";";
		internal const string EqualsContent = "=";

		private string _equalsButtonContent = EqualsContent;
		private string _expression = string.Empty;
		private bool _equalsButtonGotFocus;
		private MemoryContent _memoryContent;
		private Content _visibleContent;
		private Content _visibleExtendedContent;

		public CalculatorViewModel()
		{
            // The flag is true exactly when the button shows the separator, so the same button
            // either completes the expression or moves on to the function's next argument.
            CalculatorActionCommand = new RelayCommand<string>(actionName => OnCalculatorAction(actionName, EqualsButtonContent == NextFunctionArgumentContent));
			ChangeVisibleContentCommand = new RelayCommand<string>(contentString =>
			{
				// The parameter must be the exact name of a Content member; Enum.Parse throws on
				// any other string, so the view's command parameters have to match the enum.
				var content = (Content)Enum.Parse(typeof(Content), contentString);
				OnVisibleContentChange(content);
			});
		}

        public Calculator Calculator { get; internal set; }

        internal Action<string, bool> OnCalculatorAction { get; set; }

        internal Action<Content> OnVisibleContentChange { get; set; }

        public string DecimalSeparator => CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        public DisplayViewModel DisplayViewModel { get; internal set; }

		public string Expression
		{
			get => _expression;
			internal set => this.SetPropertyAndNotifyChange(ref _expression, value);
		}

		public HistoryViewModel HistoryViewModel { get; internal set; }

		public MemoryViewModel MemoryViewModel { get; internal set; }

		public StatisticsViewModel StatisticsViewModel { get; internal set; }

		public string EqualsButtonContent
		{
			get => _equalsButtonContent;
			internal set => this.SetPropertyAndNotifyChange(ref _equalsButtonContent, value);
		}

		public bool HasEqualsButtonGotFocus
		{
			set
			{
				// Resetting to false first means that assigning true when the value is already
				// true still passes through a false-to-true change, so the view is asked to focus
				// the equals button again instead of the assignment being a no-op.
				this.SetPropertyAndNotifyChange(ref _equalsButtonGotFocus, false);
				this.SetPropertyAndNotifyChange(ref _equalsButtonGotFocus, value);
			}
			get => _equalsButtonGotFocus;
		}

		public ICommand CalculatorActionCommand { get; }

		public ICommand ChangeVisibleContentCommand { get; }

		public Content VisibleContent
		{
			get => _visibleContent;
			internal set
			{
				// Focus returns to the equals button only on a real change to Default, for example
				// when a panel closes; assigning Default while it is already Default does nothing.
				if (this.SetPropertyAndNotifyChange(ref _visibleContent, value) && value == Content.Default)
				{
                    HasEqualsButtonGotFocus = true;
				}
			}
		}

		public Content VisibleExtendedContent
		{
			get => _visibleExtendedContent;
			internal set => this.SetPropertyAndNotifyChange(ref _visibleExtendedContent, value);
		}

        internal Action<Content> OnVisibleExtendedContentChange { get; set; }

        internal Action<MemoryContent> OnMemoryContentChange { get; set; }

		public MemoryContent MemoryContent
		{
			get => _memoryContent;
			internal set => this.SetPropertyAndNotifyChange(ref _memoryContent, value);
		}

		public ShortcutsViewModel ShortcutsViewModel { get; internal set; }

		public CommandBarViewModel CommandBarViewModel { get; internal set; }

		internal Action OnLoaded { get; set; }

		public void Load()
		{
            // Requests focus on the equals button, then lets the wiring dispatch
            // CalculatorLoadedAction for this page.
            HasEqualsButtonGotFocus = true;

			OnLoaded?.Invoke();
		}

		public void ChangeVisibleExtendedContent(Content content)
		{
			// An unchanged value is not dispatched; the property itself only changes later, when
			// the store emits the new value through CreateSubscription.
			if (content != VisibleExtendedContent)
            {
                OnVisibleExtendedContentChange(content);
			}
		}

		public void ChangeMemoryContent(MemoryContent memoryContent)
		{
			// As with extended content, only a differing value is dispatched and the store
			// subscription updates MemoryContent.
			if (memoryContent != MemoryContent)
			{
                OnMemoryContentChange(memoryContent);
			}
		}
	}

	internal static class CalculatorViewModelExtensions
	{
		/// <summary>
		/// Wires the converter-only commands. The converted display is created with paste hidden.
		/// Switching dispatches the currency action for Calculator.Currency and the unit action for
		/// any other calculator.
		/// </summary>
		public static T WithBaseConverterProperties<T>(this T viewModel, Calculator calculator,
			IDispatcher dispatcher)
			where T : ConverterViewModel
		{
			viewModel.ConvertedDisplayViewModel = DisplayViewModelFactory.Create(calculator, dispatcher, pasteVisible: false);

            viewModel.OnConvertFrom = () => dispatcher.Dispatch(new SelectConvertFromAction(calculator));
            viewModel.OnConvertTo = () => dispatcher.Dispatch(new SelectConvertToAction(calculator));
            viewModel.OnSwitchConversion = () => {
                IReduxAction action = calculator == Calculator.Currency
					? new SwitchCurrencyConversionAction()
					: (IReduxAction) new SwitchUnitConversionAction();

				dispatcher.Dispatch(action);
            };

            return viewModel;
		}

		/// <summary>
		/// Fills the child view models and callbacks for one calculator and returns the same
		/// instance so calls can chain. Every closure captures calculator and dispatcher, so each
		/// dispatch is aimed at this page.
		/// </summary>
		public static T WithBaseProperties<T>(this T viewModel, Calculator calculator,
			IEnumerable<MemoryFunctionId> memoryFunctionIds, IDispatcher dispatcher,
			IResourceLoader resourceLoader)
			where T : CalculatorViewModel
		{
            viewModel.Calculator = calculator;

            // Picking a history entry enters its number but, unlike memory, statistics and
            // shortcuts, leaves the visible panel unchanged.
            viewModel.HistoryViewModel = new HistoryViewModel
			{
				OnSelect = hc => dispatcher.Dispatch(new NumberStringAction(calculator, hc.Number))
			};

			viewModel.MemoryViewModel = new MemoryViewModel
			{
				OnSelect = item =>
				{
					dispatcher.Dispatch(new NumberStringAction(calculator, item.Number));
					dispatcher.Dispatch(new UpdateVisibleContentAction(Content.Default));
				}
			};

			// One statistic item per id, each labelled through the resource loader; an empty id
			// sequence gives an empty list.
			viewModel.StatisticsViewModel = new StatisticsViewModel
			{
				ItemViewModels = memoryFunctionIds
					.Select(id => new StatisticViewModel(id, resourceLoader.GetMemoryFunctionString(id)))
					.ToList(),
				OnSelect = vm =>
				{
					// Disabled statistics are ignored. An enabled one enters its value tagged with
					// the function's symbol, then returns to the default panel.
					if (!vm.IsEnabled) return;
					dispatcher.Dispatch(new NumberStringAction(calculator, vm.Value, symbol: vm.MemoryFunctionId.Symbol()));
					dispatcher.Dispatch(new UpdateVisibleContentAction(Content.Default));
				}
			};

			viewModel.ShortcutsViewModel = new ShortcutsViewModel
			{
                ItemViewModels = ShortcutConstants.GetShortcuts(calculator)
					.Select(identifier => new ShortcutItemViewModel
					{
						Identifier = identifier, Name = resourceLoader.GetShortcutString(identifier)
					})
					.ToList(),
                OnClose = () => dispatcher.Dispatch(new HideShortcutsModalAction()),
                OnShortcutSelected = vm => {
                    // The identifier's text becomes the action name, resolved like a keypad action
                    // but always with false for preferring the next function argument.
                    var actionEntryIdentifier = vm.Identifier.ToString();
					dispatcher.Dispatch(calculator.CalculatorAction(actionEntryIdentifier, false));
					dispatcher.Dispatch(new UpdateVisibleContentAction(Content.Default));
				}
			};

			viewModel.CommandBarViewModel = new CommandBarViewModel
			{
                OnAddFavourite = () => dispatcher.Dispatch(new AddToFavouritesAction()),
                OnDeleteFavourites = () => dispatcher.Dispatch(new DeleteFavouritesAction()),
				OnDeleteHistory = () => dispatcher.Dispatch(new DeleteHistoryAction()),
                OnMemoryPlus = () => dispatcher.Dispatch(new MemoryPlusAction()),
                OnMemoryMinus = () => dispatcher.Dispatch(new MemoryMinusAction()),
				OnSortMemory = ascending => dispatcher.Dispatch(new SortMemoryAction(calculator, ascending)),
				OnDeleteMemory = () => dispatcher.Dispatch(new DeleteMemoryAction())
			};

			viewModel.OnLoaded = () => dispatcher.Dispatch(new CalculatorLoadedAction(calculator));

			viewModel.OnVisibleExtendedContentChange =
				value => dispatcher.Dispatch(new UpdateVisibleExtendedContentAction(value));

			viewModel.OnMemoryContentChange = value => dispatcher.Dispatch(new UpdateMemoryContentAction(value));

            // Keypad presses are turned into a calculator-specific action here, so the view model
            // itself never builds actions.
            viewModel.OnCalculatorAction = (actionName, preferNextFunctionArgument) =>
			{
				var action =
					calculator.CalculatorAction(actionName, preferNextFunctionArgument);

				dispatcher.Dispatch(action);
            };

			viewModel.OnVisibleContentChange = content => dispatcher.Dispatch(new UpdateVisibleContentAction(content));

            return viewModel;
		}

		/// <summary>
		/// Bundles every subscription for this page into one CompositeDisposable, so disposing the
		/// result stops them all.
		/// </summary>
		public static IDisposable CreateSubscription(this CalculatorViewModel viewModel,
			IStore<State> store, IDispatcher dispatcher, Calculator calculator)
		{
			// The two-argument flag switches the button between ";" and "=". Each dispatched
			// CalculatorAction refocuses the equals button unless this page's text box has focus,
			// and that focus is read from the current state when the action passes.
			return new CompositeDisposable
			{
				viewModel.HistoryViewModel.CreateSubscription(store, dispatcher, calculator),
				viewModel.MemoryViewModel.CreateSubscription(store, dispatcher, calculator),
				viewModel.ShortcutsViewModel.CreateSubscription(store, calculator),
				store
					.ObserveState(state => state.CalculatorPageState.CalculatorPage(calculator).VisibleContent)
					.SubscribeForUI(value =>
						viewModel.VisibleContent = value),
				store
					.ObserveState(state => state.CalculatorPageState.CalculatorPage(calculator).VisibleExtendedContent)
					.SubscribeForUI(value => viewModel.VisibleExtendedContent = value),
				store.ObserveState(state => state.CalculatorPageState.CalculatorPage(calculator).MemoryContent)
					.SubscribeForUI(value =>
						viewModel.MemoryContent = value),
				store.ObserveState(state => state.CalculatorHasTwoArgumentFunction(calculator))
					.SubscribeForUI(value => viewModel.EqualsButtonContent = value
						? CalculatorViewModel.NextFunctionArgumentContent
						: CalculatorViewModel.EqualsContent),
				store.ObserveState(state => state.GetCommandBarMode(calculator))
					.SubscribeForUI(mode => viewModel.CommandBarViewModel.SetMode(mode)),
				store.ObserveActions()
					.Where(action => action is CalculatorAction)
					.Where(_ => !store.GetState().CalculatorPageState.CalculatorPage(calculator).HasTextBoxGotFocus)
					.SubscribeForUI(_ => viewModel.HasEqualsButtonGotFocus = true)
			};
		}
	}
}

/*
 * Drives the settings page in a loop: user choices go out through Change methods that dispatch
 * update actions, and stored preferences come back through store subscriptions that set the view
 * model's properties. The view model never writes its own setting values. A property changes only
 * when the store reports a value, and each setter then recomputes the example strings and
 * visibility flags that depend on it. Change methods skip dispatching when the value already
 * matches, and disposing the orchestrator ends every store subscription.
 */
using System;
using System.Reactive.Disposables;
using Calculator2.Common;
using Calculator2.Core;
using Calculator2.Core.Scientific;
using Calculator2.Domain;
using Calculator2.Domain.Navigation;
using Calculator2.Domain.Preferences;
using Calculator2.Domain.Products;
using Calculator2.Domain.Resources;
using Calculator2.Views.Resources;
using Flux;

namespace Calculator2.Views.SettingsPage
{
    public class SettingsPageOrchestrator : IPageOrchestrator<SettingsPageViewModel>
    {
        private readonly IDisposable _subscriptions;
        public SettingsPageViewModel ViewModel { get; }

        internal SettingsPageOrchestrator(IStore<State> store, IDispatcher dispatcher, IResourceLoader resourceLoader)
        {
            // Each example text is inserted as argument {0} of this resource string.
            var exampleTemplate = resourceLoader.GetString(ResourceKey.DescriptionExample);
            // These callbacks only dispatch; the resulting preference reaches the view model
            // through the subscriptions below.
            ViewModel = new SettingsPageViewModel(exampleTemplate)
            {
                OnThemeChange = value => dispatcher.Dispatch(new UpdateThemeAction(value)),
                OnOperatorPrecedenceChange = value => dispatcher.Dispatch(new UpdateOperatorPrecedenceAction(value)),
                OnDigitGroupingChange = value => dispatcher.Dispatch(new UpdateDigitGroupingAction(value)),
                OnNumberFormatChange = value => dispatcher.Dispatch(new UpdateNumberFormatAction(value)),
                OnNumberOfDecimalPlacesChange = value => dispatcher.Dispatch(new UpdateNumberOfDecimalPlacesAction(value)),
                OnRemoveTrailingZerosChange = value => dispatcher.Dispatch(new UpdateRemoveTrailingZerosAction(value)),
                OnFinancialNumberOfDecimalPlacesChange = value => dispatcher.Dispatch(new UpdateFinancialNumberOfDecimalPlacesAction(value)),
                OnFinancialRemoveTrailingZerosChange = value => dispatcher.Dispatch(new UpdateFinancialRemoveTrailingZerosAction(value)),
                OnClose = () => dispatcher.Dispatch(new GoBackAction())
            };
            // Each subscription maps one state field to one view model property and delivers it on
            // the context captured here. The personalisation flag comes from the product licences,
            // not from the preferences.
            _subscriptions = new CompositeDisposable(
                store
                    .ObserveState(s => s.ProductsModel.IsUserEntitledToAppPersonalisation())
                    .SubscribeForUI(value => ViewModel.ArePersonalisationSettingsEnabled = value),
                store
                    .ObserveState(s => s.Preferences.Theme)
                    .SubscribeForUI(theme => ViewModel.Theme = theme),
                store
                    .ObserveState(s => s.Preferences.OperatorPrecedence)
                    .SubscribeForUI(value => ViewModel.IsOperatorPrecedenceOn = value),
                store
                    .ObserveState(s => s.Preferences.DigitGrouping)
                    .SubscribeForUI(value => ViewModel.IsDigitGroupingOn = value),
                store
                    .ObserveState(s => s.Preferences.NumberFormat)
                    .SubscribeForUI(value => ViewModel.NumberFormat = value),
                store
                    .ObserveState(s => s.Preferences.NumberOfDecimalPlaces)
                    .SubscribeForUI(value => ViewModel.NumberOfDecimalPlaces = value),
                store
                    .ObserveState(s => s.Preferences.RemoveTrailingZeros)
                    .SubscribeForUI(value => ViewModel.RemoveTrailingZeros = value),
                store
                    .ObserveState(s => s.Preferences.FinancialNumberOfDecimalPlaces)
                    .SubscribeForUI(value => ViewModel.FinancialNumberOfDecimalPlaces = value),
                store
                    .ObserveState(s => s.Preferences.FinancialRemoveTrailingZeros)
                    .SubscribeForUI(value => ViewModel.FinancialRemoveTrailingZeros = value));
        }

        public void Dispose()
        {
            _subscriptions.Dispose();
        }
    }

    /// <summary>
    /// Holds the settings values, derived example strings and visibility flags for the page, and
    /// raises change notifications through NotifyingModel.
    /// </summary>
    public class SettingsPageViewModel : NotifyingModel
    {
        private readonly string _exampleTemplate;

        private bool _decimalPlacesControlsVisible;
        private bool _digitGroupingOn;
        private int _financialNumberOfDecimalPlaces;
        private bool _financialRemoveTrailingZeros;
        /// <summary>
        /// The example strings start empty and are filled only when the matching setters run.
        /// </summary>
        private string _financialNumberFormatExample = string.Empty;
        private string _generalNumberFormatExample = string.Empty;
        private NumberFormat _numberFormat;
        private int _numberOfDecimalPlaces;
        private bool _operatorPrecedenceOn;
        private string _operatorPrecedenceExample = string.Empty;
        private bool _personalisationSettingsEnabled;
        private string _scientificNumberFormatExample = string.Empty;
        private bool _removeTrailingZeros;
        private Theme _theme;
        private bool _themeChangeMessageVisible;

        public Action OnClose { get; internal set; }

        /// <summary>
        /// The orchestrator assigns these callbacks, and the Change methods call them directly, so
        /// they must be set before the page calls any Change method.
        /// </summary>
        internal Action<bool> OnDigitGroupingChange { get; set; }
        internal Action<int> OnFinancialNumberOfDecimalPlacesChange { get; set; }
        internal Action<bool> OnFinancialRemoveTrailingZerosChange { get; set; }
        internal Action<NumberFormat> OnNumberFormatChange { get; set; }
        internal Action<int> OnNumberOfDecimalPlacesChange { get; set; }
        internal Action<bool> OnOperatorPrecedenceChange { get; set; }
        internal Action<bool> OnRemoveTrailingZerosChange { get; set; }
        internal Action<Theme> OnThemeChange { get; set; }

        public string OperatorPrecedenceExample
        {
            get => _operatorPrecedenceExample;
            private set => SetPropertyAndNotifyChange(ref _operatorPrecedenceExample, value, "OperatorPrecedenceExample");
        }

        public string GeneralNumberFormatExample
        {
            get => _generalNumberFormatExample;
            private set => SetPropertyAndNotifyChange(ref _generalNumberFormatExample, value, "GeneralNumberFormatExample");
        }

        public string ScientificNumberFormatExample
        {
            get => _scientificNumberFormatExample;
            private set => SetPropertyAndNotifyChange(ref _scientificNumberFormatExample, value, "ScientificNumberFormatExample");
        }

        public string FinancialNumberFormatExample
        {
            get => _financialNumberFormatExample;
            private set => SetPropertyAndNotifyChange(ref _financialNumberFormatExample, value, "FinancialNumberFormatExample");
        }

        public bool AreDecimalPlacesControlsVisible
        {
            get => _decimalPlacesControlsVisible;
            private set => SetPropertyAndNotifyChange(ref _decimalPlacesControlsVisible, value, "AreDecimalPlacesControlsVisible");
        }

        public bool IsThemeChangeMessageVisible
        {
            get => _themeChangeMessageVisible;
            private set => SetPropertyAndNotifyChange(ref _themeChangeMessageVisible, value, "IsThemeChangeMessageVisible");
        }

        public bool ArePersonalisationSettingsEnabled
        {
            get => _personalisationSettingsEnabled;
            // Only the orchestrator's licence subscription sets this flag.
            internal set => SetPropertyAndNotifyChange(ref _personalisationSettingsEnabled, value, "ArePersonalisationSettingsEnabled");
        }

        public Theme Theme
        {
            get => _theme;
            internal set
            {
                // Each setter stores the value first and then recomputes what depends on it, so
                // the update methods read the new value.
                SetPropertyAndNotifyChange(ref _theme, value, "Theme");
                UpdateThemeChangeMessageVisibility();
            }
        }

        public bool IsOperatorPrecedenceOn
        {
            get => _operatorPrecedenceOn;
            internal set
            {
                SetPropertyAndNotifyChange(ref _operatorPrecedenceOn, value, "IsOperatorPrecedenceOn");
                UpdateOperatorPrecedenceExample();
            }
        }

        public bool IsDigitGroupingOn
        {
            get => _digitGroupingOn;
            internal set
            {
                // Digit grouping feeds all three number examples, so all three are rebuilt.
                SetPropertyAndNotifyChange(ref _digitGroupingOn, value, "IsDigitGroupingOn");
                UpdateGeneralNumberFormatExample();
                UpdateScientificNumberFormatExample();
                UpdateFinancialNumberFormatExample();
            }
        }

        public NumberFormat NumberFormat
        {
            get => _numberFormat;
            internal set
            {
                // The number format affects the decimal-place controls and the scientific example.
                // The financial example always uses FixedPoint and the general one uses default
                // options, so neither is rebuilt here.
                SetPropertyAndNotifyChange(ref _numberFormat, value, "NumberFormat");
                UpdateDecimalPlacesControlsVisibility();
                UpdateScientificNumberFormatExample();
            }
        }

        public int NumberOfDecimalPlaces
        {
            get => _numberOfDecimalPlaces;
            internal set
            {
                // The general decimal places and trailing-zero setting feed only the scientific
                // example.
                SetPropertyAndNotifyChange(ref _numberOfDecimalPlaces, value, "NumberOfDecimalPlaces");
                UpdateScientificNumberFormatExample();
            }
        }

        public bool RemoveTrailingZeros
        {
            get => _removeTrailingZeros;
            internal set
            {
                SetPropertyAndNotifyChange(ref _removeTrailingZeros, value, "RemoveTrailingZeros");
                UpdateScientificNumberFormatExample();
            }
        }

        public int FinancialNumberOfDecimalPlaces
        {
            get => _financialNumberOfDecimalPlaces;
            internal set
            {
                // The financial settings feed only the financial example.
                SetPropertyAndNotifyChange(ref _financialNumberOfDecimalPlaces, value, "FinancialNumberOfDecimalPlaces");
                UpdateFinancialNumberFormatExample();
            }
        }

        public bool FinancialRemoveTrailingZeros
        {
            get => _financialRemoveTrailingZeros;
            internal set
            {
                SetPropertyAndNotifyChange(ref _financialRemoveTrailingZeros, value, "FinancialRemoveTrailingZeros");
                UpdateFinancialNumberFormatExample();
            }
        }

        public SettingsPageViewModel(string exampleTemplate)
        {
            _exampleTemplate = exampleTemplate;
        }

        public void ChangeTheme(Theme theme)
        {
            // Each Change method compares against the value the store last reported, so choosing
            // the theme already shown dispatches nothing. A differing value is not applied here;
            // it only comes back once the store reports it.
            if (theme != Theme)
            {
                OnThemeChange(theme);
            }
        }

        public void ChangeOperatorPrecedence(bool value)
        {
            if (value != IsOperatorPrecedenceOn)
            {
                OnOperatorPrecedenceChange(value);
            }
        }

        public void ChangeDigitGrouping(bool value)
        {
            if (value != IsDigitGroupingOn)
            {
                OnDigitGroupingChange(value);
            }
        }

        public void ChangeNumberFormat(NumberFormat numberFormat)
        {
            if (numberFormat != NumberFormat)
            {
                OnNumberFormatChange(numberFormat);
            }
        }

        public void ChangeNumberOfDecimalPlaces(int value)
        {
            if (value != NumberOfDecimalPlaces)
            {
                OnNumberOfDecimalPlacesChange(value);
            }
        }

        public void ChangeRemoveTrailingZeros(bool value)
        {
            if (value != RemoveTrailingZeros)
            {
                OnRemoveTrailingZerosChange(value);
            }
        }

        public void ChangeFinancialNumberOfDecimalPlaces(int value)
        {
            if (value != FinancialNumberOfDecimalPlaces)
            {
                OnFinancialNumberOfDecimalPlacesChange(value);
            }
        }

        public void ChangeFinancialRemoveTrailingZeros(bool value)
        {
            if (value != FinancialRemoveTrailingZeros)
            {
                OnFinancialRemoveTrailingZerosChange(value);
            }
        }

        private void UpdateDecimalPlacesControlsVisibility()
        {
            // The decimal-place controls are hidden only for the Fraction format.
            AreDecimalPlacesControlsVisible = NumberFormat != NumberFormat.Fraction;
        }

        private void UpdateOperatorPrecedenceExample()
        {
            // With precedence, 1 + 2 × 3 evaluates 2 × 3 = 6 first, giving 7; evaluated left to
            // right, 1 + 2 = 3 and then 3 × 3 = 9.
            var result = IsOperatorPrecedenceOn ? "7" : "9";
            OperatorPrecedenceExample = string.Format(_exampleTemplate, $"1 + 2 × 3 = {result}");
        }

        private void UpdateThemeChangeMessageVisibility()
        {
            // The message shows whenever the chosen theme differs from Preferences.OriginalTheme.
            IsThemeChangeMessageVisible = Theme != Preferences.OriginalTheme;
        }

        private void UpdateGeneralNumberFormatExample()
        {
            // The general example uses default options except for digit grouping, applied to
            // 1234567.89m.
            var example = Core.Decimal.DecimalFormatter.Format(default(NumberFormatOptions).WithDigitGrouping(IsDigitGroupingOn)).Invoke(GeneralNumberFormatExampleValue);
            GeneralNumberFormatExample = string.Format(_exampleTemplate, example);
        }

        private void UpdateScientificNumberFormatExample()
        {
            // The scientific example formats the double 12345.6789 with all four general options:
            // grouping, format, decimal places and trailing-zero removal.
            var example = Core.Double.DoubleFormatter.Format(new NumberFormatOptions(IsDigitGroupingOn, NumberFormat, NumberOfDecimalPlaces, RemoveTrailingZeros))(ScientificNumberFormatExampleValue);
            ScientificNumberFormatExample = string.Format(_exampleTemplate, example);
        }

        private void UpdateFinancialNumberFormatExample()
        {
            // The financial example forces FixedPoint and uses the separate financial places and
            // trailing-zero setting on 12345.6789m. For example, with 2 financial places the
            // formatter is given FixedPoint and 2, whatever the general NumberFormat is.
            var example = Core.Decimal.DecimalFormatter.Format(new NumberFormatOptions(IsDigitGroupingOn, NumberFormat.FixedPoint, FinancialNumberOfDecimalPlaces, FinancialRemoveTrailingZeros)).Invoke(FinancialNumberFormatExampleValue);
            FinancialNumberFormatExample = string.Format(_exampleTemplate, example);
        }

        /// <summary>
        /// These are fixed sample inputs for the examples. The scientific value is a double because
        /// it goes to DoubleFormatter; the others are decimals for DecimalFormatter.
        /// </summary>
        private static readonly decimal FinancialNumberFormatExampleValue = 12345.6789m;
        private static readonly decimal GeneralNumberFormatExampleValue = 1234567.89m;
        private const double ScientificNumberFormatExampleValue = 12345.6789;
    }
}

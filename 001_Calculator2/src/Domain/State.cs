/*
 * Holds the whole application state as one immutable object, together with read-only queries that
 * derive view values from it. The root reducer builds a new instance for each action, and nothing
 * here changes a property after construction. Many queries start from the navigation stack. Its
 * top is the current page, and the nearest calculator page down the stack chooses which
 * calculator's slice, page settings and number format options are used. Display methods combine a
 * calculator's value with the matching format preferences, and the LastAnswer helpers parse the
 * last history entry back into a number.
 */
using System.Collections.Immutable;
using System.Linq;
using Calculator2.Core;
using Calculator2.Core.Long;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.Calculator.Financial;
using Calculator2.Domain.Calculator.Programmer;
using Calculator2.Domain.Calculator.Scientific;
using Calculator2.Domain.CalculatorPage;
using Calculator2.Domain.CurrencyConverter;
using Calculator2.Domain.ExchangeRates;
using Calculator2.Domain.History;
using Calculator2.Domain.MainPage;
using Calculator2.Domain.Memory;
using Calculator2.Domain.Navigation;
using Calculator2.Domain.Preferences;
using Calculator2.Domain.Products;
using Calculator2.Domain.UnitConverter;
using Flux;

namespace Calculator2.Domain
{
    /// <summary>
    /// Each calculator mode keeps its own slice, so reducing or displaying one calculator leaves
    /// the others' values as they were.
    /// </summary>
    internal class State
    {
        /// <summary>
        /// Takes every slice as a required argument, with no defaults or null checks. The parameter
        /// order must match the root reducer's call, which passes arguments by position.
        /// </summary>
        public State(
            CalculatorState<decimal> basicCalculatorState,
            CalculatorState<decimal> financialCalculatorState,
            CalculatorState<long> programmerCalculatorState,
            CalculatorState<double> scientificCalculatorState,
            CalculatorState<decimal> currencyCalculatorState,
            CalculatorState<double> unitsCalculatorState,
            CalculatorPageState calculatorPageState,
            MainPageModel mainPageModel,
            ExchangeRates.ExchangeRates exchangeRates,
            CurrencyConverterModel currencyConverterModel,
            ImmutableList<CurrencyConversion> favouriteCurrencyConversionsModel,
            ImmutableList<UnitConversion> favouriteUnitConversionsModel,
            FinancialRateInfo financialRateInfo,
            ImmutableList<HistoricCalculation> history,
            ImmutableList<MemoryItem> memory,
            ImmutableStack<Page> navigationModel,
            Preferences.Preferences preferences,
            ImmutableDictionary<ProductId, Product> productsModel,
            ScientificDisplayMode scientificDisplayMode,
            UnitConverterModel unitConverterModel)
        {
            BasicCalculatorState = basicCalculatorState;
            FinancialCalculatorState = financialCalculatorState;
            ProgrammerCalculatorState = programmerCalculatorState;
            ScientificCalculatorState = scientificCalculatorState;
            CurrencyCalculatorState = currencyCalculatorState;
            UnitsCalculatorState = unitsCalculatorState;
            CalculatorPageState = calculatorPageState;
            MainPageModel = mainPageModel;
            ExchangeRates = exchangeRates;
            CurrencyConverterModel = currencyConverterModel;
            FavouriteCurrencyConversionsModel = favouriteCurrencyConversionsModel;
            FavouriteUnitConversionsModel = favouriteUnitConversionsModel;
            FinancialRateInfo = financialRateInfo;
            History = history;
            Memory = memory;
            NavigationModel = navigationModel;
            Preferences = preferences;
            ProductsModel = productsModel;
            ScientificDisplayMode = scientificDisplayMode;
            UnitConverterModel = unitConverterModel;
        }

        /// <summary>
        /// Value types differ by mode: decimal for basic, financial and currency, long for
        /// programmer, and double for scientific and units.
        /// </summary>
        public CalculatorState<decimal> BasicCalculatorState { get; }
        public CalculatorState<decimal> FinancialCalculatorState { get; }
        public CalculatorState<long> ProgrammerCalculatorState { get; }
        public CalculatorState<double> ScientificCalculatorState { get; }
        public CalculatorState<decimal> CurrencyCalculatorState { get; }
        public CalculatorState<double> UnitsCalculatorState { get; }

        public CalculatorPageState CalculatorPageState { get; }

        public MainPageModel MainPageModel { get; }

        public ExchangeRates.ExchangeRates ExchangeRates { get; }
        public CurrencyConverterModel CurrencyConverterModel { get; }
        public ImmutableList<CurrencyConversion> FavouriteCurrencyConversionsModel { get; }
        public ImmutableList<UnitConversion> FavouriteUnitConversionsModel { get; }
        public FinancialRateInfo FinancialRateInfo { get; }
        public ImmutableList<HistoricCalculation> History { get; }
        public ImmutableList<MemoryItem> Memory { get; }
        /// <summary>
        /// An ImmutableStack enumerates from top to bottom. The queries below that convert it to a
        /// list therefore search from the current page toward the first page pushed.
        /// </summary>
        public ImmutableStack<Page> NavigationModel { get; }
        public Preferences.Preferences Preferences { get; }
        public ImmutableDictionary<ProductId, Product> ProductsModel { get; }
        public ScientificDisplayMode ScientificDisplayMode { get; }
        public UnitConverterModel UnitConverterModel { get; }

        /// <summary>
        /// Each of these shortcuts reads a single field of one calculator slice.
        /// </summary>
        public decimal CurrencyCalculatorValue => CurrencyCalculatorState.Calculator.Value;

        public long ProgrammerCalculatorValue => ProgrammerCalculatorState.Calculator.Value;

        public double UnitsCalculatorValue => UnitsCalculatorState.Calculator.Value;

        public string BasicCalculatorExpression => BasicCalculatorState.Calculator.Expression;

        public string CurrencyCalculatorExpression => CurrencyCalculatorState.Calculator.Expression;

        public string FinancialCalculatorExpression => FinancialCalculatorState.Calculator.Expression;

        public string ProgrammerCalculatorExpression => ProgrammerCalculatorState.Calculator.Expression;

        public string ScientificCalculatorExpression => ScientificCalculatorState.Calculator.Expression;

        public string UnitsCalculatorExpression => UnitsCalculatorState.Calculator.Expression;

        public NumberBase ProgrammerCalculatorNumberBase => ProgrammerCalculatorState.Calculator.NumberBase;

        /// <summary>
        /// Focus and shortcut-modal flags are stored per calculator page and are read here for the
        /// current calculator.
        /// </summary>
        public bool HasTextBoxGotFocus => CalculatorPageState.CalculatorPage(CurrentCalculator()).HasTextBoxGotFocus;

        public bool IsShortcutsModalOpen => CalculatorPageState.CalculatorPage(CurrentCalculator()).IsShortcutsModalOpen;

        public Content CurrentCompactContentMode => CompactContentMode(CurrentCalculator());

        /// <summary>
        /// Peek throws InvalidOperationException on an empty stack. This property and CurrentPage
        /// therefore assume at least one page has been pushed.
        /// </summary>
        private bool IsCurrentPageACalculator => NavigationModel.Peek().ToCalculator() != null;

        /// <summary>
        /// Count here is the LINQ extension, which enumerates the stack; more than one page means
        /// there is a page to return to.
        /// </summary>
        private bool CanNavigateBack => NavigationModel.Count() > 1;

        /// <summary>
        /// Dismissing applies only on a calculator page whose compact visible content is something
        /// other than Default.
        /// </summary>
        public bool IsDismissEnabledForCurrentPage => IsCurrentPageACalculator && CurrentCompactContentMode != Content.Default;

        public bool IsBackEnabled => IsDismissEnabledForCurrentPage || CanNavigateBack;

        /// <summary>
        /// When dismiss is enabled, back resets the visible content to Default and stays on the
        /// page; otherwise it issues a GoBackAction. The cast gives both branches the common
        /// IReduxAction type.
        /// </summary>
        public IReduxAction BackAction => IsDismissEnabledForCurrentPage ? new UpdateVisibleContentAction(Content.Default) : (IReduxAction) new GoBackAction();

        /// <summary>
        /// Searches from the top of the stack for the nearest page that maps to a calculator, so a
        /// non-calculator page on top still reports the calculator beneath it. If the mapping
        /// yields null, the enum's default value is returned.
        /// </summary>
        public Calculator.Calculator CurrentCalculator() => NavigationModel.ToImmutableList().Find(page => page.ToCalculator() != null).ToCalculator() ?? default(Calculator.Calculator);

        public Page CurrentPage() => NavigationModel.Peek();

        /// <summary>
        /// Skips History pages from the top and returns the first other page; First throws if every
        /// page is History.
        /// </summary>
        public Page CurrentRootPage() => NavigationModel.ToImmutableList().First(page => page != Page.History);

        /// <summary>
        /// Maps the six calculators onto three option sets. Scientific and units share one, and
        /// financial and currency share another. Any other value, including basic and programmer,
        /// falls back to the basic options.
        /// </summary>
        public NumberFormatOptions NumberFormatOptions(Calculator.Calculator calculator)
        {
            switch (calculator)
            {
                case Calculator.Calculator.Scientific:
                case Calculator.Calculator.Units:
                    return Preferences.ScientificNumberFormatOptions();
                case Calculator.Calculator.Financial:
                case Calculator.Calculator.Currency:
                    return Preferences.FinancialNumberFormatOptions();
                default:
                    return Preferences.BasicNumberFormatOptions();
            }
        } 

        public string BasicCalculatorDisplay() => Calculator.Selectors.DecimalDisplay(BasicCalculatorState.Calculator, Preferences.BasicNumberFormatOptions());

        public string FinancialCalculatorDisplay() => Calculator.Selectors.DecimalDisplay(FinancialCalculatorState.Calculator, Preferences.FinancialNumberFormatOptions());

        /// <summary>
        /// All four programmer displays use the basic number format options and differ only in the
        /// calculator method they call.
        /// </summary>
        public string ProgrammerCalculatorDecimalDisplay() => ProgrammerCalculatorState.Calculator.DecimalDisplay(Preferences.BasicNumberFormatOptions());

        public string ProgrammerCalculatorHexadecimalDisplay() => ProgrammerCalculatorState.Calculator.HexadecimalDisplay(Preferences.BasicNumberFormatOptions());

        public string ProgrammerCalculatorOctalDisplay() => ProgrammerCalculatorState.Calculator.OctalDisplay(Preferences.BasicNumberFormatOptions());

        public string ProgrammerCalculatorBinaryDisplay() => ProgrammerCalculatorState.Calculator.BinaryDisplay(Preferences.BasicNumberFormatOptions());

        /// <summary>
        /// FixedPoint and Scientific modes keep the preference options but force their own number
        /// format; any other mode uses the preference options unchanged.
        /// </summary>
        public string ScientificCalculatorDisplay()
        {
            switch (ScientificDisplayMode)
            {
                case ScientificDisplayMode.FixedPoint:
                    return Calculator.Selectors.DoubleDisplay(ScientificCalculatorState.Calculator, Preferences.ScientificNumberFormatOptions().WithNumberFormat(NumberFormat.FixedPoint));
                case ScientificDisplayMode.Scientific:
                    return Calculator.Selectors.DoubleDisplay(ScientificCalculatorState.Calculator, Preferences.ScientificNumberFormatOptions().WithNumberFormat(NumberFormat.Scientific));
                default:
                    return Calculator.Selectors.DoubleDisplay(ScientificCalculatorState.Calculator, Preferences.ScientificNumberFormatOptions());
            }
        }

        /// <summary>
        /// Builds its own options instead of using FinancialNumberFormatOptions. Grouping and
        /// decimal places come from preferences, but the format is always fixed point. The
        /// NumberFormatInfo of the currency being converted from is passed along with these
        /// options.
        /// </summary>
        public string CurrencyCalculatorDisplay()
        {
            var numberFormatOptions = new NumberFormatOptions(
                Preferences.DigitGrouping,
                NumberFormat.FixedPoint,
                Preferences.FinancialNumberOfDecimalPlaces);

            return Calculator.Selectors.CurrencyDisplay(CurrencyCalculatorState.Calculator,
                numberFormatOptions,
                CurrencyConverterModel.ConvertFromCurrency.NumberFormatInfo);
        }

        /// <summary>
        /// The unit symbol is appended directly to the formatted value with no space; a value
        /// formatted as 12 with a symbol of km gives 12km.
        /// </summary>
        public string UnitsCalculatorDisplay()
        {
            var value = Calculator.Selectors.DoubleDisplay(UnitsCalculatorState.Calculator, Preferences.ScientificNumberFormatOptions());
            var unit = UnitConverterModel.ConvertFromUnit.Symbol;
            return value + unit;
        }

        public string FinancialCalculatorRateExpression() => FinancialRateInfo.RateExpression(Preferences.FinancialNumberFormatOptions());

        /// <summary>
        /// Takes the calculator as an argument, unlike CalculatorLastActionStatus, which uses the
        /// current one. Both throw ArgumentOutOfRangeException for a value outside the six handled
        /// cases.
        /// </summary>
        public bool CalculatorHasTwoArgumentFunction(Calculator.Calculator calculator)
        {
            switch (calculator)
            {
                case Calculator.Calculator.Basic:
                    return BasicCalculatorState.Calculator.HasTwoArgumentFunction;
                case Calculator.Calculator.Financial:
                    return FinancialCalculatorState.Calculator.HasTwoArgumentFunction;
                case Calculator.Calculator.Programmer:
                    return ProgrammerCalculatorState.Calculator.HasTwoArgumentFunction;
                case Calculator.Calculator.Scientific:
                    return ScientificCalculatorState.Calculator.HasTwoArgumentFunction;
                case Calculator.Calculator.Currency:
                    return CurrencyCalculatorState.Calculator.HasTwoArgumentFunction;
                case Calculator.Calculator.Units:
                    return UnitsCalculatorState.Calculator.HasTwoArgumentFunction;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        public CalculationActionStatus CalculatorLastActionStatus() {
            switch (CurrentCalculator())
            {
                case Calculator.Calculator.Basic:
                    return BasicCalculatorState.LastActionStatus;
                case Calculator.Calculator.Financial:
                    return FinancialCalculatorState.LastActionStatus;
                case Calculator.Calculator.Programmer:
                    return ProgrammerCalculatorState.LastActionStatus;
                case Calculator.Calculator.Scientific:
                    return ScientificCalculatorState.LastActionStatus;
                case Calculator.Calculator.Currency:
                    return CurrencyCalculatorState.LastActionStatus;
                case Calculator.Calculator.Units:
                    return UnitsCalculatorState.LastActionStatus;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// A page that maps to no calculator yields null, which counts as entitled, so only
        /// calculator pages are checked against the products model.
        /// </summary>
        public bool IsUserEntitledToPage(Page page) => IsUserEntitledToCalculator(page.ToCalculator());

        public bool IsUserEntitledToCalculator(Calculator.Calculator? selectedCalculator) =>
            selectedCalculator == null || Products.Selectors.IsUserEntitledToCalculator(ProductsModel, selectedCalculator.Value);

        public double LastAnswerAsDouble() => LastAnswer<double>(Core.Double.DoubleParser.TryParse);

        public decimal LastAnswerAsDecimal() => LastAnswer<decimal>(Core.Decimal.DecimalParser.TryParse);

        public long LastAnswerAsLong() => LastAnswer<long>(Core.Long.LongParser.TryParse);

        /// <summary>
        /// Reads the last entry of History and parses its Number string in base ten with the
        /// supplied parser. An empty history or a failed parse returns default(T), which is zero
        /// for double, decimal and long. Callers cannot tell those cases apart from a real zero
        /// answer.
        /// </summary>
        private T LastAnswer<T>(Core.TryParse<T> tryParse)
        {
            var result = History.LastOrDefault();
            if (result == null) return default(T);
            var digits = result.Number;
            if (!tryParse(digits, out var number, NumberBase.Decimal)) return default(T);
            return number;
        }

        /// <summary>
        /// These three read per-calculator page settings. The first two also depend on the main
        /// page's PageMode, while compact content is the stored VisibleContent alone.
        /// </summary>
        public CommandBarMode GetCommandBarMode(Calculator.Calculator calculator) => CalculatorPageState.CalculatorPage(calculator).GetCommandBarMode(MainPageModel.PageMode);

        public Content ContentMode(Calculator.Calculator calculator) => CalculatorPageState.CalculatorPage(calculator).ContentMode(MainPageModel.PageMode);

        public Content CompactContentMode(Calculator.Calculator calculator) => CalculatorPageState.CalculatorPage(calculator).VisibleContent;
    }
}

using Calculator2.Domain.Calculator;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Calculator2.Domain.CalculatorPage
{
    /// <summary>
    /// Calculator page state component.
    /// </summary>
    internal class CalculatorPageState
    {
        /// <summary>
        /// Gets the basic calculator.
        /// </summary>
        /// <value>
        /// The basic calculator.
        /// </value>
        public CalculatorPageModel BasicCalculator { get; } = new CalculatorPageModel(
            DefaultContentByCalculator[Calculator.Calculator.Basic]);

        /// <summary>
        /// Gets the currency calculator.
        /// </summary>
        /// <value>
        /// The currency calculator.
        /// </value>
        public CalculatorPageModel CurrencyCalculator { get; } = new CalculatorPageModel(
            DefaultContentByCalculator[Calculator.Calculator.Currency]);

        /// <summary>
        /// Gets the financial calculator.
        /// </summary>
        /// <value>
        /// The financial calculator.
        /// </value>
        public CalculatorPageModel FinancialCalculator { get; } = new CalculatorPageModel(
            DefaultContentByCalculator[Calculator.Calculator.Financial]);

        /// <summary>
        /// Gets the programmer calculator.
        /// </summary>
        /// <value>
        /// The programmer calculator.
        /// </value>
        public CalculatorPageModel ProgrammerCalculator { get; } = new CalculatorPageModel(
            DefaultContentByCalculator[Calculator.Calculator.Programmer]);

        /// <summary>
        /// Gets the scientific calculator.
        /// </summary>
        /// <value>
        /// The scientific calculator.
        /// </value>
        public CalculatorPageModel ScientificCalculator { get; } = new CalculatorPageModel(
            DefaultContentByCalculator[Calculator.Calculator.Scientific]);

        /// <summary>
        /// Gets the units calculator.
        /// </summary>
        /// <value>
        /// The units calculator.
        /// </value>
        public CalculatorPageModel UnitsCalculator { get; } = new CalculatorPageModel(
            DefaultContentByCalculator[Calculator.Calculator.Units]);


        /// <summary>
        /// Initializes a new instance of the <see cref="CalculatorPageState" /> class.
        /// </summary>
        /// <param name="basicCalculator">The basic calculator.</param>
        /// <param name="currencyCalculator">The currency calculator.</param>
        /// <param name="financialCalculator">The financial calculator.</param>
        /// <param name="programmerCalculator">The programmer calculator.</param>
        /// <param name="scientificCalculator">The scientific calculator.</param>
        /// <param name="unitsCalculator">The units calculator.</param>
        public CalculatorPageState(
            CalculatorPageModel basicCalculator,
            CalculatorPageModel currencyCalculator,
            CalculatorPageModel financialCalculator,
            CalculatorPageModel programmerCalculator,
            CalculatorPageModel scientificCalculator,
            CalculatorPageModel unitsCalculator)
        {
            // The property initializers run before this body, so six default models are built
            // first and then replaced by these arguments. Arguments are stored exactly as given.
            // Null is not rejected, so CalculatorPage can return null for a kind whose model was
            // passed as null.
            BasicCalculator = basicCalculator;
            CurrencyCalculator = currencyCalculator;
            FinancialCalculator = financialCalculator;
            ProgrammerCalculator = programmerCalculator;
            ScientificCalculator = scientificCalculator;
            UnitsCalculator = unitsCalculator;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CalculatorPageState"/> class.
        /// </summary>
        public CalculatorPageState()
        {
        }

        /// <summary>
        /// Gets the page model of the given calculator.
        /// </summary>
        /// <param name="calculator">The calculator.</param>
        /// <returns>The page model of the calculator.</returns>
        public CalculatorPageModel CalculatorPage(Calculator.Calculator calculator)
        {
            // Each kind maps to exactly one stored model, so repeated calls for the same kind
            // return the same instance.
            switch (calculator)
            {
                case Calculator.Calculator.Scientific:
                    return ScientificCalculator;

                case Calculator.Calculator.Basic:
                    return BasicCalculator;

                case Calculator.Calculator.Programmer:
                    return ProgrammerCalculator;

                case Calculator.Calculator.Financial:
                    return FinancialCalculator;

                case Calculator.Calculator.Units:
                    return UnitsCalculator;

                case Calculator.Calculator.Currency:
                    return CurrencyCalculator;

                // This is reached for any value outside the six named kinds, such as an integer
                // cast to the enum. It throws rather than returning a fallback page.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// This static table is filled when the type is first initialized, before any instance is
        /// built, so the property initializers above can read it even though it is declared after
        /// them. Every calculator kind used by those initializers needs an entry here. A missing
        /// key would make the lookup throw, and that would make the whole type unusable through a
        /// TypeInitializationException. The immutable copy keeps the default panels from being
        /// changed after load.
        /// </summary>
        private static readonly IImmutableDictionary<Calculator.Calculator, Content> DefaultContentByCalculator =
            new Dictionary<Calculator.Calculator, Content>
            {
                { Calculator.Calculator.Basic, Content.History },
                { Calculator.Calculator.Financial, Content.Functions },
                { Calculator.Calculator.Programmer, Content.Functions },
                { Calculator.Calculator.Scientific, Content.Functions },
                { Calculator.Calculator.Currency, Content.Currencies },
                { Calculator.Calculator.Units, Content.Units }
            }.ToImmutableDictionary();
    }
}

/*
 * Defines the financial calculator's actions, each tagged as belonging to the financial calculator
 * by the base constructor. A plain rate action carries only a name. ActionTransformers swaps it
 * for its enriched counterpart, which also holds the rate value that the financial reducers turn
 * into a Rate.
 */
using Flux;

namespace Calculator2.Domain.Calculator.Financial
{
    public abstract class FinancialCalculatorAction : CalculatorAction
    {
        protected FinancialCalculatorAction() : base(Calculator.Financial)
        {
        }
    }

    /// <summary>
    /// The name is copied as is into the enriched action and ends up as the name of the Rate built
    /// from it.
    /// </summary>
    public abstract class RateAction : FinancialCalculatorAction
    {
        protected RateAction(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class AddTaxAction : RateAction
    {
        public AddTaxAction(string name) : base(name)
        {
        }
    }

    public class SubtractTaxAction : RateAction
    {
        public SubtractTaxAction(string name) : base(name)
        {
        }
    }

    public class MarkupAction : RateAction
    {
        public MarkupAction(string name) : base(name)
        {
        }
    }

    public class DiscountAction : RateAction
    {
        public DiscountAction(string name) : base(name)
        {
        }
    }
    
    /// <summary>
    /// The rate is read from the preferences when the action is transformed, so the financial
    /// reducers need nothing but the action to build a Rate.
    /// </summary>
    public abstract class EnrichedRateAction : FinancialCalculatorAction
    {
        protected EnrichedRateAction(string name, decimal rate)
        {
            Name = name;
            Rate = rate;
        }

        public string Name { get; }
        public decimal Rate { get; }
    }

    public class EnrichedAddTaxAction : EnrichedRateAction
    {
        public EnrichedAddTaxAction(string name, decimal rate) : base(name, rate)
        {
        }
    }

    public class EnrichedSubtractTaxAction : EnrichedRateAction
    {
        public EnrichedSubtractTaxAction(string name, decimal rate) : base(name, rate)
        {
        }
    }

    public class EnrichedMarkupAction : EnrichedRateAction
    {
        public EnrichedMarkupAction(string name, decimal rate) : base(name, rate)
        {
        }
    } 
    
    public class EnrichedDiscountAction : EnrichedRateAction
    {
        public EnrichedDiscountAction(string name, decimal rate) : base(name, rate)
        {
        }
    }
}

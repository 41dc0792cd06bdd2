/*
 * Wraps a domain constant for display, with its name, its symbol and one combined value-and-units
 * string. Instances sort by Name using the culture-sensitive string comparison.
 */
using System;

namespace Calculator2.Views.MainPage.Calculators.Constants
{
    public class ConstantViewModel : IComparable<ConstantViewModel>
    {
        internal Domain.Constants.Constant Constant { get; }
        public string Name { get; }
        public string Symbol { get; }
        public string ValueUnits { get; }

        public ConstantViewModel(Domain.Constants.Constant constant, string name)
        {
            Constant = constant;
            Name = name;
            Symbol = constant.Symbol;
            // For example, a value of 9.81 with units m/s² gives "9.81 m/s²".
            ValueUnits = $"{constant.Value} {constant.Units}";
        }

        public int CompareTo(ConstantViewModel other)
        {
            return Name.CompareTo(other.Name);
        }
    }
}

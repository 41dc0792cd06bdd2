/*
 * Maps each Calculator to the number type its arithmetic uses: decimal for Basic, Financial and
 * Currency, double for Scientific and Units, and long for Programmer. NumberType is a plain
 * dictionary lookup, so a Calculator not in the table throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;

namespace Calculator2.Domain.Calculator
{
    public static class CalculatorExtensions
    {
        private static readonly IReadOnlyDictionary<Calculator, Type> TypesByCalculator =
            new Dictionary<Calculator, Type>
            {
                [Domain.Calculator.Calculator.Basic] = typeof(decimal),
                [Domain.Calculator.Calculator.Financial] = typeof(decimal),
                [Domain.Calculator.Calculator.Programmer] = typeof(long),
                [Domain.Calculator.Calculator.Scientific] = typeof(double),
                [Domain.Calculator.Calculator.Currency] = typeof(decimal),
                [Domain.Calculator.Calculator.Units] = typeof(double)
            };

        public static Type NumberType(this Domain.Calculator.Calculator calculator) =>
            TypesByCalculator[calculator];
    }
}

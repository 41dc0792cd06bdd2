/*
 * Converts between Page and Calculator values by matching member names. A page counts as a
 * calculator only when Calculator has a member with the same name.
 */
using System;
using Calculator2.Domain.Calculator;

namespace Calculator2.Domain.Navigation
{
    internal static class PageExtensions
    {
        public static Calculator.Calculator? ToCalculator(this Page page)
        {
            return Enum.TryParse(page.ToString(), out Calculator.Calculator result)
                   ? (Calculator.Calculator?)result
                   : null;
        }

        public static bool IsACalculator(this Page page)
        {
            return Enum.TryParse(page.ToString(), out Calculator.Calculator _);
        }

        /// <summary>
        /// Throws ArgumentException when Page has no member named like the calculator, whereas
        /// ToCalculator returns null in that case.
        /// </summary>
        public static Page ToPage(this Calculator.Calculator calculator)
        {
            return (Page)Enum.Parse(typeof(Page), calculator.ToString());
        }
    }
}

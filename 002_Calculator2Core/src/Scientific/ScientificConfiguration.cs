/*
 * Builds the double-valued dependencies for the scientific calculator. Operations, percentage,
 * formatting and parsing come from the double configuration, but function lookups first check a
 * table of trigonometric ids. For those ids, TrigonometricFunction uses reflection to find the
 * same-named static method on the degrees, radians or gradians class, chosen by the angle mode,
 * and wraps it in a delegate. Every other id falls back to
 * DoubleConfiguration.FunctionsByFunctionId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Calculator2.Core.Double;

namespace Calculator2.Core.Scientific
{
    public static class ScientificConfiguration
    {
        public static Dependencies<double> Dependencies(bool operatorPrecedence, NumberFormatOptions options,
            AngleMode angleMode)
        {
            return new Dependencies<double>
            {
                OperatorPrecedence = operatorPrecedence,
                GetFunction = GetFunction(angleMode),
                GetOperation = op => DoubleConfiguration.OperationsByOperator[op],
                CalculatePercentage = DoubleOperation.Percentage,
                Format = DoubleFormatter.Format(options),
                InvariantFormat = DoubleFormatter.InvariantFormat,
                TryParse = DoubleParser.TryParse
            };
        }

        /// <summary>
        /// The angle mode is fixed when dependencies are built, so switching modes requires new
        /// dependencies. Each lookup of a trigonometric id repeats the reflection search and builds
        /// a fresh delegate.
        /// </summary>
        private static GetFunction<double> GetFunction(AngleMode angleMode)
        {
            return functionId => TrigonometricFunctionsByFunctionId.ContainsKey(functionId) 
                ? TrigonometricFunctionsByFunctionId[functionId](angleMode) 
                : DoubleConfiguration.FunctionsByFunctionId[functionId];
        }

        /// <summary>
        /// Each value is a factory that takes the angle mode and returns the actual function.
        /// </summary>
        private static readonly IReadOnlyDictionary<FunctionId, Func<AngleMode, Func<double, double>>> TrigonometricFunctionsByFunctionId =
            new Dictionary<FunctionId, Func<AngleMode, Func<double, double>>>
            {
                {FunctionId.Sin, TrigonometricFunction.Sin},
                {FunctionId.Cos, TrigonometricFunction.Cos},
                {FunctionId.Tan, TrigonometricFunction.Tan},
                {FunctionId.Asin, TrigonometricFunction.Asin},
                {FunctionId.Acos, TrigonometricFunction.Acos},
                {FunctionId.Atan, TrigonometricFunction.Atan},
                {FunctionId.Cosec, TrigonometricFunction.Cosec},
                {FunctionId.Sec, TrigonometricFunction.Sec},
                {FunctionId.Cot, TrigonometricFunction.Cot},
                {FunctionId.Acosec, TrigonometricFunction.Acosec},
                {FunctionId.Asec, TrigonometricFunction.Asec},
                {FunctionId.Acot, TrigonometricFunction.Acot},
            };
    }

    /// <summary>
    /// Each public method forwards to GetFunction, and CallerMemberName passes the caller's own
    /// name, for example "Sin", which selects the method with that same name on the angle-mode
    /// class. A public method name and its target method name therefore have to match exactly.
    /// </summary>
    internal static class TrigonometricFunction
    {
        public static Func<double, double> Sin(AngleMode angleMode) => GetFunction(angleMode);
        public static Func<double, double> Cos(AngleMode angleMode) => GetFunction(angleMode);
        public static Func<double, double> Tan(AngleMode angleMode) => GetFunction(angleMode);
        public static Func<double, double> Asin(AngleMode angleMode) => GetFunction(angleMode);
        public static Func<double, double> Acos(AngleMode angleMode) => GetFunction(angleMode);
        public static Func<double, double> Atan(AngleMode angleMode) => GetFunction(angleMode);
        public static Func<double, double> Cosec(AngleMode angleMode) => GetFunction(angleMode);
        public static Func<double, double> Sec(AngleMode angleMode) => GetFunction(angleMode);
        public static Func<double, double> Cot(AngleMode angleMode) => GetFunction(angleMode);
        public static Func<double, double> Acosec(AngleMode angleMode) => GetFunction(angleMode);
        public static Func<double, double> Asec(AngleMode angleMode) => GetFunction(angleMode);
        public static Func<double, double> Acot(AngleMode angleMode) => GetFunction(angleMode);

        private static Func<double, double> GetFunction(AngleMode angleMode, [CallerMemberName] string functionName = null)
        {
            switch (angleMode)
            {
                case AngleMode.Degrees:
                    // GetRuntimeMethods lists public and non-public methods; First throws
                    // InvalidOperationException when no method of that name exists.
                    var degreesMethodInfo = typeof(DegreesTrigonometricFunction).GetRuntimeMethods().First(x => x.Name == functionName);
                    // Invoking with a null target needs a static method taking one double. The
                    // cast unboxes the double it returns, and exceptions thrown inside arrive
                    // wrapped in TargetInvocationException.
                    return argument => (double) degreesMethodInfo.Invoke(null, new object[] {argument});
                case AngleMode.Radians:
                    var radiansMethodInfo = typeof(RadiansTrigonometricFunction).GetRuntimeMethods().First(x => x.Name == functionName);
                    return argument => (double) radiansMethodInfo.Invoke(null, new object[] {argument});
                case AngleMode.Gradians:
                    var gradiansMethodInfo = typeof(GradiansTrigonometricFunction).GetRuntimeMethods().First(x => x.Name == functionName);
                    return argument => (double) gradiansMethodInfo.Invoke(null, new object[] {argument});
                default:
                    // Only enum values outside the three listed modes reach this line.
                    throw new ArgumentOutOfRangeException(nameof(angleMode), angleMode, null);
            }
        }
    }
}

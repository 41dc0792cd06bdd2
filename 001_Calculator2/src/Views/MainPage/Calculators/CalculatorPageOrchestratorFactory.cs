/*
 * Maps a calculator kind to the page orchestrator that drives its view, asking the resolver for
 * one orchestrator type per kind. Each case returns a different concrete orchestrator, and all of
 * them share the `IPageOrchestrator<CalculatorViewModel>` contract, so callers can treat every
 * calculator page the same way.
 */
using System;
using Calculator2.Domain;
using Calculator2.Domain.Calculator;
using Calculator2.Views.MainPage.Calculators.Basic;
using Calculator2.Views.MainPage.Calculators.Currency;
using Calculator2.Views.MainPage.Calculators.Financial;
using Calculator2.Views.MainPage.Calculators.Programmer;
using Calculator2.Views.MainPage.Calculators.Scientific;
using Calculator2.Views.MainPage.Calculators.Units;

namespace Calculator2.Views.MainPage.Calculators
{
    public static class CalculatorPageOrchestratorFactory
    {
        public static IPageOrchestrator<CalculatorViewModel> Create(Calculator calculator, Flux.IResolver resolver)
        {
            // Each of the six `Calculator` values has its own case, so adding a value to the enum
            // also needs a case here.
            switch (calculator)
            {
                case Calculator.Basic:
                    return resolver.Resolve<BasicCalculatorOrchestrator>();
                case Calculator.Financial:
                    return resolver.Resolve<FinancialCalculatorOrchestrator>();
                case Calculator.Scientific:
                    return resolver.Resolve<ScientificCalculatorOrchestrator>();
                case Calculator.Programmer:
                    return resolver.Resolve<ProgrammerCalculatorOrchestrator>();
                case Calculator.Units:
                    return resolver.Resolve<UnitsCalculatorOrchestrator>();
                case Calculator.Currency:
                    return resolver.Resolve<CurrencyCalculatorOrchestrator>();
                default:
                    // Any value outside the six cases, for example an integer cast to
                    // `Calculator`, ends here and throws instead of returning null.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}

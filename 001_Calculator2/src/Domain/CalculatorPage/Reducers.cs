/*
 * Reduces calculator page actions for a single calculator. The action picks a With method on that
 * calculator's page model, and the reduced model goes into a new CalculatorPageState, while the
 * other five pages are carried over from the old state.
 */
using System;
using Flux;
using PageMode = Calculator2.Domain.MainPage.PageMode;

namespace Calculator2.Domain.CalculatorPage
{
    using Calculator = Calculator2.Domain.Calculator.Calculator;

    internal static class Reducers
    {
        /// <summary>
        /// Applies page actions to the given calculator's page model only; unknown actions return
        /// the same state instance.
        /// </summary>
        public static CalculatorPageState Reduce(CalculatorPageState state, IReduxAction action, Calculator calculator, PageMode pageMode)
        {
            // The model is read before the switch, so each case derives from the current page of
            // the calculator being changed.
            var model = state.CalculatorPage(calculator);
            CalculatorPageModel reduced;
            switch (action)
            {
                // Only the visible content and the two convert selections take the page mode.
                case UpdateVisibleContentAction a: reduced = model.WithVisibleContent(a.Content, pageMode); break;
                case UpdateVisibleExtendedContentAction a: reduced = model.WithVisibleExtendedContent(a.Content); break;
                case UpdateMemoryContentAction a: reduced = model.WithMemoryContent(a.MemoryContent); break;
                case ShowShortcutsModalAction a: reduced = model.WithOpenShortcutsModal(a.Key); break;
                case HideShortcutsModalAction _: reduced = model.WithClosedShortcutsModal(); break;
                case SelectConvertFromAction a: reduced = model.WithConvertFromSelected(a.Calculator, pageMode); break;
                case SelectConvertToAction a: reduced = model.WithConvertToSelected(a.Calculator, pageMode); break;
                case SetTextBoxFocusAction a: reduced = model.WithTextBoxFocus(a.HasFocus); break;
                default: return state;
            }

            // Every calculator other than the one reduced keeps its existing page model instance.
            Func<Calculator, CalculatorPageModel> page = c => c == calculator ? reduced : state.CalculatorPage(c);
            // Pages are passed by position, so this order has to follow the constructor's
            // parameter order.
            return new CalculatorPageState(
                page(Calculator.Basic),
                page(Calculator.Currency),
                page(Calculator.Financial),
                page(Calculator.Programmer),
                page(Calculator.Scientific),
                page(Calculator.Units));
        }
    }
}

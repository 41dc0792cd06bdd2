/*
 * Reads the clipboard whenever a PasteFromClipboardAction is dispatched and feeds the text back as
 * a NumberStringAction. The epic filters the action stream and starts one GetContentAsync call per
 * paste action. It emits an action for the same calculator and number base as the request, with
 * CultureInfo.CurrentCulture attached.
 */
using System.Globalization;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Calculator2.Domain.Calculator;
using Calculator2.Infrastructure.Clipboard;
using Flux;

namespace Calculator2.Domain.Clipboard
{
    internal class PasteFromClipboardAction : IReduxAction
    {
        public PasteFromClipboardAction(
            Domain.Calculator.Calculator calculator,
            Core.NumberBase numberBase)
        {
            Calculator = calculator;
            NumberBase = numberBase;
        }

        public Domain.Calculator.Calculator Calculator { get; }

        public Core.NumberBase NumberBase { get; }
    }

    internal static class Epics
    {
        public static Epic PasteFromClipboardEpic(IClipboard clipboard)
        {
            return actionsObservable =>
                actionsObservable
                    .OfType<PasteFromClipboardAction>()
                    .SelectMany(action => clipboard.GetContentAsync().ToObservable()
                        .Select(content => new NumberStringAction(
                            action.Calculator,
                            content,
                            numberBase: action.NumberBase,
                            cultureInfo: CultureInfo.CurrentCulture)));
        }
    }
}

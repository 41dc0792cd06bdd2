/*
 * Copies text to the given IClipboard in response to dispatched actions. CopyToClipboard returns a
 * function that takes the action stream, keeps only CopyToClipboardAction items, and passes each
 * one's Content to SetContent. Disposing the subscription that function returns stops the copying.
 */
using System;
using System.Reactive.Linq;
using Calculator2.Infrastructure.Clipboard;
using Flux;

namespace Calculator2.Domain.Clipboard
{
    internal class CopyToClipboardAction : IReduxAction
    {
        public CopyToClipboardAction(
            string content)
        {
            Content = content;
        }
        
        public string Content { get; }
    }

    internal static class Subscriptions
    {
        public static Func<IObservable<IReduxAction>, IDisposable> CopyToClipboard(IClipboard clipboard)
        {
            return actionsObservable => actionsObservable
                .OfType<CopyToClipboardAction>()
                .Subscribe(action =>
                {
                    clipboard.SetContent(action.Content);
                });
        }
    }
}

/*
 * Builds display view models whose copy and paste commands dispatch clipboard actions.
 */
using Calculator2.Core;
using Calculator2.Domain;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.Clipboard;
using Flux;

namespace Calculator2.Views.MainPage.Calculators
{
	internal static class DisplayViewModelFactory
	{
		/// <summary>
		/// Paste is tied to the given calculator and number base, so pasted text is read in that
		/// base, Decimal by default. Copy dispatches whatever text the display holds.
		/// </summary>
		public static DisplayViewModel Create(Calculator calculator, IDispatcher dispatcher,
			NumberBase numberBase = NumberBase.Decimal, bool pasteVisible = true) => new DisplayViewModel
			{
				IsPasteVisible = pasteVisible,
				OnCopy = text => dispatcher.Dispatch(new CopyToClipboardAction(text)),
				OnPaste = () => dispatcher.Dispatch(new PasteFromClipboardAction(calculator, numberBase))
			};
	}
}

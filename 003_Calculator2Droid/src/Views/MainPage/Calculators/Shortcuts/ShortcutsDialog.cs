using System;
using System.Linq;
using System.Reactive.Linq;
using Android.Content;
using Calculator2.Common;
using Calculator2.Droid.Views.Resources;
using Calculator2.Views.MainPage.Calculators.Shortcuts;
using Google.Android.Material.Dialog;

namespace Calculator2.Droid.Views.MainPage.Calculators.Shortcuts
{
    /// <summary>
    /// Shows a calculator's shortcuts help, titled with the key that opened it, in a Material
    /// dialog each time the view model opens. A chosen item runs; the item, Close and back all
    /// dismiss the dialog, which closes the help.
    /// </summary>
    internal static class ShortcutsDialog
    {
        public static IDisposable BindTo(Context context, ShortcutsViewModel viewModel) =>
            viewModel.ObserveProperties()
                .SelectDistinct(vm => vm.IsOpen)
                .Where(open => open)
                .Subscribe(_ =>
                {
                    var items = viewModel.ItemViewModels.ToList();
                    var dialog = new MaterialAlertDialogBuilder(context)
                        .SetTitle(viewModel.LastEnteredKey.ToString())
                        .SetItems(items.Select(item => item.Name).ToArray(), (s, e) => viewModel.OnShortcutSelected(items[e.Which]))
                        .SetPositiveButton(AndroidResourceLoader.GetLocalisedString("MessageViewClose"), (s, e) => { })
                        .Create();

                    dialog.DismissEvent += (s, e) => viewModel.OnClose();
                    dialog.Show();
                });
    }
}

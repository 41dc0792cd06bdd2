/*
 * Holds the currency picker's data in three shapes, all built once in the constructor: every
 * group, only the non-empty groups, and a flat list of every currency in group order. Picking a
 * row runs SelectCurrencyCommand, which passes that row's code to OnCurrencySelect.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Calculator2.Common;
using Calculator2.Domain.Currencies;

namespace Calculator2.Views.MainPage.Calculators.Currency.GroupedCurrencies
{
    public class GroupedCurrenciesViewModel
    {
        internal GroupedCurrenciesViewModel(List<IdentifiableList<CurrencyViewModel>> currencyGroupViewModels)
        {
            // The lambda reads OnCurrencySelect when the command runs, not when it is built. That
            // lets the callback be assigned after construction, as the orchestrator does.
            SelectCurrencyCommand = new RelayCommand<CurrencyViewModel>(vm => OnCurrencySelect(vm.CurrencyCode));
            CurrencyGroupViewModels = currencyGroupViewModels;
            FilledCurrencyGroupViewModels =
                CurrencyGroupViewModels.Where(g => g.Count > 0).ToList();
            
            foreach (var group in CurrencyGroupViewModels)
            {
                CurrencyViewModels.AddRange(group);
            }
        }
        internal System.Action<CurrencyCode> OnCurrencySelect { get; set; }
        public List<CurrencyViewModel> CurrencyViewModels { get; } = new List<CurrencyViewModel>();
        public ICommand SelectCurrencyCommand { get; }
        public List<IdentifiableList<CurrencyViewModel>> CurrencyGroupViewModels { get; }
        public List<IdentifiableList<CurrencyViewModel>> FilledCurrencyGroupViewModels { get; }
    }
}

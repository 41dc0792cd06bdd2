/*
 * Holds the grouped constants for binding. The select command unwraps the chosen view model to its
 * domain constant and hands it to the callback the factory sets.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Calculator2.Common;

namespace Calculator2.Views.MainPage.Calculators.Constants
{
    public class GroupedConstantsViewModel
    {
        public GroupedConstantsViewModel()
        {
            SelectConstantCommand = new RelayCommand<ConstantViewModel>(vm =>
            {
                // A null command parameter throws here.
                OnConstantSelect(vm.Constant);
            });
        }

        internal Action<Domain.Constants.Constant> OnConstantSelect { get; set; }

        public ICommand SelectConstantCommand { get; }

        public List<IdentifiableList<ConstantViewModel>> ConstantGroupViewModels { get; internal set; }
    }
}

/*
 * Bindable state for the main navigation menu: the selected page, the list of item view models,
 * and callbacks for opening, closing and selecting items. The owner assigns the callbacks, and
 * `SelectedPage` is updated from outside through its internal setter.
 */
using System;
using System.Collections.Generic;
using Calculator2.Common;
using Calculator2.Domain.Navigation;

namespace Calculator2.Views.MainPage.MainMenu
{
    public class MainMenuViewModel : NotifyingModel
    {
        private Page _selectedPage;

        public Action OnOpen { get; internal set; }

        public Action OnClose { get; internal set; }

        internal Action<string> OnMenuItemSelect { get; set; }

        public Page SelectedPage
        {
            get { return _selectedPage; }
            internal set { SetPropertyAndNotifyChange(ref _selectedPage, value); }
        }

        public List<NavigationMenuItemViewModel> ItemViewModels { get; internal set; }

        /// <summary>
        /// Selecting the item for the page already shown does nothing. The tag is compared with the
        /// enum name of `SelectedPage`, so item identifiers must use the same names.
        /// </summary>
        public void ExecuteItemSelected(string tag)
        {
            if (tag != SelectedPage.ToString())
            {
                OnMenuItemSelect(tag);
            }
        }
    }
}

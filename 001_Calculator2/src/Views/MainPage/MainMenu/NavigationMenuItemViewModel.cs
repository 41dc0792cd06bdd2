/*
 * Menu item view models. The empty base type lets one list hold both separators and real entries.
 * `MainMenuItemViewModel` carries an entry's identifier, name, icon and selectability, and swaps
 * in a lock icon while the entry is locked.
 */
using Calculator2.Common;

namespace Calculator2.Views.MainPage.MainMenu
{
    public class NavigationMenuItemViewModel : NotifyingModel
    {
    }

    public class NavigationMenuItemSeparatorViewModel : NavigationMenuItemViewModel
    {
    }

    public class MainMenuItemViewModel : NavigationMenuItemViewModel
    {
        /// <summary>
        /// The icon passed at construction, kept so that unlocking can restore it after the lock
        /// icon has replaced it.
        /// </summary>
        private readonly NavigationMenuIcon _unlockedIcon;
        private bool _locked;
        private NavigationMenuIcon _icon;

        public MainMenuItemViewModel(string identifier, string name, NavigationMenuIcon icon, bool selectionEnabled = true)
        {
            Identifier = identifier;
            Name = name;
            Icon = icon;
            _unlockedIcon = icon;
            IsSelectionEnabled = selectionEnabled;
        }

        public string Identifier { get; }

        public string Name { get; }

        public NavigationMenuIcon Icon
        {
            get { return _icon; }
            private set { SetPropertyAndNotifyChange(ref _icon, value); }
        }

        public bool IsSelectionEnabled { get; }

        public bool IsLocked
        {
            get { return _locked; }
            internal set
            {
                SetPropertyAndNotifyChange(ref _locked, value);
                // The lock flag decides the displayed icon, so setting `IsLocked` to false puts
                // back the original icon, not the one most recently shown.
                Icon = value ? NavigationMenuIcon.Locked : _unlockedIcon;
            }
        }
    }
}

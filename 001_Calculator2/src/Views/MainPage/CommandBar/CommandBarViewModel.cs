/*
 * View model for the page command bar. It exposes bindable commands for favourites, history and
 * memory, plus flags that show or hide each group. Each command forwards to an internal `Action`
 * property, which the owner must assign after construction and before the command is executed.
 * `SetMode` is the single place that switches which group of commands is visible.
 */
using System;
using System.Windows.Input;
using Calculator2.Common;
using Calculator2.Domain.CalculatorPage;

namespace Calculator2.Views.MainPage.CommandBar
{
    public class CommandBarViewModel : NotifyingModel
    {
        private bool _favouritesCommandsVisible;
        private bool _historyCommandsVisible;
        private bool _memoryCommandsVisible;
        private bool _visible;

        /// <summary>
        /// Sort direction passed to the next memory sort. It starts true, so the first sort is
        /// ascending.
        /// </summary>
        private bool _ascendingMemorySort = true;

        internal CommandBarViewModel()
        {
            // Each command wraps its callback in a lambda, so the `Action` property is read when
            // the command runs. The callbacks are assigned after construction, and passing them
            // directly here would capture their unset values.
            AddFavouriteCommand = new RelayCommand(() => OnAddFavourite());
            DeleteFavouritesCommand = new RelayCommand(() => OnDeleteFavourites());
            DeleteHistoryCommand = new RelayCommand(() => OnDeleteHistory());
            MemoryPlusCommand = new RelayCommand(() => OnMemoryPlus());
            MemoryMinusCommand = new RelayCommand(() => OnMemoryMinus());
            // The callback receives the current direction before the flag flips, so repeated taps
            // alternate: true, then false, then true again.
            SortMemoryCommand = new RelayCommand(() => 
            {
                OnSortMemory(_ascendingMemorySort);
                _ascendingMemorySort = !_ascendingMemorySort;
            });
            DeleteMemoryCommand = new RelayCommand(() => OnDeleteMemory());
        }

        public bool IsVisible 
        { 
            get { return _visible; }
            private set { SetPropertyAndNotifyChange(ref _visible, value); }
        }

        public bool AreFavouritesCommandsVisible 
        {
            get { return _favouritesCommandsVisible; }
            private set { SetPropertyAndNotifyChange(ref _favouritesCommandsVisible, value); }
        }

        public bool AreMemoryCommandsVisible 
        {
            get { return _memoryCommandsVisible; }
            private set { SetPropertyAndNotifyChange(ref _memoryCommandsVisible, value); }
        }

        public bool AreHistoryCommandsVisible 
        {
            get { return _historyCommandsVisible; }
            private set { SetPropertyAndNotifyChange(ref _historyCommandsVisible, value); }
        }

        internal Action OnAddFavourite { get; set; }

        internal Action OnDeleteFavourites { get; set; }

        internal Action OnDeleteHistory { get; set; }

        internal Action OnMemoryPlus { get; set; }

        internal Action OnMemoryMinus { get; set; }

        internal Action<bool> OnSortMemory { get; set; }

        internal Action OnDeleteMemory { get; set; }

        public ICommand AddFavouriteCommand { get; }

        public ICommand DeleteFavouritesCommand { get; }

        public ICommand DeleteHistoryCommand { get; }

        public ICommand MemoryPlusCommand { get; }

        public ICommand MemoryMinusCommand { get; }

        public ICommand SortMemoryCommand { get; }

        public ICommand DeleteMemoryCommand { get; }

        /// <summary>
        /// At most one command group is visible at a time. For example, History sets `IsVisible`
        /// and `AreHistoryCommandsVisible` and clears the other two, while Hidden clears
        /// `IsVisible` and every group flag that does not match.
        /// </summary>
        internal void SetMode(CommandBarMode mode)
        {
            IsVisible = mode != CommandBarMode.Hidden;
            AreFavouritesCommandsVisible = mode == CommandBarMode.Favourites;
            AreMemoryCommandsVisible = mode == CommandBarMode.Memory;
            AreHistoryCommandsVisible = mode == CommandBarMode.History;
        }
    }
}

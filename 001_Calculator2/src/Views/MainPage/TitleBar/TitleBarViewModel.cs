/*
 * Bindable state for the title bar: the title text, visibility flags for the command bar and for
 * the history, update-rates and angle-mode buttons, and the current angle mode. The three commands
 * forward to internal callbacks that the owner assigns. Whether update-rates can run depends on
 * `IsUpdateRatesEnabled`, whose setter tells the command to re-query its can-execute state. The
 * extension subscriptions set every property from the store.
 */
using System;
using System.Windows.Input;
using Calculator2.Common;
using Calculator2.Core.Scientific;

namespace Calculator2.Views.MainPage.TitleBar
{
    public class TitleBarViewModel : NotifyingModel
    {
        /// <summary>
        /// Kept as the concrete `RelayCommand` so that `NotifyCanExecuteChanged` can be called; the
        /// public property exposes it only as `ICommand`.
        /// </summary>
        private readonly RelayCommand _updateRatesCommand;
        private string _title = string.Empty;
        private bool _commandBarVisible;
        private bool _historyButtonVisible;
        private bool _updateRatesButtonVisible;
        private bool _angleModeButtonVisible;
        private AngleMode _angleMode;
        private bool _updateRatesEnabled;

        internal TitleBarViewModel()
        {
            // The same instance goes into the public property and the private field. Its
            // can-execute check reads `IsUpdateRatesEnabled` each time it is queried.
            UpdateRatesCommand = _updateRatesCommand = new RelayCommand(() => OnUpdateRates(), () => IsUpdateRatesEnabled);
            OpenHistoryCommand = new RelayCommand(() => OnOpenHistory());
            PinToStartCommand = new RelayCommand(() => OnPinToStart());
        }

        internal Action OnUpdateRates { get; set; }

        internal Action OnOpenHistory { get; set; }

        internal Action OnPinToStart { get; set; }

        public Action<AngleMode> OnSetAngleMode { get; set; }

        public ICommand UpdateRatesCommand { get; }

        public ICommand OpenHistoryCommand { get; }

        public ICommand PinToStartCommand { get; }

        public string Title 
        {
            get { return _title; }
            internal set { SetPropertyAndNotifyChange(ref _title, value); }
        }

        public bool IsCommandBarVisible 
        {
            get { return _commandBarVisible; } 
            internal set { SetPropertyAndNotifyChange(ref _commandBarVisible, value); }
        }

        public bool IsHistoryButtonVisible 
        {
            get { return _historyButtonVisible; } 
            internal set { SetPropertyAndNotifyChange(ref _historyButtonVisible, value); }
        }

        public bool IsUpdateRatesButtonVisible 
        {
            get { return _updateRatesButtonVisible; }
            internal set { SetPropertyAndNotifyChange(ref _updateRatesButtonVisible, value); }
        }

        public bool IsAngleModeButtonVisible
        {
            get { return _angleModeButtonVisible; }
            internal set { SetPropertyAndNotifyChange(ref _angleModeButtonVisible, value); }
        }

        public AngleMode AngleMode
        {
            get { return _angleMode; }
            internal set { SetPropertyAndNotifyChange(ref _angleMode, value); }
        }

        /// <summary>
        /// Not a bindable property. Its setter raises no property change and only refreshes the
        /// command's enabled state, and it does so on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        internal bool IsUpdateRatesEnabled 
        { 
            get { return _updateRatesEnabled; } 
            set { _updateRatesEnabled = value; _updateRatesCommand.NotifyCanExecuteChanged(); } 
        }
    }
}

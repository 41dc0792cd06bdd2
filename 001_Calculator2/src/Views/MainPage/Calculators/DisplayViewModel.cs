/*
 * Backs a number display with its text plus copy and paste commands that forward to delegates set
 * by the factory.
 */
using System;
using System.Windows.Input;
using Calculator2.Common;

namespace Calculator2.Views.MainPage.Calculators
{
	public class DisplayViewModel : NotifyingModel
	{
		private string _displayText = string.Empty;

        internal Action<string> OnCopy { get; set; }

        internal Action OnPaste { get; set; }

        public DisplayViewModel()
		{
            // Copy passes the text displayed at the moment the command runs, not the text at
            // construction.
            CopyCommand = new RelayCommand(() => OnCopy(DisplayText));
            PasteCommand = new RelayCommand(() => OnPaste());
		}

		public string DisplayText
		{
			get => _displayText;
			set => this.SetPropertyAndNotifyChange(ref _displayText, value);
		}

		public bool IsPasteVisible { get; internal set; }

		public ICommand CopyCommand { get; }

		public ICommand PasteCommand { get; }
	}
}

/*
 * Adds the converter-specific state and commands on top of the shared calculator view model. Its
 * three commands call delegates that WithBaseConverterProperties fills with dispatches. Unit names
 * and highlight flags are pushed in by the owning orchestrator from store subscriptions.
 */
using System;
using System.Windows.Input;
using Calculator2.Common;

namespace Calculator2.Views.MainPage.Calculators
{
	public abstract class ConverterViewModel : CalculatorViewModel
	{
		private string _convertFromName = string.Empty;
		private bool _convertFromHighlighted;
		private string _convertToName = string.Empty;
		private bool _convertToHighlighted;

		/// <summary>
		/// The constructor is internal, so subclasses outside this assembly cannot be created.
		/// Commands invoke the delegates at execution time, so those delegates may be assigned
		/// after construction.
		/// </summary>
		internal ConverterViewModel()
		{
            ConvertFromCommand = new RelayCommand(() => OnConvertFrom());
            ConvertToCommand = new RelayCommand(() => OnConvertTo());
            SwitchConversionCommand = new RelayCommand(() => OnSwitchConversion());
		}

        internal Action OnConvertFrom { get; set; }

        internal Action OnConvertTo { get; set; }

        internal Action OnSwitchConversion { get; set; }

        public ICommand ConvertFromCommand { get; }

        public ICommand ConvertToCommand { get; }

        public ICommand SwitchConversionCommand { get; }

        /// <summary>
        /// A second display for the converted result, separate from the input display inherited
        /// from the base class.
        /// </summary>
        public DisplayViewModel ConvertedDisplayViewModel { get; internal set; }

        public string ConvertFromName
		{
			get => _convertFromName;
			internal set => this.SetPropertyAndNotifyChange(ref _convertFromName, value);
		}

		public string ConvertToName
		{
			get => _convertToName;
			internal set => this.SetPropertyAndNotifyChange(ref _convertToName, value);
		}

		/// <summary>
		/// Highlight flags come from the current content mode and which side is selected, so the
		/// view can mark the unit being chosen.
		/// </summary>
		public bool IsConvertFromHighlighted
		{
			get => _convertFromHighlighted;
			internal set => this.SetPropertyAndNotifyChange(ref _convertFromHighlighted, value);
		}

		public bool IsConvertToHighlighted
		{
			get => _convertToHighlighted;
			internal set => this.SetPropertyAndNotifyChange(ref _convertToHighlighted, value);
		}
	}
}

/*
 * Backs one ASCII key: SelectCommand calls whatever OnSelect holds at the moment it runs, so
 * OnSelect may be set after construction; Content holds the key's text.
 */
namespace Calculator2.Views.MainPage.Calculators.Programmer.Ascii
{
    using Common;
    using System;
    using System.Windows.Input;

    public class AsciiKeyViewModel
    {
        internal AsciiKeyViewModel() =>
            SelectCommand = new RelayCommand(() => OnSelect());

        internal Action OnSelect { get; set; }

        public string Content { get; internal set; }
        public ICommand SelectCommand { get; }
    }
}

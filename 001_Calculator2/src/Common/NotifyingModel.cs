/*
 * Gives view models one way to change a backing field and raise PropertyChanged only when the
 * value really differs. Derived setters call SetPropertyAndNotifyChange, which assigns the field
 * before it notifies, so handlers that read the property already see the new value.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Calculator2.Common
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged when a property really changes.
    /// </summary>
    public abstract class NotifyingModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetPropertyAndNotifyChange<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Default equality is used, so setting an equal value returns false and raises no
            // event.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}

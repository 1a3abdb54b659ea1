/*
 * Raises property-change notifications: SetProperty writes a new value through the ref only when
 * it differs under the default equality comparer, then OnPropertyChanged invokes PropertyChanged
 * with the caller's member name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Evmeria.Core.Mvvm
{
    [Serializable]
    public abstract class BindableBase : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

        protected virtual bool SetProperty<T>(ref T oldValue, T newValue, [CallerMemberName] string? propertyName = null, bool ignoreNullValues = false)
        {
            if (ignoreNullValues && newValue == null)
                return false;

            if (EqualityComparer<T>.Default.Equals(oldValue, newValue))
                return false;

            // Stored before the event fires, so handlers reading the property see the new value.
            oldValue = newValue;
            OnPropertyChanged(propertyName);

            return true;
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}

/*
 * Base for view models that raise PropertyChanged only when a stored value actually changes, using
 * the caller's member name as the property name.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace NLClientApp.Core
{
    public class ViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        public void OnPropertyChanged(PropertyChangedEventArgs args) => PropertyChanged?.Invoke(this, args);

        public bool SetProperty<T>(ref T property, T value, [CallerMemberName] string propertyName = null)
        {
            // object.Equals treats two nulls as equal, so an equal assignment returns false and
            // sends no notification.
            if (object.Equals(property, value))
                return false;

            property = value;

            OnPropertyChanged(propertyName);

            return true;
        }
    }
}

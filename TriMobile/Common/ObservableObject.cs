/*
 * Keeps each property's value in a dictionary under the name of the property that calls GetVal or
 * SetVal; SetVal stores the value and then raises PropertyChanged with that name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TriMobile.Common
{
    public class ObservableObject : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        protected T GetVal<T>([CallerMemberName] string propertyName = null)
        {
            // A property not yet set reads as default(T), for example 0 or null.
            return _values.TryGetValue(propertyName, out var value) ? (T)value : default(T);
        }

        protected void SetVal<T>(T value, [CallerMemberName] string propertyName = null)
        {
            _values[propertyName] = value;
            RaisePropertyChanged(propertyName);
        }

        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

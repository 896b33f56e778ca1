/*
 * Base class that lets subclasses raise INotifyPropertyChanged for a named property.
 */
using System.ComponentModel;

namespace WinGuiV5.Utilities.Observables
{
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName = "data")
        {
            // The local copy keeps a handler that is removed on another thread between the null
            // check and the call from causing a null invocation.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

/*
 * Wraps a single value of type T so that listeners get change notifications when it is replaced.
 */
using WinGuiV5;
using System;

namespace WinGuiV5.Utilities.Observables
{
    public class ObservableField<T> : ObservableObject
    {
        private T data;
        public T Data { 
            get{
                return data;
            }
            set{
                // Object.Equals tolerates null on either side, so assigning an equal value,
                // including null over null, raises nothing.
                if (Object.Equals(this.data, value))
                {
                    return;
                }
                this.data = value;
                OnPropertyChanged("Data");
                OnPropertyChanged("data");
            }
        }
    }
}

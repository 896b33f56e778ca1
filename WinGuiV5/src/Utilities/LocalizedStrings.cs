using System.ComponentModel;

namespace WinGuiV5.Utilities
{
    /// <summary>
    /// Tells the texts that come from the resources that they changed (language switch, simple view):
    /// whoever shows such texts listens to Current.PropertyChanged and reads them again.
    /// </summary>
    public class LocalizedStrings : INotifyPropertyChanged
    {
        public static LocalizedStrings Current { get; } = new LocalizedStrings();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with no property name, which means every text changed.
        /// </summary>
        public void InvokePropertyChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
        }
    }
}

using System.ComponentModel;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Allows raising property change notifications from outside the implementing class.
    /// </summary>
    public interface IPublicNotifyPropertyChanged : INotifyPropertyChanged
    {
        /// <summary>
        /// Takes the property name as a string, so a typo raises a change for a property that does
        /// not exist and no bound value updates.
        /// </summary>
        void NotifyPropertyChanged(string propertyName);
    }
}

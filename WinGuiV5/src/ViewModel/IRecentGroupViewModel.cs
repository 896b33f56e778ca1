/*
 * A group of recent items with its open state and a LeftCommand; GroupItems is an
 * ObservableCollection, so bound lists update on each add or remove.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Microsoft.Practices.ServiceLocation;

namespace WinGuiV5.ViewModel
{
    public interface IRecentGroupViewModel
    {
        bool IsOpen { get; }
        ObservableCollection<RecentItemViewModel> GroupItems { get; }
        ICommand LeftCommand { get; }
    }
}

/*
 * Declares a recent-items group with an IsOpen flag, a LeftCommand, and an ObservableCollection of
 * RecentItemViewModel, which raises change notifications when items are added or removed.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;
using WinGuiV5.Model;

namespace WinGuiV5.ViewModel
{
    public interface IRecentGroupViewModel
    {
        bool IsOpen { get; }

        ObservableCollection<RecentItemViewModel> GroupItems { get; }

        ICommand LeftCommand { get; }
    }
}

/*
 * Declares the tresor list contract: an ObservableCollection of CommonTresorViewModel with a
 * settable selection, a sort mode, a multi-location flag and a sync error code. It adds a link up
 * to the IMainWindowViewModel host, a lookup by TresorId, and a call that removes highlights from
 * file search results. Property changes can be watched through INotifyPropertyChanged.
 */
using System.Reactive;
using Zenlavo.AsyncCore.ManagedWrapper;
using System.Collections.ObjectModel;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model;
using WinGuiV5.Utilities;
using WinGuiV5.Services;

using System.Windows;
using System.Windows.Threading;
using System.ComponentModel;
using System.Windows.Controls;
using WinGuiV5.Utilities.Collections;


using Google.Protobuf.Collections;

using WinGuiV5.ViewModel.CloudItemViewModels;
using WinGuiV5.ViewModel.CloudItemViewModels.Interfaces;

using FileState = Zenlavo.AsyncApi.Messages.FileEntryState;
using DataState = Zenlavo.AsyncApi.Messages.TresorDataState;
using NotificationState = Zenlavo.AsyncApi.Messages.NotificationState;
using WinGuiV5;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.ViewModel
{
    public interface ITresorsViewModel : INotifyPropertyChanged
    {
        bool IsMultiLocationActive { get; }

        /// <summary>
        /// Despite the Can prefix, this is an Error.Types.ErrorCode, not a bool.
        /// </summary>
        Error.Types.ErrorCode CanSyncTresors { get; }

        IMainWindowViewModel Host { get; }

        SortType SortMode { get; }

        /// <summary>
        /// SelectedTresor has a setter while TresorList does not, so callers change the selection
        /// by assignment but cannot replace the collection itself.
        /// </summary>
        CommonTresorViewModel SelectedTresor { get; set; }

        ObservableCollection<CommonTresorViewModel> TresorList { get; }

        void RemoveHighlightsFromFileSearchResults();

        CommonTresorViewModel GetTresorById(TresorId id);
    }
}

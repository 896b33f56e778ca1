/*
 * Describes a directory view that hosts browser items: its tresor, its trash flag, whether edit
 * actions are visible, and commands for uploads and for choosing the grouping.
 */
using System.Windows.Input;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public interface ICloudBrowserHostDirectoryViewModel : ISelectedContentOperator
    {
        TresorId TresorId { get; }
        bool IsTrash { get; }
        bool AreEditActionsVisible { get; }
        ICommand UploadFilesCommand { get; }
        ICommand UploadFolderCommand { get; }
        ICommand SetGroupingByCommand { get; }
    }
}

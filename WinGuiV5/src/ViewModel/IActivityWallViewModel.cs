/*
 * Declares an internal activity wall contract with a settable current user email and five settable
 * commands. It also has a converter that builds an ActivityBaseViewModel from an ActivityGroup, a
 * group Id and an optional activity.
 */
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    internal interface IActivityWallViewModel
    {
        string CurrentUserEmail { get; set; }

        ICommand ResolveCommand { get; set; }

        ICommand OpenLocationCommand { get; set; }

        ICommand DownloadFileCommand { get; set; }

        ICommand OpenInExplorerCommand { get; set; }

        ICommand OpenWithDriveCommand { get; set; }

        /// <summary>
        /// activity defaults to null and isGroupMemberItem to false, so a call may pass only the
        /// group and its Id.
        /// </summary>
        ActivityBaseViewModel ConvertInterfaceActivityToViewModel(ActivityGroup grup, Id groupId, ActivityGroup.Types.Activity activity = null, bool isGroupMemberItem = false);
    }
}

/*
 * Names the operation a confirm-and-progress flow runs; None is 0 and the default, and
 * MoveToTrashOrPermanentDelete sits beside the separate MoveToTrash and PermanentDelete values.
 */
using System.Windows;
using System.Windows.Threading;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public enum ConfirmAndProgressOperationType
    {
        None,
        MoveToTrashOrPermanentDelete,
        Restore,
        EmptyTrash,
        MoveToTrash,
        PermanentDelete,
        AdHocDownload,
        RemoveExpiredLinks,
        RemoveExpiredLinkToCreateNew,
        RemoveExpiredLink,
        RemoveLink,
        RemoveLinks
    }
}

/*
 * Drives a dialog that first asks the user to confirm and then shows the progress of trash,
 * restore, empty-trash, ad hoc download or link removal work. OnNavigatedToAsync reads the input
 * parameters and sets the operation type, counts, names and warning flags. It then queues
 * WorkAsync on the GUI thread after a short delay. The displayed texts and visibilities are not
 * stored: they are computed properties that switch on OperationType and read other state. Each
 * backing setter raises change notifications for the computed properties that read it. The user's
 * answer passes from SetResult to GetResultAsync through a semaphore, and CancelProgressAsync
 * closes the dialog, removes started transfer groups and shows a toast.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.LiveLinkState.Types;
using static Zenlavo.AsyncApi.Messages.Move.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Controls;
using WinGuiV5.Metrics;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public partial class ConfirmAndProgressViewModel : ViewModelBase
    {
        /// <summary>
        /// Used in two places: the IsInProgressMode setter stops or allows closing of the last
        /// dialog, and CancelProgressAsync closes it.
        /// </summary>
        public IDialogService DialogService { get; }

        /// <summary>
        /// Backing field for IsAllExpiredLinks, copied from the input parameters in
        /// OnNavigatedToAsync.
        /// </summary>
        private bool isAllExpiredLinks;

        /// <summary>
        /// Read only by DeleteOrTrashWarning, for RemoveExpiredLinks. It chooses between the
        /// resource warning and the fixed question, which is why the setter refreshes that warning.
        /// </summary>
        public bool IsAllExpiredLinks
        {
            get => isAllExpiredLinks;
            set
            {
                // An equal value returns before any notification fires, so the view does not
                // reevaluate bindings for an assignment that changes nothing. Every setter in this
                // class uses the same guard.
                if (isAllExpiredLinks == value)
                {
                    return;
                }

                isAllExpiredLinks = value;
                // The dependent text is announced together with the flag, because the view does
                // not track that DeleteOrTrashWarning reads this field.
                NotifyPropertyChanged(nameof(DeleteOrTrashWarning));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Backing field for IsRestricted, copied from the input parameters. RestrictDescription is
        /// the only value here that reads it.
        /// </summary>
        private bool isRestricted;

        public bool IsRestricted
        {
            get => isRestricted;
            set
            {
                if (isRestricted == value)
                {
                    return;
                }

                isRestricted = value;
                NotifyPropertyChanged(nameof(RestrictDescription));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Composed on every read from OperationType, ItemCount, the presence flags and the warning
        /// flags. Each of those setters raises a change for this property.
        /// </summary>
        public string DeleteOrTrashWarning
        {
            get
            {
                // The three delete types share one composition: a base text chosen by item count
                // and kind, then optional warnings appended at the end.
                switch (OperationType)
                {
                    case ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete:
                    case ConfirmAndProgressOperationType.MoveToTrash:
                    case ConfirmAndProgressOperationType.PermanentDelete:
                    {
                        string warningNew;
                        // With one item, the name goes into a one-item template. The permanent
                        // template is used only when OperationType is PermanentDelete. For
                        // MoveToTrashOrPermanentDelete, the trash wording stays even when the
                        // checkbox is ticked. A null name is formatted as an empty string.
                        if (ItemCount == 1)
                        {
                            warningNew = Smart.Format(IsPermanentDelete
                                    ? Resources.CloudBrowser_DeletePermanentlyConfirm
                                    : Resources.Trash_MoveToTrashSingle,
                                ItemNameIfOnlyOneItem ?? "");
                            // Every ASCII hyphen in the formatted text becomes U+2212, including
                            // any hyphen in the item name.
                            warningNew = warningNew.Replace('-', '−');
                        }
                        else
                        {
                            // With several items, permanent delete uses a fixed text with no count
                            // inserted.
                            if (IsPermanentDelete)
                            {
                                warningNew = Resources.DeletePermanentlyConfirmMultiple;
                            }
                            else
                            {
                                // Files only, or no kind flag set, keeps the files template. Both
                                // kinds give the mixed template, and directories only give the
                                // folders one. Example: 3 folders and no files selects
                                // Trash_MoveToTrashFolders formatted with 3.
                                var format = Resources.Trash_MoveToTrashFiles;
                                if (IsFilePresent && IsDirectoryPresent)
                                {
                                    format = Resources.Trash_MoveToTrashMixed;
                                }
                                else if (IsDirectoryPresent)
                                {
                                    format = Resources.Trash_MoveToTrashFolders;
                                }

                                warningNew = Smart.Format(format,
                                    ItemCount);
                            }
                        }

                        // Link and lock warnings are appended after a blank line, link warning
                        // first.
                        if (IsLinkWarning)
                        {
                            warningNew += "\r\n\r\n";
                            warningNew += Resources.MoveCopyRename_LinkWarning_Delete;
                        }

                        if (IsLockWarning)
                        {
                            warningNew += "\r\n\r\n";
                            warningNew += Resources.Delete_Warning_Lock;
                        }

                        return warningNew;
                    }
                    // All inactive links use the resource text. A partial selection uses the fixed
                    // English question.
                    case ConfirmAndProgressOperationType.RemoveExpiredLinks:
                        return IsAllExpiredLinks
                            ? Resources.RemoveInactiveLinks_Warning
                            : "Are you sure you want to remove these inactive links?";
                    case ConfirmAndProgressOperationType.RemoveExpiredLinkToCreateNew:
                        return Resources.RemoveExpiredLink_Warning;
                    case ConfirmAndProgressOperationType.RemoveExpiredLink:
                        return Resources.RemoveExpiredLink_Single_Warning;
                    case ConfirmAndProgressOperationType.RemoveLink:
                        return Resources.RemoveLink_Single_Revoke;
                    case ConfirmAndProgressOperationType.RemoveLinks:
                        return Resources.RemoveLink_Multiple_Revoke;
                    // Restore, EmptyTrash, AdHocDownload and None have no warning text.
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Recomputed whenever IsRestricted or OperationType changes, since both setters raise a
        /// change for it.
        /// </summary>
        public string RestrictDescription
        {
            get
            {
                // Shown only for the combined trash-or-delete type, where the checkbox can appear.
                if (IsRestricted && OperationType == ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete)
                    return Resources.PermanentDeletionPolicy_CheckBoxDisabled;

                return "";
            }
        }

        /// <summary>
        /// Lists the same three expired-link types as ExtraWarningDescriptionVisible, so the text
        /// and its visibility match. A change to one list needs the same change in the other.
        /// </summary>
        public string ExtraWarningDescription
        {
            get
            {
                switch (OperationType)
                {
                    case ConfirmAndProgressOperationType.RemoveExpiredLinks:
                    case ConfirmAndProgressOperationType.RemoveExpiredLinkToCreateNew:
                    case ConfirmAndProgressOperationType.RemoveExpiredLink:
                        return Resources.RemoveExpiredLinks_WarningDescription;
                    default:
                        return "";
                }
            }
        }

        public bool ExtraWarningDescriptionVisible => OperationType == ConfirmAndProgressOperationType.RemoveExpiredLinks ||
                                                      OperationType ==
                                                      ConfirmAndProgressOperationType.RemoveExpiredLinkToCreateNew ||
                                                      OperationType ==
                                                      ConfirmAndProgressOperationType.RemoveExpiredLink;

        /// <summary>
        /// Backing field for the permanent-delete checkbox. OnNavigatedToAsync resets it to false
        /// for the three delete types.
        /// </summary>
        private bool isPermanentDeleteChecked;

        /// <summary>
        /// ApplyButtonText and ProgressText depend on the checkbox, so both are refreshed.
        /// </summary>
        public bool IsPermanentDeleteChecked
        {
            get => isPermanentDeleteChecked;
            set
            {
                if (isPermanentDeleteChecked == value)
                {
                    return;
                }

                isPermanentDeleteChecked = value;
                NotifyPropertyChanged(nameof(ApplyButtonText));
                NotifyPropertyChanged(nameof(ProgressText));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Backing field for IsLinkWarning. When true, the link warning is appended to
        /// DeleteOrTrashWarning for the delete types.
        /// </summary>
        private bool isLinkWarning;

        public bool IsLinkWarning
        {
            get => isLinkWarning;
            set
            {
                if (isLinkWarning == value)
                {
                    return;
                }

                isLinkWarning = value;
                NotifyPropertyChanged(nameof(DeleteOrTrashWarning));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Set in OnNavigatedToAsync when any selected entry has a sign link or a selected folder
        /// holds one.
        /// </summary>
        private bool isSignLinkWarning;

        /// <summary>
        /// No computed property in this class reads this flag, so the setter announces only itself.
        /// </summary>
        public bool IsSignLinkWarning
        {
            get => isSignLinkWarning;
            set
            {
                if (isSignLinkWarning == value)
                {
                    return;
                }

                isSignLinkWarning = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Backing field for IsLockWarning. When true, the lock warning is appended after any link
        /// warning.
        /// </summary>
        private bool isLockWarning;

        public bool IsLockWarning
        {
            get => isLockWarning;
            set
            {
                if (isLockWarning == value)
                {
                    return;
                }

                isLockWarning = value;
                NotifyPropertyChanged(nameof(DeleteOrTrashWarning));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Assigned once in the constructor, wrapping CancelProgressAsync.
        /// </summary>
        private ICommand cancelProgressCommand;

        public ICommand CancelProgressCommand
        {
            get => cancelProgressCommand;
            set
            {
                if (Equals(cancelProgressCommand, value))
                {
                    return;
                }

                cancelProgressCommand = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Link headers switch text when IsInProgressMode changes, which is why that setter raises
        /// a change for this property.
        /// </summary>
        public string ModalHeader
        {
            get
            {
                // Each operation type selects its own header template. Types not listed, including
                // None, get an empty header.
                switch (OperationType)
                {
                    case ConfirmAndProgressOperationType.Restore:
                        return Resources.Trash_RestoreFromTrashHeader;
                    case ConfirmAndProgressOperationType.EmptyTrash:
                        return Smart.Format(Resources.Trash_EmptyTrashHeader.SurroundOnlyParameterWithBold(), TresorName);
                    case ConfirmAndProgressOperationType.AdHocDownload:
                        // More than one item formats the count and the source folder name. One
                        // item or none formats the first item's name and the folder name, with
                        // nulls replaced by empty strings. Example: 4 items from a folder named
                        // Docs gives the many-item title with 4 and Docs.
                        return ItemCount > 1
                            ? Smart.Format(Resources.AdhocDownload_Modal_Title_MoreThanOneItem, ItemCount,
                                SourceDirectoryName ?? "")
                            : Smart.Format(Resources.AdhocDownload_Modal_Title_OneItem, ItemNameIfOnlyOneItem ?? "",
                                SourceDirectoryName ?? "");
                    case ConfirmAndProgressOperationType.RemoveLink:
                    case ConfirmAndProgressOperationType.RemoveLinks:
                        // RemoveLink and RemoveLinks share one pair of templates formatted with
                        // ItemCount. The pair switches from header to progress wording when
                        // IsInProgressMode becomes true.
                        return IsInProgressMode
                            ? Smart.Format(Resources.RemoveLinks_Progress, ItemCount)
                            : Smart.Format(Resources.RemoveLinks_Header, ItemCount);
                    case ConfirmAndProgressOperationType.RemoveExpiredLinks:
                        return IsInProgressMode
                            ? Smart.Format(Resources.RemoveInactiveLinks_ProgressTitle, ItemCount)
                            : Smart.Format(Resources.RemoveInactiveLinks_BaseTitle, ItemCount);
                    // The progress headers are the same as for RemoveExpiredLinkToCreateNew. The
                    // confirmation headers differ: this type uses the _Remove_ templates, and the
                    // next type uses the plain ones.
                    case ConfirmAndProgressOperationType.RemoveExpiredLink:
                        // A null LinkType falls through to the file header.
                        if (IsInProgressMode)
                        {
                            if (LinkType == LinkTypes.TresorLink)
                            {
                                return Smart.Format(Resources.RemoveInactiveLink_TresorHeaderProgress.SurroundOnlyParameterWithBold(),
                                    ItemNameIfOnlyOneItem ?? "");
                            }

                            if (LinkType == LinkTypes.FolderLink)
                            {
                                return Smart.Format(Resources.RemoveInactiveLink_FolderHeaderProgress.SurroundOnlyParameterWithBold(),
                                    ItemNameIfOnlyOneItem ?? "");
                            }

                            return Smart.Format(Resources.RemoveInactiveLink_FileHeaderProgress.SurroundOnlyParameterWithBold(),
                                ItemNameIfOnlyOneItem ?? "");
                        }
                        if (LinkType == LinkTypes.TresorLink)
                        {
                            return Smart.Format(Resources.RemoveInactiveLink_Remove_TresorHeader.SurroundOnlyParameterWithBold(),
                                ItemNameIfOnlyOneItem ?? "");
                        }

                        if (LinkType == LinkTypes.FolderLink)
                        {
                            return Smart.Format(Resources.RemoveInactiveLink_Remove_FolderHeader.SurroundOnlyParameterWithBold(),
                                ItemNameIfOnlyOneItem ?? "");
                        }

                        return Smart.Format(Resources.RemoveInactiveLink_Remove_FileHeader.SurroundOnlyParameterWithBold(),
                            ItemNameIfOnlyOneItem ?? "");
                    // Here the confirmation headers are the plain tresor, folder and file
                    // variants. Any LinkType other than tresor or folder, null included, gets the
                    // file wording.
                    case ConfirmAndProgressOperationType.RemoveExpiredLinkToCreateNew:
                        if (IsInProgressMode)
                        {
                            if (LinkType == LinkTypes.TresorLink)
                            {
                                return Smart.Format(Resources.RemoveInactiveLink_TresorHeaderProgress.SurroundOnlyParameterWithBold(),
                                    ItemNameIfOnlyOneItem ?? "");
                            }

                            if (LinkType == LinkTypes.FolderLink)
                            {
                                return Smart.Format(Resources.RemoveInactiveLink_FolderHeaderProgress.SurroundOnlyParameterWithBold(),
                                    ItemNameIfOnlyOneItem ?? "");
                            }

                            return Smart.Format(Resources.RemoveInactiveLink_FileHeaderProgress.SurroundOnlyParameterWithBold(),
                                ItemNameIfOnlyOneItem ?? "");
                        }
                        if (LinkType == LinkTypes.TresorLink)
                        {
                            return Smart.Format(Resources.RemoveInactiveLink_TresorHeader.SurroundOnlyParameterWithBold(),
                                ItemNameIfOnlyOneItem ?? "");
                        }

                        if (LinkType == LinkTypes.FolderLink)
                        {
                            return Smart.Format(Resources.RemoveInactiveLink_FolderHeader.SurroundOnlyParameterWithBold(),
                                ItemNameIfOnlyOneItem ?? "");
                        }

                        return Smart.Format(Resources.RemoveInactiveLink_FileHeader.SurroundOnlyParameterWithBold(),
                            ItemNameIfOnlyOneItem ?? "");
                    case ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete:
                    case ConfirmAndProgressOperationType.MoveToTrash:
                    case ConfirmAndProgressOperationType.PermanentDelete:
                    {
                        // Only the operation type selects the permanent wording here; the checkbox
                        // does not.
                        var inPermMode = OperationType == ConfirmAndProgressOperationType.PermanentDelete;
                        // Checks run in order: both kinds, then files with more than one item,
                        // then folders with more than one item. Anything else goes to the
                        // single-item header. Example: one folder sets IsDirectoryPresent but
                        // fails ItemCount > 1, so its name goes into Trash_DeleteItemHeader. That
                        // header has no permanent variant.
                        if (IsFilePresent && IsDirectoryPresent)
                        {
                            return Smart.Format(inPermMode
                                    ? Resources.Trash_DeletePermanentlyItemsHeader
                                    : Resources.Trash_DeleteItemsHeader,
                                ItemCount);
                        }
                        else if (IsFilePresent && ItemCount > 1)
                        {
                            return Smart.Format(inPermMode
                                    ? Resources.Trash_DeletePermanentlyFilesHeader
                                    : Resources.Trash_DeleteFilesHeader,
                                ItemCount);
                        }
                        else if (IsDirectoryPresent && ItemCount > 1)
                        {
                            return Smart.Format(inPermMode
                                    ? Resources.Trash_DeletePermanentlyFoldersHeader
                                    : Resources.Trash_DeleteFoldersHeader,
                                ItemCount);
                        }
                        else
                        {
                            return Smart.Format(Resources.Trash_DeleteItemHeader,
                                ItemNameIfOnlyOneItem ?? "");
                        }
                    }
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Filled from transfer group state events. Zero keeps the detailed transfer line hidden.
        /// </summary>
        private ulong allItemsCount;

        /// <summary>
        /// The setter is private, so only this class updates it. It also refreshes
        /// IsDetailedTransferVisible, which turns true once this count is nonzero.
        /// </summary>
        public ulong AllItemsCount
        {
            get => allItemsCount;
            private set
            {
                if (allItemsCount == value)
                {
                    return;
                }

                allItemsCount = value;
                NotifyPropertyChanged(nameof(TransferDetailsText));
                NotifyPropertyChanged(nameof(IsDetailedTransferVisible));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Completed count used for the trash and restore details line. It is separate from
        /// CompletedItemCount, which link operations and ProgressText use.
        /// </summary>
        private ulong completedItemsCount;

        public ulong CompletedItemsCount
        {
            get => completedItemsCount;
            private set
            {
                if (completedItemsCount == value)
                {
                    return;
                }

                completedItemsCount = value;
                NotifyPropertyChanged(nameof(TransferDetailsText));
                NotifyPropertyChanged();
            }
        }


        /// <summary>
        /// Restore confirms with OK. The link types use remove or revoke labels, and None or any
        /// unlisted type gets an empty label.
        /// </summary>
        public string ApplyButtonText
        {
            get
            {
                switch (OperationType)
                {
                    case ConfirmAndProgressOperationType.Restore:
                        return Resources.MessageBox_OK;
                    case ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete:
                    case ConfirmAndProgressOperationType.EmptyTrash:
                    case ConfirmAndProgressOperationType.MoveToTrash:
                    case ConfirmAndProgressOperationType.PermanentDelete:
                        // EmptyTrash always shows the permanent label. MoveToTrash and
                        // MoveToTrashOrPermanentDelete switch to it when the checkbox is ticked,
                        // and PermanentDelete always shows it.
                        return IsPermanentDelete || IsEmptyTrash || IsPermanentDeleteChecked
                            ? Resources.Trash_PermanentlyDeleteButton
                            : Resources.Trash_MoveToTrashButton;
                    case ConfirmAndProgressOperationType.RemoveExpiredLinks:
                    case ConfirmAndProgressOperationType.RemoveExpiredLink:
                        return Resources.MessageBox_Remove;
                    case ConfirmAndProgressOperationType.RemoveExpiredLinkToCreateNew:
                        return Resources.RemoveExpiredLink_ContinueToRemove;
                    case ConfirmAndProgressOperationType.RemoveLink:
                    case ConfirmAndProgressOperationType.RemoveLinks:
                        return Resources.ELC_Link_Revoke;
                    case ConfirmAndProgressOperationType.None:
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// The checkbox reuses the permanent-delete button text.
        /// </summary>
        public string PermanentlyDeleteCheckboxText => Resources.Trash_PermanentlyDeleteButton;

        /// <summary>
        /// Backing field for IsInProgressMode. OnNavigatedToAsync starts it as true only for
        /// AdHocDownload.
        /// </summary>
        private bool _IsInProgressMode;

        /// <summary>
        /// While true, the dialog cannot be closed normally; SetCanCloseLastDialog receives the
        /// inverse.
        /// </summary>
        public bool IsInProgressMode
        {
            get => _IsInProgressMode;
            set
            {
                if (_IsInProgressMode == value)
                {
                    return;
                }

                _IsInProgressMode = value;
                NotifyPropertyChanged(nameof(ModalHeader));
                NotifyPropertyChanged();

                // Runs after the notifications, and only on a real change. DialogService must
                // already be set, which the constructor does before anything else.
                DialogService.SetCanCloseLastDialog(!value);
            }
        }

        /// <summary>
        /// Determinate only for the listed types. The single-link and RemoveLink types stay
        /// indeterminate.
        /// </summary>
        public bool IsProgressIndeterminate => OperationType != ConfirmAndProgressOperationType.AdHocDownload &&
                                               OperationType != ConfirmAndProgressOperationType.RemoveExpiredLinks &&
                                               OperationType !=
                                               ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete &&
                                               OperationType != ConfirmAndProgressOperationType.MoveToTrash &&
                                               OperationType != ConfirmAndProgressOperationType.PermanentDelete &&
                                               OperationType != ConfirmAndProgressOperationType.Restore &&
                                               OperationType != ConfirmAndProgressOperationType.EmptyTrash;

        /// <summary>
        /// Backing field for Progress. ProgressText formats it only for AdHocDownload.
        /// </summary>
        private double _Progress;

        public double Progress
        {
            get => _Progress;
            set
            {
                if (_Progress == value)
                {
                    return;
                }

                _Progress = value;
                NotifyPropertyChanged(nameof(ProgressText));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Only Restore and the delete types give text, formatted with CompletedItemsCount and then
        /// AllItemsCount, for example 3 and 10. IsDetailedTransferVisible hides it until
        /// AllItemsCount is nonzero.
        /// </summary>
        public string TransferDetailsText
        {
            get
            {
                switch (OperationType)
                {
                    case ConfirmAndProgressOperationType.Restore:
                        return Smart.Format(Resources.MoveCopyRename_Items_Restored, CompletedItemsCount, AllItemsCount);
                    case ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete:
                    case ConfirmAndProgressOperationType.EmptyTrash:
                    case ConfirmAndProgressOperationType.MoveToTrash:
                    case ConfirmAndProgressOperationType.PermanentDelete:
                        return Smart.Format(Resources.MoveCopyRename_Items_Deleted, CompletedItemsCount,
                            AllItemsCount);
                    case ConfirmAndProgressOperationType.None:
                    case ConfirmAndProgressOperationType.AdHocDownload:
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Backing field for RemainingTime. The setter is private, so only this class updates it.
        /// </summary>
        private TimeSpan remainingTime;

        public TimeSpan RemainingTime
        {
            get => remainingTime;
            private set
            {
                if (TimeSpan.Equals(remainingTime, value))
                {
                    return;
                }

                remainingTime = value;
                NotifyPropertyChanged(nameof(RemainingTimeText));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Under 1 second shows the estimating text. Over 60 seconds shows whole minutes: 150 s is
        /// 2.5 min, and Math.Round rounds it to even, giving 2. Otherwise the raw seconds are
        /// shown.
        /// </summary>
        public string RemainingTimeText
        {
            get
            {
                if (RemainingTime.TotalSeconds < 1)
                {
                    return Resources.MoveCopyRename_Estimating;
                }
                else if (RemainingTime.TotalSeconds > 60)
                {
                    return Smart.Format(Resources.MoveCopyRename_TimeLeft_Min, Math.Round(RemainingTime.TotalMinutes));
                }

                // Between 1 and 60 seconds inclusive, the unrounded TotalSeconds double is passed
                // to the template as it is, for example 12.5.
                return Smart.Format(Resources.MoveCopyRename_TimeLeft_Sec, RemainingTime.TotalSeconds);
            }
        }

        public string ProgressText
        {
            get
            {
                // EmptyTrash and Restore use fixed progress texts. The other groups depend on the
                // checkbox, the link counts or the download percentage.
                switch (OperationType)
                {
                    case ConfirmAndProgressOperationType.EmptyTrash:
                        return Resources.Trash_Progress_EmptyTrash;
                    case ConfirmAndProgressOperationType.Restore:
                        return Resources.Trash_Progress_Restore;
                    case ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete:
                    case ConfirmAndProgressOperationType.MoveToTrash:
                    case ConfirmAndProgressOperationType.PermanentDelete:
                        // A PermanentDelete operation deletes permanently without the checkbox.
                        return IsPermanentDelete || IsPermanentDeleteChecked
                            ? Resources.Trash_Progress_DeletePermanently
                            : Resources.Trash_Progress_MoveToTrash;
                    case ConfirmAndProgressOperationType.RemoveExpiredLinks:
                    case ConfirmAndProgressOperationType.RemoveExpiredLinkToCreateNew:
                    case ConfirmAndProgressOperationType.RemoveExpiredLink:
                    case ConfirmAndProgressOperationType.RemoveLink:
                    case ConfirmAndProgressOperationType.RemoveLinks:
                        // All five link types format CompletedItemCount and ItemCount, for example
                        // 2 and 5.
                        return Smart.Format(Resources.RemoveExpiredLinks_Progress, CompletedItemCount, ItemCount);
                    case ConfirmAndProgressOperationType.AdHocDownload:
                        // The "#.##" format gives an empty string for zero, so values below 0.01
                        // are shown as "0". For example, 42.456 becomes "42.46".
                        return Smart.Format(Resources.AdhocDownload_Modal_Progress,
                            (Progress < 0.01
                                ? "0"
                                : Progress.ToString("#.##")));
                    case ConfirmAndProgressOperationType.None:
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Always the opposite of IsRemainingTextVisible, so the view shows exactly one of the two
        /// lines.
        /// </summary>
        public bool IsProgressTextVisible => !IsRemainingTextVisible;

        public string RemainingText
        {
            get
            {
                // The link types show a fixed in-progress text, and None shows nothing. Every
                // other type, AdHocDownload included, formats a remaining item count.
                switch (OperationType)
                {
                    case ConfirmAndProgressOperationType.RemoveExpiredLinks:
                    case ConfirmAndProgressOperationType.RemoveExpiredLinkToCreateNew:
                    case ConfirmAndProgressOperationType.RemoveExpiredLink:
                    case ConfirmAndProgressOperationType.RemoveLink:
                    case ConfirmAndProgressOperationType.RemoveLinks:
                        return Resources.Misc_InProgress;
                    case ConfirmAndProgressOperationType.None:
                        return "";
                    default:
                        // Above 500 remaining items, the count is replaced by a fixed 500 text.
                        if (RemainingItemCount > 500)
                        {
                            // Example: 800 remaining items passes 500 to the "more" template, not
                            // 800.
                            return Smart.Format(Resources.SyncStatus_OverallInfoMore, 500);
                        }

                        // Uses the display count, which is one above the raw remaining count while
                        // work is under way.
                        return Smart.Format(Resources.SyncStatus_OverallInfo, RemainingItemCountGui);
                }
            }
        }

        /// <summary>
        /// Both conditions must hold: a detailed-progress type, and a total count received from a
        /// transfer group event.
        /// </summary>
        public bool IsDetailedTransferVisible => IsInDetailedProgressMode && AllItemsCount != 0;

        /// <summary>
        /// The same five types for which TransferDetailsText is not empty.
        /// </summary>
        public bool IsInDetailedProgressMode => OperationType == ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete ||
                                                OperationType == ConfirmAndProgressOperationType.PermanentDelete ||
                                                OperationType == ConfirmAndProgressOperationType.MoveToTrash ||
                                                OperationType == ConfirmAndProgressOperationType.EmptyTrash ||
                                                OperationType == ConfirmAndProgressOperationType.Restore;

        /// <summary>
        /// RemoveExpiredLinks is not in this list. Its view shows ProgressText with completed and
        /// total links, and the other link types show the fixed in-progress text.
        /// </summary>
        public bool IsRemainingTextVisible => OperationType == ConfirmAndProgressOperationType.AdHocDownload ||
                                              OperationType ==
                                              ConfirmAndProgressOperationType.RemoveExpiredLinkToCreateNew ||
                                              OperationType == ConfirmAndProgressOperationType.RemoveExpiredLink ||
                                              OperationType == ConfirmAndProgressOperationType.RemoveLink ||
                                              OperationType == ConfirmAndProgressOperationType.RemoveLinks;

        /// <summary>
        /// Set once from the input count. Headers, warnings, progress text and the remaining-count
        /// display all read it, so the setter refreshes each of them.
        /// </summary>
        private ulong itemCount;

        public ulong ItemCount
        {
            get => itemCount;
            set
            {
                if (itemCount == value)
                {
                    return;
                }

                itemCount = value;
                NotifyPropertyChanged(nameof(DeleteOrTrashWarning));
                NotifyPropertyChanged(nameof(ModalHeader));
                NotifyPropertyChanged(nameof(ProgressText));
                NotifyPropertyChanged(nameof(RemainingItemCountGui));
                NotifyPropertyChanged(nameof(RemainingText));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Link operations advance this count. CancelProgressAsync also uses it as the completed
        /// total for RemoveExpiredLinks, RemoveLink and RemoveLinks.
        /// </summary>
        private ulong completedItemCount;

        public ulong CompletedItemCount
        {
            get => completedItemCount;
            set
            {
                if (completedItemCount == value)
                {
                    return;
                }

                completedItemCount = value;
                NotifyPropertyChanged(nameof(ProgressText));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Starts equal to ItemCount. RemainingText and RemainingItemCountGui are refreshed on
        /// every change.
        /// </summary>
        private ulong remainingItemCount;

        public ulong RemainingItemCount
        {
            get => remainingItemCount;
            set
            {
                if (remainingItemCount == value)
                {
                    return;
                }

                remainingItemCount = value;
                NotifyPropertyChanged(nameof(RemainingText));
                NotifyPropertyChanged(nameof(RemainingItemCountGui));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// While work remains, this shows one more than the remaining count: 10 items with 3 left
        /// shows 4. At the start it shows ItemCount itself.
        /// </summary>
        private ulong RemainingItemCountGui => RemainingItemCount == ItemCount ? ItemCount : RemainingItemCount + 1;

        /// <summary>
        /// Backing field for IsFilePresent. OnNavigatedToAsync sets it only for the three delete
        /// types.
        /// </summary>
        private bool isFilePresent;

        public bool IsFilePresent
        {
            get => isFilePresent;

            set
            {
                if (isFilePresent == value)
                {
                    return;
                }

                isFilePresent = value;
                NotifyPropertyChanged(nameof(DeleteOrTrashWarning));
                NotifyPropertyChanged(nameof(ModalHeader));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Backing field for IsDirectoryPresent. Like the file flag, it changes both the trash
        /// warning template and the delete header.
        /// </summary>
        private bool isDirectoryPresent;

        public bool IsDirectoryPresent
        {
            get => isDirectoryPresent;

            set
            {
                if (isDirectoryPresent == value)
                {
                    return;
                }

                isDirectoryPresent = value;
                NotifyPropertyChanged(nameof(DeleteOrTrashWarning));
                NotifyPropertyChanged(nameof(ModalHeader));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Backing field for ItemNameIfOnlyOneItem. It holds the first selected item's name, or
        /// null when there are no items.
        /// </summary>
        private string _itemNameIfOnlyOneItem;

        public string ItemNameIfOnlyOneItem
        {
            get => _itemNameIfOnlyOneItem;
            set
            {
                // This overload compares ordinally and treats two nulls as equal.
                if (string.Equals(_itemNameIfOnlyOneItem, value))
                {
                    return;
                }

                _itemNameIfOnlyOneItem = value;
                NotifyPropertyChanged(nameof(DeleteOrTrashWarning));
                NotifyPropertyChanged(nameof(ModalHeader));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Read only by the AdHocDownload header.
        /// </summary>
        private string _sourceDirectoryName;

        public string SourceDirectoryName
        {
            get => _sourceDirectoryName;
            set
            {
                if (string.Equals(_sourceDirectoryName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _sourceDirectoryName = value;
                NotifyPropertyChanged(nameof(ModalHeader));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Starts as an empty string. OnNavigatedToAsync then assigns the tresor's name, which is
        /// null when no tresor was looked up.
        /// </summary>
        private string _tresorName = "";

        public string TresorName
        {
            get => _tresorName;
            set
            {
                if (String.Equals(_tresorName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _tresorName = value;
                NotifyPropertyChanged(nameof(ModalHeader));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Defaults to the enum's zero value until OnNavigatedToAsync assigns the real type.
        /// </summary>
        private ConfirmAndProgressOperationType _operationType;

        /// <summary>
        /// Set once in OnNavigatedToAsync. Every text and visibility property derived from it is
        /// refreshed here.
        /// </summary>
        internal ConfirmAndProgressOperationType OperationType
        {
            get => _operationType;
            set
            {
                if (_operationType == value)
                {
                    return;
                }

                _operationType = value;
                NotifyPropertyChanged(nameof(DeleteOrTrashWarning));
                NotifyPropertyChanged(nameof(RestrictDescription));
                NotifyPropertyChanged(nameof(ExtraWarningDescription));
                NotifyPropertyChanged(nameof(ExtraWarningDescriptionVisible));
                NotifyPropertyChanged(nameof(ModalHeader));
                NotifyPropertyChanged(nameof(ApplyButtonText));
                NotifyPropertyChanged(nameof(IsProgressIndeterminate));
                NotifyPropertyChanged(nameof(TransferDetailsText));
                NotifyPropertyChanged(nameof(ProgressText));
                NotifyPropertyChanged(nameof(RemainingText));
                NotifyPropertyChanged(nameof(IsInDetailedProgressMode));
                NotifyPropertyChanged(nameof(IsDetailedTransferVisible));
                NotifyPropertyChanged(nameof(IsRemainingTextVisible));
                NotifyPropertyChanged(nameof(IsProgressTextVisible));
                NotifyPropertyChanged(nameof(IsRestore));
                NotifyPropertyChanged(nameof(IsEmptyTrash));
                NotifyPropertyChanged(nameof(IsDeleteOrTrash));
                NotifyPropertyChanged(nameof(IsMoveToTrash));
                NotifyPropertyChanged(nameof(IsPermanentDelete));
                NotifyPropertyChanged(nameof(IsDeletePermanentlyVisible));
                NotifyPropertyChanged();
            }
        }

        public bool IsRestore => OperationType == ConfirmAndProgressOperationType.Restore;

        public bool IsEmptyTrash => OperationType == ConfirmAndProgressOperationType.EmptyTrash;

        /// <summary>
        /// Null until a caller sets it. Only the two single expired-link headers read it, and null
        /// gives the file wording.
        /// </summary>
        private LinkTypes? _linkType;

        public LinkTypes? LinkType
        {
            get => _linkType;
            set
            {
                if (Equals(_linkType, value))
                {
                    return;
                }

                _linkType = value;
                NotifyPropertyChanged(nameof(ModalHeader));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// True for all three delete types, including the combined trash-or-delete type.
        /// </summary>
        public bool IsDeleteOrTrash =>
            IsMoveToTrash || IsPermanentDelete || OperationType == ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete;

        public bool IsMoveToTrash => OperationType == ConfirmAndProgressOperationType.MoveToTrash;

        public bool IsPermanentDelete => OperationType == ConfirmAndProgressOperationType.PermanentDelete;

        /// <summary>
        /// The permanent-delete checkbox only appears where moving to trash is the default.
        /// </summary>
        public bool IsDeletePermanentlyVisible => OperationType == ConfirmAndProgressOperationType.MoveToTrash ||
                                                  OperationType == ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete;

        /// <summary>
        /// Holds the latest answer from SetResult and defaults to false.
        /// </summary>
        private bool _theResult = false;
        public bool TheResult
        {
            get => _theResult;
            set
            {
                if (_theResult == value)
                {
                    return;
                }

                _theResult = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Starts at 0, so GetResultAsync waits until SetResult releases it. The maximum of 1 makes
        /// a second release before a wait throw, and SetResult swallows that. TheResult keeps the
        /// latest value.
        /// </summary>
        private SemaphoreSlim resultReporter = new SemaphoreSlim(0, 1);

        /// <summary>
        /// Stores the services and builds the cancel command. DialogService is assigned first
        /// because the IsInProgressMode setter calls it.
        /// </summary>
        public ConfirmAndProgressViewModel(IUserSpecificObjectsService userService, IDialogService dialogService,
            ICoreService coreService,
            ITransferService transferService)
        {
            DialogService = dialogService;
            _userService = userService;
            _coreService = coreService;
            _transferService = transferService;
            CancelProgressCommand = new AsyncDelegateCommand(CancelProgressAsync);
        }
        
        /// <summary>
        /// The parameter must be a ConfirmAndProgressModelInputParameters. A non-default tresor id
        /// must exist among the user's tresors, or this throws.
        /// </summary>
        public override async Task OnNavigatedToAsync(object parameter)
        {
            // A null parameter and a parameter of another type both become null here and take the
            // throw below.
            var dcmip = parameter as ConfirmAndProgressModelInputParameters;

            if (dcmip == null)
            {
                throw new InvalidOperationException("BadInput (c)");
            }

            // Stored for metrics reporting.
            MetricsSource = dcmip.MetricsSource;

            // A default id skips the lookup below, so this method does not assign the tresor
            // field.
            tresorId = dcmip.TresorId;
            
            parentRelPath = dcmip.SourceDirRelPath;
            selectedItems = dcmip.Items;
            // Items take precedence over LinkIds. Download and delete operations count items; link
            // operations count links.
            var realCount = dcmip.Items?.Count ?? dcmip.LinkIds?.Count ?? 0;

            // Indexing happens only after ContainsKey succeeds, so a missing key throws the
            // explicit exception below and never a lookup error.
            if (tresorId != default)
            {
                if (!_userService.UserSpecificObjects.Tresors.ContainsKey(tresorId))
                {
                    //Couldn't find tresor for which we try to open folder.
                    throw new Exception("Tresor does not exist!");
                }

                tresor = _userService.UserSpecificObjects.Tresors[tresorId];
            }

            // The type is set before the counts and flags. Each later setter's notifications are
            // then evaluated against the final type.
            OperationType = dcmip.OperationType;
            ItemCount = (ulong)realCount;
            // Starting equal to ItemCount makes RemainingItemCountGui show the full count.
            RemainingItemCount = (ulong)realCount;
            // For link operations Items can be null, which leaves the name null. The delete branch
            // below assigns the first item's name again.
            ItemNameIfOnlyOneItem = dcmip.Items?.Count > 0 ? dcmip.Items[0].Name : null;
            // At the tresor root, the tresor name stands in for the folder name.
            SourceDirectoryName = string.IsNullOrEmpty(parentRelPath) ? tresor?.Name ?? "" : 
                MyPath.GetFileName(parentRelPath);
            // Null when no tresor was looked up, for example when the id is default.
            TresorName = tresor?.Name;

            // Only RemoveExpiredLinks reads this flag, through DeleteOrTrashWarning.
            IsAllExpiredLinks = dcmip.AllExpiredLinks;
            // Downloads need no confirmation and start directly in progress mode.
            IsInProgressMode = dcmip.OperationType == ConfirmAndProgressOperationType.AdHocDownload;

            // Warn when a selected file is locked or a selected folder contains a lock.
            IsLockWarning = dcmip.Items != null &&
                            (dcmip.Items.Any(x => x is FsFileViewModel {IsLocked: true})
                             || dcmip.Items.Any(x => x is FsDirectoryViewModel d && d.HasLockInside()));

            // True if any selected entry has its own link, or any selected folder holds a link or
            // an invitation link.
            IsLinkWarning = dcmip.Items != null &&
                            (dcmip.Items.Any(a => a is FsEntryViewModel {HasLink: true}) ||
                             dcmip.Items.Any(a => a is FsDirectoryViewModel o &&
                                                  (o.HasLinkInside() || o.HasInvitationLinkInside())));

            // Limited to sign-usage links: an entry's own sign link, or one inside a selected
            // folder.
            IsSignLinkWarning = dcmip.Items != null &&
                           (dcmip.Items.Any(a => a is FsEntryViewModel {HasAnySignLink: true}) ||
                            dcmip.Items.Any(a => a is FsDirectoryViewModel o &&
                                                 (o.HasLinkInside(new[] { LinkUsage.Sign }))));

            // Changes only RestrictDescription, which is nonempty only for
            // MoveToTrashOrPermanentDelete.
            IsRestricted = dcmip.IsRestricted;

            // Only the delete types need the checkbox reset, the file and folder kind flags, and
            // the first item's name.
            if (dcmip.OperationType == ConfirmAndProgressOperationType.MoveToTrash ||
                dcmip.OperationType == ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete ||
                dcmip.OperationType == ConfirmAndProgressOperationType.PermanentDelete)
            {
                // Starts unticked so the trash labels show until the user ticks the checkbox.
                IsPermanentDeleteChecked = false;
                // Kind flags come from interface checks. Example: one file and one folder sets
                // both flags, giving the mixed warning and the mixed header.
                IsFilePresent = selectedItems.Any(x => x is IFsFileViewModel);
                IsDirectoryPresent = selectedItems.Any(x => x is IFsDirectoryViewModel);
                // Delete types need at least one selected item, or First throws.
                ItemNameIfOnlyOneItem = selectedItems.First().Name;
            }

            // Leaves this method through the thread pool and a short delay. WorkAsync is then
            // queued on the GUI thread at ApplicationIdle, after pending dispatcher work has run.
            await Task.Run(async () =>
            {
                await Task.Delay(100);
                await WinGuiV5.Utilities.DispatcherExtensions.RunOnGuiAsync(async () =>
                {
                    // Receives the same input parameters that were read above.
                    await WorkAsync(dcmip);
                }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            });
        }

        /// <summary>
        /// Called by the dialog with the user's answer; unblocks GetResultAsync.
        /// </summary>
        public void SetResult(bool res)
        {
            // The result is stored before the release, so a waiter woken by the release reads the
            // new value.
            TheResult = res;
            try
            {
                // A second release before any wait would go past the maximum count of 1 and throw.
                // The empty catch drops that exception.
                resultReporter.Release();
            }
            catch
            {
                //ignored
            }
        }

        /// <summary>
        /// Each call consumes one release. Another call waits until SetResult is called again.
        /// </summary>
        public async Task<bool> GetResultAsync()
        {
            await resultReporter.WaitAsync();
            return TheResult;
        }

        /// <summary>
        /// The dialog closes before isCanceled is set. The running operation sees the flag after
        /// its current awaited core call and removes any group created by that call.
        /// </summary>
        private async Task CancelProgressAsync(object sender)
        {
            // A cancel after the work has finished does nothing and shows no toast.
            if (isFinished)
            {
                return;
            } 
            // Closes with false as the result.
            DialogService.CloseLastDialog(false);
            isCanceled = true;
            try
            {
                // One entry per group id, starting at zero, so a group with no state event still
                // counts as zero done.
                var completedItems = new Dictionary<Id, ulong>();

                // If no group was started yet, nothing is removed, completed stays 0 and the
                // zero-done toast is shown.
                if (someDeleteIds?.Count > 0)
                {
                    foreach (var id in someDeleteIds)
                    {
                        completedItems[id] = 0;
                    }
                    // Records each group's completed count from state events that arrive while the
                    // groups are being removed.
                    _coreService.Core.TransferGroupStateEvent += (core, groupState) =>
                    {
                        // Events for other transfer groups are ignored.
                        if (!someDeleteIds.Contains(groupState.Id))
                        {
                            return;
                        }

                        // A later event for the same group replaces the earlier count, so the sum
                        // uses the last value seen.
                        completedItems[groupState.Id] = groupState.Proto.CompletedItems;
                    };

                    foreach (var delId in someDeleteIds)
                    {
                        // Groups are removed one at a time, each removal awaited before the next.
                        await _coreService.Core.RemoveTransferGroupAsync(delId);
                    }
                }

                // Adds the per-group counts. Example: groups reporting 4 and 6 completed items
                // give 10.
                int completed = completedItems.Sum(x => (int)x.Value);

                // Link operations have no transfer groups, so their count comes from
                // CompletedItemCount.
                if (OperationType == ConfirmAndProgressOperationType.RemoveExpiredLinks ||
                      OperationType == ConfirmAndProgressOperationType.RemoveLink ||
                      OperationType == ConfirmAndProgressOperationType.RemoveLinks)
                {
                    // This count replaces the group sum for these three link types.
                    // RemoveExpiredLink and RemoveExpiredLinkToCreateNew keep the sum.
                    completed = (int)CompletedItemCount;
                }
                
                var txtToastNotification = "";
                // The toast text depends on the operation type and on whether anything was done
                // before the cancel.
                if (completed == 0)
                {
                    // Types without a case here, such as RemoveExpiredLink,
                    // RemoveExpiredLinkToCreateNew and None, leave the toast text empty.
                    switch (OperationType)
                    {
                        case ConfirmAndProgressOperationType.Restore:
                            txtToastNotification = Resources.Toast_RestoreCanceled_ZeroDone;
                            break;
                        case ConfirmAndProgressOperationType.EmptyTrash:
                            txtToastNotification = Resources.Toast_EmptyTrashCancelled_ZeroDone;
                            break;
                        case ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete:
                        case ConfirmAndProgressOperationType.MoveToTrash:
                            txtToastNotification = Resources.Toast_MoveToTrashCancelled_ZeroDone;
                            break;
                        case ConfirmAndProgressOperationType.PermanentDelete:
                            txtToastNotification = Resources.Toast_PermanentDeleteCancelled_ZeroDone;
                            break;
                        case ConfirmAndProgressOperationType.AdHocDownload:
                            txtToastNotification = Resources.Toast_DownloadCancelled_ZeroDone;
                            break;
                        case ConfirmAndProgressOperationType.RemoveExpiredLinks:
                        case ConfirmAndProgressOperationType.RemoveLink:
                        case ConfirmAndProgressOperationType.RemoveLinks:
                            txtToastNotification = Resources.RemoveExpiredLinks_CanceledToast_ZeroDone;
                            break;
                    }
                }
                else
                {
                    switch (OperationType)
                    {
                        case ConfirmAndProgressOperationType.Restore:
                            txtToastNotification = Resources.Toast_RestoreCancelled;
                            break;
                        case ConfirmAndProgressOperationType.EmptyTrash:
                            txtToastNotification = Resources.Toast_EmptyTrashCancelled;
                            break;
                        case ConfirmAndProgressOperationType.MoveToTrash:
                            txtToastNotification = Resources.Toast_MoveToTrashCancelled;
                            break;
                        // When some work was done, the combined trash-or-delete type gets the
                        // permanent-delete toast. With nothing done, it gets the move-to-trash
                        // toast.
                        case ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete:
                        case ConfirmAndProgressOperationType.PermanentDelete:
                            txtToastNotification = Resources.Toast_PermanentDeleteCancelled;
                            break;
                        case ConfirmAndProgressOperationType.AdHocDownload:
                            txtToastNotification = Resources.Toast_DownloadCancelled;
                            break;
                        case ConfirmAndProgressOperationType.RemoveExpiredLinks:
                        case ConfirmAndProgressOperationType.RemoveLink:
                        case ConfirmAndProgressOperationType.RemoveLinks:
                            // Only the link toast includes a number, for example 3 links removed
                            // before the cancel.
                            txtToastNotification = Smart.Format(Resources.RemoveExpiredLinks_CanceledToast, completed);
                            break;
                    }
                }
                
                // Shown with a warning icon for every type, including types that left the text
                // empty.
                ToastManager.Instance.ShowToastNotification(txtToastNotification, MessageBoxIconTypes.Warning);
            }
            catch (Exception e)
            {
                // Any failure while removing groups or building the toast is logged here and
                // reported with an error toast. By this point the dialog is already closed and
                // isCanceled is already true.
                await App.Current.Logger.LogErrorAsync("Error interrupting operation", e);
                ToastManager.Instance.ShowToastNotification(Resources.Trash_FailedToInterrupt, MessageBoxIconTypes.Error);
            }
        }
    }
}

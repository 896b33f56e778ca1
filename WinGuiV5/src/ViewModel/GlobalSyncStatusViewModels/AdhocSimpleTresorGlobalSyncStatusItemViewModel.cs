/*
 * Holds the display state of one ad hoc operation group, such as an upload, download, delete,
 * restore, move, copy or trash emptying, for the global sync status list. It turns that state into
 * a title, a localized description, an icon and a status badge. Callers push in ErrorCode,
 * Progress, counts and flags through setters. Each setter returns early on an unchanged value and
 * otherwise raises change notifications for every computed property that reads it, so bound views
 * re-evaluate them. State is resolved in a fixed order: error first, then finished (progress above
 * the shared threshold), then in progress. Dismissal only hides an item through IsActive and is
 * handed to the refresh updater given to the constructor.
 */
using GalaSoft.MvvmLight;
using Google.Protobuf.Collections;
using SmartFormat;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using System.Windows.Media;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncCore.ManagedWrapper.Console;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    /// <summary>
    /// Subclasses may override IsInError, Title, Description, IconSource and BadgeSource; the
    /// setters here notify those names either way, so overrides are refreshed whenever the base
    /// inputs they read change.
    /// </summary>
    internal class AdhocSimpleTresorGlobalSyncStatusItemViewModel : ViewModelBase, IAdhocSyncStatusViewModel
    {
        #region Private variables & properties

        #endregion

        #region Public variables & properties

        /// <summary>
        /// RefreshUpdater for internal use.
        /// </summary>
        protected IRefreshUpdater RefreshUpdater { get; }

        /// <summary>
        /// ID of the Tresor the upload or download belongs to.
        /// Used for merging foreign tresors' names with the same name in GlobalSyncStatusDialog view.
        /// </summary>
        public Id TransferGroupId { get; }

        /// <summary>
        /// Null means no error code is set; any value, whatever the code, counts as an error for
        /// IsInError, IsFinished, IsActive and the badge.
        /// </summary>
        private Error.Types.ErrorCode? errorCode;

        /// <summary>
        /// Shows the ErrorCode of the single Error option if it InvalidServerConnectionInformation (used to translate it if needed).
        /// </summary>
        public Error.Types.ErrorCode? ErrorCode
        {
            get { return errorCode; }
            set
            {
                // Nullable.Equals treats two nulls as equal and compares the values otherwise, so
                // reassigning the same code raises no notifications.
                if (Nullable.Equals(errorCode, value)) return;
                errorCode = value;
                // Every property whose getter reads ErrorCode is notified here, and the property
                // itself is notified last; a new computed property that reads ErrorCode must be
                // added to this list or bound views keep showing its old value.
                NotifyPropertyChanged(nameof(IsInError));
                NotifyPropertyChanged(nameof(IsActive));
                NotifyPropertyChanged(nameof(IsFinished));
                NotifyPropertyChanged(nameof(BadgeSource));
                NotifyPropertyChanged(nameof(Description));
                NotifyPropertyChanged(nameof(ErrorCode));
            }
        }

        /// <summary>
        /// Visible while unfinished or failed, and never once dismissed. Example: Progress above
        /// the threshold with no error gives IsFinished true and so IsActive false; the same item
        /// with ErrorCode set gives IsActive true; any item with IsDismissed true gives false.
        /// </summary>
        public bool IsActive => (!IsFinished || IsInError || ErrorCode.HasValue) && !IsDismissed;

        /// <summary>
        /// The current Tresor the upload/download belongs to, used for merging the same Tresors having another owner.
        /// </summary>
        public string TresorName { get; }

        /// <summary>
        /// Targetfolder (filename) of the upload/download, used for merging the same tranfers to the same targetfolder.
        /// </summary>
        public string TargetName { get; }

        /// <summary>
        /// Starts at 1, so a new item reads as a single item: Title can use NameIfOneItem and
        /// IconSource picks the single-file or folder icon until another count is set.
        /// </summary>
        private int totalCount = 1;

        /// <summary>
        /// Number of items the upload/download/delete contains.
        /// </summary>
        public int TotalCount {
            get
            {
                return totalCount;
            }
            set
            {
                if (totalCount == value) return;
                totalCount = value;
                // Title, Description and IconSource all branch on TotalCount being 1, so all three
                // are notified with it.
                NotifyPropertyChanged(nameof(Title));
                NotifyPropertyChanged(nameof(Description));
                NotifyPropertyChanged(nameof(IconSource));
                NotifyPropertyChanged(nameof(TotalCount));
            }
        }

        /// <summary>
        /// Only read by the EmptyTrash description when several trashes are emptied, where it is
        /// shown next to TotalCount.
        /// </summary>
        private int finishedCount = 0;

        /// <summary>
        /// How many items finished in the current upload/download, used for the description of multiple transfers.
        /// </summary>
        public int FinishedCount {
            get
            {
                return finishedCount;
            }
            set
            {
                if (finishedCount == value) return;
                finishedCount = value;
                NotifyPropertyChanged(nameof(Description));
                NotifyPropertyChanged(nameof(FinishedCount));
            }
        }

        /// <summary>
        /// Finished task with 100%.Error is not a finish!
        /// </summary>
        public bool IsFinished => !IsInError && !ErrorCode.HasValue && Progress > Consts.ProgressCountsAsFinishedThreshold;

        /// <summary>
        /// Compared against Consts.ProgressCountsAsFinishedThreshold with a strict greater-than, in
        /// both IsFinished and Description, and multiplied by 100 for ProgressGui.
        /// </summary>
        private double progress;

        /// <summary>
        /// The percentage of the given upload.
        /// Used for calculating IsFinished flag.
        /// </summary>
        public double Progress {
            get
            {
                return progress;
            }
            set
            {
                // Exact double comparison: only an identical value suppresses notifications, so
                // any small update refreshes all six notified properties.
                if (progress == value) return;
                progress = value;
                NotifyPropertyChanged(nameof(IsFinished));
                NotifyPropertyChanged(nameof(IsActive));
                NotifyPropertyChanged(nameof(BadgeSource));
                // ProgressGui truncates rather than rounds and is not clamped, e.g. 0.456 shows 45
                // and 1.2 shows 120.
                NotifyPropertyChanged(nameof(ProgressGui));
                NotifyPropertyChanged(nameof(Description));
                NotifyPropertyChanged(nameof(Progress));
            }
        }

        /// <summary>
        /// Progressbar progress should always display even progress > 1 (Finished)
        /// </summary>
        public double ProgressGui => (int)(Progress * 100);

        /// <summary>
        /// Assigned in the constructor; the setter's Object.Equals check treats reassigning the
        /// same command instance as no change.
        /// </summary>
        private ICommand dismissCommand;

        /// <summary>
        /// Dismisses this item from the list.
        /// </summary>
        public ICommand DismissCommand
        {
            get { return dismissCommand; }
            set
            {
                if (Object.Equals(dismissCommand, value)) return;
                dismissCommand = value;
                NotifyPropertyChanged(nameof(DismissCommand));
            }
        }

        /// <summary>
        /// Constant: every instance of this class and of its subclass reports AdHoc.
        /// </summary>
        public GlobalSyncStatusItemType Type => GlobalSyncStatusItemType.AdHoc;

        /// <summary>
        /// The constructor passes an empty string by default; an empty or null name makes Title use
        /// the counted format even when TotalCount is 1. Rename descriptions also pass this name as
        /// their first argument.
        /// </summary>
        private string nameIfOneItem;
        /// <summary>
        /// If the Adhoc only has one item, what name should we display it has? And should we show folder icon or not?
        /// </summary>
        public string NameIfOneItem
        {
            get { return nameIfOneItem; }
            set
            {
                // Ordinal comparison, so a change of letter case alone counts as a new name and
                // raises notifications.
                if (String.Equals(nameIfOneItem, value, StringComparison.Ordinal)) return;
                nameIfOneItem = value;
                NotifyPropertyChanged(nameof(Title));
                NotifyPropertyChanged(nameof(Description));
                NotifyPropertyChanged(nameof(NameIfOneItem));
            }
        }

        /// <summary>
        /// Only read when TotalCount is 1, where it picks the folder icon over the single-file
        /// icon.
        /// </summary>
        private bool isDirectoryIfOneItem;
        public bool IsDirectoryIfOneItem
        {
            get { return isDirectoryIfOneItem; }
            set
            {
                if (isDirectoryIfOneItem == value) return;
                isDirectoryIfOneItem = value;
                NotifyPropertyChanged(nameof(IconSource));
                NotifyPropertyChanged(nameof(IsDirectoryIfOneItem));
            }
        }

        /// <summary>
        /// Dismissal is kept apart from the transfer state: it forces IsActive to false and leaves
        /// Progress, errors, description and badge unchanged.
        /// </summary>
        private bool isDismissed = false;

        /// <summary>
        /// Is the GlobalSyncStatusItem dismissed?
        /// </summary>
        public bool IsDismissed
        {
            get
            {
                return isDismissed;
            }
            set
            {
                if (isDismissed == value)
                    return;
                isDismissed = value;
                NotifyPropertyChanged(nameof(IsActive));
                NotifyPropertyChanged(nameof(IsDismissed));
            }
        }

        /// <summary>
        /// Flag set by callers; the getter also reports true whenever ErrorCode has a value, so
        /// clearing this flag does not clear an error held in ErrorCode.
        /// </summary>
        private bool isInError = false;

        /// <summary>
        /// Has any of the tasks got an "error" status?
        /// </summary>
        public virtual bool IsInError
        {
            get { return isInError || ErrorCode.HasValue; }
            set
            {
                if (isInError == value) return;
                isInError = value;
                NotifyPropertyChanged(nameof(IsActive));
                NotifyPropertyChanged(nameof(IsFinished));
                NotifyPropertyChanged(nameof(BadgeSource));
                NotifyPropertyChanged(nameof(Description));
                NotifyPropertyChanged(nameof(IsInError));
            }
        }

        /// <summary>
        /// Returns file name if one upload only, with format otherwise.
        /// </summary>
        public virtual string Title
        {
            get
            {
                // Example: TotalCount 1 with NameIfOneItem "report.pdf" shows "report.pdf";
                // TotalCount 3, or TotalCount 1 with an empty name, formats the resource string
                // with the count.
                if (TotalCount == 1 && !String.IsNullOrEmpty(NameIfOneItem))
                {
                    return NameIfOneItem;
                }
                else
                {
                    return Smart.Format(Properties.Resources.GlobalSyncStatus_AdhocItem_Title, TotalCount);
                }
            }
        }

        /// <summary>
        /// Returns the localized status text of the transfer.
        /// </summary>
        public virtual string Description
        {
            get
            {
                // Three stages are checked in order: error first, then completion, then progress.
                // The extra ErrorCode test matters when an override of IsInError returns false,
                // such as a canceled upload in the subclass: a set code still selects the error
                // text here.
                if (IsInError || ErrorCode.HasValue)
                {
                    // Transfer types share strings in groups: Encryption and MkLink use the upload
                    // text, Remove and Delete the delete text, Decryption and Download the
                    // download text; the two later stages use the same grouping.
                    switch (TransferType)
                    {
                        case TransferGroupState.Types.Type.Encryption:
                        case TransferGroupState.Types.Type.MkLink:
                            return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Error_Upload, TargetName);
                        case TransferGroupState.Types.Type.Wipe:
                            return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Error_PermanentDelete, TargetName);
                        case TransferGroupState.Types.Type.Remove:
                        case TransferGroupState.Types.Type.Delete:
                            return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Error_Delete, TargetName);
                        case TransferGroupState.Types.Type.Restore:
                            return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Error_Restore, TargetName);
                        case TransferGroupState.Types.Type.EmptyTrash:
                            // EmptyTrash uses the same two strings in every stage: one trash is
                            // named by TargetName, several show FinishedCount and TotalCount, e.g.
                            // 2 and 5.
                            if (TotalCount == 1)
                            {
                                return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_EmptyTrash, TargetName);
                            }
                            else
                            {
                                return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_EmptyAllTrashes, FinishedCount, TotalCount);
                            }
                        case TransferGroupState.Types.Type.Move:
                            // A rename passes NameIfOneItem and TargetName, while a plain move
                            // passes only TargetName.
                            if (IsRename)
                            {
                                return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Error_Rename, NameIfOneItem, TargetName);
                            }
                            else
                            {
                                return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Error_Move, TargetName);
                            }                        
                        case TransferGroupState.Types.Type.Decryption:
                        case TransferGroupState.Types.Type.Download:
                            return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Error_Download, TargetName);

                        case TransferGroupState.Types.Type.Copy:
                            return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Error_Copy, TargetName);
                        default:
                            // An unlisted type is logged without awaiting the returned task and
                            // yields an empty description rather than throwing.
                            App.Current.Logger.LogErrorAsync($"IMPORTANT! Unhandled TransferType: {TransferType}");
                            return "";
                    }
                }

                // Reached only without any error, so this strict threshold test gives the same
                // result as IsFinished.
                if (Progress > Consts.ProgressCountsAsFinishedThreshold)
                {
                    switch (TransferType)
                    {
                        case TransferGroupState.Types.Type.Encryption:
                        case TransferGroupState.Types.Type.MkLink:
                            return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Success_Upload, TargetName);
                        case TransferGroupState.Types.Type.Wipe:
                            return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Success_PermanentDelete, TargetName);
                        case TransferGroupState.Types.Type.Remove:
                        case TransferGroupState.Types.Type.Delete:
                            return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Success_Delete, TargetName);
                        case TransferGroupState.Types.Type.Restore:
                            return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Success_Restore, TargetName);
                        case TransferGroupState.Types.Type.EmptyTrash:
                            if (TotalCount == 1)
                            {
                                return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_EmptyTrash, TargetName);
                            }
                            else
                            {
                                return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_EmptyAllTrashes, FinishedCount, TotalCount);
                            }
                        case TransferGroupState.Types.Type.Move:
                            if (IsRename)
                            {
                                return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Success_Rename, NameIfOneItem, TargetName);
                            }
                            else
                            {
                                return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Success_Move, TargetName);
                            }
                        case TransferGroupState.Types.Type.Decryption:
                        case TransferGroupState.Types.Type.Download:
                            return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Success_Download, TargetName);

                        case TransferGroupState.Types.Type.Copy:
                            return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Success_Copy, TargetName);
                        default:
                            App.Current.Logger.LogErrorAsync($"IMPORTANT! Unhandled TransferType: {TransferType}");
                            return "";
                    }                    
                }

                // Neither failed nor past the threshold, so the wording describes the operation as
                // still running.
                switch (TransferType)
                {
                    case TransferGroupState.Types.Type.Encryption:
                    case TransferGroupState.Types.Type.MkLink:
                        return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Progress_Upload, TargetName);
                    case TransferGroupState.Types.Type.Wipe:
                        return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Progress_PermanentDelete, TargetName);
                    case TransferGroupState.Types.Type.Remove:
                    case TransferGroupState.Types.Type.Delete:
                        return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Progress_Delete, TargetName);
                    case TransferGroupState.Types.Type.Restore:
                        return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Progress_Restore, TargetName);
                    case TransferGroupState.Types.Type.EmptyTrash:
                        if (TotalCount == 1)
                        {
                            return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_EmptyTrash, TargetName);
                        }
                        else
                        {
                            return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_EmptyAllTrashes, FinishedCount, TotalCount);
                        }
                    case TransferGroupState.Types.Type.Move:                        
                        if (IsRename)
                        {
                            return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Progress_Rename, NameIfOneItem, TargetName);
                        }
                        else
                        {
                            return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Progress_Move, TargetName);
                        }                        
                    case TransferGroupState.Types.Type.Decryption:
                    case TransferGroupState.Types.Type.Download:
                        return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Progress_Download, TargetName);

                    case TransferGroupState.Types.Type.Copy:
                        return Smart.Format(WinGuiV5.Properties.Resources.GlobalSyncStatus_AdhocDesc_Progress_Copy, TargetName);
                    default:
                        App.Current.Logger.LogErrorAsync($"IMPORTANT! Unhandled TransferType: {TransferType}");
                        return "";
                }
            }

        }

        /// <summary>
        /// Set once at construction; it selects the description strings and badge icons, and in the
        /// subclass the badge animation.
        /// </summary>
        public TransferGroupState.Types.Type TransferType { get; }

        /// <summary>
        /// Only affects Move items, switching Description to the rename strings and the badge to
        /// the rename icon.
        /// </summary>
        public bool IsRename { get; }

        /// <summary>
        /// Icon of an AdHoc represents nets of transfers (uploads, trash emptying).
        /// </summary>
        public virtual ImageSource IconSource
        {
            get
            {
                // Any count other than 1, including 0, shows the multiple-files icon.
                if (TotalCount != 1)
                {
                    // Each read builds a new image through MultiDpiExtension; nothing is cached
                    // between notifications.
                    return new MultiDpiExtension("../Images/newtresoricons/multiple-files.png").MyProvideValue();
                }
                else
                {
                    if (IsDirectoryIfOneItem)
                    {
                        return new MultiDpiExtension("../Images/cloudbrowsericons/folder/folder.png").MyProvideValue();
                    }
                    else
                    {
                        return new MultiDpiExtension("../Images/newtresoricons/single-file.png").MyProvideValue();
                    }
                }
            }
        }

        /// <summary>
        /// Priority: warning on any error or error code, up-to-date when finished, otherwise an
        /// icon for the transfer type; MkLink and any unlisted type get null, which leaves no
        /// badge.
        /// </summary>
        public virtual ImageSource BadgeSource
        {
            get
            {
                // Image creation failures are caught and logged, and null is returned instead of
                // letting the exception reach the binding.
                try
                {
                    if (IsInError || ErrorCode != null)
                    {
                        return new MultiDpiExtension("../Images/badge/globalsyncstatus/warning-13px.png").MyProvideValue();
                    }
                    else if (IsFinished)
                    {
                        return new MultiDpiExtension("../Images/badge/globalsyncstatus/uptodate-13px.png").MyProvideValue();
                    }
                    else
                    {
                        // Wipe and EmptyTrash share the permanent-delete badge, and Move splits on
                        // IsRename between the move and rename badges.
                        switch (TransferType)
                        {
                            case TransferGroupState.Types.Type.Decryption:
                            case TransferGroupState.Types.Type.Download:
                                return new MultiDpiExtension("../Images/badge/globalsyncstatus/download-13px.png").MyProvideValue();
                            case TransferGroupState.Types.Type.Encryption:
                                return new MultiDpiExtension("../Images/badge/globalsyncstatus/upload-13px.png").MyProvideValue();
                            case TransferGroupState.Types.Type.Remove:
                            case TransferGroupState.Types.Type.Delete:
                                return new MultiDpiExtension("../Images/badge/globalsyncstatus/trash-13px.png").MyProvideValue();
                            case TransferGroupState.Types.Type.Restore:
                                return new MultiDpiExtension("../Images/badge/globalsyncstatus/restore-13px.png").MyProvideValue();
                            case TransferGroupState.Types.Type.Wipe:
                            case TransferGroupState.Types.Type.EmptyTrash:
                                return new MultiDpiExtension("../Images/badge/globalsyncstatus/permanent-delete-13px.png").MyProvideValue();
                            case TransferGroupState.Types.Type.Move:
                                if (!IsRename)
                                {
                                    return new MultiDpiExtension("../Images/badge/globalsyncstatus/move-13px.png").MyProvideValue();
                                }
                                else
                                {
                                    return new MultiDpiExtension("../Images/badge/globalsyncstatus/rename-13px.png").MyProvideValue();
                                }
                            case TransferGroupState.Types.Type.Copy:
                                return new MultiDpiExtension("../Images/badge/globalsyncstatus/copy-13px.png").MyProvideValue();
                            default:
                                return null;
                        }
                    }
                }
                catch(Exception ez)
                {
                    App.Current.Logger.LogErrorAsync(nameof(BadgeSource), ez);
                    return null;
                }
            }
        }

        #endregion

        public AdhocSimpleTresorGlobalSyncStatusItemViewModel(IRefreshUpdater iru, Id transferGroupId, TransferGroupState.Types.Type type, int totalCount, bool isRename, string tresorName, string targetFolderName, string nameIfOneItem = "", bool? isDirectoryIfOneItem = null)
        {    
            RefreshUpdater = iru;
            TransferGroupId = transferGroupId;
            TransferType = type;

            IsRename = isRename;
            TresorName = tresorName;
            // Set through the property, so notifications fire for any count other than the initial
            // 1.
            TotalCount = totalCount;
            // A null or empty target name falls back to the tresor name, which descriptions then
            // show as TargetName.
            TargetName = String.IsNullOrEmpty(targetFolderName) ? tresorName : targetFolderName;
            NameIfOneItem = nameIfOneItem;
            // A null isDirectoryIfOneItem is read as false.
            IsDirectoryIfOneItem = isDirectoryIfOneItem == true;
            // The command forwards this item as the parameter to the updater's own DismissCommand,
            // which carries out the removal.
            DismissCommand = new DelegateCommand((obj) => { RefreshUpdater.DismissCommand.Execute(this); });
        }
    }
}

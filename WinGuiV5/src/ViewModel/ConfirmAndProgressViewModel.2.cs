/*
 * View model for a modal dialog that first asks for confirmation and then shows progress for
 * trash, permanent delete, restore, empty-trash, ad hoc download and expired-link removal
 * operations. Every header, warning, button label, progress text and visibility flag is computed
 * on each read from OperationType together with the item counts, names, link type and checkbox
 * state. Each setter raises change notifications for the computed properties that read it, so the
 * bound view refreshes without storing any derived text. The dialog result is handed over through
 * a semaphore: SetResult stores TheResult and releases, and a caller awaiting GetResultAsync
 * resumes only after that release and then reads the stored result.
 */
#region Using Directives

using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

using SmartFormat;

using WinGuiV5.Controls;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.Windows;

#endregion

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Display properties hold no state of their own, so a new property that reads a field must
    /// also be added to the notification lists of that field's setter, or the view will show stale
    /// text.
    /// </summary>
    public class ConfirmAndProgressViewModel :
        ViewModelBase,
        IModalViewModel
    {
        #region Traits

        #region Special

        /// <summary>
        /// Leaves OperationType at the default value of its enum type until a caller assigns it.
        /// </summary>
        public ConfirmAndProgressViewModel()
        {
        }

        internal ConfirmAndProgressViewModel(ConfirmAndProgressOperationType operationType)
        {
            // Assigning through the property rather than the field also raises every dependent
            // notification.
            OperationType = operationType;
        }

        #endregion

        #endregion


        #region Properties

        #region Special

        /// <summary>
        /// The four trash, delete and download types build a sentence from the counts and flags,
        /// then always append the links-will-be-lost sentence; the three expired-link types return
        /// fixed resources. For example MoveToTrash with ItemCount 3, IsDirectoryPresent true and
        /// IsFilePresent false formats the folders wording with 3.
        /// </summary>
        public string DeleteOrTrashWarning
        {
            get {
                switch (OperationType)
                {
                case ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete:
                case ConfirmAndProgressOperationType.MoveToTrash:
                case ConfirmAndProgressOperationType.PermanentDelete:
                case ConfirmAndProgressOperationType.AdHocDownload:
                    string message;
                    // A single item is named rather than counted; a null name is formatted as an
                    // empty string.
                    if (ItemCount == 1) {
                        if( IsPermanentDelete )  {
                           message = Smart.Format(Resources.CloudBrowser_DeletePermanentlyConfirm, ItemNameIfOnlyOneItem ?? ""); 
                        } else {
                           message = Smart.Format(Resources.Trash_MoveToTrashSingle, ItemNameIfOnlyOneItem ?? "");
                        }

                        // Every ASCII hyphen in the formatted single-item text, including any in
                        // the item name, becomes the Unicode minus sign; the multi-item branches
                        // skip this step.
                        message = message.Replace('-', '−');
                    }
                    else if( IsPermanentDelete ) {
                        // The multi-item permanent-delete text is used as is, without the count or
                        // the file and folder flags.
                        message = Resources.DeletePermanentlyConfirmMultiple;
                    }
                    else {
                        // Files wording is the fallback, so it is also chosen when neither
                        // presence flag is set.
                        string format = Resources.Trash_MoveToTrashFiles;
                        if (IsFilePresent && IsDirectoryPresent)
                            format = Resources.Trash_MoveToTrashMixed;
                        else if (IsDirectoryPresent)
                            format = Resources.Trash_MoveToTrashFolders;

                        message = Smart.Format(format, ItemCount);
                    }

                    // A space separates the operation sentence from the appended sentence in all
                    // four of these operation types.
                    message += " ";
                    message += Resources.Trash_LinksWillBeLost;
                    return message;
                case ConfirmAndProgressOperationType.RemoveExpiredLinks:
                    return Resources.RemoveExpiredLinks_Warning;
                case ConfirmAndProgressOperationType.RemoveExpiredLinkToCreateNew:
                    return Resources.RemoveExpiredLink_Warning;
                case ConfirmAndProgressOperationType.RemoveExpiredLink:
                    return Resources.RemoveExpiredLink_Single_Warning;
                default:
                    break;
                }

                // Restore, EmptyTrash and any other unlisted type get no warning text.
                return "";
            }
        }

        public string ExtraWarningDescription
        {
            get {
                switch (OperationType)
                {
                case ConfirmAndProgressOperationType.RemoveExpiredLinks:
                case ConfirmAndProgressOperationType.RemoveExpiredLinkToCreateNew:
                case ConfirmAndProgressOperationType.RemoveExpiredLink:
                    // All three expired-link types share one description, unlike the header and
                    // warning texts, which differ per type.
                    return Resources.RemoveExpiredLinks_WarningDescription;
                default:
                    break;
                }

                return "";
            }
        }
        public bool ExtraWarningDescriptionVisible { get {
            // Lists the same three types as ExtraWarningDescription, so the description is visible
            // exactly when it has text.
            return OperationType == ConfirmAndProgressOperationType.RemoveExpiredLinks ||
                   OperationType == ConfirmAndProgressOperationType.RemoveExpiredLinkToCreateNew ||
                   OperationType == ConfirmAndProgressOperationType.RemoveExpiredLink;
        }}

        public bool IsPermanentDeleteChecked { get{ return _isPermanentDeleteChecked;} set {
            if (_isPermanentDeleteChecked == value) return;

            _isPermanentDeleteChecked = value;
            // Both the button label and the progress wording read the checkbox, so both must
            // refresh when it changes.
            NotifyPropertyChanged(nameof(ApplyButtonText));
            NotifyPropertyChanged(nameof(ProgressText));
            NotifyPropertyChanged(nameof(IsPermanentDeleteChecked));
        }}

        /// <summary>
        /// Nothing in this class assigns the command; it is supplied from outside for the view to
        /// bind.
        /// </summary>
        public ICommand CancelProgressCommand { get{ return _cancelProgressCommand;} set {
            if (Equals(_cancelProgressCommand, value)) return;

            _cancelProgressCommand = value;
            NotifyPropertyChanged(nameof(CancelProgressCommand));
        }}

        /// <summary>
        /// Several branches wrap the single parameter in bold markup with the helper before
        /// formatting, so the name or tresor name stands out. Types not listed in the switch fall
        /// through to an empty header.
        /// </summary>
        public string ModalHeader { get {
            switch (OperationType)
            {
            case ConfirmAndProgressOperationType.Restore:
                return Resources.Trash_RestoreFromTrashHeader;
            case ConfirmAndProgressOperationType.EmptyTrash:
                return Smart.Format(ParamTextBlockHelpers.SurroundOnlyParameterWithBold(Resources.Trash_EmptyTrashHeader), TresorName);
            case ConfirmAndProgressOperationType.AdHocDownload:
                // More than one item shows the count and source folder; one item, and also zero,
                // shows the item name instead.
                if( ItemCount > 1 )
                   return Smart.Format(Resources.AdhocDownload_Modal_Title_MoreThanOneItem, ItemCount, SourceDirectoryName ?? "");
                
                return Smart.Format(Resources.AdhocDownload_Modal_Title_OneItem, ItemNameIfOnlyOneItem ?? "", SourceDirectoryName ?? "");
            case ConfirmAndProgressOperationType.RemoveExpiredLinks:
                if( IsInProgressMode )
                   return Smart.Format(Resources.RemoveExpiredLinks_ProgressTitle, ItemCount);

                return Smart.Format(Resources.RemoveExpiredLinks_BaseTitle, ItemCount);
            case ConfirmAndProgressOperationType.RemoveExpiredLink:
                // TresorLink and FolderLink get their own wording; any other link type, including
                // null, falls through to the file header.
                if (IsInProgressMode) {
                    if (LinkType == LinkTypes.TresorLink)
                        return Smart.Format(ParamTextBlockHelpers.SurroundOnlyParameterWithBold(Resources.RemoveExpiredLink_TresorHeaderProgress), ItemNameIfOnlyOneItem ?? "");
                    else if (LinkType == LinkTypes.FolderLink)
                        return Smart.Format(ParamTextBlockHelpers.SurroundOnlyParameterWithBold(Resources.RemoveExpiredLink_FolderHeaderProgress), ItemNameIfOnlyOneItem ?? "");
                    return Smart.Format(ParamTextBlockHelpers.SurroundOnlyParameterWithBold(Resources.RemoveExpiredLink_FileHeaderProgress), ItemNameIfOnlyOneItem ?? "");
                }

                if (LinkType == LinkTypes.TresorLink)
                    return Smart.Format(ParamTextBlockHelpers.SurroundOnlyParameterWithBold(Resources.RemoveExpiredLink_Remove_TresorHeader), ItemNameIfOnlyOneItem ?? "");
                else if (LinkType == LinkTypes.FolderLink)
                    return Smart.Format(ParamTextBlockHelpers.SurroundOnlyParameterWithBold(Resources.RemoveExpiredLink_Remove_FolderHeader), ItemNameIfOnlyOneItem ?? "");
                return Smart.Format(ParamTextBlockHelpers.SurroundOnlyParameterWithBold(Resources.RemoveExpiredLink_Remove_FileHeader), ItemNameIfOnlyOneItem ?? "");
            case ConfirmAndProgressOperationType.RemoveExpiredLinkToCreateNew:
                // The progress headers are the same resources as for RemoveExpiredLink, but the
                // confirmation headers use different resources.
                if (IsInProgressMode)
                {
                    if (LinkType == LinkTypes.TresorLink)
                        return Smart.Format(ParamTextBlockHelpers.SurroundOnlyParameterWithBold(Resources.RemoveExpiredLink_TresorHeaderProgress), ItemNameIfOnlyOneItem ?? "");
                    else if( LinkType == LinkTypes.FolderLink )
                        return Smart.Format(ParamTextBlockHelpers.SurroundOnlyParameterWithBold(Resources.RemoveExpiredLink_FolderHeaderProgress), ItemNameIfOnlyOneItem ?? "");
                    return Smart.Format(ParamTextBlockHelpers.SurroundOnlyParameterWithBold(Resources.RemoveExpiredLink_FileHeaderProgress), ItemNameIfOnlyOneItem ?? "");
                }
                
                if (LinkType == LinkTypes.TresorLink)
                    return Smart.Format(ParamTextBlockHelpers.SurroundOnlyParameterWithBold(Resources.RemoveExpiredLink_TresorHeader), ItemNameIfOnlyOneItem ?? "");
                else if( LinkType == LinkTypes.FolderLink )
                    return Smart.Format(ParamTextBlockHelpers.SurroundOnlyParameterWithBold(Resources.RemoveExpiredLink_FolderHeader), ItemNameIfOnlyOneItem ?? "");
                return Smart.Format(ParamTextBlockHelpers.SurroundOnlyParameterWithBold(Resources.RemoveExpiredLink_FileHeader), ItemNameIfOnlyOneItem ?? "");
            case ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete:
            case ConfirmAndProgressOperationType.MoveToTrash:
            case ConfirmAndProgressOperationType.PermanentDelete:
                // Order matters: the mixed case is checked first, and a single file or folder with
                // ItemCount 1 falls through to the header with the item name. For example
                // IsFilePresent true, IsDirectoryPresent false and ItemCount 1 formats
                // Trash_DeleteItemHeader with the name.
                if( IsFilePresent && IsDirectoryPresent )
                   return Smart.Format(Resources.Trash_DeleteItemsHeader, ItemCount);
                else if( IsFilePresent && ItemCount > 1 )
                   return Smart.Format(Resources.Trash_DeleteFilesHeader, ItemCount);
                else if( IsDirectoryPresent && ItemCount > 1 )
                   return Smart.Format(Resources.Trash_DeleteFoldersHeader, ItemCount);

                return Smart.Format(Resources.Trash_DeleteItemHeader, ItemNameIfOnlyOneItem ?? "");
            }

            return "";
        }}

        public string ApplyButtonText { get {
            // The expired-link checks come first, so for those types the permanent-delete checkbox
            // has no effect on the label.
            if( OperationType == ConfirmAndProgressOperationType.RemoveExpiredLinkToCreateNew )
                return Resources.RemoveExpiredLink_ContinueToRemove;

            if( OperationType == ConfirmAndProgressOperationType.RemoveExpiredLinks || OperationType == ConfirmAndProgressOperationType.RemoveExpiredLink )
                return Resources.MessageBox_Remove;

            // The button text says permanent delete either when the operation itself is permanent
            // (emptying the trash included) or when the user ticked the checkbox on a trash operation.
            if (IsPermanentDelete || IsEmptyTrash || IsPermanentDeleteChecked)
                return Resources.Trash_PermanentlyDeleteButton;

            return Resources.Trash_MoveToTrashButton;
        }}

        public string PermanentlyDeleteCheckboxText { get {
            // The checkbox label reuses the permanent-delete button resource.
            return Resources.Trash_PermanentlyDeleteButton;
        }}

        public bool IsInProgressMode { get {
            return _isInProgressMode;
        } set {
            if (_isInProgressMode == value) return;

            _isInProgressMode = value;
            // Expired-link headers switch between confirmation and progress wording, so the header
            // must refresh with this flag.
            NotifyPropertyChanged(nameof(ModalHeader));
            NotifyPropertyChanged(nameof(IsInProgressMode));
        }}

        /// <summary>
        /// Only AdHocDownload and RemoveExpiredLinks have a numeric progress text, so only those
        /// two show a determinate bar.
        /// </summary>
        public bool IsProgressIndeterminate { get{ return OperationType != ConfirmAndProgressOperationType.AdHocDownload && 
                                                  OperationType != ConfirmAndProgressOperationType.RemoveExpiredLinks; } }

        public double Progress
        {
            get { return _progress; }
            set
            {
                // Exact double comparison, so even a tiny change in the value raises
                // notifications.
                if (_progress == value) return;

                _progress = value;
                NotifyPropertyChanged(nameof(ProgressText));
                NotifyPropertyChanged(nameof(Progress));
            }
        }


        public string ProgressText
        {
            get
            {
                if( OperationType == ConfirmAndProgressOperationType.RemoveExpiredLinks )
                   return Smart.Format(Resources.RemoveExpiredLinks_Progress, CompletedItemCount, ItemCount);

                if( OperationType == ConfirmAndProgressOperationType.AdHocDownload )
                   return Smart.Format(Resources.AdhocDownload_Modal_Progress, Progress == 0 ? "0" : Progress.ToString("#.##"));
                
                if( OperationType == ConfirmAndProgressOperationType.EmptyTrash )
                   return Resources.Trash_Progress_EmptyTrash;
                
                if( OperationType == ConfirmAndProgressOperationType.Restore )
                   return Resources.Trash_Progress_Restore;

                // For trash-type operations, the wording says permanent delete either when the
                // operation itself is permanent or when the checkbox is ticked.
                if( IsPermanentDelete || IsPermanentDeleteChecked )
                   return Resources.Trash_Progress_DeletePermanently;
                
                return Resources.Trash_Progress_MoveToTrash;
            }
        }
        /// <summary>
        /// The progress text and the remaining text are never shown together.
        /// </summary>
        public bool IsProgressTextVisible { get { return !IsRemainingTextVisible; } }

        public string RemainingText { get {
               // Single expired-link removals show a generic in-progress text instead of a count.
               if( OperationType == ConfirmAndProgressOperationType.RemoveExpiredLinkToCreateNew || OperationType == ConfirmAndProgressOperationType.RemoveExpiredLink )
                   return Resources.Misc_InProgress;

               // Large counts are capped in wording: 600 remaining shows the "more" text with 500.
               if( RemainingItemCount > 500 )
                  return Smart.Format(Resources.SyncStatus_OverallInfoMore, 500);

               // The shown number is one above the remaining count, so 0 remaining shows 1 and 3
               // remaining shows 4.
               return Smart.Format(Resources.SyncStatus_OverallInfo, RemainingItemCount + 1 );
        }}


        public bool IsRemainingTextVisible { get {
            return OperationType == ConfirmAndProgressOperationType.AdHocDownload || 
                   OperationType == ConfirmAndProgressOperationType.RemoveExpiredLinkToCreateNew ||
                   OperationType == ConfirmAndProgressOperationType.RemoveExpiredLink;
        }}

        public int ItemCount
        {
            get { return _itemCount; }
            set
            {
                if (_itemCount == value) return;

                _itemCount = value;
                // Warning, header and progress text all format the count, so all three refresh
                // with it.
                NotifyPropertyChanged(nameof(DeleteOrTrashWarning));
                NotifyPropertyChanged(nameof(ModalHeader));
                NotifyPropertyChanged(nameof(ProgressText));
                NotifyPropertyChanged(nameof(ItemCount));
            }
        }

        /// <summary>
        /// Read only by the RemoveExpiredLinks progress text.
        /// </summary>
        public ulong CompletedItemCount
        {
            get { return _completedItemCount; }
            set
            {
                if (_completedItemCount == value) return;

                _completedItemCount = value;
                NotifyPropertyChanged(nameof(ProgressText));
                NotifyPropertyChanged(nameof(CompletedItemCount));
            }
        }

        /// <summary>
        /// Read only by RemainingText, so it raises no other text notifications.
        /// </summary>
        public ulong RemainingItemCount
        {
            get { return _remainingItemCount; }
            set
            {
                if (_remainingItemCount == value) return;

                _remainingItemCount = value;
                NotifyPropertyChanged(nameof(RemainingText));
                NotifyPropertyChanged(nameof(RemainingItemCount));
            }
        }

        /// <summary>
        /// Together with IsDirectoryPresent, picks the files, folders or mixed wording of the
        /// header and the warning.
        /// </summary>
        public bool IsFilePresent
        {
            get { return _isFilePresent; }
            set
            {
                if (_isFilePresent == value) return;

                _isFilePresent = value;
                NotifyPropertyChanged(nameof(DeleteOrTrashWarning));
                NotifyPropertyChanged(nameof(ModalHeader));
                NotifyPropertyChanged(nameof(IsFilePresent));
            }
        }

        public bool IsDirectoryPresent
        {
            get { return _isDirectoryPresent; }
            set
            {
                if (_isDirectoryPresent == value) return;

                _isDirectoryPresent = value;
                NotifyPropertyChanged(nameof(DeleteOrTrashWarning));
                NotifyPropertyChanged(nameof(ModalHeader));
                NotifyPropertyChanged(nameof(IsDirectoryPresent));
            }
        }

        public string ItemNameIfOnlyOneItem
        {
            get { return _itemNameIfOnlyOneItem; }
            set
            {
                // Ordinal comparison treats null and the empty string as different, so switching
                // between them still raises notifications.
                if (string.Equals(_itemNameIfOnlyOneItem, value, StringComparison.Ordinal)) return;

                _itemNameIfOnlyOneItem = value;
                NotifyPropertyChanged(nameof(DeleteOrTrashWarning));
                NotifyPropertyChanged(nameof(ModalHeader));
                NotifyPropertyChanged(nameof(ItemNameIfOnlyOneItem));
            }
        }

        public string SourceDirectoryName
        {
            get
            {
                return _sourceDirectoryName;
            }
            set
            {
                if (string.Equals(_sourceDirectoryName, value, StringComparison.Ordinal)) return;

                _sourceDirectoryName = value;
                NotifyPropertyChanged(nameof(ModalHeader));
                NotifyPropertyChanged(nameof(SourceDirectoryName));
            }
        }

        /// <summary>
        /// Starts as an empty string, unlike the other string fields, which start as null.
        /// </summary>
        string _tresorName = "";

        public string TresorName { get {
            return _tresorName;
        } set {
            if (string.Equals(_tresorName, value, StringComparison.Ordinal)) return;

            _tresorName = value;
            NotifyPropertyChanged(nameof(ModalHeader));
            NotifyPropertyChanged(nameof(TresorName));
        }}

        /// <summary>
        /// Almost every computed property reads the operation type, so this setter notifies all of
        /// them; a new property that depends on the type has to be added to this list.
        /// </summary>
        internal ConfirmAndProgressOperationType OperationType
        {
            get { return _operationType; }
            set
            {
                if (_operationType == value) return;

                _operationType = value;
                NotifyPropertyChanged(nameof(DeleteOrTrashWarning));
                NotifyPropertyChanged(nameof(ExtraWarningDescription));
                NotifyPropertyChanged(nameof(ExtraWarningDescriptionVisible));
                NotifyPropertyChanged(nameof(ModalHeader));
                NotifyPropertyChanged(nameof(ApplyButtonText));
                NotifyPropertyChanged(nameof(IsProgressIndeterminate));
                NotifyPropertyChanged(nameof(ProgressText));
                NotifyPropertyChanged(nameof(RemainingText));
                NotifyPropertyChanged(nameof(IsRemainingTextVisible));
                NotifyPropertyChanged(nameof(IsProgressTextVisible));
                NotifyPropertyChanged(nameof(IsRestore));
                NotifyPropertyChanged(nameof(IsEmptyTrash));
                NotifyPropertyChanged(nameof(IsMoveToTrash));
                NotifyPropertyChanged(nameof(IsPermanentDelete));
                NotifyPropertyChanged(nameof(IsDeleteOrTrash));
                NotifyPropertyChanged(nameof(IsDeletePermanentlyVisible));
                NotifyPropertyChanged(nameof(OperationType));
            }
        }

        public bool IsRestore { get { return OperationType == ConfirmAndProgressOperationType.Restore; } }

        public bool IsEmptyTrash { get { return OperationType == ConfirmAndProgressOperationType.EmptyTrash; } }

        /// <summary>
        /// Nullable Equals treats two nulls as equal, so setting null again raises nothing.
        /// </summary>
        public LinkTypes? LinkType
        {
            get { return _linkType; }
            set
            {
                if ((_linkType).Equals(value)) return;

                _linkType = value;
                NotifyPropertyChanged(nameof(ModalHeader));
                NotifyPropertyChanged(nameof(LinkType));
            }
        }

        /// <summary>
        /// MoveToTrashOrPermanentDelete counts as neither, since IsMoveToTrash and
        /// IsPermanentDelete each match one exact type.
        /// </summary>
        public bool IsDeleteOrTrash { get { return IsMoveToTrash || IsPermanentDelete; } }

        public bool IsMoveToTrash { get{ return OperationType == ConfirmAndProgressOperationType.MoveToTrash; }}

        public bool IsPermanentDelete { get{ return OperationType == ConfirmAndProgressOperationType.PermanentDelete; }}

        /// <summary>
        /// The permanent-delete checkbox is offered only where moving to trash is possible;
        /// PermanentDelete itself hides it.
        /// </summary>
        public bool IsDeletePermanentlyVisible { get{ return OperationType == ConfirmAndProgressOperationType.MoveToTrash ||
                                                        OperationType == ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete; }}

        /// <summary>
        /// Written by SetResult before the semaphore is released, so the awaiter reads the result
        /// it was woken for.
        /// </summary>
        public ModalDialogResult TheResult
        {
            get
            {
                return _theResult;
            }
            set
            {
                if (_theResult == value) return;

                _theResult = value;
                NotifyPropertyChanged(nameof(TheResult));
            }
        }


        /// <summary>
        /// Stored and announced only; this class never invokes the callback.
        /// </summary>
        public Action<ModalDialogResult> CloseDialog
        {
            get
            {
                return _closeDialog;
            }
            set
            {
                if (Equals(_closeDialog, value)) return;

                _closeDialog = value;
                NotifyPropertyChanged(nameof(CloseDialog));
            }
        }

        #endregion

        #endregion


        #region Helpers

        /// <summary>
        /// The semaphore holds at most one release, so a second Release without a wait in between
        /// throws. With ignore true, any exception from Release is swallowed; otherwise it
        /// propagates to the caller, after TheResult has already been overwritten.
        /// </summary>
        internal void SetResult(ModalDialogResult res, bool ignore = false)
        {
            TheResult = res;
            if( ignore ) {
                try {
                    _resultReporter.Release();
                } catch {}
            } else {
                _resultReporter.Release();
            }
        }
        /// <summary>
        /// The wait consumes the single release, so a second call blocks until SetResult is called
        /// again.
        /// </summary>
        public async Task<ModalDialogResult> GetResultAsync()
        {
            await _resultReporter.WaitAsync();
            return TheResult;
        }
        #endregion


        /// <summary>
        /// Starts at zero with a maximum of one, so GetResultAsync waits until SetResult releases.
        /// </summary>
        readonly SemaphoreSlim _resultReporter = new SemaphoreSlim(0, 1);

        bool _isPermanentDeleteChecked;
        ICommand _cancelProgressCommand;
        bool _isInProgressMode;
        double _progress;
        int _itemCount;
        ulong _completedItemCount;
        ulong _remainingItemCount;
        bool _isFilePresent;
        bool _isDirectoryPresent;
        string _itemNameIfOnlyOneItem;
        string _sourceDirectoryName;
        ConfirmAndProgressOperationType _operationType;
        LinkTypes? _linkType;
        ModalDialogResult _theResult;
        Action<ModalDialogResult> _closeDialog;
    }
}

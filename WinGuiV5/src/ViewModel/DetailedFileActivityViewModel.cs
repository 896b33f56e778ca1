/*
 * Backs one file entry on an activity wall: it turns one file activity from an activity group into
 * notifying properties, a formatted description and an icon overlay. The constructor copies the
 * activity's path, version, id, date and file type into properties, then calls UpdateGroup, which
 * stores the group and recomputes the description and overlay. The description is chosen along
 * three axes: group member row or headline row, current user or someone else (IsYou), and resolved
 * or unresolved (Unresolved). Four commands forward to the host's commands of the same name,
 * passing this view model as the parameter. Host must be assigned before any description is built,
 * because IsYou reads the host's current user email.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Controls;
using WinGuiV5.Data.FormattableText;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using static Zenlavo.AsyncApi.Messages.ActivityGroup.Types;
using Types = Zenlavo.AsyncApi.Messages.ActivityGroup.Types;

namespace WinGuiV5.ViewModel
{
    public class DetailedFileActivityViewModel : ActivityOccurenceViewModel
    {
        /// <summary>
        /// Activity this entry describes. The constructor tolerates a null activity by falling back
        /// to defaults, but IsUpdatedViaLink, the uploader text and the FileAccept branches read
        /// it, and the FileAccept branches throw ArgumentNullException when it is null.
        /// </summary>
        private readonly ActivityGroup.Types.Activity action;
        public string FileRelPath { get; }

        /// <summary>
        /// Each settable property below raises its change notification only when the stored value
        /// really changes, so re-assigning the same value causes no UI refresh.
        /// </summary>
        private ulong fileVersion;
        public ulong FileVersion
        {
            get { return fileVersion; }
            set
            {
                if (fileVersion == value) return;
                fileVersion = value;
                this.NotifyPropertyChanged();
            }
        }

        private string fileId;
        public string FileId
        {
            get { return fileId; }
            set
            {
                // Ordinal comparison, so ids differing only in letter case count as different and
                // do raise a notification.
                if (string.Equals(fileId, value, StringComparison.Ordinal)) return;
                fileId = value;
                this.NotifyPropertyChanged();
            }
        }

        private KnownFileTypes fileType;
        public KnownFileTypes FileType
        {
            get { return fileType; }
            set
            {
                if (fileType == value) return;
                fileType = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Always false here; when overridden to true, GetFileDescription switches to the
        /// unresolved templates, which never include the file name.
        /// </summary>
        public virtual bool Unresolved { get { return false; } }

        private ICommand openLocationCommand;
        public ICommand OpenLocationCommand
        {
            get { return openLocationCommand; }
            set
            {
                if (Equals(openLocationCommand, value))
                    return;

                openLocationCommand = value;
                this.NotifyPropertyChanged();
            }
        }

        private ICommand downloadFileCommand;
        public ICommand DownloadFileCommand
        {
            get { return downloadFileCommand; }
            set
            {
                if (Equals(downloadFileCommand, value))
                    return;

                downloadFileCommand = value;
                this.NotifyPropertyChanged();
            }
        }
        private ICommand openInExplorerCommand;
        public ICommand OpenInExplorerCommand
        {
            get { return openInExplorerCommand; }
            set
            {
                if (Equals(openInExplorerCommand, value))
                    return;
                openInExplorerCommand = value;
                this.NotifyPropertyChanged();
            }
        }
        private ICommand openWithDriveCommand;
        public ICommand OpenWithDriveCommand
        {
            get { return openWithDriveCommand; }
            set
            {
                if (Equals(openWithDriveCommand, value))
                    return;
                openWithDriveCommand = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Null when the entry has no local tresor path; the constructor derives IsSyncedTresor and
        /// CanBeNavigatedToFile from that null check.
        /// </summary>
        private string tresorFullPath;
        public string TresorFullPath
        {
            get { return tresorFullPath; }
            set
            {
                if (string.Equals(tresorFullPath, value, StringComparison.Ordinal)) return;
                tresorFullPath = value;
                this.NotifyPropertyChanged();
            }
        }

        private bool canBeNavigatedToFile;

        public bool CanBeNavigatedToFile
        {
            get { return canBeNavigatedToFile; }
            set
            {
                if (canBeNavigatedToFile == value) return;
                canBeNavigatedToFile = value;
                this.NotifyPropertyChanged();
            }
        }

        private bool isSyncedTresor;

        public bool IsSyncedTresor
        {
            get { return isSyncedTresor; }

            set
            {
                if (isSyncedTresor == value) return;
                isSyncedTresor = value;
                // IsDfoOpen is computed from IsSyncedTresor, so bindings to it are told to refresh
                // whenever this value flips.
                this.NotifyPropertyChanged(nameof(IsDfoOpen));
                this.NotifyPropertyChanged();
            }
        }

        public bool IsDfoOpen
        {
            // True only when WebDavUiHandler.DfoAvailable is true and the entry is not a synced
            // tresor; it has no backing field and is re-evaluated on each read.
            get { return WebDavUiHandler.DfoAvailable && !IsSyncedTresor; }
        }

        private IActivityWallViewModel host;
        internal IActivityWallViewModel Host
        {
            get { return host; }

            set
            {
                // IsYou and ModifierUserNameGui both read Host.CurrentUserEmail, so replacing the
                // host notifies them along with Host itself.
                if (Equals(host, value)) return;
                host = value;
                this.NotifyPropertyChanged(nameof(IsYou));
                this.NotifyPropertyChanged(nameof(ModifierUserNameGui));
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Case-insensitive comparison through ToLower on both sides, so emails that differ only in
        /// letter case match. Host, its CurrentUserEmail and ModifierUserEmail must all be non-null
        /// when this is read.
        /// </summary>
        public bool IsYou { get { return Host.CurrentUserEmail.ToLower().Equals(ModifierUserEmail.ToLower()); } }
        /// <summary>
        /// Shows the localized "you" text instead of the modifier's name when the modifier is the
        /// current user; the unresolved-by-other templates receive this value.
        /// </summary>
        public string ModifierUserNameGui { get { return IsYou ? Resources.Misc_You : ModifierUserName; } }

        public bool IsTrashed
        {
            get
            {
                // Reads the trash flag of the group's first event; yields false when there is no
                // first event.
                return GroupData.GetFirstEvent()?.IsObjectInTrash ?? false;
            }
        }

        private ActivityWallIconTypes fileOverlay;
        /// <summary>
        /// Set only through UpdateGroup from GetIconType, so it follows the group's action rather
        /// than the single activity's.
        /// </summary>
        public override ActivityWallIconTypes FileOverlay
        {
            get { return fileOverlay; }
            protected set
            {
                if (fileOverlay == value) return;
                fileOverlay = value;
                this.NotifyPropertyChanged();
            }
        }

        private string FileName
        {
            // Derived from FileRelPath on every read rather than stored, so it always matches the
            // current relative path.
            get { return MyPath.GetFileName(FileRelPath); }
        }

        public bool IsUpdatedViaLink
        {
            // True when the activity carries a non-empty LiveLinkDatabaseId; the update and
            // promote branches then pick the ViaLink template variants.
            get { return !string.IsNullOrEmpty(action.LiveLinkDatabaseId); }
        }

        /// <summary>
        /// Host is assigned first because GetFileDescription, reached through UpdateGroup at the
        /// end, reads IsYou. A null onlyAction leaves path and id null, version 0 and the date at
        /// DateTime.MinValue.
        /// </summary>
        internal DetailedFileActivityViewModel(string tresorFullPath, IActivityWallViewModel host, Zenlavo.AsyncApi.Messages.ActivityGroup group, Id groupId, Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Activity onlyAction, bool isGroupMemberItem)
            : base(group, groupId, isGroupMemberItem)
        {
            Host = host;
            action = onlyAction;
            TresorFullPath = tresorFullPath;
            // Both flags are true exactly when a tresor path was supplied.
            IsSyncedTresor = tresorFullPath != null;
            CanBeNavigatedToFile = tresorFullPath != null;
            FileRelPath = onlyAction?.ObjectPath;
            FileVersion = onlyAction?.FileVersion ?? 0;
            FileId = onlyAction?.ObjectId;
            Timestamp = onlyAction != null ? onlyAction.Date.ToDateTime() : DateTime.MinValue;
            // Buckets the same activity date into a time frame; with no activity,
            // DateTime.MinValue is bucketed.
            TimeFrameValue = RecentsViewModel.GetTimeFrame(onlyAction != null ? onlyAction.Date.ToDateTime() : DateTime.MinValue);
            // An empty path is passed when there is no activity, so the extension lookup never
            // receives null.
            FileType = CommonUtils.ConvertToFileType(CommonUtils.GetTrueExtension(onlyAction?.ObjectPath ?? string.Empty));
            // Runs last, after every field it reads (Host, action, FileRelPath) is set, so the
            // first description and overlay are computed from complete data.
            UpdateGroup(GroupData);

            // Each lambda reads Host when it runs rather than when it is created, so a later Host
            // change is honored; the command parameter is ignored and this view model is passed
            // instead.
            OpenLocationCommand = new DelegateCommand(a => { Host.OpenLocationCommand.Execute(this); });
            DownloadFileCommand = new DelegateCommand(a => { Host.DownloadFileCommand.Execute(this); });
            OpenInExplorerCommand = new DelegateCommand(a => { Host.OpenInExplorerCommand.Execute(this); });
            OpenWithDriveCommand = new DelegateCommand(a => { Host.OpenWithDriveCommand.Execute(this); });
        }

        private string fileDescriptionGui;
        public string FileDescriptionGui
        {
            get { return fileDescriptionGui; }
            private set
            {
                if (string.Equals(fileDescriptionGui, value, StringComparison.Ordinal)) return;
                fileDescriptionGui = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Unwraps the protobuf message and reuses the private overload, so both entry points
        /// follow the same update order.
        /// </summary>
        public override void UpdateGroup(ProtoWrapper<ActivityGroup> group)
        {
            UpdateGroup(group.Proto);
        }

        /// <summary>
        /// GroupData must be stored before the other two steps because both GetFileDescription and
        /// GetIconType read it.
        /// </summary>
        private void UpdateGroup(ActivityGroup group)
        {
            GroupData = group;
            FileDescriptionGui = GetFileDescription();
            FileOverlay = GetIconType();
        }

        /// <summary>
        /// Maps the group's action, not the single activity's, to an overlay icon. Actions not
        /// listed, FileCopy among them, fall back to Edited. For example, FileTrashMove gives
        /// MovedToTrash, while FileRemove and FileTrash both give Deleted.
        /// </summary>
        private ActivityWallIconTypes GetIconType()
        {
            switch (GroupData.Action)
            {
                case Types.Action.FileRemove:
                case Types.Action.FileTrash:
                    return ActivityWallIconTypes.Deleted;

                case Types.Action.FileUpdate:
                case Types.Action.FilePromote:
                    return ActivityWallIconTypes.Edited;

                case Types.Action.FileMove:
                    return ActivityWallIconTypes.Moved;

                case Types.Action.FileRename:
                    return ActivityWallIconTypes.Renamed;

                case Types.Action.FileAdd:
                case Types.Action.FileAlter:
                    return ActivityWallIconTypes.Added;

                case Types.Action.FileTrashRestore:
                    return ActivityWallIconTypes.MovedFromTrash;

                case Types.Action.FileTrashMove:
                    return ActivityWallIconTypes.MovedToTrash;

                case Types.Action.FileAccept:
                case Types.Action.FileReject:
                case Types.Action.FileChunkUploadStarted:
                case Types.Action.FileChunkUploadFinished:
                    return ActivityWallIconTypes.FileRequest;

                default:
                    return ActivityWallIconTypes.Edited;
            }
        }

        /// <summary>
        /// Builds the rich text pieces: the description is always first; headline rows also get a
        /// ", " separator and a timestamp element, while group member rows show the description
        /// alone.
        /// </summary>
        protected override IEnumerable<TextElement> GetTextElements()
        {
            List<TextElement> texts = new List<TextElement> { new FormattableTextElement(GetFileDescription()) };
            if (!IsGroupMemberItem)
            {
                texts.Add(new PlainTextElement(", "));
                texts.Add(GetTimestampTextElement(Timestamp));
            }
            return texts;
        }

        /// <summary>
        /// Example: a headline row (not a group member) whose modifier is the current user, with
        /// Unresolved false, uses GetDescriptionResolvedByYou(FileName). Group member rows skip the
        /// you/other and resolved/unresolved choice entirely.
        /// </summary>
        private string GetFileDescription()
        {
            if (IsGroupMemberItem)
                return GetGroupMemberDescription();

            return IsYou
                ? Unresolved ? GetDescriptionUnresolvedByYou() : GetDescriptionResolvedByYou(FileName)
                : Unresolved ? GetDescriptionUnresolvedByOther() : GetDescriptionResolvedByOther(FileName);
        }

        /// <summary>
        /// Shows the full relative path in blue rather than only the file name. Only when the
        /// group's action is FileAccept is the uploader line appended, using the verified or
        /// unverified template and passing UploaderEmail as a property of an anonymous object.
        /// </summary>
        protected virtual string GetGroupMemberDescription()
        {
            var text = FileRelPath.SurroundWithBlue();
            if (GroupData.Action != Types.Action.FileAccept) return text;

            text += " ";
            text += action.IsUploaderVerified
                ? Resources.ActivityWall_File_Uploader.FormatSmart(new { action.UploaderEmail })
                : Resources.ActivityWall_File_UnverifiedUploader.FormatSmart(new { action.UploaderEmail });
            return text;
        }

        /// <summary>
        /// Returns fixed resource texts without placeholders, since an unresolved entry has no file
        /// name to insert; actions not listed, such as FileChunkUploadStarted, give the
        /// unknown-file text.
        /// </summary>
        private string GetDescriptionUnresolvedByYou()
        {
            switch (ActivityActionType)
            {
                case Types.Action.FileAdd:
                case Types.Action.FileAlter:
                    return Resources.ActivityWall_File_Added_Unresolved_You;

                case Types.Action.FileUpdate:
                case Types.Action.FilePromote:
                    if (IsUpdatedViaLink) return Resources.ActivityWall_File_Edited_Unresolved_You_ViaLink;
                    return Resources.ActivityWall_File_Edited_Unresolved_You;

                case Types.Action.FileRemove:
                case Types.Action.FileTrash:
                    return Resources.ActivityWall_File_Deleted_Unresolved_You;

                case Types.Action.FileCopy:
                    return Resources.ActivityWall_File_Copied_Unresolved_You;

                case Types.Action.FileMove:
                    return Resources.ActivityWall_File_Moved_Unresolved_You;

                case Types.Action.FileRename:
                    return Resources.ActivityWall_File_Renamed_Unresolved_You;

                case Types.Action.FileTrashMove:
                    return Resources.ActivityWall_File_MovedToTrash_Unresolved_You;

                case Types.Action.FileTrashRestore:
                    return Resources.ActivityWall_File_RestoreFromTrash_Unresolved_You;

                case Types.Action.FileAccept:
                    return Resources.ActivityWall_File_FileAccept_Unresolved_You;

                default:
                    return Resources.Activity_File_Unknown;
            }
        }

        /// <summary>
        /// The file name is argument 0; for most actions the template is rewritten so only that
        /// parameter is highlighted, while the edited templates are formatted without highlighting.
        /// </summary>
        private string GetDescriptionResolvedByYou(string fileName)
        {
            switch (ActivityActionType)
            {
                case Types.Action.FileAdd:
                case Types.Action.FileAlter:
                    return Smart.Format(Resources.ActivityWall_File_Added_You.SurroundOnlyParameterWithZenlavoBlue(), fileName);

                case Types.Action.FileUpdate:
                case Types.Action.FilePromote:
                    if (IsUpdatedViaLink) return Smart.Format(Resources.ActivityWall_File_Edited_You_ViaLink, fileName);
                    return Smart.Format(Resources.ActivityWall_File_Edited_You, fileName);

                case Types.Action.FileRemove:
                case Types.Action.FileTrash:
                    return Smart.Format(Resources.ActivityWall_File_Deleted_You.SurroundOnlyParameterWithZenlavoBlue(), fileName);

                case Types.Action.FileCopy:
                    return Smart.Format(Resources.ActivityWall_File_Copied_You.SurroundOnlyParameterWithZenlavoBlue(), fileName);

                case Types.Action.FileMove:
                    return Smart.Format(Resources.ActivityWall_File_Moved_You.SurroundOnlyParameterWithZenlavoBlue(), fileName);

                case Types.Action.FileRename:
                    return Smart.Format(Resources.ActivityWall_File_Renamed_You.SurroundOnlyParameterWithZenlavoBlue(), fileName);

                case Types.Action.FileTrashMove:
                    return Smart.Format(Resources.ActivityWall_File_MovedToTrash_You.SurroundOnlyParameterWithZenlavoBlue(), fileName);

                case Types.Action.FileTrashRestore:
                    return Smart.Format(Resources.ActivityWall_File_RestoredFromTrash_You.SurroundOnlyParameterWithZenlavoBlue(), fileName);

                case Types.Action.FileAccept:
                    // FileAccept needs the uploader fields of the activity, so a missing activity
                    // is rejected here rather than dereferenced.
                    if (action == null)
                        throw new ArgumentNullException(nameof(action));

                    // With no uploader email, the simpler template is used and the file name is
                    // set in bold instead of blue.
                    if (string.IsNullOrEmpty(action.UploaderEmail))
                        return Smart.Format(Resources.ActivityWall_File_FileAccept_You.SurroundOnlyParameterWithBold(), fileName);

                    // Here the uploader email is argument 1 and only argument 0, the file name, is
                    // highlighted; the verified flag selects between the two uploader wordings.
                    return action.IsUploaderVerified
                        ? Smart.Format(
                            Resources.ActivityWall_File_FileAccept_You_Uploader.SurroundIndexedParameterWithZenlavoBlue(0), fileName, action.UploaderEmail)
                        : Smart.Format(
                            Resources.ActivityWall_File_FileAccept_You_UnverifiedUploader.SurroundIndexedParameterWithZenlavoBlue(0), fileName, action.UploaderEmail);

                default:
                    // For other actions the bare file name is shown, or the unknown-file text when
                    // the path yielded an empty name.
                    return string.IsNullOrEmpty(fileName) ? Resources.Activity_File_Unknown : fileName;
            }
        }

        /// <summary>
        /// Only the modifier's display name is filled in as argument 0; no file name appears in
        /// these texts.
        /// </summary>
        private string GetDescriptionUnresolvedByOther()
        {
            switch (ActivityActionType)
            {
                case Types.Action.FileAdd:
                case Types.Action.FileAlter:
                    return Smart.Format(Resources.ActivityWall_File_Added_Unresolved, ModifierUserNameGui);

                case Types.Action.FileUpdate:
                case Types.Action.FilePromote:
                    if (IsUpdatedViaLink) return Smart.Format(Resources.ActivityWall_File_Edited_Unresolved_ViaLink, ModifierUserNameGui);
                    return Smart.Format(Resources.ActivityWall_File_Edited_Unresolved, ModifierUserNameGui);

                case Types.Action.FileRemove:
                case Types.Action.FileTrash:
                    return Smart.Format(Resources.ActivityWall_File_Deleted_Unresolved, ModifierUserNameGui);

                case Types.Action.FileCopy:
                    return Smart.Format(Resources.ActivityWall_File_Copied_Unresolved, ModifierUserNameGui);

                case Types.Action.FileMove:
                    return Smart.Format(Resources.ActivityWall_File_Moved_Unresolved, ModifierUserNameGui);

                case Types.Action.FileRename:
                    return Smart.Format(Resources.ActivityWall_File_Renamed_Unresolved, ModifierUserNameGui);

                case Types.Action.FileTrashMove:
                    return Smart.Format(Resources.ActivityWall_File_MoveToTrash_Unresolved, ModifierUserNameGui);

                case Types.Action.FileTrashRestore:
                    return Smart.Format(Resources.ActivityWall_File_RestoreFromTrash_Unresolved, ModifierUserNameGui);

                case Types.Action.FileAccept:
                    return Smart.Format(Resources.ActivityWall_File_FileAccept_Unresolved, ModifierUserNameGui);

                default:
                    return Resources.Activity_File_Unknown;
            }
        }

        /// <summary>
        /// Argument 0 is the modifier's display name and argument 1 the file name; index 1 is
        /// highlighted in every branch except the two edited templates.
        /// </summary>
        private string GetDescriptionResolvedByOther(string fileName)
        {
            switch (ActivityActionType)
            {
                case Types.Action.FileAdd:
                case Types.Action.FileAlter:
                    return Smart.Format(Resources.ActivityWall_File_Added.SurroundIndexedParameterWithZenlavoBlue(1), ModifierUserNameGui, fileName);

                case Types.Action.FileUpdate:
                case Types.Action.FilePromote:
                    if (IsUpdatedViaLink)
                        return Smart.Format(Resources.ActivityWall_File_Edited_ViaLink, ModifierUserNameGui, fileName);
                    return Smart.Format(Resources.ActivityWall_File_Edited, ModifierUserNameGui, fileName);

                case Types.Action.FileRemove:
                case Types.Action.FileTrash:
                    return Smart.Format(Resources.ActivityWall_File_Deleted.SurroundIndexedParameterWithZenlavoBlue(1), ModifierUserNameGui, fileName);

                case Types.Action.FileCopy:
                    return Smart.Format(Resources.ActivityWall_File_Copied.SurroundIndexedParameterWithZenlavoBlue(1), ModifierUserNameGui, fileName);

                case Types.Action.FileMove:
                    return Smart.Format(Resources.ActivityWall_File_Moved.SurroundIndexedParameterWithZenlavoBlue(1), ModifierUserNameGui, fileName);

                case Types.Action.FileRename:
                    return Smart.Format(Resources.ActivityWall_File_Renamed.SurroundIndexedParameterWithZenlavoBlue(1), ModifierUserNameGui, fileName);

                case Types.Action.FileTrashRestore:
                    return Smart.Format(Resources.ActivityWall_File_RestoreFromTrash.SurroundIndexedParameterWithZenlavoBlue(1), ModifierUserNameGui, fileName);

                case Types.Action.FileTrashMove:
                    return Smart.Format(Resources.ActivityWall_File_MovedToTrash.SurroundIndexedParameterWithZenlavoBlue(1), ModifierUserNameGui, fileName);

                case Types.Action.FileAccept:
                    if (action == null)
                        throw new ArgumentNullException(nameof(action));

                    // Without an uploader email the two-argument accept template is used;
                    // otherwise the uploader email is added as argument 2 and the verified flag
                    // picks the wording.
                    if (string.IsNullOrEmpty(action.UploaderEmail))
                        return Smart.Format(Resources.ActivityWall_File_FileAccept.SurroundIndexedParameterWithZenlavoBlue(1), ModifierUserNameGui, fileName);

                    return action.IsUploaderVerified
                        ? Smart.Format(Resources.ActivityWall_File_FileAccept_Uploader.SurroundIndexedParameterWithZenlavoBlue(1), ModifierUserNameGui, fileName, action.UploaderEmail)
                        : Smart.Format(Resources.ActivityWall_File_FileAccept_UnverifiedUploader.SurroundIndexedParameterWithZenlavoBlue(1), ModifierUserNameGui, fileName, action.UploaderEmail);

                default:
                    // Same fallback as the resolved-by-you case: the file name, or the
                    // unknown-file text when it is empty.
                    return string.IsNullOrEmpty(fileName) ? Resources.Activity_File_Unknown : fileName;
            }
        }

        /// <summary>
        /// Forwards to the host's open-location command with this view model as the parameter; the
        /// incoming parameter is ignored.
        /// </summary>
        private void OpenLocationExecute(object parameter)
        {
            Host.OpenLocationCommand.Execute(this);
        }

        /// <summary>
        /// Forwards to the host's download command with this view model as the parameter.
        /// </summary>
        private void DownloadFileExecute(object parameter)
        {
            Host.DownloadFileCommand.Execute(this);
        }

        /// <summary>
        /// Forwards to the host's open-in-explorer command with this view model as the parameter.
        /// </summary>
        private void OpenInExplorerExecute(object parameter)
        {
            Host.OpenInExplorerCommand.Execute(this);
        }
        /// <summary>
        /// Forwards to the host's open-with-drive command with this view model as the parameter.
        /// </summary>
        private void OpenWithDriveExecute(object parameter)
        {
            Host.OpenWithDriveCommand.Execute(this);
        }
    }
}

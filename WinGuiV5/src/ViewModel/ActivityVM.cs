/*
 * Builds the view models behind activity-wall entries from an ActivityGroup message and its Id,
 * which are handed to the ActivityOccurenceViewModel base. The file-activity model keeps a
 * back-reference to an ActivityWallViewModel host. The host's current user email decides whether
 * the actor is shown as "you", and the host's commands receive every per-item command, with the
 * item itself as the parameter. Its description property picks and formats a localized sentence
 * from three inputs: the action type, whether the modifier is the current user, and whether the
 * item is unresolved. The invitation-link model describes link actions the same way but stores the
 * current user's email itself. Both replace their group data through UpdateGroup and raise a
 * change notification for it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Controls;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using Action = Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action;
using Resources = WinGuiV5.Properties.Resources;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// View model for one file activity on the wall; the host passed to the constructor supplies
    /// the current user and carries out every command.
    /// </summary>
    public class DetailedFileActivityViewModel : ActivityOccurenceViewModel
    {
        #region file-description

        /// <summary>
        /// relativní cesta v trezoru
        /// </summary>
        public string FileRelPath
        {
            // Paths are compared ordinally, so a change only in letter case still counts as new
            // and raises notifications.
            get { return _fileRelPath; }
            set
            {
                if (string.Equals(_fileRelPath, value, StringComparison.Ordinal)) return;
                _fileRelPath = value;
                // The description is raised before the path itself because FileDescription_GUI
                // derives the shown file name from this path.
                NotifyPropertyChanged("FileDescription_GUI");
                NotifyPropertyChanged("FileRelPath");
            }
        }

        /// <summary>
        /// Only stored and announced here; none of the text or icon logic below reads it.
        /// </summary>
        public KnownFileTypes FileType
        {
            get { return _fileType; }
            set
            {
                if (_fileType == value) return;
                _fileType = value;
                NotifyPropertyChanged("FileType");
            }
        }

        /// <summary>
        /// Base value is false; a derived type can override it, and FileDescription_GUI then
        /// switches to the unresolved sentences.
        /// </summary>
        public virtual bool Unresolved { get { return false; } }

        private string _fileRelPath;
        private KnownFileTypes _fileType;

        #endregion file-description


        #region get-link

        /// <summary>
        /// The constructor sets this to true and nothing here clears it again.
        /// </summary>
        public bool CanGetLink
        {
            get { return _canGetLink; }
            set
            {
                if (_canGetLink == value) return;
                _canGetLink = value;
                NotifyPropertyChanged("CanGetLink");
            }
        }

        /// <summary>
        /// Each command property is filled in the constructor with a DelegateCommand that forwards
        /// to the host's command of the same name.
        /// </summary>
        public ICommand GetLinkCommand
        {
            get { return _getLinkCommand; }
            set
            {
                if (Equals(_getLinkCommand, value)) return;
                _getLinkCommand = value;
                NotifyPropertyChanged("GetLinkCommand");
            }
        }

        public ICommand OpenLocationCommand
        {
            get { return _openLocationCommand; }
            set
            {
                if (Equals(_openLocationCommand, value)) return;
                _openLocationCommand = value;
                NotifyPropertyChanged("OpenLocationCommand");
            }
        }

        public ICommand DownloadFileCommand
        {
            get { return _downloadFileCommand; }
            set
            {
                if (Equals(_downloadFileCommand, value)) return;
                _downloadFileCommand = value;
                NotifyPropertyChanged("DownloadFileCommand");
            }
        }

        public ICommand OpenInExplorerCommand
        {
            get { return _openInExplorerCommand; }
            set
            {
                if (Equals(_openInExplorerCommand, value)) return;
                _openInExplorerCommand = value;
                NotifyPropertyChanged("OpenInExplorerCommand");
            }
        }

        public ICommand OpenWithDriveCommand
        {
            get { return _openWithDriveCommand; }
            set
            {
                if (Equals(_openWithDriveCommand, value)) return;
                _openWithDriveCommand = value;
                NotifyPropertyChanged("OpenWithDriveCommand");
            }
        }

        /// <summary>
        /// A null path marks an entry outside a synced tresor; the constructor derives
        /// IsSyncedTresor and CanBeNavigatedToFile from it, but later assignments here do not
        /// update those two flags.
        /// </summary>
        public string TresorFullPath
        {
            get { return _tresorFullPath; }
            set
            {
                if (string.Equals(_tresorFullPath, value, StringComparison.Ordinal)) return;
                _tresorFullPath = value;
                NotifyPropertyChanged("TresorFullPath");
            }
        }

        public bool CanBeNavigatedToFile
        {
            get { return _canBeNavigatedToFile; }
            set
            {
                if (_canBeNavigatedToFile == value) return;
                _canBeNavigatedToFile = value;
                NotifyPropertyChanged("CanBeNavigatedToFile");
            }
        }

        public bool IsSyncedTresor
        {
            get { return _isSyncedTresor; }
            set
            {
                if (_isSyncedTresor == value) return;
                _isSyncedTresor = value;
                NotifyPropertyChanged("IsSyncedTresor");
            }
        }

        /// <summary>
        /// Always false; no setter or field backs it.
        /// </summary>
        public bool IsDfoOpen
        {
            get
            {
                return false;
            }
        }

        private bool _canGetLink;
        private ICommand _getLinkCommand;
        private ICommand _openLocationCommand;
        private ICommand _downloadFileCommand;
        private ICommand _openInExplorerCommand;
        private ICommand _openWithDriveCommand;
        private string _tresorFullPath;
        private bool _canBeNavigatedToFile;
        /// <summary>
        /// Starts false until the constructor sets it from the tresor path.
        /// </summary>
        private bool _isSyncedTresor = false;

        #endregion get-link


        #region host

        /// <summary>
        /// Setting the host also announces IsYou, ModifierUserName_GUI and FileDescription_GUI,
        /// because all three read Host.CurrentUserEmail.
        /// </summary>
        internal ActivityWallViewModel Host
        {
            get { return _host; }
            set
            {
                if (Equals(_host, value)) return;
                _host = value;
                NotifyPropertyChanged("IsYou");
                NotifyPropertyChanged("ModifierUserName_GUI");
                NotifyPropertyChanged("FileDescription_GUI");
                NotifyPropertyChanged("Host");
            }
        }

        private ActivityWallViewModel _host;

        public bool IsYou
        {
            get { return Host.CurrentUserEmail.ToLower().Equals(ModifierUserEmail.ToLower()); }
        }

        /// <summary>
        /// Shows the localized "you" text when the current user made the change, otherwise the
        /// modifier's name.
        /// </summary>
        public string ModifierUserName_GUI => IsYou ? Resources.Misc_You : ModifierUserName;

        #endregion host

        /// <summary>
        /// Reads the trash flag of the group's first event; when GetFirstEvent returns null, the
        /// result is false.
        /// </summary>
        public bool IsTrashed
        {
            get
            {
                return GroupData.GetFirstEvent()?.IsObjectInTrash ?? false;
            }
        }

        /// <summary>
        /// Maps the group action to an overlay icon; each unresolved action shares the icon of its
        /// resolved counterpart, and any action not listed, including Copy, falls back to Edited.
        /// </summary>
        public ActivityWallIconTypes FileOverlay
        {
            get
            {
                switch (GroupData.Action)
                {
                    case Action.Delete: return  ActivityWallIconTypes.Deleted;
                    case Action.Add: return  ActivityWallIconTypes.Added;
                    case Action.Edit: return  ActivityWallIconTypes.Edited;
                    case Action.Move: return  ActivityWallIconTypes.Moved;
                    case Action.Rename: return  ActivityWallIconTypes.Renamed;
                    case Action.RestoreFromTrash: return  ActivityWallIconTypes.MovedFromTrash;
                    case Action.MoveToTrash: return  ActivityWallIconTypes.MovedToTrash;
                    case Action.Delete_unresolved:  return  ActivityWallIconTypes.Deleted;
                    case Action.Edit_unresolved : return  ActivityWallIconTypes.Edited;
                    case Action.Add_unresolved : return  ActivityWallIconTypes.Added;
                    default : return  ActivityWallIconTypes.Edited;
                }
            }
        }

        /// <summary>
        /// Host is assigned first so that the notifications it raises refer to a host already in
        /// place; the path-dependent flags follow from the same argument.
        /// </summary>
        internal DetailedFileActivityViewModel(string tresorFullPath, ActivityWallViewModel host, ActivityGroup group, Id groupId) : base(group, groupId)
        {
            Host = host;
            TresorFullPath = tresorFullPath;
            CanGetLink = true;
            IsSyncedTresor = tresorFullPath != null;
            CanBeNavigatedToFile = tresorFullPath != null;
            // Each lambda ignores its argument and passes this item, and it reads Host only when
            // it runs, so assigning a new host later redirects every command.
            GetLinkCommand = new DelegateCommand(a => Host.GetLinkCommand.Execute(this));
            OpenLocationCommand = new DelegateCommand(a => Host.OpenLocationCommand.Execute(this));
            DownloadFileCommand = new DelegateCommand(a => Host.DownloadFileCommand.Execute(this));
            OpenInExplorerCommand = new DelegateCommand(a => Host.OpenInExplorerCommand.Execute(this));
            OpenWithDriveCommand = new DelegateCommand(a => Host.OpenWithDriveCommand.Execute(this));
        }

        /// <summary>
        /// Chooses the wall text in stages: a resolved item shows the bare file name, and an
        /// UnresolvedActivityViewModel shows a count. All other cases go to one of four switches,
        /// chosen by who made the change and by Unresolved. Sentences built in a switch end with ",
        /// ", while a default branch returns the file name, or the unknown-file text when that name
        /// is empty.
        /// </summary>
        public string FileDescription_GUI
        {
            get
            {
                string actor = "";
                // The name comes from FileRelPath each time the getter runs, so it reflects the
                // latest path.
                string FileName = MyPath.GetFileName(FileRelPath, false);
                // Resolved here means the base reports a resolved item and this instance is not
                // unresolved; with the base value of Unresolved (false), any resolved item returns
                // only its file name.
                bool resolved = IsResolvedItem && !Unresolved;
                
                // several descriptions
                bool FitsAllBeingResolved = IsResolvedItem && Unresolved && (this is UnresolvedActivityViewModel);
                // The count sentence needs all three conditions: a resolved item, Unresolved
                // overridden to true, and the runtime type UnresolvedActivityViewModel.
                if (resolved) return FileName;
                if (FitsAllBeingResolved)
                {
                    // The type test in the condition above guarantees that this cast yields an
                    // instance.
                    var unresolvedInstance = this as UnresolvedActivityViewModel;
                    return SmartFormat.Smart.Format(Resources.ActivityWall_UnresolvedFile, unresolvedInstance.UnresolvedFileCount);
                }

                // done by somebody else
                if (!IsYou)
                {
                    // For another user's resolved change, the format receives ModifierUserName_GUI
                    // at index 0 and FileName at index 1. SurroundIndexedParameterWithZenlavoBlue
                    // wraps index 1 in the template, which is the file name.
                    if (!Unresolved)
                    {
                        // Each unresolved action variant shares its case with the resolved action,
                        // so both produce the same sentence.
                        switch (ActivityActionType)
                        {
                            case Action.Add:
                            case Action.Add_unresolved:
                                actor =
                                    SmartFormat.Smart.Format(
                                        ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(
                                            Resources.ActivityWall_File_Added, 1), ModifierUserName_GUI, FileName);
                                break;
                            case Action.Edit:
                            case Action.Edit_unresolved:
                                actor = SmartFormat.Smart.Format(
                                        ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(
                                            Resources.ActivityWall_File_Edited, 1), ModifierUserName_GUI, FileName);
                                break;
                            case Action.Delete:
                            case Action.Delete_unresolved:
                                actor = SmartFormat.Smart.Format(
                                        ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(
                                            Resources.ActivityWall_File_Deleted, 1), ModifierUserName_GUI, FileName);
                                break;
                            case Action.Copy:
                                actor = SmartFormat.Smart.Format(
                                        ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(
                                            Resources.ActivityWall_File_Copied, 1), ModifierUserName_GUI, FileName);
                                break;
                            case Action.Move:
                                actor =
                                    SmartFormat.Smart.Format(
                                        ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(
                                            Resources.ActivityWall_File_Moved, 1), ModifierUserName_GUI, FileName);
                                break;
                            case Action.Rename:
                                actor = SmartFormat.Smart.Format(
                                        ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(
                                            Resources.ActivityWall_File_Renamed, 1), ModifierUserName_GUI, FileName);
                                break;
                            case Action.RestoreFromTrash:
                                actor = SmartFormat.Smart.Format(
                                        ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(
                                            Resources.ActivityWall_File_RestoreFromTrash, 1), ModifierUserName_GUI, FileName);
                                break;
                            case Action.MoveToTrash:
                                actor = SmartFormat.Smart.Format(
                                        ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(
                                            Resources.ActivityWall_File_MovedToTrash, 1), ModifierUserName_GUI, FileName);
                                break;
                            // An action without a sentence, such as a link action, returns the
                            // bare name without the trailing ", ".
                            default:
                                if (!string.IsNullOrEmpty(FileName))
                                    return FileName;
                                return Resources.Activity_File_Unknown;
                        }
                    }
                    else
                    {
                        // unresolved
                        switch (ActivityActionType)
                        {
                            case Action.Add:
                            case Action.Add_unresolved:
                                // Because IsYou is false on this path, ModifierUserName_GUI here
                                // is always the modifier's own name.
                                actor = SmartFormat.Smart.Format(Resources.ActivityWall_File_Added_Unresolved, ModifierUserName_GUI);
                                break;
                            case Action.Edit:
                            case Action.Edit_unresolved:
                                actor = SmartFormat.Smart.Format(Resources.ActivityWall_File_Edited_Unresolved, ModifierUserName_GUI);
                                break;
                            case Action.Delete:
                            case Action.Delete_unresolved:
                                actor = SmartFormat.Smart.Format(Resources.ActivityWall_File_Deleted_Unresolved, ModifierUserName_GUI);
                                break;
                            case Action.Copy:
                                actor = SmartFormat.Smart.Format(Resources.ActivityWall_File_Copied_Unresolved, ModifierUserName_GUI);
                                break;
                            case Action.Move:
                                actor = SmartFormat.Smart.Format(Resources.ActivityWall_File_Moved_Unresolved,
                                    ModifierUserName_GUI);
                                break;
                            case Action.Rename:
                                actor = SmartFormat.Smart.Format(Resources.ActivityWall_File_Renamed_Unresolved,
                                    ModifierUserName_GUI);
                                break;
                            case Action.MoveToTrash:
                                actor = SmartFormat.Smart.Format(Resources.ActivityWall_File_MoveToTrash_Unresolved,
                                      ModifierUserName_GUI);
                                break;
                            case Action.RestoreFromTrash:
                                actor = SmartFormat.Smart.Format(Resources.ActivityWall_File_RestoreFromTrash_Unresolved,
                                                ModifierUserName_GUI);
                                break;
                            default:
                                if (!string.IsNullOrEmpty(FileName))
                                    return FileName;
                                return Resources.Activity_File_Unknown;
                        }
                    }
                    // Only the sentences built in the two switches above reach this line; their
                    // default branches have already returned.
                    return actor + ", ";
                }

                // YOU
                if (!Unresolved)
                {
                    // For the current user's resolved change, the templates take a single
                    // argument, FileName at index 0. SurroundOnlyParameterWithZenlavoBlue marks
                    // that sole parameter instead of an indexed one.
                    switch (ActivityActionType)
                    {
                        case Action.Add:
                        case Action.Add_unresolved:
                            actor = SmartFormat.Smart.Format(ParamTextBlockHelpers.SurroundOnlyParameterWithZenlavoBlue(Resources.ActivityWall_File_Added_You), FileName);
                            break;
                        case Action.Edit:
                        case Action.Edit_unresolved:
                            actor = SmartFormat.Smart.Format(ParamTextBlockHelpers.SurroundOnlyParameterWithZenlavoBlue(Resources.ActivityWall_File_Edited_You), FileName);
                            break;
                        case Action.Delete:
                        case Action.Delete_unresolved:
                            actor = SmartFormat.Smart.Format(ParamTextBlockHelpers.SurroundOnlyParameterWithZenlavoBlue(Resources.ActivityWall_File_Deleted_You), FileName);
                            break;
                        case Action.Copy:
                            actor = SmartFormat.Smart.Format(ParamTextBlockHelpers.SurroundOnlyParameterWithZenlavoBlue(Resources.ActivityWall_File_Copied_You), FileName);
                            break;
                        case Action.Move:
                            actor = SmartFormat.Smart.Format(ParamTextBlockHelpers.SurroundOnlyParameterWithZenlavoBlue(Resources.ActivityWall_File_Moved_You), FileName);
                            break;
                        case Action.Rename:
                            actor = SmartFormat.Smart.Format(ParamTextBlockHelpers.SurroundOnlyParameterWithZenlavoBlue(Resources.ActivityWall_File_Renamed_You), FileName);
                            break;
                        case Action.MoveToTrash:
                            actor = SmartFormat.Smart.Format(ParamTextBlockHelpers.SurroundOnlyParameterWithZenlavoBlue(Resources.ActivityWall_File_MovedToTrash_You), FileName);
                            break;
                        case Action.RestoreFromTrash:
                            actor = SmartFormat.Smart.Format(ParamTextBlockHelpers.SurroundOnlyParameterWithZenlavoBlue(Resources.ActivityWall_File_RestoredFromTrash_You), FileName);
                            break;
                        default:
                            if (!string.IsNullOrEmpty(FileName))
                                return FileName;
                            return Resources.Activity_File_Unknown;
                    }
                }
                else
                {
                    // The current user's unresolved sentences are used as stored; they receive no
                    // format arguments at all.
                    switch (ActivityActionType)
                    {
                        case Action.Add:
                        case Action.Add_unresolved:
                            actor = Resources.ActivityWall_File_Added_Unresolved_You;
                            break;
                        case Action.Edit:
                        case Action.Edit_unresolved:
                            actor = Resources.ActivityWall_File_Edited_Unresolved_You;
                            break;
                        case Action.Delete:
                        case Action.Delete_unresolved:
                            actor = Resources.ActivityWall_File_Deleted_Unresolved_You;
                            break;
                        case Action.Copy:
                            actor = Resources.ActivityWall_File_Copied_Unresolved_You;
                            break;
                        case Action.Move:
                            actor = Resources.ActivityWall_File_Moved_Unresolved_You;
                            break;
                        case Action.Rename:
                            actor = Resources.ActivityWall_File_Renamed_Unresolved_You;
                            break;
                        case Action.MoveToTrash:
                            actor = Resources.ActivityWall_File_MovedToTrash_Unresolved_You;
                            break;
                        case Action.RestoreFromTrash:
                            actor = Resources.ActivityWall_File_RestoreFromTrash_Unresolved_You;
                            break;
                        // As in the other switches, unlisted actions return the file name or the
                        // unknown-file text without a suffix.
                        default:
                            if (!string.IsNullOrEmpty(FileName))
                                return FileName;
                            return Resources.Activity_File_Unknown;
                    }
                }
                // Reached only from the two current-user switches when a case matched.
                return actor + ", ";
            }
        }

        /// <summary>
        /// Replaces the protobuf payload and its id together, then announces GroupData through the
        /// expression-based notification overload.
        /// </summary>
        public override void UpdateGroup(ProtoWrapper<ActivityGroup> group)
        {
            GroupData = group.Proto;
            GroupId = group.Id;
            NotifyPropertyChanged(() => GroupData);
        }


    }

    /// <summary>
    /// View model for one invitation-link activity; it takes the current user's email directly
    /// instead of reading it from a host.
    /// </summary>
    public class DetailedInvitationLinkActivityViewModel : ActivityOccurenceViewModel
    {
        /// <summary>
        /// The before and after values of a link change start at zero and at default DateTime until
        /// a caller sets them.
        /// </summary>
        private long _fromInvitationLimit;
        private long _toInvitationLimit;
        private DateTime _fromExpirationTime;
        private DateTime _toExpirationTime;

        /// <summary>
        /// previous invitation limit
        ///(count of invited users allowed)
        /// </summary>
        public long FromInvitationLimit
        {
            get => _fromInvitationLimit;
            set
            {
                if (_fromInvitationLimit == value) return;
                _fromInvitationLimit = value;
                NotifyPropertyChanged("FromInvitationLimit");
            }
        }

        /// <summary>
        /// new invitation limit
        /// (count of invited users allowed)
        /// </summary>
        public long ToInvitationLimit
        {
            get => _toInvitationLimit;
            set
            {
                if (_toInvitationLimit == value) return;
                _toInvitationLimit = value;
                NotifyPropertyChanged("ToInvitationLimit");
            }
        }

        /// <summary>
        /// previous expiration time (date)
        /// </summary>
        public DateTime FromExpirationTime
        {
            get => _fromExpirationTime;
            set
            {
                if (_fromExpirationTime == value) return;
                _fromExpirationTime = value;
                NotifyPropertyChanged("FromExpirationTime");
            }
        }

        /// <summary>
        /// new expiration time (date)
        /// </summary>
        public DateTime ToExpirationTime
        {
            get => _toExpirationTime;
            set
            {
                if (_toExpirationTime == value) return;
                _toExpirationTime = value;
                NotifyPropertyChanged("ToExpirationTime");
            }
        }

        /// <summary>
        /// Same lowercase comparison as the file model; currentUserEmail and ModifierUserEmail must
        /// be non-null, or the getter throws.
        /// </summary>
        public bool IsYou
        {
            get { return currentUserEmail.ToLower().Equals(ModifierUserEmail.ToLower()); }
        }

        /// <summary>
        /// Yields the localized "you" text for the current user's own actions, and the modifier's
        /// name otherwise.
        /// </summary>
        public string ModifierUserName_GUI => IsYou ? Resources.Misc_You : ModifierUserName;

        /// <summary>
        /// Fixed at construction; no setter exists, so IsYou never changes for this instance.
        /// </summary>
        private readonly string currentUserEmail;


        /// <summary>
        /// Only stores the email; group data and id go to the base.
        /// </summary>
        public DetailedInvitationLinkActivityViewModel(string currentuseremail, ActivityGroup group, Id groupId) : base(group, groupId)
        {
            currentUserEmail = currentuseremail;
        }

        /// <summary>
        /// Creation uses a fixed text with no actor. Accept, modify and delete each pick the "_You"
        /// template when IsYou holds, and fill it with ModifierUserName_GUI. Any other action
        /// yields an empty string.
        /// </summary>
        public string InvitationLinkDescription
        {
            get
            {
                switch (ActivityActionType)
                {
                    case Action.InvitationLinkCreate:
                        return Resources.ActivityWall_InvitationLinkCreated;
                    case Action.InvitationLinkAccept:
                        // When IsYou is true, the argument is the localized "you" text rather than
                        // the user's name.
                        return SmartFormat.Smart.Format(IsYou ? Resources.ActivityWall_InvitationLinkAccepted_You : Resources.ActivityWall_InvitationLinkAccepted, ModifierUserName_GUI);
                    case Action.InvitationLinkModify:
                        return SmartFormat.Smart.Format(IsYou ? Resources.ActivityWall_InvitationLinkModified_You : Resources.ActivityWall_InvitationLinkModified, ModifierUserName_GUI);
                    case Action.InvitationLinkDelete:
                        return SmartFormat.Smart.Format(IsYou ? Resources.ActivityWall_InvitationLinkRevoke_You : Resources.ActivityWall_InvitationLinkRevoke, ModifierUserName_GUI);
                }
                // Non-link actions reach this line and show no text.
                return "";
            }
        }

        /// <summary>
        /// Mirrors the file model: the payload and id are swapped, then GroupData is announced
        /// through the expression overload.
        /// </summary>
        public override void UpdateGroup(ProtoWrapper<ActivityGroup> group)
        {
            GroupData = group.Proto;
            GroupId = group.Id;
            NotifyPropertyChanged(() => GroupData);
        }
    }

}

/*
 * Represents one version of a file as an entry on an activity wall, exposing the file's path,
 * image, version number, a date label and a sentence describing what happened to it. The sentence
 * (WholeText) and the overlay icon (FileOverlay) are both chosen by switching on GroupData.Action,
 * while IsYou, taken from ModifierUser.IsMe, chooses between a template filled with a user's name
 * and a fixed resource for the current user. Downloading happens elsewhere: DownloadCommand hands
 * this instance to the owning VersionActivityViewModel's DownloadCommand, and the Downloading flag
 * only drives the DownloadingText suffix. Setters skip unchanged values and also announce
 * dependent properties such as Version and DownloadingText.
 */
using System;
using Garrimex.Asyncapi.Messages;
using System.Windows.Input;
using WinGuiV5.Utilities;
using System.Windows.Media;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using SmartFormat;

namespace WinGuiV5.ViewModel
{
    public class FileVersionActivityViewModel : ActivityOccurenceViewModel
    {
        public string FileRelPath
        {
            get { return _fileRelPath; }
            set
            {
                if (string.Equals(_fileRelPath, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _fileRelPath = value;
                NotifyPropertyChanged("FileRelPath");
            }
        }

        public KnownFileTypes FileType
        {
            get { return _fileType; }
            set
            {
                if (_fileType == value)
                {
                    return;
                }

                _fileType = value;
                NotifyPropertyChanged("FileType");
            }
        }

        public string FormattedDate
        {
			get
			{
				string durationText;

				// Compares the current local year with the year of Timestamp: a version from the
				// current year is shown with month, day, hour and minute, while one from an
				// earlier year uses the format that adds the year and leaves out the day name.
				if (DateTime.Now.Year == Timestamp.Year)
					durationText = DateTimeFormatter.ToMonthDayHourMinuteWithShortString(Timestamp);
				else
					durationText = DateTimeFormatter.ToYearMonthDayHourMinuteWithShortStringButWithoutDayName(Timestamp);

				return durationText;
			}
        }

        public ICommand DownloadCommand
        {
            get { return _downloadCommand; }
            set
            {
                // Static object.Equals accepts null on either side; for command objects that do
                // not override Equals this is a reference comparison.
                if (Equals(_downloadCommand, value))
                {
                    return;
                }

                _downloadCommand = value;
                NotifyPropertyChanged("DownloadCommand");
            }
        }

        public ICommand ClickFileVersionCommand
        {
            get { return _clickFileVersionCommand; }
            set
            {
                if (Equals(_clickFileVersionCommand, value))
                {
                    return;
                }

                _clickFileVersionCommand = value;
                NotifyPropertyChanged("ClickFileVersionCommand");
            }
        }

        public bool Downloading
        {
            get { return _downloading; }
            set
            {
                if (_downloading == value)
                {
                    return;
                }

                _downloading = value;
                // DownloadingText is derived from this flag, so it is announced as well, making
                // the suffix appear or disappear together with the state.
                NotifyPropertyChanged("DownloadingText");
                NotifyPropertyChanged("Downloading");
            }
        }

        public UInt64 Version
        {
            get
            {
                // Reads through FileVersion.FileVersionId, so FileVersion must be set before this
                // is read; the FileVersion setter raises Version so bindings follow a new version.
                return this.FileVersion.FileVersionId.FileVersion;
            }
        }

        /// <summary>
        /// Owner that carries out downloads; DownloadCommand looks it up each time it runs, so
        /// replacing Host redirects later downloads.
        /// </summary>
        internal VersionActivityViewModel Host
        {
            get { return _host; }
            set
            {
                if (Equals(_host, value))
                {
                    return;
                }

                _host = value;
                NotifyPropertyChanged("Host");
            }
        }

        public bool IsYou
        {
            // Relies on ModifierUser, which the constructor fills from the group's SubjectUser.
            get { return ModifierUser.IsMe; }
        }

        public ImageSource FileImage
        {
            get { return _fileImage; }
            set
            {
                if (Equals(_fileImage, value))
                {
                    return;
                }

                _fileImage = value;
                NotifyPropertyChanged("FileImage");
            }
        }

        public string ModifierUserName_GUI
        {
            get {
                // Unlike the templates in WholeText, the word for the current user is returned as
                // the raw resource without a Smart.Format pass.
                if (!IsYou)
                    return ModifierUserName;
                else
                    return Resources.Misc_You;
            }
        }

        public string WholeText
        {
            get
            {
                if (!IsYou)
                {
                    // Other users: every template receives the display name as argument 0;
                    // FileMetadataChanged shares the edited wording with FileContentEdited,
                    // FileCreated and FolderCreated share the created wording, and any unlisted
                    // action falls back to the edited wording.
                    switch (GroupData.Action)
                    {
                        case ActivityGroup.Types.Action.FileMetadataChanged:
                        case ActivityGroup.Types.Action.FileContentEdited:
                            return Smart.Format(Resources.Activity_FileVersion_EditedBy, ModifierUserName_GUI);
                        case ActivityGroup.Types.Action.FileMoved:
                            return Smart.Format(Resources.Activity_FileVersion_MovedBy, ModifierUserName_GUI);
                        case ActivityGroup.Types.Action.FileRenamed:
                            return Smart.Format(Resources.Activity_FileVersion_RenamedBy, ModifierUserName_GUI);
                        case ActivityGroup.Types.Action.FileCreated:
                        case ActivityGroup.Types.Action.FolderCreated:
                            return Smart.Format(Resources.Activity_FileVersion_CreatedBy, ModifierUserName_GUI);
                        case ActivityGroup.Types.Action.FileMovedFromTrash:
                            return Smart.Format(Resources.Activity_FileVersion_RestoredBy, ModifierUserName_GUI);
                        case ActivityGroup.Types.Action.FileMovedToTrash:
                            return Smart.Format(Resources.Activity_FileVersion_DeletedBy, ModifierUserName_GUI);
                        case ActivityGroup.Types.Action.FileDeletedPermanently:
                            return Smart.Format(Resources.Activity_FileVersion_DeletedPermanentlyBy, ModifierUserName_GUI);
                        default:
                            return Smart.Format(Resources.Activity_FileVersion_EditedBy, ModifierUserName_GUI);
                    }
                }
                else
                {
                    // Current user: the _You resources are returned as they are, without a
                    // Smart.Format pass, so any placeholder text in them would appear literally;
                    // unlisted actions again fall back to the edited wording.
                    switch (GroupData.Action)
                    {
                        case ActivityGroup.Types.Action.FileMetadataChanged:
                        case ActivityGroup.Types.Action.FileContentEdited:
                            return Resources.Activity_FileVersion_EditedBy_You;
                        case ActivityGroup.Types.Action.FileMoved:
                            return Resources.Activity_FileVersion_MovedBy_You;
                        case ActivityGroup.Types.Action.FileRenamed:
                            return Resources.Activity_FileVersion_RenamedBy_You;
                        case ActivityGroup.Types.Action.FileCreated:
                        case ActivityGroup.Types.Action.FolderCreated:
                            return Resources.Activity_FileVersion_CreatedBy_You;
                        case ActivityGroup.Types.Action.FileMovedFromTrash:
                            return Resources.Activity_FileVersion_RestoredBy_You;
                        case ActivityGroup.Types.Action.FileMovedToTrash:
                            return Resources.Activity_FileVersion_DeletedBy_You;
                        case ActivityGroup.Types.Action.FileDeletedPermanently:
                            return Resources.Activity_FileVersion_DeletedPermanentlyBy_You;
                        default:
                            return Resources.Activity_FileVersion_EditedBy_You;
                    }
                }
                
                
            }
        }

        public string DownloadingText
        {
            // With the downloading resource text R, a true flag yields a leading space, then R in
            // parentheses followed by three dots, so it can be appended to other text; a false
            // flag yields an empty string.
            get { return !Downloading ? "" : " (" + Resources.Activity_FileVersion_Downloading + "...)"; }
        }

        public ActivityWallIconTypes FileOverlay
        {
            get
            {
                // Maps the same actions as WholeText to icons; FileDeletedPermanently has no icon
                // of its own and, like any unlisted action, gets Edited.
                switch (GroupData.Action)
                {
                    case ActivityGroup.Types.Action.FileMetadataChanged:
                    case ActivityGroup.Types.Action.FileContentEdited:
                    return ActivityWallIconTypes.Edited;
                    case ActivityGroup.Types.Action.FileMoved:
                    return ActivityWallIconTypes.Moved;
                    case ActivityGroup.Types.Action.FileRenamed:
                    return ActivityWallIconTypes.Renamed;
                    case ActivityGroup.Types.Action.FileCreated:
                    case ActivityGroup.Types.Action.FolderCreated:
                    return ActivityWallIconTypes.Added;
                    case ActivityGroup.Types.Action.FileMovedFromTrash:
                    return ActivityWallIconTypes.MovedFromTrash;
                    case ActivityGroup.Types.Action.FileMovedToTrash:
                    return ActivityWallIconTypes.MovedToTrash;
                    case ActivityGroup.Types.Action.FileDeletedPermanently:
                    default:
                    return ActivityWallIconTypes.Edited;
                }
            }
        }

        public GetFileVersionsResultInner.Types.FileVersion FileVersion
        {
            get { return _fileVersion; }
            set
            {
                if (Equals(_fileVersion, value))
                {
                    return;
                }

                _fileVersion = value;
                // Version reads through this object, so it is announced along with FileVersion.
                NotifyPropertyChanged("Version");
                NotifyPropertyChanged("FileVersion");
            }
        }

        /// <summary>
        /// Passes a fresh Id to the base instead of an id from the group; UpdateGroup later
        /// replaces GroupId with the wrapper's id.
        /// </summary>
        internal FileVersionActivityViewModel(VersionActivityViewModel host,
                                                GetFileVersionsResultInner.Types.FileVersion fileVersion,
                                                string fileRelPath,
                                                ImageSource fileImage,
                                                ActivityGroup group) : base(group, new Id())
        {
            FileImage = fileImage;
            Host = host;
            // _downloading already defaults to false, so this assignment reaches the setter's
            // early return and raises nothing.
            Downloading = false;
            FileVersion = fileVersion;
            // The group's SubjectUser becomes ModifierUser, which IsYou reads to decide between
            // the name templates and the _You resources.
            ModifierUser = group.SubjectUser;
            FileRelPath = fileRelPath;
            // The lambda ignores its parameter and passes this view model to the host's command,
            // reading Host when the command runs rather than when it is built.
            DownloadCommand = new DelegateCommand(a => Host.DownloadCommand.Execute(this));
        }

        public override void UpdateGroup(ProtoWrapper<ActivityGroup> group)
        {
            // Takes the payload and id from the wrapper; WholeText and FileOverlay read
            // GroupData.Action, and the change is announced through the expression overload.
            GroupData = group.Proto;
            GroupId = group.Id;

            NotifyPropertyChanged(()=> GroupData);
        }

        private string _fileRelPath;

        private KnownFileTypes _fileType;

        private ICommand _downloadCommand;

        private ICommand _clickFileVersionCommand;

        private bool _downloading;

        /// <summary>
        /// Owner assigned in the constructor; see Host for how downloads reach it.
        /// </summary>
        private VersionActivityViewModel _host;

        private ImageSource _fileImage;

        private GetFileVersionsResultInner.Types.FileVersion _fileVersion;
    
    }
}

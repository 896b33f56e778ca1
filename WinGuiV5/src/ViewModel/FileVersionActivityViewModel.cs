/*
 * Builds the view models for a file's activity and version wall. FileVersionActivityViewModel is
 * one entry for a single file version. It combines a proto file-version record with an
 * ActivityGroup, and each UpdateGroup call stores the group and recomputes the entry's sentence
 * and overlay icon from the group's action. ActivityWallBaseViewModel is the abstract base for a
 * wall. It holds the entry collection, the activity and user filters, the header, and the export
 * and limit flags. Its setters do nothing when the value is unchanged and also raise change for
 * the computed properties that depend on them. InitializeActivityGroups must run before IsEmpty or
 * ClearEverything are used. NameFromEmail resolves display names from EmailNames and adds unknown
 * emails to UserFilters in sorted order on the UI dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using SmartFormat;
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Data;
using WinGuiV5.Data.FormattableText;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// One wall entry for one version of a file. Its text and icon come from the ActivityGroup it
    /// is built with and from the proto file-version record. The group's SubjectUser becomes
    /// ModifierUser, which decides between the first-person wording and the wording that names the
    /// user.
    /// </summary>
    public sealed class FileVersionActivityViewModel : ActivityOccurenceViewModel
    {
        private string fileRelPath;

        private KnownFileTypes fileType;

        private ICommand downloadCommand;

        private bool downloading;

        /// <summary>
        /// The owning version wall. The download command reads this field only when it executes, so
        /// replacing Host redirects later clicks without rebuilding the command.
        /// </summary>
        private IVersionActivityViewModel host;

        private ImageSource fileImage;

        /// <summary>
        /// Cached entry sentence, written only by UpdateGroup. If FileVersion or ModifierUser
        /// change without another UpdateGroup call, it keeps the old text.
        /// </summary>
        private string wholeText;

        private ActivityWallIconTypes fileOverlay;

        /// <summary>
        /// Proto record behind Version, FileId, IsUpdatedViaLink and the first-person upload-accept
        /// wording. These read through it without null checks, so it has to be set before any of
        /// them is evaluated.
        /// </summary>
        private GetFileVersionsResultInner.Types.FileVersion fileVersion;

        public string FileRelPath
        {
            get
            {
                return fileRelPath;
            }
            set
            {
                FileVersionActivityViewModel _ = this;
                // Ordinal comparison means any character difference counts as a change, including
                // a change of case only.
                if (string.Equals(fileRelPath, value, StringComparison.Ordinal))
                {
                    return;
                }
                fileRelPath = value;
                _.NotifyPropertyChanged("FileRelPath");
            }
        }

        public KnownFileTypes FileType
        {
            get
            {
                return fileType;
            }
            set
            {
                FileVersionActivityViewModel _ = this;
                if (fileType == value)
                {
                    return;
                }
                fileType = value;
                _.NotifyPropertyChanged("FileType");
            }
        }

        /// <summary>
        /// Uses the longer format that includes the year only when Timestamp falls in a different
        /// calendar year from the local clock. Entries from the current year show month, day and
        /// time only. The result depends on the date at the moment it is read.
        /// </summary>
        public string FormattedDate
        {
            get
            {
                    if (DateTime.Now.Year != Timestamp.Year)
                    {
                        return DateTimeFormatter.ToYearMonthDayHourMinuteWithShortStringButWithoutDayName(Timestamp);
                    }
                    return DateTimeFormatter.ToMonthDayHourMinuteWithShortString(Timestamp);
            }
        }

        public ICommand DownloadCommand
        {
            get
            {
                return downloadCommand;
            }
            set
            {
                FileVersionActivityViewModel _ = this;
                if (object.Equals(downloadCommand, value))
                {
                    return;
                }
                downloadCommand = value;
                _.NotifyPropertyChanged("DownloadCommand");
            }
        }

        public bool Downloading
        {
            get
            {
                return downloading;
            }
            set
            {
                FileVersionActivityViewModel _ = this;
                if (downloading == value)
                {
                    return;
                }
                downloading = value;
                _.NotifyPropertyChanged("Downloading");
            }
        }

        /// <summary>
        /// Reads the number nested inside FileVersionId. A null FileVersion or FileVersionId throws
        /// here.
        /// </summary>
        public ulong Version => FileVersion.FileVersionId.FileVersion;

        public string FileId => this.FileVersion.FileId;

        internal IVersionActivityViewModel Host
        {
            get
            {
                return host;
            }
            set
            {
                FileVersionActivityViewModel _ = this;
                if (object.Equals(host, value))
                {
                    return;
                }
                host = value;
                _.NotifyPropertyChanged("Host");
            }
        }

        /// <summary>
        /// ModifierUser is assigned from the group's SubjectUser in the constructor, before any
        /// text is built.
        /// </summary>
        public bool IsYou => ModifierUser.IsMe;

        public ImageSource FileImage
        {
            get
            {
                return fileImage;
            }
            set
            {
                FileVersionActivityViewModel _ = this;
                if (object.Equals(fileImage, value))
                {
                    return;
                }
                fileImage = value;
                _.NotifyPropertyChanged("FileImage");
            }
        }

        /// <summary>
        /// GetActivityTextModifiedByOther runs only when IsYou is false, so inside it this property
        /// always yields ModifierUserName. The Misc_You branch matters only to other readers such
        /// as bindings.
        /// </summary>
        public string ModifierUserNameGui
        {
            get
            {
                if (IsYou)
                {
                    return Resources.Misc_You;
                }
                return ModifierUserName;
            }
        }

        /// <summary>
        /// Bound display sentence. The private setter leaves UpdateGroup as its only writer.
        /// </summary>
        public string WholeText
        {
            get
            {
                return wholeText;
            } private set
            {
                FileVersionActivityViewModel _ = this;
                if (string.Equals(wholeText, value, StringComparison.Ordinal))
                {
                    return;
                }
                wholeText = value;
                _.NotifyPropertyChanged("WholeText");
            }
        }

        /// <summary>
        /// Written only by UpdateGroup, from the result of GetIconType.
        /// </summary>
        public override ActivityWallIconTypes FileOverlay
        {
            get
            {
                return fileOverlay;
            }
            protected set
            {
                FileVersionActivityViewModel _ = this;
                if (fileOverlay == value)
                {
                    return;
                }
                fileOverlay = value;
                _.NotifyPropertyChanged("FileOverlay");
            }
        }

        public GetFileVersionsResultInner.Types.FileVersion FileVersion // from proto api
        {
            get
            {
                return fileVersion;
            }
            set
            {
                FileVersionActivityViewModel _ = this;
                if (object.Equals(fileVersion, value))
                {
                    return;
                }
                fileVersion = value;
                // Version, FileId and IsUpdatedViaLink are computed from this record, so their
                // bindings are told to read it again. WholeText and FileOverlay are not recomputed
                // here; that needs UpdateGroup.
                _.NotifyPropertyChanged("Version");
                _.NotifyPropertyChanged("FileId");
                _.NotifyPropertyChanged("IsUpdatedViaLink");
                _.NotifyPropertyChanged("FileVersion");
            }
        }

        /// <summary>
        /// True when the version carries a non-empty LiveLinkDatabaseId. This switches both edit
        /// actions to the ViaLink wording.
        /// </summary>
        public bool IsUpdatedViaLink => string.IsNullOrEmpty(FileVersion.LiveLinkDatabaseId) == false;

        internal FileVersionActivityViewModel(IVersionActivityViewModel host, GetFileVersionsResultInner.Types.FileVersion fileVersion, string fileRelPath, ImageSource fileImage, ActivityGroup group)
            : base(group, default(Id), false)
        {
            FileImage = fileImage;
            Host = host;
            // The field already starts false, so this assignment raises no notification.
            Downloading = false;
            // FileVersion and ModifierUser must both be set before UpdateGroup. GetWholeText reads
            // IsYou from ModifierUser and reads IsUpdatedViaLink and the uploader fields from
            // FileVersion, so calling UpdateGroup earlier would dereference unset values.
            FileVersion = fileVersion;

            ModifierUser = group.SubjectUser;
            FileRelPath = fileRelPath;
            UpdateGroup(group);

            // The lambda ignores its argument and passes this entry to the host's command, which
            // tells the host which version to download. Host is read when the command executes,
            // not when the lambda is created.
            DownloadCommand = new DelegateCommand(a => { Host.DownloadCommand.Execute(this); });
        }


        /// <summary>
        /// Unwraps the proto and reuses the private overload, so refreshes from outside take the
        /// same path as construction.
        /// </summary>
        public override void UpdateGroup(ProtoWrapper<ActivityGroup> group)
        {
            UpdateGroup(group.Proto);
        }

        private void UpdateGroup(ActivityGroup group)
        {
            // GroupData is stored first because both GetWholeText and GetIconType switch on
            // GroupData.Action.
            GroupData = group;
            //changeables
            WholeText = GetWholeText();
            FileOverlay = GetIconType();
        }

        /// <summary>
        /// Maps the group action to an overlay icon. Both edit actions share Edited and both create
        /// actions share Added. Any action without a case here falls back to Edited.
        /// </summary>
        private ActivityWallIconTypes GetIconType()
        {
            switch (GroupData.Action)
            {
                case ActivityGroup.Types.Action.IndexedEdit:
                case ActivityGroup.Types.Action.IndexedEditCollab:
                    return ActivityWallIconTypes.Edited;
                case ActivityGroup.Types.Action.IndexedMove:
                    return ActivityWallIconTypes.Moved;
                case ActivityGroup.Types.Action.IndexedRename:
                    return ActivityWallIconTypes.Renamed;
                case ActivityGroup.Types.Action.IndexedCreate:
                case ActivityGroup.Types.Action.IndexedCreateCollab:
                    return ActivityWallIconTypes.Added;
                case ActivityGroup.Types.Action.IndexedRestore:
                    return ActivityWallIconTypes.MovedFromTrash;
                case ActivityGroup.Types.Action.IndexedMoveToBin:
                    return ActivityWallIconTypes.MovedToTrash;
                case ActivityGroup.Types.Action.IndexedUploadAccept:
                     return ActivityWallIconTypes.FileRequest;
                default:
                    return ActivityWallIconTypes.Edited;
            }
        }

        /// <summary>
        /// Builds a new single plain-text element from GetWholeText on each call instead of
        /// returning the cached WholeText. It therefore reflects the current FileVersion and
        /// ModifierUser even between UpdateGroup calls.
        /// </summary>
        protected override IEnumerable<TextElement> GetTextElements()
        {
            return new List<TextElement> { new PlainTextElement(GetWholeText()) };
        }

        private string GetWholeText()
        {
            // The current user gets first-person wording; anyone else is named in the sentence.
            if (IsYou)
            {
                return GetActivityTextModifiedByYou();
            }
            return GetActivityTextModifiedByOther();
        }

        /// <summary>
        /// First-person strings need no formatting, except for upload accepts. For those, the
        /// uploader email and verification flag come from this entry's FileVersion record.
        /// </summary>
        private string GetActivityTextModifiedByYou()
        {
            switch (GroupData.Action)
            {
                case ActivityGroup.Types.Action.IndexedEdit:
                case ActivityGroup.Types.Action.IndexedEditCollab:
                    if (!IsUpdatedViaLink)
                    {
                        return Resources.Activity_FileVersion_EditedBy_You;
                    }
                    return Resources.Activity_FileVersion_EditedBy_You_ViaLink;
                case ActivityGroup.Types.Action.IndexedMove:
                    return Resources.Activity_FileVersion_MovedBy_You;
                case ActivityGroup.Types.Action.IndexedRename:
                    return Resources.Activity_FileVersion_RenamedBy_You;
                case ActivityGroup.Types.Action.IndexedCreate:
                case ActivityGroup.Types.Action.IndexedCreateCollab:
                    return Resources.Activity_FileVersion_CreatedBy_You;
                case ActivityGroup.Types.Action.IndexedRestore:
                    return Resources.Activity_FileVersion_RestoredBy_You;
                case ActivityGroup.Types.Action.IndexedMoveToBin:
                    return Resources.Activity_FileVersion_DeletedBy_You;
                case ActivityGroup.Types.Action.IndexedDeletePermanently:
                    return Resources.Activity_FileVersion_DeletedPermanentlyBy_You;
                case ActivityGroup.Types.Action.IndexedUploadAccept:
                    // With no uploader email, the plain accepted string is used whatever
                    // IsUploaderVerified says.
                    if (FileVersion.UploaderEmail.IsNullOrEmpty())
                    {
                        return Resources.Activity_FileVersion_AcceptedBy_You;
                    }
                    // SmartFormat fills the email into either the verified or the unverified
                    // template, chosen by IsUploaderVerified.
                    return FileVersion.IsUploaderVerified ? Resources.Activity_FileVersion_AcceptedBy_You_Uploader.FormatSmart(FileVersion.UploaderEmail) : Resources.Activity_FileVersion_AcceptedBy_You_UnverifiedUploader.FormatSmart(FileVersion.UploaderEmail);
                default:
                    return Resources.Activity_FileVersion_EditedBy_You;
            }
        }

        /// <summary>
        /// Each template gets the display name as its first format argument. Upload accepts also
        /// pass the uploader email as the second argument.
        /// </summary>
        private string GetActivityTextModifiedByOther()
        {
            switch (GroupData.Action)
            {
                case ActivityGroup.Types.Action.IndexedEdit:
                case ActivityGroup.Types.Action.IndexedEditCollab:
                    if (!IsUpdatedViaLink)
                    {
                        return Resources.Activity_FileVersion_EditedBy.FormatSmart(ModifierUserNameGui);
                    }
                    return Resources.Activity_FileVersion_EditedBy_ViaLink.FormatSmart(ModifierUserNameGui);
                case ActivityGroup.Types.Action.IndexedMove:
                    return Resources.Activity_FileVersion_MovedBy.FormatSmart(ModifierUserNameGui);
                case ActivityGroup.Types.Action.IndexedRename:
                    return Resources.Activity_FileVersion_RenamedBy.FormatSmart(ModifierUserNameGui);
                case ActivityGroup.Types.Action.IndexedCreate:
                case ActivityGroup.Types.Action.IndexedCreateCollab:
                    return Resources.Activity_FileVersion_CreatedBy.FormatSmart(ModifierUserNameGui);
                case ActivityGroup.Types.Action.IndexedRestore:
                    return Resources.Activity_FileVersion_RestoredBy.FormatSmart(ModifierUserNameGui);
                case ActivityGroup.Types.Action.IndexedMoveToBin:
                    return Resources.Activity_FileVersion_DeletedBy.FormatSmart(ModifierUserNameGui);
                case ActivityGroup.Types.Action.IndexedDeletePermanently:
                    return Resources.Activity_FileVersion_DeletedPermanentlyBy.FormatSmart(ModifierUserNameGui);
                case ActivityGroup.Types.Action.IndexedUploadAccept:
                    {
                        // Unlike the first-person branch, the uploader data here come from the
                        // group's first activity, not from FileVersion. An empty Activity list
                        // gives null, which leads to the plain accepted wording.
                        var actObject = GroupData.Activity.FirstOrDefault();
                        if (actObject == null || actObject.UploaderEmail.IsNullOrEmpty())
                        {
                            return Resources.Activity_FileVersion_AcceptedBy.FormatSmart(ModifierUserNameGui);
                        }
                        return actObject.IsUploaderVerified ? Resources.Activity_FileVersion_AcceptedBy_Uploader.FormatSmart(ModifierUserNameGui, actObject.UploaderEmail) : Resources.Activity_FileVersion_AcceptedBy_UnverifiedUploader.FormatSmart(ModifierUserNameGui, actObject.UploaderEmail);
                    }
                // Actions without a case here get the edited wording.
                default:
                    return Resources.Activity_FileVersion_EditedBy.FormatSmart(ModifierUserNameGui);
            }
        }
    }

    /// <summary>
    /// Shared state for activity and version walls shown as modal windows. It holds the entry
    /// collection, the filter lists, the header, and the export and limit flags. Setters also raise
    /// change for the computed properties that depend on them, such as IsEmpty,
    /// FilteredActivityGroups and HeaderGui.
    /// </summary>
    internal abstract class ActivityWallBaseViewModel : ViewModelBase, Windows.IModalViewModel
    {
        private ICommand downloadCommand;

        private ICommand loadSomeHistoryCommand;

        private ICommand upgradeCommand;

        private bool loadingHistory;

        private System.Collections.ObjectModel.ObservableCollection<ActivityBaseViewModel> activityGroups;

        private bool isFinishedLoading;

        private string fullFileName;

        private KnownFileTypes fileType;

        private int versionCount;

        private ActivityWallIconTypes fileOverlay;

        private string currentUserEmail;

        private System.Collections.ObjectModel.ObservableCollection<FilterByActivity> activityFilters;

        private FilterByActivity selectedActivityFilter;

        private System.Collections.ObjectModel.ObservableCollection<FilteringUser> userFilters;

        private FilteringUser selectedUserFilter;

        private string header;

        private ICommand exportCommand;

        private bool isBusinessExportable;

        private bool exportingHistory;

        private bool freeLimitReached;

        private bool limitReached;

        private Dictionary<string, string> emailNames;

        private bool isVersionActivityWall;

        private Action<Windows.ModalDialogResult> closeDialog;

        /// <summary>
        /// While this is true, changes to ActivityGroups raise neither IsEmpty nor NotifyChangeds,
        /// so many entries can be added and notified once afterwards.
        /// </summary>
        protected bool ChangeNotifyDisabled;
        #region ViewModelProperties

        public ICommand DownloadCommand
        {
            get
            {
                return downloadCommand;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (object.Equals(downloadCommand, value))
                {
                    return;
                }
                downloadCommand = value;
                _.NotifyPropertyChanged("DownloadCommand");
            }
        }

        public ICommand LoadSomeHistoryCommand
        {
            get
            {
                return loadSomeHistoryCommand;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (object.Equals(loadSomeHistoryCommand, value))
                {
                    return;
                }
                loadSomeHistoryCommand = value;
                _.NotifyPropertyChanged("LoadSomeHistoryCommand");
            }
        }

        public ICommand UpgradeCommand
        {
            get
            {
                return upgradeCommand;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (object.Equals(upgradeCommand, value))
                {
                    return;
                }
                upgradeCommand = value;
                _.NotifyPropertyChanged("UpgradeCommand");
            }
        }

        public bool LoadingHistory
        {
            get
            {
                return loadingHistory;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (loadingHistory == value)
                {
                    return;
                }
                loadingHistory = value;
                // IsEmpty depends on LoadingHistory, so it is raised together with it. The
                // constructor also hooks this property to NotifyChangeds.
                _.NotifyPropertyChanged("IsEmpty");
                _.NotifyPropertyChanged("LoadingHistory");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<ActivityBaseViewModel> ActivityGroups
        {
            get
            {
                return activityGroups;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (object.Equals(activityGroups, value))
                {
                    return;
                }
                // Assigning a collection here does not subscribe ActivityGroups_CollectionChanged;
                // only InitializeActivityGroups does. A collection set directly therefore does not
                // refresh IsEmpty when its items change.
                activityGroups = value;
                _.NotifyPropertyChanged("IsEmpty");
                _.NotifyPropertyChanged("FilteredActivityGroups");
                _.NotifyPropertyChanged("ActivityGroups");
            }
        }

        /// <summary>
        /// Needs ActivityGroups to be initialized. A wall with no entries that is still loading
        /// reports false, so the empty state appears only after loading ends.
        /// </summary>
        public bool IsEmpty => ActivityGroups.Count == 0 && !LoadingHistory;

        public bool IsFinishedLoading
        {
            get
            {
                return isFinishedLoading;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (isFinishedLoading == value)
                {
                    return;
                }
                isFinishedLoading = value;
                _.NotifyPropertyChanged("IsFinishedLoading");
            }
        }
        /// <summary>
        /// WPF keeps one default view per collection instance, so every binding to this property
        /// shares the same filter and sort. The view is fetched again when ActivityGroups is
        /// replaced, because that setter raises this property's name.
        /// </summary>
        public virtual System.ComponentModel.ICollectionView FilteredActivityGroups => CollectionViewSource.GetDefaultView(ActivityGroups);

        #region Specific for FileActivityWall and VersionWall
        public string FullFileName
        {
            get
            {
                return fullFileName;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (string.Equals(fullFileName, value, StringComparison.Ordinal))
                {
                    return;
                }
                fullFileName = value;
                _.NotifyPropertyChanged("FullFileName");
            }
        }

        public virtual KnownFileTypes FileType
        {
            get
            {
                return fileType;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (fileType == value)
                {
                    return;
                }
                fileType = value;
                _.NotifyPropertyChanged("FileType");
            }
        }

        public virtual int VersionCount
        {
            get
            {
                return versionCount;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (versionCount == value)
                {
                    return;
                }
                versionCount = value;
                _.NotifyPropertyChanged("VersionCount");
            }
        }

        public virtual ActivityWallIconTypes FileOverlay
        {
            get
            {
                return fileOverlay;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (fileOverlay == value)
                {
                    return;
                }
                fileOverlay = value;
                _.NotifyPropertyChanged("FileOverlay");
            }
        }
        #endregion

        #region Window properties and common

        public string CurrentUserEmail
        {
            get
            {
                return currentUserEmail;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (string.Equals(currentUserEmail, value, StringComparison.Ordinal))
                {
                    return;
                }
                currentUserEmail = value;
                _.NotifyPropertyChanged("CurrentUserEmail");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<FilterByActivity> ActivityFilters
        {
            get
            {
                return activityFilters;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (object.Equals(activityFilters, value))
                {
                    return;
                }
                activityFilters = value;
                _.NotifyPropertyChanged("ActivityFilters");
            }
        }

        public FilterByActivity SelectedActivityFilter
        {
            get
            {
                return selectedActivityFilter;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (selectedActivityFilter == value)
                {
                    return;
                }
                selectedActivityFilter = value;
                _.NotifyPropertyChanged("SelectedActivityFilter");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<FilteringUser> UserFilters
        {
            get
            {
                return userFilters;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (object.Equals(userFilters, value))
                {
                    return;
                }
                userFilters = value;
                _.NotifyPropertyChanged("UserFilters");
            }
        }

        public FilteringUser SelectedUserFilter
        {
            get
            {
                return selectedUserFilter;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (object.Equals(selectedUserFilter, value))
                {
                    return;
                }
                selectedUserFilter = value;
                _.NotifyPropertyChanged("SelectedUserFilter");
            }
        }

        public string Header
        {
            get
            {
                return header;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (string.Equals(header, value, StringComparison.Ordinal))
                {
                    return;
                }
                header = value;
                // HeaderGui is derived from Header, so both names are raised.
                _.NotifyPropertyChanged("HeaderGui");
                _.NotifyPropertyChanged("Header");
            }
        }

        /// <summary>
        /// Joins a prefix resource, a space and Header. IsVersionActivityWall picks the Versions or
        /// the Activity prefix. With a null Header the concatenation gives the prefix followed by a
        /// trailing space.
        /// </summary>
        public string HeaderGui
        {
            get
            {
                if (IsVersionActivityWall)
                {
                    return Resources.ActivityWall_Header_Versions + " " + Header;
                }
                return Resources.ActivityWall_Header_Activity + " " + Header;
            }
        }

        public ICommand ExportCommand
        {
            get
            {
                return exportCommand;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (object.Equals(exportCommand, value))
                {
                    return;
                }
                exportCommand = value;
                _.NotifyPropertyChanged("ExportCommand");
            }
        }

        public bool IsBusinessExportable
        {
            get
            {
                return isBusinessExportable;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (isBusinessExportable == value)
                {
                    return;
                }
                isBusinessExportable = value;
                _.NotifyPropertyChanged("IsBusinessExportable");
            }
        }

        public bool ExportingHistory
        {
            get
            {
                return exportingHistory;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (exportingHistory == value)
                {
                    return;
                }
                exportingHistory = value;
                _.NotifyPropertyChanged("ExportingHistory");
            }
        }

        public bool FreeLimitReached
        {
            get
            {
                return freeLimitReached;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (freeLimitReached == value)
                {
                    return;
                }
                freeLimitReached = value;
                _.NotifyPropertyChanged("FreeLimitReached");
            }
        }

        public bool LimitReached
        {
            get
            {
                return limitReached;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (limitReached == value)
                {
                    return;
                }
                limitReached = value;
                _.NotifyPropertyChanged("LimitReached");
                // Derives FreeLimitReached from IsFreeUser and the new value. A free user reaching
                // the limit gets true; every other combination gets false. IsFreeUser is read only
                // here, so changing it later leaves FreeLimitReached unchanged until LimitReached
                // changes again.
                if (IsFreeUser & value)
                {
                    FreeLimitReached = true;
                }
                else if (!value)
                {
                    FreeLimitReached = false;
                }
                else
                {
                    FreeLimitReached = false;
                }
            }
        }

        /// <summary>
        /// Maps email to display name for NameFromEmail. That method indexes this dictionary
        /// without a null check, so it must be assigned before any names are resolved.
        /// </summary>
        internal Dictionary<string, string> EmailNames
        {
            get
            {
                return emailNames;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (object.Equals(emailNames, value))
                {
                    return;
                }
                emailNames = value;
                _.NotifyPropertyChanged("EmailNames");
            }
        }

        public bool IsVersionActivityWall
        {
            get
            {
                return isVersionActivityWall;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (isVersionActivityWall == value)
                {
                    return;
                }
                isVersionActivityWall = value;
                // HeaderGui picks its prefix from this flag, so it is raised too.
                _.NotifyPropertyChanged("HeaderGui");
                _.NotifyPropertyChanged("IsVersionActivityWall");
            }
        }

        public Action<Windows.ModalDialogResult> CloseDialog //Escape button etc.
        {
            get
            {
                return closeDialog;
            }
            set
            {
                ActivityWallBaseViewModel _ = this;
                if (object.Equals(closeDialog, value))
                {
                    return;
                }
                closeDialog = value;
                _.NotifyPropertyChanged("CloseDialog");
            }
        }
        #endregion
        #endregion


        /// <summary>
        /// Unsubscribes first, so the clear raises neither IsEmpty nor NotifyChangeds. The clear is
        /// posted to the UI dispatcher, so the collection may still hold items when this method
        /// returns. The handler stays detached afterwards; InitializeActivityGroups creates a new
        /// collection with change notifications again.
        /// </summary>
        public virtual void ClearEverything()
        {
            ActivityGroups.CollectionChanged -= ActivityGroups_CollectionChanged;
            // The delegate is bound to the collection that is current at this moment. It clears
            // that instance even if ActivityGroups is replaced before the dispatcher runs it.
            App.Current.Dispatcher.BeginInvoke(new Action(ActivityGroups.Clear));
        }

        /// <summary>
        /// Starts as true and is read only by the LimitReached setter.
        /// </summary>
        protected bool IsFreeUser = true;

        protected ActivityWallBaseViewModel() : base()
        {
            // Calls NotifyChangeds whenever LoadingHistory changes. The callback acts only on
            // ActivityWallViewModel instances; for any other subclass it does nothing.
            ExtensionMethods.OnDangerousPropertyChanged(this, x => x.LoadingHistory, new Action(() => { (this as ActivityWallViewModel)?.NotifyChangeds(); })); //too complicated dependency on LoadingHistory
        }

        /// <summary>
        /// Creates the collection through the property setter, which raises IsEmpty and
        /// FilteredActivityGroups, and then subscribes the change handler. IsEmpty and
        /// ClearEverything rely on this having run.
        /// </summary>
        protected void InitializeActivityGroups()
        {
            ActivityGroups = new System.Collections.ObjectModel.ObservableCollection<ActivityBaseViewModel>();
            ActivityGroups.CollectionChanged += ActivityGroups_CollectionChanged;
        }

        /// <summary>
        /// Raises IsEmpty on every add, remove or reset unless ChangeNotifyDisabled is set. For
        /// ActivityWallViewModel instances it also calls NotifyChangeds.
        /// </summary>
        protected void ActivityGroups_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (ChangeNotifyDisabled)
            {
                return;
            }
            NotifyPropertyChanged(() => IsEmpty);
            (this as ActivityWallViewModel)?.NotifyChangeds();
        }

        /// <summary>
        /// Returns empty text for a null email. A known email maps to its stored name, but an empty
        /// or single-space name falls back to the email itself. An unknown email is returned
        /// unchanged, and a FilteringUser for it is queued for insertion into UserFilters on the UI
        /// thread.
        /// </summary>
        internal string NameFromEmail(string mail, ActivityGroup.Types.Action act)
        {
            if (mail == null)
            {
                return "";
            }
            if (EmailNames.ContainsKey(mail))
            {
                if (string.IsNullOrEmpty(EmailNames[mail]) || EmailNames[mail] == " ")
                {
                    return mail; //This is just a race condition between email and name requests in huge wall
                }
                return EmailNames[mail];
            }

            // The email is not written into EmailNames, so each later call with it queues another
            // add. Only the Contains check inside the callback keeps duplicates out, and that
            // check relies on FilteringUser's equality.
            var adding = new FilteringUser(mail, null);
            App.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // If UserFilters is still null when the callback runs, the user is not added.
                if (UserFilters != null)
                {
                    if (!UserFilters.Contains(adding))
                    {
                            CustomAdd(adding); //it is not ordered automatically
                    }
                }
            }));
            return mail;
        }

        /// <summary>
        /// Inserts before the first non-generic entry whose email sorts equal or later, comparing
        /// case-insensitively with the invariant culture. Generic entries never stop the scan, and
        /// if no entry qualifies the user goes to the end. Example: for [generic, "alpha", "delta"]
        /// and adding "Bravo", index 0 is skipped as generic, "alpha" sorts before "bravo" and
        /// "delta" does not, so the user is inserted at index 2.
        /// </summary>
        public void CustomAdd(FilteringUser adding) //it is not ordered automatically
        {
            var hova = 0;
            while (hova < UserFilters.Count)
            {
                // An existing email equal apart from case stops the scan, so the new user lands
                // just before it.
                if (!UserFilters[hova].IsGeneric && string.Compare(UserFilters[hova].Email, adding.Email, System.StringComparison.InvariantCultureIgnoreCase) >= 0)
                {
                    break;
                }
                hova = hova + 1;
            }
            UserFilters.Insert(hova, adding);
        }
    }
}

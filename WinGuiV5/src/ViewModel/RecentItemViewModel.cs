/*
 * Represents one entry in the recents list. Its path, directory flag, trash flag and date are read
 * live from the wrapped activity. The constructor connects the open, locate, versions and link
 * commands to the cloud browser service, and they all act on RelPath and TresorId. The file-detail
 * properties start empty: InitInfoAsync passes this item to RecentsFileDataLoader to fill them,
 * and Deinit marks them unavailable again. GetImageFromRelPath fetches a shell icon on an STA
 * thread and sets it on the GUI thread only if no image has been set yet.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.ThirdParty;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.WpfExtensions;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// One file change in the recents list: the activity it comes from, the tresor it belongs to
    /// and the file details that are loaded when the item is selected.
    /// </summary>
    public class RecentItemViewModel : ViewModelBase, ISelectedContentOperator
    {
        /// <summary>
        /// Placeholder item, as the designer and the first loading state show it.
        /// </summary>
        public RecentItemViewModel()
        {
        }

        public RecentItemViewModel(TresorId tresorId, Id groupId, ActivityGroup.Types.Activity activity, RecentsViewModel host, User modifier)
        {
            TresorId = tresorId;
            GroupId = groupId;
            InnerActivity = activity;
            Host = host;
            Modifier = modifier;
            // Without an object path the name is empty, which also makes FileExtension empty.
            // Otherwise it is the file-name part of the path.
            Name = string.IsNullOrEmpty(activity?.ObjectPath) ? "" : MyPath.GetFileName(activity.ObjectPath, false);

            // The service is resolved once here. The lambdas read RelPath, TresorId and IsTrashed
            // only when they run, so they use the item's current activity.
            var cloudBrowserService = SimpleIoc.Default.GetInstance<ICloudBrowserService>();
            OpenFileCommand = new DelegateCommand(async a => await cloudBrowserService.OpenFileAsync(RelPath, TresorId, IsTrashed));
            OpenLocationCommand = new DelegateCommand(async a => await cloudBrowserService.ShowFileInCloudBrowserAsync(TresorId, RelPath, IsTrashed));
            SeeVersionsCommand = new DelegateCommand(async a => await cloudBrowserService.ShowFileVersionsAsync(TresorId, RelPath));
            EncryptedLinkCommand = new DelegateCommand(async a => await cloudBrowserService.ShowCreateLinkInCloudBrowserAsync(TresorId, RelPath));
            // Runs the same detail load as InitInfoAsync, started from the view.
            LoadFileInfoCommand = new DelegateCommand(async a => await InitInfoAsync());
        }

        public TresorId TresorId { get; set; }

        public Id GroupId { get; set; }

        public ActivityGroup.Types.Activity InnerActivity { get; set; }

        public RecentsViewModel Host { get; set; }

        /// <summary>
        /// The user who made the change.
        /// </summary>
        public User Modifier { get; set; }

        /// <summary>
        /// The group this item is listed in, when it is a child of one.
        /// </summary>
        public IRecentGroupViewModel HostIfAny { get; set; }

        public ActivityGroup.Types.Action ActivityActionType { get; set; }

        public string TresorName { get; set; }

        public string TresorPath { get; set; }

        public string TresorSyncPath { get; set; }

        public bool ChildRecent { get; set; }

        public bool IsGroupChild { get; set; }

        public bool IsInTop { get; set; }

        public bool IsResolvedOneItemGroup { get; set; }

        public int ChangeCount { get; set; }

        public bool IsEnabled { get; set; } = true;

        private string name;

        public string Name
        {
            get => name;
            set
            {
                if (name == value)
                {
                    return;
                }

                name = value;
                NotifyPropertyChanged();
                // GuiName is derived from Name and can be overridden, so both notifications are
                // raised.
                NotifyPropertyChanged(nameof(GuiName));
            }
        }

        public virtual string GuiName => Name;

        public string ObjectPath => InnerActivity?.ObjectPath;

        /// <summary>
        /// The object path also serves as the path relative to the tresor, which the commands and
        /// FileSyncPath use.
        /// </summary>
        public string RelPath => ObjectPath;

        /// <summary>
        /// This is true for the placeholder item and for any activity without a path, and
        /// InitInfoAsync skips loading for such items.
        /// </summary>
        public bool IsUnknown => string.IsNullOrEmpty(ObjectPath);

        public bool IsDirectory => InnerActivity?.IsDirectory ?? false;

        /// <summary>
        /// Directories skip the extension lookup. Files are classified by their true extension,
        /// which is empty when Name is empty.
        /// </summary>
        public KnownFileTypes FileType => IsDirectory ? KnownFileTypes.Directory : CommonUtils.ConvertToFileType(FileExtension);

        /// <summary>
        /// Set from the userspace state each time the file data is loaded.
        /// </summary>
        public bool CanCreateLiveLink { get; set; }

        public bool CanDownloadFromTrash { get; set; }

        public SelectedContentType GetContentType() => SelectedContentType.RecentItem;

        public virtual bool IsSingleItem => true;

        /// <summary>
        /// Read from the activity on each access; false when there is no activity.
        /// </summary>
        public virtual bool IsTrashed => InnerActivity?.IsObjectInTrash ?? false;

        /// <summary>
        /// This depends on ActivityActionType, which is set separately and is not read from the
        /// activity.
        /// </summary>
        public bool IsDeleted => ActivityActionType == ActivityGroup.Types.Action.Removed;

        /// <summary>
        /// Without an activity the date is DateTime.MinValue, so such items sort last in the
        /// newest-first order.
        /// </summary>
        public virtual DateTime Date => InnerActivity != null ? InnerActivity.Date.ToDateTime() : DateTime.MinValue;

        /// <summary>
        /// The recents list is sorted on this, newest first.
        /// </summary>
        public DateTime Timestamp => Date;

        /// <summary>
        /// GetTrueExtension is called only for a non-empty name.
        /// </summary>
        public string FileExtension => string.IsNullOrEmpty(Name) ? "" : CommonUtils.GetTrueExtension(Name);

        /// <summary>
        /// The file's place in the tresor's synced folder.
        /// </summary>
        public string FileSyncPath => MyPath.Combine(true, TresorSyncPath, RelPath);

        private TimeFrame timeFrameValue;

        public TimeFrame TimeFrameValue
        {
            get => timeFrameValue;
            set
            {
                if (timeFrameValue == value)
                {
                    return;
                }

                timeFrameValue = value;
                NotifyPropertyChanged();
            }
        }

        private bool isHighlighted;

        public bool IsHighlighted
        {
            get => isHighlighted;
            set
            {
                if (isHighlighted == value)
                {
                    return;
                }

                isHighlighted = value;
                NotifyPropertyChanged();
            }
        }

        #region File details (RecentsFileDataLoader fills them)

        private bool isAvailable;

        public bool IsAvailable
        {
            get => isAvailable;
            set { if (isAvailable == value) return; isAvailable = value; NotifyPropertyChanged(); }
        }

        private bool canPermanentlyDelete;

        public bool CanPermanentlyDelete
        {
            get => canPermanentlyDelete;
            set { if (canPermanentlyDelete == value) return; canPermanentlyDelete = value; NotifyPropertyChanged(); }
        }

        private bool canRestore;

        public bool CanRestore
        {
            get => canRestore;
            set { if (canRestore == value) return; canRestore = value; NotifyPropertyChanged(); }
        }

        private bool isReader;

        public bool IsReader
        {
            get => isReader;
            set { if (isReader == value) return; isReader = value; NotifyPropertyChanged(); }
        }

        private bool isSyncedLocally;

        public bool IsSyncedLocally
        {
            get => isSyncedLocally;
            set { if (isSyncedLocally == value) return; isSyncedLocally = value; NotifyPropertyChanged(); }
        }

        private bool isSharedTresor;

        public bool IsSharedTresor
        {
            get => isSharedTresor;
            set { if (isSharedTresor == value) return; isSharedTresor = value; NotifyPropertyChanged(); }
        }

        private bool isShared;

        public bool IsShared
        {
            get => isShared;
            set { if (isShared == value) return; isShared = value; NotifyPropertyChanged(); }
        }

        private ulong fileSizeInBytes;

        public ulong FileSizeInBytes
        {
            get => fileSizeInBytes;
            set { if (fileSizeInBytes == value) return; fileSizeInBytes = value; NotifyPropertyChanged(); }
        }

        private int versionCount;

        public int VersionCount
        {
            get => versionCount;
            set { if (versionCount == value) return; versionCount = value; NotifyPropertyChanged(); }
        }

        private DateTime creationDate;

        public DateTime CreationDate
        {
            get => creationDate;
            set { if (creationDate == value) return; creationDate = value; NotifyPropertyChanged(); }
        }

        private Id linkIdActiveOrExpired;

        public Id LinkIdActiveOrExpired
        {
            get => linkIdActiveOrExpired;
            set { linkIdActiveOrExpired = value; NotifyPropertyChanged(); }
        }

        private string linkUrl;

        public string LinkUrl
        {
            get => linkUrl;
            set { if (linkUrl == value) return; linkUrl = value; NotifyPropertyChanged(); }
        }

        private bool hasThumbnail;

        public bool HasThumbnail
        {
            get => hasThumbnail;
            set { if (hasThumbnail == value) return; hasThumbnail = value; NotifyPropertyChanged(); }
        }

        private ImageSource bigFileImage;

        public ImageSource BigFileImage
        {
            get => bigFileImage;
            // Equals also covers a null current image. The icon loader assigns this only while it
            // is still null.
            set { if (Equals(bigFileImage, value)) return; bigFileImage = value; NotifyPropertyChanged(); }
        }

        #endregion

        public ICommand OpenFileCommand { get; set; }

        public ICommand OpenLocationCommand { get; set; }

        public ICommand SeeVersionsCommand { get; set; }

        public ICommand EncryptedLinkCommand { get; set; }

        public ICommand LoadFileInfoCommand { get; set; }

        /// <summary>
        /// Loads the shell icon of the file's type; a thumbnail loaded later replaces it.
        /// </summary>
        public void GetImageFromRelPath()
        {
            // Name is copied before the work leaves this thread, so a later rename does not change
            // which icon is fetched.
            var fileName = Name;
            // The shell icon is read on an STA thread. The result is then passed to the GUI
            // thread, where the bound image property is set.
            DispatcherExtensions.RunOnSta(() =>
            {
                System.Drawing.Icon icon;
                try
                {
                    icon = IconReader.GetLargeFileIcon(fileName, IconReader.IconSize.Large, false);
                }
                catch (Exception exception)
                {
                    // A failed lookup is logged and leaves BigFileImage untouched.
                    App.Current.Logger.LogErrorAsync("Failed to get icon for recent file " + fileName, exception);
                    return;
                }

                DispatcherExtensions.RunOnGui(() =>
                {
                    // This check runs on the GUI thread, so an image that arrived first, such as a
                    // thumbnail, is not replaced by the icon.
                    if (BigFileImage == null)
                    {
                        BigFileImage = icon.ToImageSource();
                    }
                });
            });
        }

        /// <summary>
        /// Raises the texts that depend on the current time again.
        /// </summary>
        public void RefreshTexting()
        {
            // No values change here. The notifications only make bindings read Date and GuiName
            // again.
            NotifyPropertyChanged(nameof(Date));
            NotifyPropertyChanged(nameof(GuiName));
        }

        /// <summary>
        /// Loads the file details shown for the selected item.
        /// </summary>
        public Task InitInfoAsync()
        {
            // An item without a path has nothing to look up, so an already completed task is
            // returned.
            if (IsUnknown)
            {
                return CompletedTask;
            }

            // The loader gets the parent folder and the file name separately and writes its
            // results into this item's detail properties.
            return RecentsFileDataLoader.StartLoadingDataAsync(TresorId, MyPath.GetDirectoryName(RelPath, false), Name, this);
        }

        /// <summary>
        /// Forgets the loaded details; the next selection loads them again.
        /// </summary>
        public void Deinit()
        {
            // Only IsAvailable is reset. The other detail values stay until the next load
            // overwrites them.
            IsAvailable = false;
        }
    }
}

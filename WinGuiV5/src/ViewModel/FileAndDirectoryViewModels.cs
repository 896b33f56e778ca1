/*
 * Builds the view models for file and folder entries shown in a cloud browser, each wrapping a
 * RelPathInfo and a host CloudBrowserViewModel that does the real work. FsFileViewModel forwards
 * its commands to the host along with the host's current selection. It loads small and big icons
 * for its extension from the shell on the app's STA task scheduler, builds the bitmaps on the
 * dispatcher, and caches them per extension in two static dictionaries shared by every instance.
 * FsDirectoryViewModel forwards its commands to the host, mostly passing itself, and remaps
 * dropped paths before handing them on. Both replace their RelPathInfo through UpdateInnerItem,
 * and their parameterless constructors fill it with fixed sample values.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Model;
using WinGuiV5.Utilities;
using Resources = WinGuiV5.Properties.Resources;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.ThirdParty;

namespace WinGuiV5.ViewModel
{
    public class FsFileViewModel : FsEntryViewModel, IFsFileViewModel
    {
        /// <summary>
        /// Small-icon cache keyed by the normalized extension, where no or unknown extension
        /// becomes "file". It is shared across all file view models and written only from
        /// dispatcher callbacks in LoadFileBigFileImages. An entry can hold null when the shell
        /// icon could not be read, and lookups then return that null instead of loading again.
        /// </summary>
        public static ConcurrentDictionary<string, BitmapSource> TOTALCACHE_S = new ConcurrentDictionary<string, BitmapSource>();
        /// <summary>
        /// Big-icon cache with the same key scheme as TOTALCACHE_S, filled from jumbo shell icons.
        /// Like the small cache it can hold null for an extension whose icon failed to load.
        /// </summary>
        public static ConcurrentDictionary<string, BitmapSource> TOTALCACHE_B = new ConcurrentDictionary<string, BitmapSource>();

        #region Properties

        private ICommand _downloadFilesCommand;
        /// <summary>
        /// Assigned once in initCommands. The private setter raises change notification only when
        /// the command reference actually changes, the same pattern the other command properties
        /// use.
        /// </summary>
        public ICommand DownloadFilesCommand
        {
            get => _downloadFilesCommand;
            private set
            {
                if (Equals(_downloadFilesCommand, value))
                {
                    return;
                }
                _downloadFilesCommand = value;
                NotifyPropertyChanged("DownloadFilesCommand");
            }
        }

        private ICommand _copyFilesCommand;
        public ICommand CopyFilesCommand
        {
            get => _copyFilesCommand;
            private set
            {
                if (Equals(_copyFilesCommand, value))
                {
                    return;
                }
                _copyFilesCommand = value;
                NotifyPropertyChanged("CopyFilesCommand");
            }
        }

        private ICommand _moveFilesCommand;
        public ICommand MoveFilesCommand
        {
            get => _moveFilesCommand;
            private set
            {
                if (Equals(_moveFilesCommand, value))
                {
                    return;
                }
                _moveFilesCommand = value;
                NotifyPropertyChanged("MoveFilesCommand");
            }
        }

        private ICommand _deleteFilesCommand;
        public ICommand DeleteFilesCommand
        {
            get => _deleteFilesCommand;
            private set
            {
                if (Equals(_deleteFilesCommand, value))
                {
                    return;
                }
                _deleteFilesCommand = value;
                NotifyPropertyChanged("DeleteFilesCommand");
            }
        }

        /// <summary>
        /// These three flags are read live from Host on every get. This class raises no change
        /// notification for them, so a binding sees a new host value only when something else
        /// triggers a refresh.
        /// </summary>
        public bool IsSharedTresor
        {
            get { return this.Host.IsSharedTresor; }
        }
        public bool IsRmsTresor
        {
            get { return this.Host.IsRmsTresor; }
        }
        public bool IsSyncedLocally
        {
            get { return this.Host.IsSyncedLocally; }
        }

        private KnownFileTypes _fileType;
        /// <summary>
        /// Set by the main constructor from the file's true extension, through
        /// CommonUtils.ConvertToFileType.
        /// </summary>
        public KnownFileTypes FileType
        {
            get => _fileType;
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

        private ImageSource _fileImage;
        /// <summary>
        /// Filled by LoadFileBigFileImages, either at once from the cache or later on the
        /// dispatcher once the shell icon has been converted. It stays null while a load is pending
        /// or if no STA scheduler exists.
        /// </summary>
        public ImageSource FileImage
        {
            get => _fileImage;
            private set
            {
                if (Equals(_fileImage, value))
                {
                    return;
                }
                _fileImage = value;
                NotifyPropertyChanged("FileImage");
            }
        }

        private ImageSource _bigFileImage;
        /// <summary>
        /// LoadFileBigFileImages skips this image once HasLoadedValidThumbnail is true. Its public
        /// setter lets other code place a different image here.
        /// </summary>
        public ImageSource BigFileImage
        {
            get => _bigFileImage;
            set
            {
                if (Equals(_bigFileImage, value))
                {
                    return;
                }
                _bigFileImage = value;
                NotifyPropertyChanged("BigFileImage");
            }
        }

        private int? _versionCount;
        /// <summary>
        /// The constructor starts it at null. Equals compares the boxed values, so assigning the
        /// same count again raises no notification.
        /// </summary>
        public int? VersionCount
        {
            get => _versionCount;
            set
            {
                if (Equals(_versionCount, value))
                {
                    return;
                }
                _versionCount = value;
                NotifyPropertyChanged("VersionCount");
            }
        }

        public bool IsAvailable
        {
            get
            {
                // True only when a date is available and the entry is neither a placeholder nor
                // missing, all flags taken from the base entry.
                return IsDateAvailable && !IsPlaceholder && !IsNotExists;
            }
        }

        public string SeeVersions_GUI
        {
            get
            {
                // Localized menu text read from the resources on each get, so it follows the
                // current UI culture.
                return WinGuiV5.Properties.Resources.CloudBrowser_FileContextMenu_SeeVersions;
            }
        }

        private bool _hasLoadedFileInfo;
        public bool HasLoadedFileInfo
        {
            get => _hasLoadedFileInfo;
            set
            {
                if (_hasLoadedFileInfo == value)
                {
                    return;
                }
                _hasLoadedFileInfo = value;
                NotifyPropertyChanged("HasLoadedFileInfo");
            }
        }

        private bool _hasLoadedValidThumbnail;
        public bool HasLoadedValidThumbnail
        {
            get => _hasLoadedValidThumbnail;
            set
            {
                if (_hasLoadedValidThumbnail == value)
                {
                    return;
                }
                _hasLoadedValidThumbnail = value;
                NotifyPropertyChanged("HasLoadedValidThumbnail");
            }
        }

        private bool _downloading;
        public bool Downloading
        {
            get => _downloading;
            set
            {
                if (_downloading == value)
                {
                    return;
                }
                _downloading = value;
                NotifyPropertyChanged("Downloading");
            }
        }


        #endregion

        #region ctor

        /// <summary>
        /// Design-time constructor with a fixed sample RelPathInfo. It has no host, creates no
        /// commands and loads no icons, so every command property stays null.
        /// </summary>
        public FsFileViewModel()
        {
            Type = PathType.File;
            InnerItem = new RelPathInfo()
            {
                FileSize = 500,
                FileVersion = 2,
                HasThumbnail = RelPathInfo.Types.ThumbnailPresence.No,
                IsDirectory = false,
                IsSubjectToDrm = false,
                LiveLinkId = 0,
                ModificationDate = 1499757050,
                Name = "TestFile.txt",
                Status = RelPathInfo.Types.Status.Normal
            };
        }

        /// <summary>
        /// Runtime constructor. FileType comes from the extension, and when useLazyLoadIcons is
        /// true no icon is loaded here, so a caller must run LoadFileBigFileImages later or
        /// FileImage and BigFileImage stay null. Commands are wired last.
        /// </summary>
        public FsFileViewModel(CloudBrowserViewModel host, RelPathInfo inner, string name, string relPath, bool useLazyLoadIcons)
            : base(host, name, relPath)
        {
            Type = PathType.File;
            InnerItem = inner;
            VersionCount = null;
            HasLoadedFileInfo = false;
            FileType = CommonUtils.ConvertToFileType(CommonUtils.GetTrueExtension(name));
            Downloading = false;


            FileImage = null;

            if (!useLazyLoadIcons)
            {
                LoadFileBigFileImages();
            }

            initCommands();
        }

        /// <summary>
        /// Every file command ignores its argument and passes Host.SelectedItems, read when the
        /// command runs. So invoking it from one file's menu acts on the whole current selection,
        /// not just this file.
        /// </summary>
        private void initCommands()
        {
            DownloadFilesCommand = new DelegateCommand
            (
                (arg) =>
                {
                    Host.DownloadFilesCommand.Execute(Host.SelectedItems);
                }
            );
            CopyFilesCommand = new DelegateCommand
            (
                (arg) =>
                {
                    Host.CopyFilesCommand.Execute(Host.SelectedItems);
                }
            );
            MoveFilesCommand = new DelegateCommand
            (
                (arg) =>
                {
                    Host.MoveFilesCommand.Execute(Host.SelectedItems);
                }
            );
            DeleteFilesCommand = new DelegateCommand
            (
                (arg) =>
                {
                    Host.DeleteFilesCommand.Execute(Host.SelectedItems);
                }
            );
        }

        #endregion

        #region Methods

        /// <summary>
        /// Static lookup that needs no instance: null for directories, else the cached small icon
        /// for the name's extension, else a blank image. The key is GetTrueExtension's raw result
        /// without the "file" substitution LoadFileBigFileImages makes, so names with no or unknown
        /// extension never hit the shared "file" entry and get the blank image.
        /// </summary>
        public static ImageSource TryGetSmallImageOrDefault(string nameOrRelPath, bool isDir)
        {
            if (isDir)
            {
                return null;
            }

            //let's work with a name only, because of NAME vs RELPATH differences!
            var name = MyPath.GetFileName(nameOrRelPath, false);
            var extension = CommonUtils.GetTrueExtension(name);

            // This lookup uses the extension as the key, like the cache itself. Anything not found
            // falls back to the blank image.
            if (TOTALCACHE_S.ContainsKey(extension))
            {
                // Entries are only ever added in this code, never removed, so the key found just
                // above is still present here. A cached null is returned as null rather than
                // replaced by the blank image.
                return TOTALCACHE_S[extension];
            }

            //let's set default image into ICON in lack of a better thing
            var somewhatParsedImageBecauseMakeupExtension = new MultiDpiExtension("../Images/cloudbrowsericons/big/blank.png").MyProvideValue();
            // The fallback image is built anew through MultiDpiExtension on each call and is never
            // cached.
            return somewhatParsedImageBecauseMakeupExtension;
        }

        /// <summary>
        /// Returns at once when both images are already set. Otherwise it normalizes the extension,
        /// takes each missing image from the cache or queues a task to fetch it, and sets
        /// Description synchronously. Queued images arrive later on the dispatcher, after this
        /// method has returned.
        /// </summary>
        internal void LoadFileBigFileImages()
        {
            if (BigFileImage != null && FileImage != null)
            {
                return;
            }

            try
            {
                // A DPI percent above 100, for example 125, asks for the large shell icon scaled
                // to 56x56; at exactly 100 the small icon is used at its own size.
                var hdpi = ContextEnvironment.GetDpiPercent() > 100;

                string extension = "";
                try
                {
                    // Any exception from extension parsing leaves the extension empty, which the
                    // next step turns into "file".
                    extension = CommonUtils.GetTrueExtension(Name);
                }
                catch
                {
                    extension = "";
                }

                //if the file has no extension at all - use "file" as type!!
                if (String.IsNullOrEmpty(extension))
                {
                    extension = "file";
                }

                // An unknown extension is folded into "file" as well, so all such files share one
                // cache entry. The shell is then asked about the name "unknown.file" instead of
                // the real name, so the fetched icon matches the shared key.
                if (!ContextEnvironment.IsKnownExtension(extension))
                {
                    extension = "file";
                }

                //but here make up for that and insert an unknown file with no extension - double work indeed
                string effectiveName = extension == "file" ? "unknown.file" : Name;

                if (FileImage == null)
                {
                    // Without an STA scheduler the small icon is neither fetched nor taken from
                    // the cache, and FileImage stays null.
                    if (App.Current.StaTaskScheduler != null && App.Current.StaTaskScheduler.TaskScheduler != null)
                    {
                        //both above
                        if (TOTALCACHE_S.ContainsKey(extension))
                        {
                            // A cache hit sets the image synchronously, with no task queued.
                            this.FileImage = TOTALCACHE_S[extension];
                        }
                        else
                        {
                            // The shell icon is read inside a task on the STA scheduler. The WPF
                            // bitmap is then built on the dispatcher, so the view model's
                            // properties change only on the UI thread.
                            new Task(() =>
                            {
                                Icon ico = null;
                                try
                                {
                                    ico = IconReader.GetLargeFileIcon(effectiveName, hdpi ? IconReader.IconSize.Large : IconReader.IconSize.Small, false);
                                }
                                catch (Exception ex)
                                {
                                    // A failure here is only logged; ico stays null and the
                                    // dispatcher step still runs.
                                    App.Current.Logger.LogError("Failed to get small icon for extension of " + extension, ex);
                                }
                                App.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    try
                                    {
                                        // The cache is checked again because another file with the
                                        // same extension may have filled it while this task
                                        // waited. In that case this task's icon is dropped and
                                        // only destroyed in finally.
                                        if (TOTALCACHE_S.ContainsKey(extension))
                                        {
                                            FileImage = TOTALCACHE_S[extension];
                                        }
                                        else
                                        {
                                            BitmapSource result = null;
                                            if (ico != null && !hdpi)
                                            {
                                                // Native-DPI path: the bitmap keeps the icon's own
                                                // size.
                                                result = Imaging.CreateBitmapSourceFromHIcon(ico.Handle, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                                            }
                                            else if (ico != null)
                                            {
                                                var bmpSizeOptions = BitmapSizeOptions.FromWidthAndHeight(56, 56);
                                                result = Imaging.CreateBitmapSourceFromHIcon(ico.Handle, Int32Rect.Empty, bmpSizeOptions);
                                            }
                                            // Freezing makes the bitmap usable from any thread,
                                            // which matters because it is stored in the shared
                                            // static cache and reused by every file with this
                                            // extension.
                                            result?.Freeze();

                                            FileImage = result;
                                        }

                                        // FileImage is cached even when it is null because no icon
                                        // was read. TryAdd keeps the first value if two callbacks
                                        // race on the same extension.
                                        if (!TOTALCACHE_S.ContainsKey(extension))
                                        {
                                            TOTALCACHE_S.TryAdd(extension, FileImage as BitmapSource);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    finally
                                    {
                                        // The native icon handle is destroyed and the Icon
                                        // disposed on every path, including cache hits and
                                        // conversion failures, because CreateBitmapSourceFromHIcon
                                        // copies the pixels out and does not take ownership of the
                                        // handle.
                                        if (ico?.Handle != null)
                                        {
                                            User32.DestroyIcon(ico.Handle);
                                        }

                                        ico?.SafeDispose();
                                    }
                                }));
                            }).Start(App.Current.StaTaskScheduler.TaskScheduler);
                        }
                    }
                }

                // The big icon is skipped once a valid thumbnail has been loaded, so a thumbnail
                // placed in BigFileImage is not overwritten by a generic icon.
                if (!HasLoadedValidThumbnail && BigFileImage == null)
                {
                    if (App.Current.StaTaskScheduler != null && App.Current.StaTaskScheduler.TaskScheduler != null)
                    {
                        //both above
                        if (TOTALCACHE_B.ContainsKey(extension))
                        {
                            BigFileImage = TOTALCACHE_B[extension];
                        }
                        else
                        {
                            new Task(() =>
                            {
                                Icon ico = null;
                                try
                                {
                                    // The jumbo size is requested whatever the DPI, and the bitmap
                                    // below is built at the icon's own size with no resizing.
                                    ico = IconReader.GetLargeFileIcon(effectiveName, IconReader.IconSize.Jumbo, false);
                                }
                                catch (Exception ex)
                                {
                                    App.Current.Logger.LogError("Failed to get small icon for extension of " + extension, ex);
                                }
                                App.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    try
                                    {
                                        if (TOTALCACHE_B.ContainsKey(extension))
                                        {
                                            BigFileImage = TOTALCACHE_B[extension];
                                        }
                                        else
                                        {
                                            // If no icon was read, BigFileImage is left unchanged,
                                            // usually null, and that null is still cached for the
                                            // extension just below.
                                            if (ico != null)
                                            {
                                                var result = Imaging.CreateBitmapSourceFromHIcon(ico.Handle, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                                                result.Freeze();
                                                BigFileImage = result;
                                            }
                                        }

                                        // Same rule as the small cache: the first value added for
                                        // an extension wins, null included.
                                        if (!TOTALCACHE_B.ContainsKey(extension))
                                        {
                                            TOTALCACHE_B.TryAdd(extension, BigFileImage as BitmapSource);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    finally
                                    {
                                        if (ico?.Handle != null)
                                        {
                                            User32.DestroyIcon(ico.Handle);
                                        }

                                        ico?.SafeDispose();
                                    }
                                }));
                            }).Start(App.Current.StaTaskScheduler.TaskScheduler);
                        }
                    }
                }

                try
                {
                    // Uses the real Name, not the "unknown.file" substitute, so the shell can
                    // describe types the icon step treated as unknown. Any failure gives the plain
                    // text "File".
                    this.Description = ShellDescription.GetFileTypeDescription(Name);
                }
                catch
                {
                    this.Description = "File";
                }
            }
            catch (Exception loadIconEx)
            {
                // Any other failure is logged, and the images not yet assigned stay null.
                App.Current.Logger.LogError("Failed to load an icon into cloud browser!", loadIconEx);
            }
        }

        #endregion

        #region overriden from FsEntryViewModel

        /// <summary>
        /// Replaces the wrapped item and raises change notification for InnerItem. FileType, the
        /// icons and Description are not recomputed, even if the new item has a different name.
        /// </summary>
        public override void UpdateInnerItem(RelPathInfo changedItem)
        {
            InnerItem = changedItem;
            NotifyPropertyChanged(() => InnerItem);
        }

        #endregion
    }

    /// <summary>
    /// Folder counterpart of FsFileViewModel. Most of its commands forward to the host with this
    /// folder as argument, and DeleteFolderCommand switches to a bulk delete when several items are
    /// selected.
    /// </summary>
    public class FsDirectoryViewModel : FsEntryViewModel, IFsDirectoryViewModel
    {
        #region Properties

        private ICommand _downloadFolderCommand;

        /// <summary>
        /// The command properties here have public setters but are all assigned in the runtime
        /// constructor; they notify only when the reference changes.
        /// </summary>
        public ICommand DownloadFolderCommand
        {
            get => _downloadFolderCommand;
            set
            {
                if (Equals(_downloadFolderCommand, value))
                {
                    return;
                }
                _downloadFolderCommand = value;
                NotifyPropertyChanged("DownloadFolderCommand");
            }
        }

        private ICommand _removeDrmProtectionFromFolderCommand;

        public ICommand RemoveDrmProtectionFromFolderCommand
        {
            get => _removeDrmProtectionFromFolderCommand;
            set
            {
                if (Equals(_removeDrmProtectionFromFolderCommand, value))
                {
                    return;
                }
                _removeDrmProtectionFromFolderCommand = value;
                NotifyPropertyChanged("RemoveDrmProtectionFromFolderCommand");
            }
        }

        private ICommand _deleteFolderCommand;

        public ICommand DeleteFolderCommand
        {
            get => _deleteFolderCommand;
            set
            {
                if (Equals(_deleteFolderCommand, value))
                {
                    return;
                }
                _deleteFolderCommand = value;
                NotifyPropertyChanged("DeleteFolderCommand");
            }
        }

        private ICommand _openFolderLocallyCommand;

        public ICommand OpenFolderLocallyCommand
        {
            get => _openFolderLocallyCommand;
            set
            {
                if (Equals(_openFolderLocallyCommand, value))
                {
                    return;
                }
                _openFolderLocallyCommand = value;
                NotifyPropertyChanged("OpenFolderLocallyCommand");
            }
        }

        private ICommand _shareFolderTrueCommand;

        public ICommand ShareFolderTrueCommand
        {
            get => _shareFolderTrueCommand;
            set
            {
                if (Equals(_shareFolderTrueCommand, value))
                {
                    return;
                }
                _shareFolderTrueCommand = value;
                NotifyPropertyChanged("ShareFolderTrueCommand");
            }
        }

        private ICommand _dropItemsCommand;

        public ICommand DropItemsCommand
        {
            get => _dropItemsCommand;
            set
            {
                if (Equals(_dropItemsCommand, value))
                {
                    return;
                }
                _dropItemsCommand = value;
                NotifyPropertyChanged("DropItemsCommand");
            }
        }

        private ICommand _dropOuterItemsCommand;

        public ICommand DropOuterItemsCommand
        {
            get => _dropOuterItemsCommand;
            set
            {
                if (Equals(_dropOuterItemsCommand, value))
                {
                    return;
                }
                _dropOuterItemsCommand = value;
                NotifyPropertyChanged("DropOuterItemsCommand");
            }
        }

        private ICommand _startSelectiveSyncOnFolderCommand;

        public ICommand StartSelectiveSyncOnFolderCommand
        {
            get => _startSelectiveSyncOnFolderCommand;
            set
            {
                if (Equals(_startSelectiveSyncOnFolderCommand, value))
                {
                    return;
                }
                _startSelectiveSyncOnFolderCommand = value;
                NotifyPropertyChanged("StartSelectiveSyncOnFolderCommand");
            }
        }

        private bool _isRmsTresor;

        /// <summary>
        /// Copied from the host once in the constructor, unlike the file view model's property that
        /// reads Host on every get. A later change on the host is not reflected here unless this
        /// property is set again.
        /// </summary>
        public bool IsRmsTresor
        {
            get => _isRmsTresor;
            set
            {
                if (_isRmsTresor == value)
                {
                    return;
                }
                _isRmsTresor = value;
                NotifyPropertyChanged("IsRmsTresor");
            }
        }

        private bool _isDropTargetForNow;

        /// <summary>
        /// A notifying flag with no logic of its own in this class; drag-and-drop code elsewhere
        /// sets and clears it.
        /// </summary>
        public bool IsDropTargetForNow
        {
            get => _isDropTargetForNow;
            set
            {
                if (_isDropTargetForNow == value)
                {
                    return;
                }
                _isDropTargetForNow = value;
                NotifyPropertyChanged("IsDropTargetForNow");
            }
        }

        public string FullPathIfSynced
        {
            get
            {
                // When the host is synced locally, the folder's local path is the host's MountPath
                // combined with RelPath; otherwise the result is an empty string, not null.
                if (Host.IsSyncedLocally)
                    return MyPath.Combine(true, Host.MountPath, RelPath);
                return "";
            }
        }

        public bool CanSelectiveSyncThisFolder
        {
            get
            {
                // Offered only when the host can sync, a single item is selected, and the host
                // does not already include this folder in selective sync.
                return Host.CanSync && !IsMultiSelect && !Host.IsDirectoryIncludedInSelectiveSync(this);
            }
        }

        public bool IsSharedTresor
        {
            get { return this.Host.IsSharedTresor; }
        }

        public bool IsSyncedLocally
        {
            get { return this.Host.IsSyncedLocally; }
        }

        #endregion

        public bool IsRoot
        {
            get
            {
                // A null or empty RelPath counts as root, as do a lone forward slash or a lone
                // backslash. Any other path, such as "Docs", is not root.
                return String.IsNullOrEmpty(RelPath) || RelPath == "/" || RelPath == "\\";
            }
        }

        public KnownFileTypes FileType
        {
            // Always Directory and with no setter, so bindings shared with files can read FileType
            // from either kind of entry.
            get { return KnownFileTypes.Directory; }
        }

        #region ctor

        /// <summary>
        /// Design-time constructor with a fixed sample RelPathInfo. No host is set and no commands
        /// are created.
        /// </summary>
        public FsDirectoryViewModel()
        {
            Type = PathType.Directory;
            InnerItem = new RelPathInfo()
            {
                HasThumbnail = RelPathInfo.Types.ThumbnailPresence.No,
                IsDirectory = true,
                IsSubjectToDrm = false,
                LiveLinkId = 0,
                Name = "TestDirectory.txt",
                Status = RelPathInfo.Types.Status.Normal
            };
        }

        /// <summary>
        /// Runtime constructor. It sets a localized folder description, takes a snapshot of the
        /// host's IsRmsTresor, and wires every command to the matching host command.
        /// </summary>
        public FsDirectoryViewModel(CloudBrowserViewModel host, RelPathInfo inner, string name, string relPath)
            : base(host, name, relPath)
        {
            Type = PathType.Directory;
            InnerItem = inner;
            Description = WinGuiV5.Properties.Resources.CloudBrowser_FolderDescription;
            IsRmsTresor = host.IsRmsTresor;

            DownloadFolderCommand = new DelegateCommand
            (
                (sender) =>
                {
                    Host.DownloadFolderCommand.Execute(this);
                }
            );
            DeleteFolderCommand = new DelegateCommand
            (
                (sender) =>
                {
                    // When SelectedItems is null, the ?. gives null and the comparison is false,
                    // so the delete falls through to this folder alone. With exactly one selected
                    // item, only this folder is deleted, whatever that item is.
                    if (Host.SelectedItems?.Count > 1)
                    {
                        Host.DeleteFilesAndFoldersCommand.Execute(Host.SelectedItems);
                    }
                    else
                    {
                        Host.DeleteFolderCommand.Execute(this);
                    }
                }
            );
            RemoveDrmProtectionFromFolderCommand = new DelegateCommand
            (
                (sender) =>
                {
                    Host.RemoveDrmProtectionFromFolderCommand.Execute(this);
                }
            );
            OpenFolderLocallyCommand = new DelegateCommand
            (
                (sender) =>
                {
                    Host.OpenFolderLocallyCommand.Execute(this);
                }
            );
            ShareFolderTrueCommand = new DelegateCommand
            (
                (sender) =>
                {
                    Host.ShareFolderTrueCommand.Execute(this);
                }
            );

            DropItemsCommand = new DelegateCommand
            (
                (sender) =>
                {
                    // The argument must be a string array; null, an empty array or any other type
                    // makes the drop do nothing.
                    var items = sender as string[];
                    if (items == null || items.Length == 0)
                    {
                        return;
                    }

                    var remappedDroppedPaths = new string[items.Length];
                    for (int i = 0; i < items.Length; i++)
                    {
                        // Each dropped item keeps only its file name, which is joined to the
                        // directory part MyPath.GetDirectoryName returns for this folder's
                        // RelPath, with "" used in place of null for either part. The host
                        // receives the rewritten paths together with this folder as the target.
                        remappedDroppedPaths[i] = MyPath.Combine(false, ((MyPath.GetDirectoryName(RelPath, false) ?? "")), MyPath.GetFileName(items[i], true) ?? "");
                    }

                    Host.DropFilesToDirectory.Execute(new Tuple<FsDirectoryViewModel, string[]>(this, remappedDroppedPaths));
                }
            );

            DropOuterItemsCommand = new DelegateCommand
            (
                (sender) =>
                {
                    var items = sender as string[];
                    // Unlike DropItemsCommand, the paths go to the host unchanged and unchecked,
                    // so a null or non-array argument arrives as null.
                    Host.DropOuterFilesToDirectory.Execute(new Tuple<FsDirectoryViewModel, string[]>(this, items));
                }
            );
            StartSelectiveSyncOnFolderCommand = new DelegateCommand
            (
                (sender) =>
                {
                    // The metrics flow is recorded first, with an empty detail string, and only
                    // then is the host asked to start selective sync on this folder.
                    UserSessionLogger.Helper.AddFlow(MetricsFlow.SyncThisFolderFlow, ExtendedMetricsType.SyncThisFolder, MetricsSource.DetailsMore, "");
                    Host.StartSelectiveSyncOnFolder.Execute(this);
                }
            );
        }

        #endregion

        #region overriden from FsEntryViewModel
        /// <summary>
        /// Replaces the wrapped item and raises change notification for InnerItem. Description and
        /// IsRmsTresor, set in the constructor, are left as they were.
        /// </summary>
        public override void UpdateInnerItem(RelPathInfo changedItem)
        {
            InnerItem = changedItem;
            NotifyPropertyChanged(() => InnerItem);
        }

        #endregion
    }
}

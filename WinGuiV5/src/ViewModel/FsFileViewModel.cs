/*
 * Holds the display and action state of one file in a cloud browser list. Lock-related flags are
 * derived from Locker, and the other visibility flags come from sync, sign-link and context state.
 * Setting Locker or calling UpdateLockerInfo raises change notifications for the properties
 * computed from it. Small and large icons are looked up per extension in two static caches shared
 * by all instances. On a cache miss, the shell icon is read on an STA thread and then converted
 * and stored on the GUI thread. LoadThumbnailAsync can later replace the large icon with a real
 * thumbnail, and HasLoadedValidThumbnail keeps the icon loader from overwriting it.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.Log;
using Zenlavo.AsyncCore.ManagedWrapper;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Services;
using WinGuiV5.ThirdParty;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.WpfExtensions;
using WinGuiV5.ViewModel.CloudItemViewModels;

namespace WinGuiV5.ViewModel
{
    public partial class FsFileViewModel : FsEntryViewModel, IFsFileViewModel
    {
        #region Commands

        private ICommand lockFileCommand;

        /// <summary>
        /// Assigned in InitCommands; it acts only when the command parameter is a MetricsSource,
        /// and any other parameter is ignored.
        /// </summary>
        public ICommand LockFileCommand
        {
            get => lockFileCommand;
            private set
            {
                if (Equals(lockFileCommand, value)) return;
                lockFileCommand = value;
                NotifyPropertyChanged();
            }
        }

        private ICommand unLockFileCommand;

        /// <summary>
        /// Assigned in InitCommands; it logs a lock-revoke metric and then asks the lock service to
        /// remove the lock, but only for a MetricsSource parameter.
        /// </summary>
        public ICommand UnLockFileCommand
        {
            get => unLockFileCommand;
            private set
            {
                if (Equals(unLockFileCommand, value)) return;
                unLockFileCommand = value;
                NotifyPropertyChanged();
            }
        }

        private ICommand loadThumbnailCommand;

        /// <summary>
        /// Runs LoadThumbnailAsync through Task.Run, and failures are routed to a
        /// LoggingErrorHandler.
        /// </summary>
        public ICommand LoadThumbnailCommand
        {
            get => loadThumbnailCommand;
            private set
            {
                if (Equals(loadThumbnailCommand, value)) return;
                loadThumbnailCommand = value;
                NotifyPropertyChanged();
            }
        }

        #endregion

        public string RelPathGui => RelPath;

        public string ModifierName => string.Empty;

        public bool CanOpenLocation { get { return false; } }

        private KnownFileTypes fileType;

        /// <summary>
        /// Set in the constructor from the file's true extension.
        /// </summary>
        public KnownFileTypes FileType
        {
            get => fileType;
            set
            {
                if (fileType == value) return;
                fileType = value;
                NotifyPropertyChanged();
            }
        }

        private ImageSource fileImage;

        /// <summary>
        /// Small icon, assigned only by LoadFileBigFileImages, either from TotalcacheS or from a
        /// freshly read shell icon.
        /// </summary>
        public ImageSource FileImage
        {
            get { return fileImage; }
            private set
            {
                if (Equals(fileImage, value)) return;
                fileImage = value;
                NotifyPropertyChanged();
            }
        }

        private ImageSource bigFileImage;

        /// <summary>
        /// Holds either the jumbo shell icon or a loaded thumbnail; HasLoadedValidThumbnail records
        /// which, so the icon loader does not replace a thumbnail.
        /// </summary>
        public ImageSource BigFileImage
        {
            get { return bigFileImage; }
            set
            {
                if (Equals(bigFileImage, value)) return;
                bigFileImage = value;
                NotifyPropertyChanged();
            }
        }
        
        /// <summary>
        /// Falls back to 1 when InnerItem is null.
        /// </summary>
        public int VersionCount => (int)(InnerItem?.FileVersion ?? 1);
        /// <summary>
        /// The two flags differ for a placeholder that no longer exists: for example, IsPlaceholder
        /// and IsNotExists both true give true here and false for IsAvailable.
        /// </summary>
        public bool IsAvailableOrNotExists => IsDateAvailable && (!IsPlaceholder || IsNotExists);
        public bool IsAvailable => IsDateAvailable && !IsPlaceholder && !IsNotExists;

        public string SeeVersionsGui => Properties.Resources.CloudBrowser_FileContextMenu_SeeVersions;

        /// <summary>
        /// Static per-extension caches shared by every instance: S holds small icons and B holds
        /// big ones. Keys are the true extension, or "file" for unknown types. Entries are added
        /// with TryAdd, so the first stored image for a key wins.
        /// </summary>
        public static ConcurrentDictionary<string, ImageSource> TotalcacheS = new ConcurrentDictionary<string, ImageSource>();
        public static ConcurrentDictionary<string, ImageSource> TotalcacheB = new ConcurrentDictionary<string, ImageSource>();

        private bool hasLoadedFileInfo;
        public bool HasLoadedFileInfo
        {
            get { return hasLoadedFileInfo; }
            set
            {
                if (hasLoadedFileInfo == value) return;
                hasLoadedFileInfo = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Set by LoadThumbnailAsync once a thumbnail is in BigFileImage; LoadFileBigFileImages
        /// checks it before loading a big icon.
        /// </summary>
        private bool hasLoadedValidThumbnail;
        public bool HasLoadedValidThumbnail
        {
            get { return hasLoadedValidThumbnail; }
            set
            {
                if (hasLoadedValidThumbnail == value) return;
                hasLoadedValidThumbnail = value;
                NotifyPropertyChanged();
            }
        }

        private bool downloading;
        public bool Downloading
        {
            get { return downloading; }
            set
            {
                if (downloading == value) return;
                downloading = value;
                NotifyPropertyChanged();
            }
        }

        private LockerViewModel locker;

        /// <summary>
        /// Hides the base member. Because many properties are computed from Locker, the setter
        /// raises a notification for each of them. This list mirrors UpdateLockerInfo, and both
        /// need updating when a new lock-dependent property is added.
        /// </summary>
        public new LockerViewModel Locker
        {
            get => locker;
            set
            {
                if (Equals(locker, value)) return;
                locker = value;
                NotifyPropertyChanged(nameof(AvatarColor));
                NotifyPropertyChanged(nameof(AvatarTextColor));
                NotifyPropertyChanged(nameof(AvatarText));
                NotifyPropertyChanged(nameof(IsLocked));
                NotifyPropertyChanged(nameof(IsLockedByOther));
                NotifyPropertyChanged(nameof(LockSorting));
                NotifyPropertyChanged(nameof(IsLockedByMe));
                NotifyPropertyChanged(nameof(CanLockThisFile));
                NotifyPropertyChanged(nameof(IsFinishEditingVisible));
                NotifyPropertyChanged(nameof(HasRoomForOpen));
                NotifyPropertyChanged(nameof(IsDownloadVisible));
                NotifyPropertyChanged(nameof(IsSeeVersionsVisible));
                NotifyPropertyChanged(nameof(IsOpenInExplorerVisible));
                NotifyPropertyChanged();
            }
        }

        public SolidColorBrush AvatarColor => Locker?.AvatarColor;
        public SolidColorBrush AvatarTextColor => Locker?.AvatarTextColor;
        public string AvatarText => Locker?.AvatarText;
        public bool IsLocked => Locker != null;
        public bool IsLockedByMe => Locker?.IsMe ?? false;
        /// <summary>
        /// A lock held by someone else gives IsLocked true and IsLockedByMe false, so this is true;
        /// no lock gives false.
        /// </summary>
        public bool IsLockedByOther => IsLocked && !IsLockedByMe;
        public bool IsEditable => CommonUtils.HasEditableFileExtension(Name);
        /// <summary>
        /// Offered only in a shared tresor (or one under a shared parent), when the context allows
        /// locking, the user is not a reader, no sign link exists, the extension is editable and
        /// the user does not already hold the lock.
        /// </summary>
        public bool CanLockThisFile => IsSharedTresor && CanLockFile && !IsLockedByMe && !IsReader && !HasAnySignLink && IsEditable;
        public override bool LockSorting => IsLocked;
        public bool IsFinishEditingVisible => IsLockedByMe;
        public bool IsGoToSignRequestVisible => !Context.IsDataRoom && HasAnySignLink;
        
        /// <summary>
        /// For example, when the file is locked by me and the manual email notification is shown,
        /// both are visible, so this is false and both Download and Open in Explorer are hidden; a
        /// visible sign-request action also makes it false.
        /// </summary>
        private bool HasRoomForOpen => (!IsManualEmailNotificationVisible || !IsFinishEditingVisible) && !IsGoToSignRequestVisible;
        /// <summary>
        /// Download and Open in Explorer exclude each other through IsSyncedLocally.
        /// </summary>
        public bool IsDownloadVisible => !IsSyncedLocally && HasRoomForOpen;
        public bool IsCopyVisible => CanCopy() == Enums.CanCopyResult.CanCopy;
        public bool IsCopyOnDetailsVisible => IsCopyVisible && IsReader;
        public bool IsOpenInExplorerVisible => IsSyncedLocally && HasRoomForOpen;
        /// <summary>
        /// Readers never see it; in a hidden tresor it depends on an active live link for this
        /// path; otherwise it is hidden only for trashed files.
        /// </summary>
        public override bool IsDetailsMoreVisible => IsReader
            ? false
            : IsInHiddenTresor ? LiveLinkService.HasActiveLiveLink(TresorId, RelPath) : !IsTrashed;

        public bool CanInteractWithSignRequest => IsDocumentSigningEnabled || LinkCreatorIsMe || TresorOwnerIsMe;
        public bool CanInactivateSignRequest => CanInactivate && CanInteractWithSignRequest;
        
        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the last clause reads as (no active sign link
        /// and no expired sign link) or the sign request can be inactivated.
        /// </summary>
        public bool CanShare => !IsInHiddenTresor && 
                                Context.CanCreateFileLiveLinks &&
                                Context.CanCreateLiveLinkByPolicy &&
                                !HasActiveNormalLink &&
                                (!HasActiveSignLink && !HasExpiredSignLink || CanInactivateSignRequest);
        
        /// <summary>
        /// Counts the primary actions currently shown and offers See versions only when fewer than
        /// two are shown. For example, Download alone gives a count of 1, so it shows outside
        /// hidden tresors, or inside one when the folder link is auto-deleted.
        /// </summary>
        public bool IsSeeVersionsVisible =>
           new[]
           {
               IsFinishEditingVisible,
                IsManualEmailNotificationVisible,
                IsDownloadVisible,
                IsOpenInExplorerVisible,
                IsGoToSignRequestVisible
            }.Count(b => b) < 2 && (!IsInHiddenTresor || IsInAutoDeletedFolderLink());

        public bool CanLockFile => Context.CanLock;
        
        public bool IsDocumentSigningEnabled => CoreService.Cache.UserspaceState.IsSimpleDocumentSigningEnabled();
        public bool IsSharedTresor => SubfolderUtil.IsThisOrParentShared(TresorId, RelPath);
        /// <summary>
        /// Empty when the file is not synced locally; otherwise it combines the tresor's non-UNC
        /// sync path with RelPath, and it expects the tresor to be present in the core cache.
        /// </summary>
        public string FileSyncPath
        {
            get
            {
                if (!IsSyncedLocally)
                {
                    return string.Empty;
                }
                var proto = CoreService.Cache.Tresors[TresorId].Proto;
                return MyPath.Combine(true, proto.SyncPathNonUnc(), RelPath);
            }
        }
        
        /// <summary>
        /// The lock column is 75 wide when the context reports any locked file and collapses to 0
        /// otherwise.
        /// </summary>
        public GridLength LockColumnWidth => new GridLength(HasLockedFile ? 75 : 0);
        public bool HasLockedFile => Context.HasLockedFile;

        /// <summary>
        /// At runtime this returns at once, leaving the instance unset; only the designer gets the
        /// sample file data.
        /// </summary>
        public FsFileViewModel()
        {
            if (!App.IsDesignTime)
            {
                return;
            }

            Type = PathType.File;
            InnerItem = new RelPathInfo
            {
                FileSize = 500,
                FileVersion = 2,
                HasThumbnail = RelPathInfo.Types.ThumbnailPresence.NoThumbnail,
                IsDirectory = false,
                LiveLinkId = 0,
                ModificationDate = 1499757050,
                Name = "TestFile.txt",
                Status = 0
            };
        }

        /// <summary>
        /// With useLazyLoadIcons true, icons stay null until LoadFileBigFileImages is called later;
        /// otherwise they are loaded here before the commands are built.
        /// </summary>
        public FsFileViewModel(TresorId tresorId, string parentRelPath, RelPathInfo relPathInfo, bool useLazyLoadIcons) : base(tresorId, parentRelPath, relPathInfo)
        {
            Type = PathType.File;

            HasLoadedFileInfo = false;
            FileType = CommonUtils.ConvertToFileType(CommonUtils.GetTrueExtension(relPathInfo.Name));
            Downloading = false;
            FileImage = null;

            if (!useLazyLoadIcons)
            {
                LoadFileBigFileImages();
            }

            InitCommands();
        }

        private void InitCommands()
        {
            // Resolved once, and the command lambdas below capture this instance.
            var lockService = SimpleIoc.Default.GetInstance<ILockService>();


            LockFileCommand = new AsyncDelegateCommand(async arg =>
            {
                if (arg is MetricsSource source)
                {
                    await lockService.HandleLockDialogAsync(TresorId, RelPath, source, false);
                }
            });
            
            UnLockFileCommand = new AsyncDelegateCommand(async arg =>
            {
                if (arg is MetricsSource source)
                {
                    // When Locker is null, both time entries are sent as empty strings.
                    var metricsParams = new System.Collections.Generic.Dictionary<string, string>
                        {
                            {
                                "source",
                                source.SourceToString()
                            },
                            {
                                "time_remaining",
                                Locker?.RemainingTime.ToString() ?? ""
                            },
                            {
                                "time",
                                Locker?.InitialTime.ToString() ?? ""
                            }
                        };
                    // Logged before the unlock call, so the metric is recorded even if unlocking
                    // fails.
                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileLockRevoke,
                        metricsParams);
                    await lockService.UnSetFileLockAsync(TresorId, RelPath);
                }
            });

            LoadThumbnailCommand = new AsyncDelegateCommand(
                async arg => { await Task.Run(async () => await LoadThumbnailAsync()); },
                errorHandler: new LoggingErrorHandler());
        }

        /// <summary>
        /// Loads the core's thumbnail into BigFileImage, as the recents loader does; a missing
        /// thumbnail is logged and leaves the icon in place.
        /// </summary>
        public async Task LoadThumbnailAsync()
        {
            try
            {
                var x = await CoreService.Core.GetThumbnailAsync(TresorId, RelPath, IsTrashed);
                // A missing result or thumbnail is logged, and BigFileImage and
                // HasLoadedValidThumbnail are left unchanged.
                if (x?.Result?.Thumbnail_ == null)
                {
                    await App.Current.Logger.LogErrorAsync("GetThumbnailAsync return null as thumbnail!");
                    return;
                }

                BigFileImage = CommonUtils.GetImageFromByteArray(x.Result.Thumbnail_.ToByteArray(),
                    x.Result.Orientation, x.Result.OriginalWidth, x.Result.OriginalHeight);
                // Set after the image so that later LoadFileBigFileImages calls skip the big icon
                // and keep the thumbnail.
                HasLoadedValidThumbnail = true;
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Error while loading file thumbnail!", ex);
            }
        }

        /// <summary>
        /// Returns null for directories, the cached small icon for the extension, or a blank image.
        /// Unknown extensions are not mapped to "file" here, so they get the blank image rather
        /// than the generic cached icon.
        /// </summary>
        public static ImageSource TryGetSmallImageOrDefault(string nameOrRelPath, bool isDir)
        {
            if (isDir)
            {
                return null;
            }

            var name = CommonUtils.GetTrueExtension(MyPath.GetFileName(nameOrRelPath));

            if (TotalcacheS.ContainsKey(name))
            {
                return TotalcacheS[name];
            }

            return new MultiDpiExtension(@"../Images/cloudbrowsericons/big/blank.png").MyProvideValue();
        }

        /// <summary>
        /// Returns at once when both images are present; otherwise it fills each missing one from
        /// the caches, or from the shell on a miss, and then sets Description.
        /// </summary>
        internal void LoadFileBigFileImages()
        {
            if (BigFileImage != null && FileImage != null)
            {
                return;
            }
            

            try
            {
                string extension;
                // If the extension cannot be read, it becomes empty, which the next check turns
                // into "file".
                try
                {
                    extension = CommonUtils.GetTrueExtension(Name);
                }
                catch
                {
                    extension = "";
                }
                
                if (string.IsNullOrEmpty(extension) || !ContextEnvironment.IsKnownExtension(extension))
                {
                    extension = "file";
                };
                // Unknown types ask the shell for the icon of a generic "unknown.file" name, so
                // they all share one icon under the "file" key; known types use the real Name.
                var effectiveName = extension == "file" ? "unknown.file" : Name;
                
                
                if (FileImage == null)
                {
                    // Cache hit: the image is assigned directly on the calling thread.
                    if (TotalcacheS.ContainsKey(extension))
                    {
                        FileImage = TotalcacheS[extension];
                    }
                    else
                    {
                        // The icon is read on an STA thread, and the cache is checked again
                        // because another call may have filled it since the first check.
                        DispatcherExtensions.RunOnSta(() =>
                        {
                            if (TotalcacheS.ContainsKey(extension))
                            {
                                FileImage = TotalcacheS[extension];
                                return;
                            }
                            
                            System.Drawing.Icon ico = null;
                            // Scaled displays get a Large icon for the small slot, for example
                            // 125% DPI; 100% gets Small.
                            var isscreenscaled = ContextEnvironment.GetDpiPercent() > 100;
                            try
                            {
                                ico =
                                    IconReader.GetLargeFileIcon(effectiveName, isscreenscaled ? IconReader.IconSize.Large : IconReader.IconSize.Small,
                                        false);                
                            }
                            catch (Exception exception)
                            {
                                App.Current.Logger.LogErrorAsync("Failed to get small icon for extension of " + extension, exception);
                            }

                            // Conversion, assignment and caching run on the GUI thread. If ico is
                            // null, the conversion throws and the exception is swallowed, leaving
                            // FileImage null and the cache empty, so a later call tries again.
                            DispatcherExtensions.RunOnGui(() =>
                            {
                                try
                                {
                                    FileImage = ico.ToImageSource();
                                    TotalcacheS.TryAdd(extension, FileImage);
                                }
                                catch {  }
                                finally
                                {
                                    try
                                    {
                                        // The native icon handle is released and the managed
                                        // wrapper disposed once the image has been made.
                                        if (ico != null)
                                        {
                                            User32.DestroyIcon(ico.Handle);
                                            ico.SafeDispose();
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            });
                        });
                    }
                }

                // Skipped when a thumbnail has loaded or a big image is already set, so the icon
                // never replaces a thumbnail.
                if (!HasLoadedValidThumbnail && BigFileImage == null)
                {
                    if (TotalcacheB.ContainsKey(extension))
                    {
                        BigFileImage = TotalcacheB[extension];
                    }
                    else
                    {
                        DispatcherExtensions.RunOnSta(() =>
                        {
                            if (TotalcacheB.ContainsKey(extension))
                            {
                                BigFileImage = TotalcacheB[extension];
                                return;
                            }

                            System.Drawing.Icon ico = null;
                            try
                            {
                                // The big image always uses the jumbo size, whatever the DPI.
                                ico =
                                    IconReader.GetLargeFileIcon(effectiveName, IconReader.IconSize.Jumbo,
                                        false);
                            }
                            catch (Exception exception)
                            {
                                App.Current.Logger.LogErrorAsync("Failed to get small icon for extension of " + extension, exception);
                            }

                            DispatcherExtensions.RunOnGui(() =>
                            {
                                try
                                {
                                    BigFileImage = ico.ToImageSource();
                                    TotalcacheB.TryAdd(extension, BigFileImage);
                                }
                                catch {  }
                                finally
                                {
                                    try
                                    {
                                        if (ico != null)
                                        {
                                            User32.DestroyIcon(ico.Handle);
                                            ico.SafeDispose();
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            });
                        });
                    }
                }

                try
                {
                    // Uses the shell's type description, falling back to "File" on any error.
                    Description = ShellDescription.GetFileTypeDescription(Name);
                }
                catch
                {
                    Description = "File";
                }
            }
            catch (Exception exception)
            {
                App.Current.Logger.LogErrorAsync("Failed to load an icon into cloud browser!", exception);
            }
        }

        public override void UpdateInnerItem(RelPathInfo changedItem)
        {
            // An empty property name tells WPF bindings that every property may have changed, so
            // all values derived from InnerItem refresh.
            InnerItem = changedItem;
            NotifyPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Raises lock-dependent notifications without assigning Locker, for when lock state
        /// changes elsewhere; CanLockFile is included here but not in the Locker setter.
        /// </summary>
        public void UpdateLockerInfo()
        {
            NotifyPropertyChanged(() => Locker);
            NotifyPropertyChanged(() => CanLockFile);
            NotifyPropertyChanged(() => IsLocked);
            NotifyPropertyChanged(() => IsLockedByMe);
            NotifyPropertyChanged(() => IsLockedByOther);
            NotifyPropertyChanged(() => AvatarColor);
            NotifyPropertyChanged(() => AvatarTextColor);
            NotifyPropertyChanged(() => AvatarText);
            NotifyPropertyChanged(() => LockSorting);
            NotifyPropertyChanged(() => CanLockThisFile);
            NotifyPropertyChanged(() => IsFinishEditingVisible);
            NotifyPropertyChanged(() => HasRoomForOpen);
            NotifyPropertyChanged(() => IsDownloadVisible);
            NotifyPropertyChanged(() => IsSeeVersionsVisible);
            NotifyPropertyChanged(() => IsOpenInExplorerVisible);
        }

        public override CloudBrowserGroupType GroupType => CloudBrowserGroupType.File;

        public override string NameSorting => GuiName;
        /// <summary>
        /// Files without InnerItem sort as date 0.
        /// </summary>
        public override long ModificationDateSorting => (InnerItem?.ModificationDate ?? 0L);
        /// <summary>
        /// Files with an active link sort as 1 and others as 0, grouping shared files together.
        /// </summary>
        public override uint SharingSorting => HasActiveLink ? (uint) 1 : 0;
        public override ulong SizeSorting => SizeInBytes;
        public override string PathSorting => ParentRelPath;

        public override void HandleDoubleClick()
        {
            // Does nothing when OpenCommand is unset; otherwise the open is attributed to the
            // cloud browser source.
            OpenCommand?.Execute(MetricsSource.CloudBrowser);
        }

        public override SelectedContentType GetContentType()
        {
            return SelectedContentType.File;
        }

        public override string ToString()
        {
            return this.Name;
        }

        public void Dispose()
        {
            // Drops only the big image reference and raises its change notification; cached icons
            // stay in the static dictionaries.
            BigFileImage = null;
        }
    }
}

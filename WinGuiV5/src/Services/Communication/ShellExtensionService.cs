/*
 * Answers the shell extension over a named pipe. GetMenuItemsAsync turns a JSON request for a file
 * or folder into the context menu entries that fit its tresor, live-link and lock state.
 * HandleCommandAsync carries out the entry the user then picked. Both take the first file name,
 * resolve it to a tresor id and relative path through the path resolver, and read tresor, link and
 * lock state from the core cache. Initialize stores the pipe server that send failures restart and
 * the language whose UI culture the resource titles are read in. Most commands post their work to
 * the GUI dispatcher and return without waiting for it.
 */
using GalaSoft.MvvmLight.Ioc;
using Newtonsoft.Json;
using SmartFormat;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Metrics.LiveLink;
using WinGuiV5.NamedPipe;
using WinGuiV5.Properties;
using WinGuiV5.Services.Drive;
using WinGuiV5.Services.Share;
using WinGuiV5.ShellCommunicator;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.CloudItemViewModels;
using WinGuiV5.ViewModel.Share.Subfolder;
using WinGuiV5.ViewModel.Share.Refactor;

namespace WinGuiV5.Services.Communication
{
    /// <summary>
    /// State carries over between calls: the context built for one menu request stays in Context
    /// after the call returns, and the saved UI culture stays in oldUCi.
    /// </summary>
    public class ShellExtensionService : IShellExtensionService
    {
        /// <summary>
        /// Set by Initialize and used only to restart the pipe when sending a menu reply times out
        /// or the pipe breaks.
        /// </summary>
        private NamedPipeServer pipeServer;
        /// <summary>
        /// Language passed to Initialize; UpdateCulture maps it to a thread UI culture before menu
        /// titles are read from Resources.
        /// </summary>
        private SelectableLanguage selectedLanguage;
        /// <summary>
        /// UI culture that was current before UpdateCulture last switched it, so SetCurrentCulture
        /// can put it back. It stays null until English or German has been applied once.
        /// </summary>
        private CultureInfo oldUCi;

        private readonly ICoreService _coreService;
        private readonly ILoginService _loginService;
        private readonly ILiveLinkService _liveLinkService;
        private readonly IWindowService _windowService;
        private readonly ILockService _lockService;
        private readonly ICloudBrowserService _cloudBrowserService;
        private readonly IFsPathResolverService _fsPathResolver;
        private readonly IFileRequestService _fileRequestService;

        /// <summary>
        /// Context view model for the path of the latest menu request. GetMenuItemsInner replaces
        /// it only when the resolved tresor has cached state; otherwise the value from an earlier
        /// call is kept and read for the permission checks.
        /// </summary>
        public ICloudBrowserContextViewModel Context { get; set; }

        public ShellExtensionService(ICoreService coreService, ILoginService loginService, ILiveLinkService liveLinkService,
            IWindowService windowService, ILockService lockService, IFsPathResolverService fsPathResolver, ICloudBrowserService cloudBrowserService,
            IFileRequestService fileRequestService)
        {
            _coreService = coreService;
            _loginService = loginService;
            _liveLinkService = liveLinkService;
            _windowService = windowService;
            _lockService = lockService;
            _cloudBrowserService = cloudBrowserService;
            _fileRequestService = fileRequestService;

            _fsPathResolver = fsPathResolver;
        }

        /// <summary>
        /// Stores the pipe server and language, then applies the language's culture to the calling
        /// thread at once, without restoring the previous one.
        /// </summary>
        public void Initialize(NamedPipeServer namedPipeServer, SelectableLanguage language)
        {
            pipeServer = namedPipeServer;

            selectedLanguage = language;
            UpdateCulture();
        }

        /// <summary>
        /// Answers one menu request: it parses the JSON, builds the items under the chosen UI
        /// culture, restores the culture, and sends back the items, with ShowMenu true only when at
        /// least one item was added.
        /// </summary>
        public async Task GetMenuItemsAsync(NamedPipeServer.Client client, string message)
        {
            // A malformed message throws here, before any reply is sent, and the exception goes to
            // the caller.
            var request = JsonConvert.DeserializeObject<ShellExtGetFileMenuRequest>(message);

            // Titles come from Resources, which read the thread's UI culture, so the culture is
            // switched before the items are built and put back before the reply is serialized.
            UpdateCulture();
            var menuItems = GetMenuItemsInner(request);

            SetCurrentCulture();

            var result = new ShellExtGetFileMenuResult
            {
                MenuItems = menuItems.ToArray(),
                ShowMenu = menuItems.Count > 0
            };
            // An empty list still produces a reply, with an empty MenuItems array and ShowMenu
            // false.
            var json = JsonConvert.SerializeObject(result);

            // Send failures never reach the caller: a timeout or IOException restarts the pipe
            // server with a reason text, and any other exception is only logged.
            try
            {
                await client.SendMessageAsync(json);
            }
            catch (TimeoutException) // message not delivered
            {
                pipeServer.Restart("timeout in GetMenuItemsAsync");
            }
            catch (System.IO.IOException) // pipe broken
            {
                pipeServer.Restart("pipe broken in GetMenuItemsAsync");
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to send message via pipe in GetMenuItemsAsync!", ex);
            }
        }

        /// <summary>
        /// Builds the menu for the first file name in the request. When logged out, or when the
        /// userspace has an Edx product, the only item is the open-app item. Otherwise the path is
        /// resolved to a tresor, flags are gathered from the cache and Context, and then either one
        /// of the folder branches or the file branch adds items. An exception after the early
        /// return is logged without waiting, and the items added so far are still returned.
        /// </summary>
        private List<MenuItem> GetMenuItemsInner(ShellExtGetFileMenuRequest request)
        {
            List<MenuItem> menuItems = new List<MenuItem>();
            // The product check is evaluated only when logged in, since || stops at the first true
            // operand.
            if (!_loginService.IsLoggedIn || _coreService.Cache.UserspaceState.HasEdxProduct())
            {
                menuItems.Add(new MenuItem()
                {
                    Name = "openZenlavo",
                    Title = Resources.ShellExtension_OpenZenlavo,
                    ShowIcon = true,
                    IsExternalIcon = false,
                    IconIndex = 0
                });
                return menuItems;
            }

            try
            {
                // An empty FileNames list throws here and is caught below, which yields an empty
                // menu. When several items are selected, only the first is considered.
                var fileName = request.FileNames.First();

                bool isDirectory = false;
                // A missing or unreadable path makes GetAttributes throw. It is then treated as a
                // file and goes through the file branch.
                try
                {
                    isDirectory = (File.GetAttributes(fileName) & FileAttributes.Directory) == FileAttributes.Directory;
                }
                catch
                {
                    isDirectory = false;
                }

                // A null result leaves tresorId at its default and relativePath null, which marks
                // the path as outside any tresor for every check below.
                var pathResolveResult = _fsPathResolver.ResolvePath(fileName, false);

                var tresorId = pathResolveResult?.Item1 ?? default;
                var relativePath = pathResolveResult?.Item2;

                // A folder whose relative path equals this literal exactly (case-sensitive ==)
                // gets no items at all, not even the open-app item.
                if (isDirectory && relativePath == ".zenlavo") // do not show menu for .zenlavo folders
                {
                    return menuItems;
                }

                // Lookup happens only for a non-default id. The result is null when the path is
                // outside any tresor or the cached entry is null, and every flag below then falls
                // back to false.
                var tresorState = (tresorId != default)
                    ? _coreService.Cache.Tresors[tresorId]?.Proto
                    : null;

                // Valid means inside a tresor with a non-empty relative path, so a resolved path
                // with an empty relative path is not valid.
                bool isValidPath = tresorId != default && !string.IsNullOrEmpty(relativePath);
                if (tresorState != null)
                {
                    // The dynamic context supplies per-folder permissions read below: file links,
                    // file request links and copying the tresor path.
                    Context = SimpleIoc.Default.GetInstance<ICloudBrowserContextDynamicFactory>()
                        .PrepareDynamicContextViewModel(tresorId, relativePath, false);
                }

                // The link is matched by tresor id and relative path, ignoring case, and only
                // among active links; a null relative path is compared as empty.
                var liveLinkState = GetActiveLink(tresorId, relativePath);
                bool isActiveLink = liveLinkState?.Proto?.IsNormal() is true;
                bool isSigningRequest = liveLinkState?.Proto?.IsDocumentSigning() is true;

                // The lock is looked up by the full file path here, while HandleCommandAsync finds
                // it through GetLock by tresor id and relative path.
                var lockViewModel = _lockService.GetFileLockState(fileName);
                bool isFileLocked = lockViewModel != null;
                // A lock with no user data counts as someone else's lock.
                bool isMyLock = lockViewModel?.Proto?.User?.IsMe ?? false;

                // The link item title depends on the link state: copy-link for a normal active
                // link, the signing copy-link text for a signing request, and the no-link text
                // when neither applies.
                var shellExtGetLinkCommandTitle = isActiveLink ? Resources.LL_CopyLink
                    : isSigningRequest ? Resources.SignRequest_ShellExtension_CopyLink
                        : Resources.LL_NoLinkShareDetails;

                /*
                    Is tresor a datarom tresor?
                 */
                bool isInDataRoom = tresorState?.IsDataRoom ?? false;

                /*
                    Can the requested subfolder be set as shared tresor?
                 */
                bool isThisShared = tresorState?.IsThisShared() ?? false;

                /*
                    Whether target tresor is editable
                */
                bool isEditable = tresorState?.CanEdit ?? false;

                /*
                    Whether target tresor is version 3
                 */
                var isVersion3 = tresorState?.IsV3();

                /*
                    Can the owner of the context path create a file link in the current folder?
                 */
                bool contextCanFileLink = Context?.CanCreateFileLiveLinks ?? false;

                /*
                    Can the owner of the context path create a folder link in the current folder?
                 */
                _ = Context?.CanCreateDirectoryLiveLinks;

                /*
                    Can the owner of the context path create a file request?
                */
                bool contextCanFileRequestLink = Context?.CanCreateFileRequestLink ?? false;

                /*
                    Has logged in user permission to inactivate CT link?.
                 */
                bool canInactivateLink = (_coreService.Cache.UserspaceState.IsSimpleDocumentSigningEnabled()
                                          || liveLinkState?.Proto?.Creator?.IsMe == true
                                          || tresorState?.IsOwner() == true)
                                         && liveLinkState?.Proto?.CanInactivate == true;

                /*
                    Has logged in user permission to create CT link?
                 */
                bool canCreateLink = tresorState?.CanShareByRole() == true
                                     && !isInDataRoom;

                /*
                    user can share tresor by tresor status
                */
                bool tresorV3CanShareByState = _coreService.Cache.UserspaceState.CanShareTresors();

                /*
                    Could create a subfolder
                 */
                _ = tresorState?.CanCreateSubtresor;

                // CanUseFileLocking holds an error code, and only Ok means file locking is
                // available for this tresor.
                bool hasLockFeature = tresorState?.CanUseFileLocking == Error.Types.ErrorCode.Ok;

                // Locking needs an editable tresor with the lock feature and no signing request at
                // this path. The file branch further requires a valid path and isThisShared.
                bool canDoFileLock = isEditable
                                     && hasLockFeature
                                     && !isSigningRequest; // problematic if we are in the parent tresor of a signing reqeust

                // Folders go through at most one of four branches, tried in this order: the local
                // tresors root, a folder that is a tresor itself, a folder inside a tresor, and
                // any other folder.
                if (isDirectory)
                {
                    // The local tresors folder under the user profile. Both sides are made full
                    // and have trailing '\' trimmed, then compared ignoring case, so
                    // "...\.zenlavo\Tresors\" matches "...\.zenlavo\Tresors".
                    var zenlavoPath = MyPath.Combine(true, Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".zenlavo/Tresors");
                    // GetFullPath also turns '/' into '\\', so the combined path and the request
                    // path are compared in the same form.
                    if (String.Compare(Path.GetFullPath(zenlavoPath).TrimEnd('\\'), Path.GetFullPath(fileName).TrimEnd('\\'), StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        menuItems.Add(new MenuItem()
                        {
                            Name = "openZenlavo",
                            Title = Resources.ShellExtension_OpenZenlavo,
                            ShowIcon = true,
                            IsExternalIcon = false,
                            IconIndex = 0
                        });
                    }
                    else if (IsSameTresorDir(fileName))
                    {
                        // The tresor-level share title needs both the role-based sharing right
                        // outside data rooms and the userspace's tresor-sharing right. The
                        // subfolder branch checks only the first.
                        string canShareTitle = canCreateLink && tresorV3CanShareByState
                                ? Resources.CloudBrowser_ListItem_MoreMenu_Share_CanShare
                                : Resources.CloudBrowser_ListItem_MoreMenu_Share_CanNotShare;
                        // The item is added in both cases; only its title tells whether sharing is
                        // allowed.
                        menuItems.Add(new MenuItem()
                        {
                            Name = "shareTresor",
                            Title = canShareTitle,
                            ShowIcon = true,
                            IsExternalIcon = false,
                            IconIndex = 0
                        });

                        // File requests need both the service-wide right and the context's right
                        // for this folder.
                        if (_fileRequestService.CanCreateFileRequests() && contextCanFileRequestLink)
                        {
                            menuItems.Add(new MenuItem()
                            {
                                Name = "createFileRequest",
                                Title = Resources.FRL_CreateFileRequestLinkBtnTitle,
                                ShowIcon = true,
                                IsExternalIcon = false,
                                IconIndex = 0
                            });
                        }

                        // The pattern `is true` treats a null Context the same as false.
                        if (Context?.CanCreateZenlavoPath is true)
                        {
                            menuItems.Add(new MenuItem()
                            {
                                Name = "zenlavoPathForTresor",
                                Title = Resources.MainWindow_TresorButton_CopyTresorPath,
                                ShowIcon = true,
                                IsExternalIcon = false,
                                IconIndex = 0
                            });
                        }
                    }
                    else if (isValidPath)
                    {
                        // Same permission as the tresor title above, minus the userspace
                        // tresor-sharing check.
                        string canShareTitle = canCreateLink
                            ? Resources.CloudBrowser_ListItem_MoreMenu_Share_CanShare
                            : Resources.CloudBrowser_ListItem_MoreMenu_Share_CanNotShare;
                        // The name shareSubFolder makes HandleCommandAsync open the share dialog
                        // for the relative path rather than for the tresor root.
                        menuItems.Add(new MenuItem()
                        {
                            Name = "shareSubFolder",
                            Title = canShareTitle,
                            ShowIcon = true,
                            IsExternalIcon = false,
                            IconIndex = 0
                        });

                        if (_fileRequestService.CanCreateFileRequests() && contextCanFileRequestLink)
                        {
                            menuItems.Add(new MenuItem()
                            {
                                Name = "createFileRequest",
                                Title = Resources.FRL_CreateFileRequestLinkBtnTitle,
                                ShowIcon = true,
                                IsExternalIcon = false,
                                IconIndex = 0
                            });
                        }

                        // Same title as in the tresor case, but the command name makes
                        // HandleCommandAsync pass the relative path on instead of an empty one.
                        if (Context?.CanCreateZenlavoPath is true)
                        {
                            menuItems.Add(new MenuItem()
                            {
                                Name = "zenlavoPathForFolder",
                                Title = Resources.MainWindow_TresorButton_CopyTresorPath,
                                ShowIcon = true,
                                IsExternalIcon = false,
                                IconIndex = 0
                            });
                        }
                    }
                    else
                    {
                        // A plain folder that IsSubfolderParent reports as holding a subfolder
                        // tresor gets no items. Any other plain folder gets create-tresor and the
                        // link item.
                        if (!IsSubfolderParent(fileName))
                        {
                            menuItems.Add(new MenuItem()
                            {
                                Name = "createTresor",
                                Title = Resources.ShellExtension_CreateTresor,
                                ShowIcon = true,
                                IsExternalIcon = false,
                                IconIndex = 0
                            });

                            // The title follows the same link state as for files, computed from
                            // the resolved path.
                            menuItems.Add(new MenuItem()
                            {
                                Name = "getEncryptedLink",
                                Title = shellExtGetLinkCommandTitle,
                                ShowIcon = true,
                                IsExternalIcon = false,
                                IconIndex = 0
                            });
                        }
                    }
                }
                else
                {
                    // For files, the link item shows when the path is outside a tresor, when the
                    // context allows file links and the path is not a signing request, or when the
                    // user may inactivate the existing link. && binds tighter than ||, so the
                    // middle pair is one condition. Example: a file whose folder forbids file
                    // links still gets the item if the user created its active link and the link
                    // can be inactivated.
                    if ((!isValidPath
                         || contextCanFileLink && !isSigningRequest
                         || canInactivateLink)
                        )
                    {
                        menuItems.Add(new MenuItem()
                        {
                            Name = "getEncryptedLink",
                            Title = shellExtGetLinkCommandTitle,
                            ShowIcon = true,
                            IsExternalIcon = false,
                            IconIndex = 0,
                            IconPath = null,
                            SubMenus = null
                        });
                    }

                    // Copying the tresor path and the lock items both need a path inside a tresor.
                    if (isValidPath)
                    {
                        if (Context?.CanCreateZenlavoPath is true)
                        {
                            menuItems.Add(new MenuItem()
                            {
                                Name = "zenlavoPathForFile",
                                Title = Resources.MainWindow_TresorButton_CopyTresorPath,
                                ShowIcon = true,
                                IsExternalIcon = false,
                                IconIndex = 0
                            });
                        }

                        // Lock items appear only when locking is allowed and the tresor is shared.
                        // Exactly one of three is added: the lock submenu when unlocked,
                        // finish-editing for the user's own lock, or the lock holder's info
                        // otherwise.
                        if (canDoFileLock && isThisShared)
                        {
                            if (!isFileLocked)
                            {
                                // The four submenu names end in the digits 1 to 4, which
                                // HandleCommandAsync reads back to pick a duration. Their titles
                                // show 20 minutes and 1, 3 and 24 hours.
                                var subMenuItems = new List<MenuItem>();
                                subMenuItems.Add(new MenuItem()
                                {
                                    Name = "markAsEditingSub1",
                                    Title = Resources.CloudBrowser_FileContextMenu_Lock_For_Minutes.FormatSmart(20),
                                    ShowIcon = false,
                                    IsExternalIcon = false,
                                    IconIndex = 0,
                                    IconPath = null
                                });
                                subMenuItems.Add(new MenuItem()
                                {
                                    Name = "markAsEditingSub2",
                                    Title = Resources.CloudBrowser_FileContextMenu_Lock_For_Hours.FormatSmart(1),
                                    ShowIcon = false,
                                    IsExternalIcon = false,
                                    IconIndex = 0
                                });
                                subMenuItems.Add(new MenuItem()
                                {
                                    Name = "markAsEditingSub3",
                                    Title = Resources.CloudBrowser_FileContextMenu_Lock_For_Hours.FormatSmart(3),
                                    ShowIcon = false,
                                    IsExternalIcon = false,
                                    IconIndex = 0
                                });
                                subMenuItems.Add(new MenuItem()
                                {
                                    Name = "markAsEditingSub4",
                                    Title = Resources.CloudBrowser_FileContextMenu_Lock_For_Hours.FormatSmart(24),
                                    ShowIcon = false,
                                    IsExternalIcon = false,
                                    IconIndex = 0
                                });

                                // The parent item carries the four entries as SubMenus; only the
                                // submenu names come back as commands.
                                menuItems.Add(new MenuItem()
                                {
                                    Name = "markAsEditing",
                                    Title = Resources.CloudBrowser_FileContextMenu_Lock,
                                    ShowIcon = true,
                                    IsExternalIcon = false,
                                    IconIndex = 0,
                                    IconPath = null,
                                    SubMenus = subMenuItems.ToArray()
                                });
                            }
                            else if (isMyLock)
                            {
                                menuItems.Add(new MenuItem()
                                {
                                    Name = "finishEditing",
                                    Title = Resources.CloudBrowser_FileContextMenu_UnLock,
                                    ShowIcon = true,
                                    IsExternalIcon = false,
                                    IconIndex = 0,
                                    IconPath = null
                                });
                            }
                            else
                            {
                                // lockViewModel is not null here, since this is the locked case;
                                // the info title is built from the lock's Proto.
                                var lockerViewModel = new LockerViewModel(lockViewModel.Proto);
                                menuItems.Add(new MenuItem
                                {
                                    Name = "editorInfo",
                                    Title = lockerViewModel.ShellExtensionInfo,
                                    ShowIcon = true,
                                    IsExternalIcon = false,
                                    IconIndex = 0,
                                    IconPath = null
                                });
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Logging is started without waiting, so the menu returns at once, keeping every
                // item added before the failure.
                TaskUtilities.FireAndForgetQuietAsync(App.Current.Logger.LogErrorAsync("GetMenuItemInner exception", ex));
            }

            return menuItems;
        }

        /// <summary>
        /// The command is popped off the front of the message at the first space, and the rest is
        /// the request JSON. When logged out, only showUp and openZenlavo are acted on and every
        /// other command is dropped. When logged in, the JSON is parsed and the first file name
        /// taken before the switch, so even showUp needs a request with at least one file name;
        /// otherwise the exception goes to the caller.
        /// </summary>
        public async Task HandleCommandAsync(string message)
        {
            var command = StringUtils.PopFirstToken(ref message, ' ');

            if (_loginService.IsLoggedIn == false)
            {
                switch (command)
                {
                    case "showUp":
                    case "openZenlavo":
                        // Awaited here, while the logged-in path posts with the synchronous
                        // RunOnGui through OpenZenlavo.
                        await DispatcherExtensions.RunOnGuiAsync(() => _windowService.ShowAndActivate());
                        break;
                }
            }
            else
            {
                var request = JsonConvert.DeserializeObject<ShellExtGetFileMenuRequest>(message);
                var path = request.FileNames.First();
                WebDavUiHandler.IsAvailableOnDrivePath(path);

                // A null resolve result leaves tresorId at its default and relativePath null. The
                // tresor-path copy commands check for the default id before acting.
                var pathResolveResult = _fsPathResolver.ResolvePath(path);

                var tresorId = pathResolveResult?.Item1 ?? default;
                var relativePath = pathResolveResult?.Item2;

                // Looked up once before the switch. Only finishEditing uses it, and it matches
                // only locks in state Ok.
                var getLock = tresorId != default ? GetLock(tresorId, relativePath) : null;

                var isV3 = false;
                if (tresorId != default && _coreService.Cache.Tresors.TryGetValue(tresorId, out var tresor))
                {
                    isV3 = tresor.Proto.IsV3();
                }
                // Unknown commands match no case and do nothing. Most cases first check that the
                // path still exists on disk, then post the work to the GUI dispatcher and return
                // without waiting for it.
                switch (command)
                {
                    case "createFileRequest":
                        {
                            // Shows the main window, then starts a file request for the full path
                            // on the GUI thread.
                            TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
                            {
                                _windowService.ShowAndActivate();
                                await _fileRequestService.CreateFileRequestAsync(MetricsSource.ShellExtension, path);
                            }));
                        }
                        break;
                    case "markAsEditingSub1":
                    case "markAsEditingSub2":
                    case "markAsEditingSub3":
                    case "markAsEditingSub4":
                        {
                            TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
                            {
                                // The lambda captures command; the case labels ensure it is one of
                                // the four names, so its last character is '1' to '4'.
                                var selectCommand = command[command.Length - 1];
                                int duration;

                                // '1' gives 1200, '2' 3600, '3' 10800 and anything else 86400.
                                // Read as seconds, these are 20 minutes and 1, 3 and 24 hours, the
                                // spans shown in the submenu titles.
                                switch (selectCommand)
                                {
                                    case '1':
                                        duration = 1200;
                                        break;
                                    case '2':
                                        duration = 3600;
                                        break;
                                    case '3':
                                        duration = 10800;
                                        break;
                                    default:
                                        duration = 86400;
                                        break;
                                }
                                // Locks by tresor id and relative path, not by the full path used
                                // for the menu's lock lookup.
                                await _lockService.LockFileAsync(tresorId, relativePath, duration);
                            }));
                        }
                        break;
                    case "finishEditing":
                        {
                            // With no Ok lock cached for this tresor and path there is nothing to
                            // unlock, and the command ends quietly.
                            if (getLock == null)
                            {
                                return;
                            }

                            var lockViewModel = new LockerViewModel(getLock.Proto);
                            // Remaining and initial times are read inside the posted work and
                            // passed with the tresor id and relative path to the unlock call.
                            TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
                            {
                                var remaining = lockViewModel.RemainingTime;
                                var initial = lockViewModel.InitialTime;
                                await _lockService.UnlockFileAsync(tresorId, relativePath, initial, remaining);
                            }));
                        }
                        break;
                    case "editorInfo":
                        {
                            TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
                            {
                                _windowService.ShowAndActivate();
                                // Shows the main window, then opens the file in the cloud browser.
                                await _cloudBrowserService.ShowFileInCloudBrowserAsync(tresorId, relativePath, false);
                            }));
                        }
                        break;
                    case "shareSubFolder":
                        {
                            // The share dialog is opened only for a folder that exists on disk.
                            if (!Directory.Exists(path))
                            {
                                return;
                            }

                            TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
                            {
                                _windowService.ShowAndActivate();
                                // Subfolder sharing passes the relative path; shareTresor below
                                // passes an empty path and true instead.
                                await SimpleIoc.Default.GetInstance<ITresorService>().OpenFolderShareDialogAsync(tresorId, relativePath);
                            }));
                        }
                        break;

                    case "shareTresor":
                        {
                            if (!Directory.Exists(path))
                            {
                                return;
                            }

                            // The metric is logged before the dialog is posted, so it counts the
                            // command whatever the dialog's outcome.
                            UserSessionLogger.Instance.LogLinkMetricAlways(ExtendedMetricsType.ExtendedMetrics_v5_ShareTresor_FromShellExtension, LinkMetricType.Tresor);
                            TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
                            {
                                _windowService.ShowAndActivate();
                                await SimpleIoc.Default.GetInstance<ITresorService>().OpenFolderShareDialogAsync(tresorId, "", true);
                            }));
                        }
                        break;

                    case "seeActivity":
                        {
                            if (!Directory.Exists(path))
                            {
                                return;
                            }

                            TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
                            {
                                _windowService.ShowAndActivate();
                                await SimpleIoc.Default.GetInstance<ITresorService>().OpenActivityWallAsync(tresorId);
                            }));
                        }
                        break;

                    case "getLinkFolder":
                        {
                            if (!Directory.Exists(path))
                            {
                                return;
                            }

                            // An existing active link is copied to the clipboard; otherwise the
                            // main window opens to create one. The link check uses the raw path,
                            // while copying uses the path after BackFixPath.
                            if (_liveLinkService.HasActiveLiveLink(path))
                            {
                                var fsPath = MyPath.BackFixPath(path, true);
                                await GetLinkAsync(fsPath);
                            }
                            else
                            {
                                TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
                                {
                                    _windowService.ShowAndActivate();
                                    await _liveLinkService.CreateLiveLinkAsync(path, MetricsSource.ShellExtension);
                                }));
                            }
                        }
                        break;
                    case "createTresor":
                        {
                            if (!Directory.Exists(path))
                            {
                                return;
                            }

                            TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
                            {
                                _windowService.ShowAndActivate();

                                // Closing the chooser cancels. Any other result creates the
                                // tresor, with NewType deciding the second argument of
                                // CreateTresorSilentlyAsync.
                                var result = await SimpleIoc.Default.GetInstance<IDialogService>().ShowTresorCreateChooserAsync();
                                if (result == FolderCreateChooserViewModel.Types.TresorCreateChooserDialogResult.Closed)
                                {
                                    return;
                                }

                                await SimpleIoc.Default.GetInstance<ITresorService>().CreateTresorSilentlyAsync(MyPath.BackFixPath(path, true),
                                    result == FolderCreateChooserViewModel.Types.TresorCreateChooserDialogResult.NewType,
                                    false,
                                    MetricsSource.ShellExtension);
                            }));
                        }
                        break;
                    case "getEncryptedLink":
                        {
                            // A WebDAV URI is first turned into a file-system path, so the
                            // existence checks and link lookups below see a path.
                            if (WebDavUiHandler.IsWebDavUri(path))
                            {
                                path = WebDavUiHandler.ConvertUriToPath(path);
                            }

                            if (!File.Exists(path) && !Directory.Exists(path))
                            {
                                return;
                            }

                            // Unlike most commands, both outcomes here are awaited, so
                            // HandleCommandAsync completes only after the copy or the GUI work
                            // finishes.
                            if (_liveLinkService.HasActiveLiveLink(path))
                            {
                                await GetLinkAsync(path);
                            }
                            else
                            {
                                await DispatcherExtensions.RunOnGuiAsync(async () =>
                                {
                                    _windowService.ShowAndActivate();
                                    await _liveLinkService.CreateLiveLinkAsync(path, MetricsSource.ShellExtension);
                                });
                            }
                        }
                        break;
                    case "seeVersions":
                        {
                            // Versions are shown only for an existing file.
                            if (!File.Exists(path))
                            {
                                return;
                            }

                            TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
                            {
                                _windowService.ShowAndActivate();

                                // show the file in cloudbrowser first
                                await _cloudBrowserService.OpenCloudBrowserAsync(
                                    tresorId,
                                    relPath: MyPath.GetContainingDirectoryName(relativePath, shouldAppendBackSlash: false),
                                    highlightItem: MyPath.GetFileName(relativePath, false));

                                // Awaited in order, so the version view opens only after the cloud
                                // browser has gone to the file's folder and highlighted it.
                                await _cloudBrowserService.ShowFileVersionsAsync(tresorId, relativePath);
                            }));
                        }
                        break;

                    case "zenlavoPathForTresor":
                        {
                            // Needs an existing folder inside a known tresor.
                            if (!Directory.Exists(path) || tresorId == default)
                            {
                                return;
                            }

                            TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
                            {
                                // Copies the path of the tresor root (empty relative path), then
                                // shows the window after the copy completes.
                                await SimpleIoc.Default.GetInstance<IZenlavoPathService>().CopyZenlavoPathAsync(tresorId, "", false, MetricsSource.ShellExtension);
                                _windowService.ShowAndActivate();
                            }));
                        }
                        break;

                    case "zenlavoPathForFolder":
                        {
                            if (!Directory.Exists(path) || tresorId == default)
                            {
                                return;
                            }

                            TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
                            {
                                // Same as the tresor case but with the folder's relative path.
                                await SimpleIoc.Default.GetInstance<IZenlavoPathService>().CopyZenlavoPathAsync(tresorId, relativePath, false, MetricsSource.ShellExtension);
                                _windowService.ShowAndActivate();
                            }));
                        }
                        break;

                    case "zenlavoPathForFile":
                        {
                            if (!File.Exists(path) || tresorId == default)
                            {
                                return;
                            }

                            TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
                            {
                                // Differs from the folder case only in passing true as the third
                                // argument.
                                await SimpleIoc.Default.GetInstance<IZenlavoPathService>().CopyZenlavoPathAsync(tresorId, relativePath, true, MetricsSource.ShellExtension);
                                _windowService.ShowAndActivate();
                            }));
                        }
                        break;

                    case "createLinkForTresor":
                        {
                            // The helper does its own folder check and resolves the path again.
                            TaskUtilities.FireAndForgetQuietAsync(CreateLinkForTresorAsync(path));
                        }
                        break;

                    case "createTresorWithInvite":
                        {
                            if (!Directory.Exists(path))
                            {
                                return;
                            }

                            TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
                            {
                                _windowService.ShowAndActivate();
                                // Passes false then true, where createTresor passes the chooser
                                // result then false.
                                await SimpleIoc.Default.GetInstance<ITresorService>().CreateTresorSilentlyAsync(path, false, true, MetricsSource.ShellExtension);
                            }));
                        }
                        break;

                    case "showUp":
                    case "openZenlavo":
                        // The request JSON has already been parsed and resolved above, so even
                        // this command needs a valid request when logged in.
                        OpenZenlavo();
                        break;
                }
            }
        }

        /// <summary>
        /// Copies the folder's existing link, or else creates a link for the root (empty relative
        /// path) of the tresor the folder resolves to. Returns quietly if the folder does not exist
        /// or resolves to no tresor.
        /// </summary>
        private async Task CreateLinkForTresorAsync(string fsPath)
        {
            if (!Directory.Exists(fsPath))
            {
                return;
            }

            if (_liveLinkService.HasActiveLiveLink(fsPath))
            {
                await GetLinkAsync(fsPath);
            }
            else
            {
                var resolveResult = _fsPathResolver.ResolvePath(fsPath);
                if (resolveResult == null)
                {
                    return;
                }
                await DispatcherExtensions.RunOnGuiAsync(async () =>
                {
                    _windowService.ShowAndActivate();
                    await _liveLinkService.CreateLiveLinkAsync(resolveResult.Item1, "", MetricsSource.ShellExtension);
                });
            }
        }

        /// <summary>
        /// Shows the main window on the GUI thread; used by the logged-in showUp and openZenlavo
        /// commands.
        /// </summary>
        private void OpenZenlavo()
        {
            DispatcherExtensions.RunOnGui(() => _windowService.ShowAndActivate());
        }

        /// <summary>
        /// Only English and German switch the thread's UI culture, and the previous culture is
        /// stored so SetCurrentCulture can restore it. Missing (no choice) and any other value leave the
        /// culture unchanged. Failures are swallowed.
        /// </summary>
        private void UpdateCulture()
        {
            try
            {
                if (selectedLanguage == SelectableLanguage.Missing)
                {
                    return;
                }

                switch (selectedLanguage)
                {
                    case SelectableLanguage.English:
                        // Each switch overwrites the saved culture, so the culture restored later
                        // is the one that was current just before the latest switch.
                        oldUCi = Thread.CurrentThread.CurrentUICulture;
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                        break;

                    case SelectableLanguage.German:
                        oldUCi = Thread.CurrentThread.CurrentUICulture;
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                        break;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Restores the culture saved by UpdateCulture; with nothing saved (null) the thread is
        /// left as it is. The saved value is kept, so later calls restore it again.
        /// </summary>
        private void SetCurrentCulture()
        {
            try
            {
                if (oldUCi != null)
                {
                    Thread.CurrentThread.CurrentUICulture = oldUCi;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Counts path segments after turning '/' into '\\' and dropping empty ones; two or fewer
        /// count as one depth. Example: "X:\\Team" splits to ["X:", "Team"], length 2, true, while
        /// "X:\\Team\\Docs" gives 3, false.
        /// </summary>
        private bool IsOneDepth(string relPath)
        {
            relPath = relPath.Replace('/', '\\');
            var splits = relPath.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            if (splits.Length <= 2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A folder counts as a tresor's own folder in three ways. First, WebDavUiHandler accepts
        /// it as a drive path, it is one level deep, and its name equals a cached tresor's name.
        /// Second, it is a drive path equal to the drive path of a cached tresor key. Third, it
        /// equals the sync path of a tresor with sync on, ignoring case and after BackFixPath on
        /// both.
        /// </summary>
        private bool IsSameTresorDir(string fullPath)
        {
            // The name comparison uses ==, so it is case-sensitive. The one-depth check lets only
            // paths like "X:\\Name" qualify.
            if (WebDavUiHandler.IsAvailableOnDrivePath(fullPath)
                && _coreService.Cache.Tresors.Any(x => x.Value != null && x.Value.Proto.Name == MyPath.GetFileName(fullPath, true))
                && IsOneDepth(fullPath))
            {
                return true;
            }

            var driveService = SimpleIoc.Default.GetInstance<IDriveService>();
            if (driveService.IsDrivePath(fullPath)
                && _coreService.Cache.Tresors.Any(x => FsPathUtils.AreEqual(driveService.GetDrivePathForRelPath(x.Key), fullPath))
                )
            {
                return true;
            }

            if (_coreService.Cache.Tresors.Any(x =>
                 x.Value != null && x.Value.Proto.SyncIsOn() && MyPath.BackFixPath(fullPath, true).Equals(MyPath.BackFixPath(x.Value.Proto.SyncPathNonUnc(), true), StringComparison.InvariantCultureIgnoreCase)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tells whether a folder sits above a subfolder tresor, one with a non-empty ParentPath.
        /// On a URI drive this is decided by drive paths alone. Otherwise only tresors with sync on
        /// whose sync path lies under the folder count, and the folder must also line up with the
        /// tresor's ParentPath.
        /// </summary>
        private bool IsSubfolderParent(string fsPath)
        {
            var driveService = SimpleIoc.Default.GetInstance<IDriveService>();
            // Decided once per call: the drive type must be Uri and the folder must be a drive
            // path.
            var isPathUnderDriveUri = driveService.GetCurrentDriveType() == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Uri && driveService.IsDrivePath(fsPath);

            foreach (var tresorState in _coreService.Cache.Tresors.Values)
            {
                // Tresors without a parent path are not subfolder tresors and are skipped.
                if (string.IsNullOrEmpty(tresorState.Proto.ParentPath))
                {
                    continue;
                }

                if (isPathUnderDriveUri)
                {
                    var tresorDrivePath = driveService.GetDrivePathForRelPath(tresorState.TresorId);
                    var isPathUnderDriveRoot = CoreBase.GlobalState.DriveMountPath.IsParentOf(fsPath);
                    var isTresorDrivePathUnderPath = fsPath.IsParentOf(tresorDrivePath);

                    // Both must hold: the folder is under the drive mount path, and the tresor's
                    // drive path is under the folder.
                    if (isPathUnderDriveRoot && isTresorDrivePathUnderPath)
                    {
                        return true;
                    }

                    continue;
                }

                // Outside the URI drive, only a synced tresor whose sync path is under the folder
                // can make it a parent.
                if (!tresorState.Proto.SyncIsOn() || !fsPath.IsParentOf(tresorState.Proto.SyncPathNonUnc()))
                {
                    continue;
                }

                var tresorParent = tresorState.Proto.ParentPath;
                // The sub-paths of the parent path are reversed and each is tried as a suffix of
                // the folder. With the suffix removed, the remaining prefix plus the whole parent
                // path must again be a parent of the tresor's sync path.
                var subs = RelPathUtils.GetAllSubRelPaths(tresorParent);
                subs.Reverse();
                foreach (var substring in subs)
                {
                    if (FsPathUtils.RemovePostFix(fsPath, substring, out var prefix) &&
                        Path.Combine(prefix, tresorParent.Replace('/', '\\')).IsParentOf(tresorState.Proto.SyncPathNonUnc()))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first cached link of the tresor that is active and whose relative path
        /// equals the given one, ignoring case; a null path matches a link with an empty path.
        /// Returns null when none matches.
        /// </summary>
        private ProtoWrapper<LiveLinkState> GetActiveLink(TresorId tresorId, string relativePath)
        {
            return _coreService.Cache.LiveLinks.Values.FirstOrDefault(liveLinkStateWrapper =>
                liveLinkStateWrapper.TresorId == tresorId && liveLinkStateWrapper.Proto.IsActive() && (liveLinkStateWrapper.Proto.RelPath.EqualsInvariantCultureIgnoreCase(relativePath ?? "")));
        }

        /// <summary>
        /// Only locks in state Ok count, and the relative path is compared ignoring case. A null
        /// relativePath matches no lock.
        /// </summary>
        private ProtoWrapper<FileLockState> GetLock(TresorId tresorId, string relativePath)
        {
            return _coreService.Cache.Locks.Values.FirstOrDefault(x =>
                (x.TresorId == tresorId && x.Proto.RelPath.Equals(relativePath, StringComparison.InvariantCultureIgnoreCase) && x.Proto.State == FileLockState.Types.State.Ok));
        }

        /// <summary>
        /// Copies the existing link's URL to the clipboard on the GUI thread, then shows a tray
        /// balloon and logs a copy metric. A missing link or URL shows the failure balloon instead
        /// and logs nothing.
        /// </summary>
        private async Task GetLinkAsync(string path)
        {
            ProtoWrapper<LiveLinkState> link = _liveLinkService.GetExistingLiveLink(path);
            if (link?.Proto?.Url == null)
            {
                SimpleIoc.Default.GetInstance<ISystrayService>().ShowBalloonTip("Zenlavo", Resources.Toast_FailedToCopyLinkMessage,
                    null, -1, false, BalloonIcon.Info);
                return;
            }

            // The clipboard is set through the dispatcher, and the success balloon shows only
            // after that completes.
            await DispatcherExtensions.RunOnGuiAsync(() => CommonUtils.ClipboardSetText(link.Proto.Url));

            SimpleIoc.Default.GetInstance<ISystrayService>().ShowBalloonTip("Zenlavo", Resources.ELC_Finished, null,
                -1, false, BalloonIcon.Info);

            // The copy metric is logged only after a successful copy, with the shell extension as
            // its source.
            new LiveLinkMetrics.Types.Copied_Live_Link()
            {
                Source = Metrics.Source.ShellExtension,
            }.Log();
        }
    }
}

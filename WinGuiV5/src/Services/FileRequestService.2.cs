/*
 * Drives the user-facing actions on file request links: creating, modifying, repairing, copying,
 * emailing, closing and deleting them, and opening their pending-file lists. Link data is read
 * from the core service's cache, each action that asks the user something opens a dialog through
 * the dialog service, and changes are sent to the core. Usage metrics go to UserSessionLogger.
 * Creation checks the cached entitlement first and shows an upgrade dialog instead when it is not
 * Ok; the path-based create overload maps a filesystem path to a tresor id and relative path, then
 * hands off to the tresor overload. The three pending-file entry points share one private method
 * that differs only in two flags.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Threading.Tasks;
using WinGuiV5.Enums;
using WinGuiV5.Extensions;
using WinGuiV5.Metrics;
using WinGuiV5.Model;
using WinGuiV5.Model.FileRequestLink;
using WinGuiV5.Properties;
using WinGuiV5.Services.WhatsNew;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Extensions;
using WinGuiV5.Utilities.IocHelpers;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.FileRequestLink;
using WinGuiV5.Views;

namespace WinGuiV5.Services
{
    /// <summary>
    /// Dependencies arrive through the constructor, while several view models and other services
    /// are fetched from SimpleIoc.Default at the moment they are needed.
    /// </summary>
    public class FileRequestService : IFileRequestService
    {
        private readonly ICoreService _coreService;
        private readonly IDialogService _dialogService;
        private readonly ILogger _logger;
        private readonly IFsPathResolverService _fsPathResolver;
        private readonly INavigationService _navigationService;
        private readonly IWindowService _windowService;

        public FileRequestService(
            ICoreService coreService,
            IDialogService dialogService,
            IFsPathResolverService fsPathResolver,
            ILogger logger,
            INavigationService navigationService,
            IWindowService windowService)
        {
            _coreService = coreService;
            _dialogService = dialogService;
            _fsPathResolver = fsPathResolver;
            _logger = logger;
            _navigationService = navigationService;
            _windowService = windowService;
        }

        /// <summary>
        /// True only when the cached userspace state reports ErrorCode.Ok for creating a link. Any
        /// other code makes the create overloads show the upgrade dialog and return null.
        /// </summary>
        public bool CanCreateFileRequests()
        {
            return _coreService.Cache.UserspaceState.CanCreateFileRequestLink == Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Ok;
        }

        public async Task NavigateToFileRequestAsync(Zenlavo.AsyncCore.ManagedWrapper.Id linkId)
        {
            // Navigation is skipped when the links page is already the current sub-page.
            if (_navigationService.CurrentSubPageKey != Pages.FileRequestLinks)
            {
                await _navigationService.NavigateAsync(Pages.FileRequestLinks);
            }

            // The main window's links entry is marked selected whether or not navigation took
            // place.
            SimpleIoc.Default.GetInstance<IMainService>().MainModel.MainWindowVm.FileRequestLinksSelected = true;

            // An item is selected only if the current page view model is the links view model
            // after navigation. In both branches the window is shown and activated.
            if (_navigationService.CurrentPageViewModel is FileRequestLinksViewModel vm)
            {
                _windowService.ShowAndActivate();
                vm.SelectItem(linkId);
            }
            else
            {
                _windowService.ShowAndActivate();
            }
        }

        public async Task ShowFileRequestPendingFilesAsync(MetricsSource metricsSource, Zenlavo.AsyncCore.ManagedWrapper.Id linkId, string sessionId = null)
        {
            // Navigating first puts the links page and its selection in place before the
            // pending-files dialog opens. The dialog is awaited, so the tutorial check below runs
            // only after it closes.
            await NavigateToFileRequestAsync(linkId);

            await ViewPendingFiles(metricsSource, linkId, sessionId);

            // The email tutorial is considered only for the ZenlavoPath source with a non-empty
            // session id.
            if (metricsSource == MetricsSource.ZenlavoPath && !String.IsNullOrEmpty(sessionId))
            {
                SimpleIoc.Default.GetInstance<IWhatsNewService>().ShowAcceptPendingFilesEmailTutorialIfNeeded();
            }
        }

        /// <summary>
        /// Shown instead of the create dialog when creation is not allowed. For assigned users the
        /// confirm button is a plain acknowledgement; for everyone else it is an upgrade button
        /// that opens the upgrade site. The user type tags every metric logged here.
        /// </summary>
        private async Task ShowUpgradeAsync()
        {
            Zenlavo.AsyncApi.Messages.UserspaceState us = _coreService.Cache.UserspaceState;
            string userType = us.IsAssignedUser() ? "assigned_user" : "normal";

            string okButtonText = us.IsAssignedUser() ? Resources.WhatsNew_Okay : Resources.MessageBox_Upgrade;
            UserSessionLogger.Instance.LogMetricAlways(UpgradeMetricsType.UpgradeMetrics_FileRequestAppeared, new() { { "type", userType } });

            PremiumFeatureViewModel vm = new PremiumFeatureViewModel(
                _coreService.Cache.UserspaceState.SubscriptionType,
                PremiumTopicType.FileRequest,
                us.IsAssignedUser());

            bool? dialogResult = await _dialogService.ShowDialogAsync(vm, 
                new DialogParameters
                {
                    DialogTitle = vm.Title,
                    OkText = okButtonText,
                    IsOkVisible = true
                });

            // Only an explicit false counts as cancel. A true or null result goes on to the
            // branches below.
            if (dialogResult == false)
            {
                UserSessionLogger.Instance.LogMetricAlways(UpgradeMetricsType.UpgradeMetrics_FileRequestClicked, new() { { "type", userType }, { "source", "cancel" } });
            }
            else if(us.IsAssignedUser())
            {
                UserSessionLogger.Instance.LogMetricAlways(UpgradeMetricsType.UpgradeMetrics_FileRequestClicked, new() { { "type", userType }, { "source", "ok" } });
            }
            else
            {
                await CommonUtils.NavigateToUpgradeSiteAsync(App.Current.Global, UpgradeMetricsType.UpgradeMetrics_FileRequestClicked, new() { { "type", userType }, { "source", "upgrade" } });
            }
        }

        /// <summary>
        /// Creates a link with no tresor preselected: the default tresor id and null name and path
        /// leave the destination open. After the dialog closes, it returns whatever LinkId the view
        /// model holds.
        /// </summary>
        public async Task<Zenlavo.AsyncCore.ManagedWrapper.Id> CreateFileRequestAsync(MetricsSource metricsSource)
        {
            if (!CanCreateFileRequests())
            {
                await ShowUpgradeAsync();
                return null;
            }

            var vm = SimpleIoc.Default.GetNewInstance<CreateFileRequestLinkViewModel>();
            CreateFileRequestLinkModelParameters param = new() { TresorId = default(Zenlavo.AsyncCore.ManagedWrapper.TresorId), TresorName = null, RelPath = null };

            await _dialogService.ShowDialogAsync(vm, new DialogParameters(), param);
            // The creation metric is sent only after the dialog closes, stamped with the caller's
            // source. It is skipped when the view model set no metric.
            if (vm.Metric != null)
            {
                vm.Metric.Source.Value = metricsSource;
                vm.Metric.Send();
            }

            return vm.LinkId;
        }

        public async Task<Zenlavo.AsyncCore.ManagedWrapper.Id> CreateFileRequestAsync(MetricsSource metricsSource, Zenlavo.AsyncCore.ManagedWrapper.TresorId tresorId, string relPath = null)
        {
            if (!CanCreateFileRequests())
            {
                await ShowUpgradeAsync();
                return null;
            }

            // The tresor name is fetched before the dialog opens, so the dialog starts with the
            // name, id and optional relative path.
            string tresorName = await _coreService.Core.GetTresorNameAsync(tresorId);
            var vm = SimpleIoc.Default.GetNewInstance<CreateFileRequestLinkViewModel>();
            CreateFileRequestLinkModelParameters param = new() { TresorId = tresorId, TresorName = tresorName, RelPath = relPath };
            
            await _dialogService.ShowDialogAsync(vm, new DialogParameters(), param);
            if (vm.Metric != null)
            {
                vm.Metric.Source.Value = metricsSource;
                vm.Metric.Send();
            }

            // A non-default LinkId means the dialog produced a link; only then is the "created"
            // tutorial offered.
            if (vm.LinkId != default(Zenlavo.AsyncCore.ManagedWrapper.Id))
            {
                SimpleIoc.Default.GetInstance<IWhatsNewService>().ShowFileRequestCreatedTutorialIfNeeded();
            }

            return vm.LinkId;
        }

        public async Task<Zenlavo.AsyncCore.ManagedWrapper.Id> CreateFileRequestAsync(MetricsSource metricsSource, string fsPath)
        {
            // A null result means the path could not be mapped to a tresor. Item1 is the tresor id
            // and Item2 the relative path passed on below.
            Tuple<Zenlavo.AsyncCore.ManagedWrapper.TresorId, string> resolve = _fsPathResolver.ResolvePath(fsPath);

            if (resolve == null)
            {
                // On failure the error is logged and null returned without any dialog. The
                // entitlement check happens only inside the delegated overload.
                await _logger.LogErrorAsync("Could not resolve fs path to tresor id and relpath");
                return null;
            }

            return await CreateFileRequestAsync(metricsSource, resolve!.Item1, resolve!.Item2);
        }

        public async Task ModifyFileRequestAsync(MetricsSource metricsSource, Zenlavo.AsyncCore.ManagedWrapper.Id fileRequestId)
        {
            // No DialogParameters are passed here. The link id and metrics source travel in the
            // navigation parameters instead.
            ModifyFileRequestLinkViewModel modifyViewModel = SimpleIoc.Default.GetNewInstance<ModifyFileRequestLinkViewModel>();
            var param = new ModifyFileRequestLinkNavigationParameters { FileRequestId = fileRequestId, MetricsSource = metricsSource };
            await _dialogService.ShowDialogAsync(modifyViewModel, null, param);
        }

        public async Task FixBrokenDestinationAsync(MetricsSource metricsSource, Zenlavo.AsyncCore.ManagedWrapper.Id fileRequestId)
        {
            var vm = SimpleIoc.Default.GetNewInstance<ModifyFileRequestTargetViewModel>();
            var parameters = new ModifyFileRequestLinkNavigationParameters { FileRequestId = fileRequestId, MetricsSource = metricsSource };
            // The cached wrapper is captured here. The handler below reuses its tresor id, title
            // and expiration settings, so only the relative path changes.
            var fileRequest = _coreService.Cache.FileRequests[fileRequestId];

            // The handler is subscribed before the dialog is shown. When the view model reports
            // success, it closes the dialog and starts the modification without awaiting it.
            vm.FixedSuccessfully += (sender, args) =>
            {
                _dialogService.CloseLastDialog();
                TaskUtilities.FireAndForgetQuietAsync(
                    _coreService.Core.ModifyFileRequestLinkAsync(
                        fileRequestId,
                        fileRequest.TresorId,
                        args.RelPath,
                        fileRequest.Proto.Title,
                        fileRequest.Proto.IsExpirationDateSet,
                        fileRequest.Proto.ExpirationDate));
                // The success metric is logged right after the modification is started, not after
                // it completes.
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileRequestFixDestination, new()
                {
                    { "source", "showdestination" },
                    { "result", "success" }
                });
            };

            var fileRequestVm = new FileRequestLinkViewModel(fileRequest);
            // The header names the current destination in quotes.
            string header = Resources.FRL_DestinationBroken_Header.FormatSmart($"\"{fileRequestVm.DestinationName}\"");
            string warning = Resources.FRL_DestinationBroken_Warning;

            // The view model is initialized before the dialog opens so it starts with the link
            // data, header and warning.
            await vm.InitializeAsync(fileRequestVm, header, warning);

            await _dialogService.ShowDialogAsync(vm, null, parameters);
        }

        public async Task CopyLinkAsync(MetricsSource source, Zenlavo.AsyncCore.ManagedWrapper.Id fileRequestId)
        {
            // When the link is not in the cache, an error is logged and the clipboard is left
            // untouched.
            if (!_coreService.Cache.FileRequests.ContainsKey(fileRequestId))
            {
                await _logger.LogErrorAsync("No file request with id");
                return;
            }

            // The URL comes from the cached proto. The metric, the clipboard write and the success
            // toast all follow whatever value this yields.
            string link = _coreService.Cache.FileRequests[fileRequestId]?.Proto?.Url;
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileRequestLinkCopied, new() { { "source", source.SourceToString() } });
            CommonUtils.ClipboardSetText(link);
            ToastManager.Instance.ShowToastNotification(Resources.ELC_Finished, MessageBoxIconTypes.Success);
        }

        public async Task EmailLinkAsync(MetricsSource source, Zenlavo.AsyncCore.ManagedWrapper.Id fileRequestId)
        {
            if (!_coreService.Cache.FileRequests.ContainsKey(fileRequestId))
            {
                await _logger.LogErrorAsync("No file request with id");
                return;
            }

            string link = _coreService.Cache.FileRequests[fileRequestId]?.Proto?.Url;
            // The title may be null; only the URL is required below.
            string title = _coreService.Cache.FileRequests[fileRequestId]?.Proto?.Title;

            // Email is attempted only for a non-empty URL. Otherwise an error is logged and no
            // metric is sent.
            if (link.IsNullOrEmpty())
            {
                await _logger.LogErrorAsync("Url is empty");
                return;
            }

            // The email service returns a metric property; its value is logged under
            // email_provider.
            MetricProperty<string> metric = await SimpleIoc.Default.GetInstance<IEmailLinkService>().EmailFileRequestLinkAsync(link, title);

            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileRequestLinkEmailed, new() { { "source", source.SourceToString() }, { "email_provider", metric.GetValue() } });
        }

        public async Task CloseAsync(MetricsSource source, Zenlavo.AsyncCore.ManagedWrapper.Id fileRequestId)
        {
            if (!_coreService.Cache.FileRequests.ContainsKey(fileRequestId))
            {
                await _logger.LogErrorAsync("No file request with id");
                return;
            }

            var fileRequestWrapper = _coreService.Cache.FileRequests[fileRequestId];
            var fileRequest = fileRequestWrapper.Proto;

            // The title is inserted in quotes. Closing proceeds only on an explicit true, so false
            // or null both cancel with no metric.
            bool? result = await _dialogService.ShowMessageAsync(
                Resources.FRL_CloseDialog_Title.FormatSmart($"\"{fileRequest.Title}\""),
                Resources.FRL_CloseDialog_Desc,
                Resources.FRL_CloseRequest_BtnTitle,
                Resources.MessageBox_Cancel
            );

            if (result != true)
            {
                return;
            }

            // The metric, including the pending-file count, is logged before the revoke call, so
            // it is recorded even if revoking fails.
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileRequestClosed, new() {
                { "source", source.SourceToString() },
                { "pending_files", fileRequest.PendingFileCount.ToString() }
            });

            try
            {
                // Close revokes the link, while DeleteAsync removes it; both need the tresor id
                // from the cached wrapper.
                await _coreService.Core.RevokeFileRequestLinkAsync(fileRequestId, fileRequestWrapper.TresorId);
                ToastManager.Instance.ShowToastNotification(Resources.FRL_Toast_CloseSuccessful, MessageBoxIconTypes.Success);
            }
            catch (Exception ex)
            {
                // Failures are logged and shown as an error toast. Nothing is rethrown, so callers
                // cannot tell success from failure.
                await _logger.LogErrorAsync("Failed to close file request link", ex);
                ToastManager.Instance.ShowToastNotification(Resources.FRL_Toast_CloseError, MessageBoxIconTypes.Error);
            }
        }

        public async Task DeleteAsync(MetricsSource source, Zenlavo.AsyncCore.ManagedWrapper.Id fileRequestId)
        {
            if (!_coreService.Cache.FileRequests.ContainsKey(fileRequestId))
            {
                await _logger.LogErrorAsync("No file request with id");
                return;
            }

            var fileRequestWrapper = _coreService.Cache.FileRequests[fileRequestId];
            var fileRequest = fileRequestWrapper.Proto;

            // The extra description appears only when files are still pending, e.g.
            // PendingFileCount 3 shows it and 0 passes null. The error icon marks the action as
            // destructive.
            bool? result = await _dialogService.ShowMessageAsync(
                Resources.FRL_DeleteDialog_Title.FormatSmart($"\"{fileRequest.Title}\""),
                fileRequest.PendingFileCount > 0 ? Resources.FRL_DeleteDialog_Desc : null,
                Resources.MessageBox_Delete,
                Resources.MessageBox_Cancel,
                MessageBoxIconTypes.Error
            );

            // As with closing, only an explicit true goes on to delete.
            if (result != true)
            {
                return;
            }

            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileRequestDeleted, new() {
                { "source", source.SourceToString() },
                { "pending_files", fileRequest.PendingFileCount.ToString() }
            });

            try
            {
                // Any exception is caught below, logged and reported as an error toast, so callers
                // receive no error.
                await _coreService.Core.RemoveFileRequestLinkAsync(fileRequestId, fileRequestWrapper.TresorId);
                ToastManager.Instance.ShowToastNotification(Resources.FRL_Toast_DeleteSuccessful, MessageBoxIconTypes.Success);
            }
            catch (Exception ex)
            {
                await _logger.LogErrorAsync("Failed to delete file request link", ex);
                ToastManager.Instance.ShowToastNotification(Resources.FRL_Toast_DeleteError, MessageBoxIconTypes.Error);
            }
        }

        /// <summary>
        /// Backs all three pending-file entry points. The view model gets a new instance per call.
        /// With either acceptAll or downloadAll set, it opens in OnlyMenu state instead of Normal.
        /// The flags also travel in the parameters for the dialog to act on.
        /// </summary>
        private async Task ViewPendingFilesInnerAsync(MetricsSource metricsSource, Zenlavo.AsyncCore.ManagedWrapper.Id fileRequestId, string sessionId = null, bool acceptAll = false, bool downloadAll = false)
        {
            var viewModel = SimpleIoc.Default.GetNewInstance<FileRequestLinkPendingFilesViewModel>();
            viewModel.State = acceptAll || downloadAll ? FileRequestLinkPendingFilesState.OnlyMenu : FileRequestLinkPendingFilesState.Normal;
            var param = new FileRequestPendingFilesModelParameters()
            {
                FileRequestId = fileRequestId,
                SessionId = sessionId,
                MetricsSource = metricsSource,
                DownloadAllPendingFiles = downloadAll,
                AcceptAllPendingFiles = acceptAll
            };

            await _dialogService.ShowDialogAsync(viewModel, null, param);
            // Logged after the dialog closes, so DidTakeAction reflects what the user did in it.
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileRequestPendingFileListOpened, new()
            {
                { "source", metricsSource.SourceToString() },
                { "did_take_action", viewModel.DidTakeAction.ToMetricsBool() }
            });
        }

        public Task ViewPendingFiles(MetricsSource metricsSource, Zenlavo.AsyncCore.ManagedWrapper.Id fileRequestId, string sessionId = null)
        {
            // Plain listing: both flags false, so the state is Normal, and the session id is
            // passed through.
            return ViewPendingFilesInnerAsync(metricsSource, fileRequestId, sessionId, false, false);
        }

        public Task DownloadAllPendingFiles(MetricsSource metricsSource, Zenlavo.AsyncCore.ManagedWrapper.Id fileRequestId)
        {
            // downloadAll true gives OnlyMenu state with DownloadAllPendingFiles set and no
            // session id.
            return ViewPendingFilesInnerAsync(metricsSource, fileRequestId, null, false, true);
        }

        public Task AcceptAllPendingFiles(MetricsSource metricsSource, Zenlavo.AsyncCore.ManagedWrapper.Id fileRequestId)
        {
            // acceptAll true gives OnlyMenu state with AcceptAllPendingFiles set and no session
            // id.
            return ViewPendingFilesInnerAsync(metricsSource, fileRequestId, null, true, false);
        }
    }
}

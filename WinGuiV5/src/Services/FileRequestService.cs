/*
 * Drives the desktop client's file request link workflows: creating links (with an upgrade prompt
 * when creation is not allowed), editing them, repairing a broken destination, copying or emailing
 * the URL, closing, deleting and reviewing pending uploads. Each action reads link state from
 * `_coreService.Cache.FileRequests`, opens a modal dialog through `_dialogService`, and then calls
 * the core, logs a usage metric or shows a toast depending on the dialog's outcome. Dialog view
 * models are created fresh from `SimpleIoc.Default` on every call, so no dialog state carries over
 * between calls. The instance itself holds only the injected services and keeps no per-link state.
 */
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Model.FileRequestLink;
using WinGuiV5.Properties;
using WinGuiV5.Services.WhatsNew;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.FileRequestLink;

namespace WinGuiV5.Services
{
    /// <summary>
    /// Dependencies used on every call are injected here. Others, such as `IMainService`,
    /// `IWhatsNewService` and `IEmailLinkService`, are looked up from `SimpleIoc.Default` when
    /// needed, so they must be registered before the matching method runs.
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
        /// A cached `CanCreateFileRequestLink` value of zero counts as permission. Any other value
        /// sends every `CreateFileRequestAsync` overload to the upgrade dialog instead of the
        /// create dialog.
        /// </summary>
        public bool CanCreateFileRequests()
        {
            return _coreService.Cache.UserspaceState.CanCreateFileRequestLink == 0;
        }

        /// <summary>
        /// Switches to the links page only when another sub-page is showing, so an open list is not
        /// reloaded. The window is shown and activated in both branches, but `linkId` is selected
        /// only when the current page view model really is a `FileRequestLinksViewModel`.
        /// </summary>
        public async Task NavigateToFileRequestAsync(Id linkId)
        {
            if (_navigationService.CurrentSubPageKey != "FileRequestLinks")
            {
                await _navigationService.NavigateAsync("FileRequestLinks", null);
            }

            // Marks the links entry as selected in the main window even when no navigation
            // happened, so the highlighted entry matches the page.
            SimpleIoc.Default.GetInstance<IMainService>().MainModel.MainWindowVm.FileRequestLinksSelected = true;
            FileRequestLinksViewModel linksViewModel = _navigationService.CurrentPageViewModel as FileRequestLinksViewModel;
            if (linksViewModel != null)
            {
                _windowService.ShowAndActivate();
                linksViewModel.SelectItem(linkId);
                return;
            }

            _windowService.ShowAndActivate();
        }

        /// <summary>
        /// Both awaits finish in order: the pending files dialog opens only after navigation and
        /// selection are done.
        /// </summary>
        public async Task ShowFileRequestPendingFilesAsync(MetricsSource metricsSource, Id linkId, string sessionId = null)
        {
            await NavigateToFileRequestAsync(linkId);
            await ViewPendingFiles(metricsSource, linkId, sessionId);

            // The tutorial appears only after the dialog closes, and only when opened from
            // ZenlavoPath with a session id.
            if (metricsSource == MetricsSource.ZenlavoPath && !string.IsNullOrEmpty(sessionId))
            {
                SimpleIoc.Default.GetInstance<IWhatsNewService>().ShowAcceptPendingFilesEmailTutorialIfNeeded();
            }
        }

        /// <summary>
        /// Shows the premium feature dialog for file requests and logs an "appeared" metric before
        /// it and a "clicked" metric after it. Assigned users get an "Okay" button and are never
        /// sent to the upgrade site. Other users get an "Upgrade" button that opens the site.
        /// </summary>
        private async Task ShowUpgradeAsync()
        {
            UserspaceState us = _coreService.Cache.UserspaceState;
            // The same `userType` string is reused in every metric below, so all events from one
            // prompt share the same "type" value.
            string userType = us.IsAssignedUser() ? "assigned_user" : "normal";
            string okText = us.IsAssignedUser() ? Resources.WhatsNew_Okay : Resources.MessageBox_Upgrade;
            UserSessionLogger.Instance.LogMetricAlways(UpgradeMetricsType.UpgradeMetrics_FileRequestAppeared, new Dictionary<string, string>
            {
                ["type"] = userType
            });

            PremiumFeatureViewModel premiumViewModel = new PremiumFeatureViewModel(_coreService.Cache.UserspaceState.SubscriptionType, Enums.PremiumTopicType.FileRequest, us.IsAssignedUser());
            DialogParameters parameters = new DialogParameters
            {
                DialogTitle = premiumViewModel.Title,
                OkText = okText,
                IsOkVisible = true
            };

            bool? okResult = await _dialogService.ShowDialogAsync(premiumViewModel, parameters);
            // Only an explicit false counts as cancel. A true or a null result continues to the
            // assigned user or upgrade branches below.
            if (okResult == false)
            {
                UserSessionLogger.Instance.LogMetricAlways(UpgradeMetricsType.UpgradeMetrics_FileRequestClicked, new Dictionary<string, string>
                {
                    ["type"] = userType,
                    ["source"] = "cancel"
                });
                return;
            }

            if (us.IsAssignedUser())
            {
                // OK for assigned users means the user have pressed "Okay" button
                UserSessionLogger.Instance.LogMetricAlways(UpgradeMetricsType.UpgradeMetrics_FileRequestClicked, new Dictionary<string, string>
                {
                    ["type"] = userType,
                    ["source"] = "ok"
                });
            }
            else
            {
                // For non-assigned users the "clicked" metric with source "upgrade" is passed to
                // `NavigateToUpgradeSiteAsync` rather than logged here.
                await CommonUtils.NavigateToUpgradeSiteAsync(App.Current.Global, UpgradeMetricsType.UpgradeMetrics_FileRequestClicked, new Dictionary<string, string>
                {
                    ["type"] = userType,
                    ["source"] = "upgrade"
                });
            }
        }

        /// <summary>
        /// Creates a link with no preset folder, so the user picks the destination inside the
        /// dialog. Returns the default `Id` when creation is not allowed or the dialog ends without
        /// a link, and the caller must treat that value as "nothing created". Unlike the folder
        /// overload, this one does not show the "created" tutorial.
        /// </summary>
        public async Task<Id> CreateFileRequestAsync(MetricsSource metricsSource)
        {
            if (!CanCreateFileRequests())
            {
                await ShowUpgradeAsync();
                return default;
            }

            var createLinkVm = SimpleIoc.Default.GetNewInstance<CreateFileRequestLinkViewModel>();
            await _dialogService.ShowDialogAsync(createLinkVm, new DialogParameters(), new CreateFileRequestLinkModelParameters
            {
                TresorId = default,
                TresorName = null,
                RelPath = null
            });

            // The dialog's metric is stamped with the caller's source and sent whether or not a
            // link was created, so cancelled attempts are counted too.
            if (createLinkVm.Metric != null)
            {
                createLinkVm.Metric.Source.Value = metricsSource;
                createLinkVm.Metric.Send();
            }

            if (createLinkVm.LinkId != default)
            {
                // The reviewers promotion dialog follows a successful create unless the user has
                // asked for it not to be shown again.
                if (!App.Current.Global.GlobalSpecificData.IsPromoteShareDialogDontShowRequested)
                {
                    await _dialogService.ShowDialogAsync(SimpleIoc.Default.GetNewInstance<PromoteReviewersForFileRequestViewModel>(), new DialogParameters(), createLinkVm.LinkId);
                }
            }

            return createLinkVm.LinkId;
        }

        /// <summary>
        /// Opens the create dialog with the destination already set to `tresorId` and `relPath`. A
        /// null `relPath` is passed through unchanged. The tresor name is fetched first so the
        /// dialog can display it. The return value and the promotion step follow the same rules as
        /// the parameterless overload.
        /// </summary>
        public async Task<Id> CreateFileRequestAsync(MetricsSource metricsSource, TresorId tresorId, string relPath = null)
        {
            if (!CanCreateFileRequests())
            {
                await ShowUpgradeAsync();
                return default;
            }

            string tresorName = await _coreService.Core.GetTresorNameAsync(tresorId);

            var createLinkVm = SimpleIoc.Default.GetNewInstance<CreateFileRequestLinkViewModel>();
            await _dialogService.ShowDialogAsync(createLinkVm, new DialogParameters(), new CreateFileRequestLinkModelParameters
            {
                TresorId = tresorId,
                TresorName = tresorName,
                RelPath = relPath
            });
            if (createLinkVm.Metric != null)
            {
                createLinkVm.Metric.Source.Value = metricsSource;
                createLinkVm.Metric.Send();
            }

            if (createLinkVm.LinkId != default)
            {
                if (!App.Current.Global.GlobalSpecificData.IsPromoteShareDialogDontShowRequested)
                {
                    await _dialogService.ShowDialogAsync(SimpleIoc.Default.GetNewInstance<PromoteReviewersForFileRequestViewModel>(), new DialogParameters(), createLinkVm.LinkId);
                }

                // The "created" tutorial is shown after the promotion dialog closes and only when
                // a link was actually created. `ShowFileRequestCreatedTutorialIfNeeded` decides
                // whether it has already been seen.
                SimpleIoc.Default.GetInstance<IWhatsNewService>().ShowFileRequestCreatedTutorialIfNeeded();
            }

            return createLinkVm.LinkId;
        }

        /// <summary>
        /// Turns a file system path into a tresor id (`Item1`) and relative path (`Item2`) and
        /// passes them to the tresor overload. A path the resolver cannot map yields null, which is
        /// logged and returns the default `Id` without opening any dialog.
        /// </summary>
        public async Task<Id> CreateFileRequestAsync(MetricsSource metricsSource, string fsPath)
        {
            var resolvedPath = _fsPathResolver.ResolvePath(fsPath);
            if (resolvedPath == null)
            {
                await _logger.LogErrorAsync("Could not resolve fs path to tresor id and relpath");
                return default;
            }
            return await CreateFileRequestAsync(metricsSource, resolvedPath.Item1, resolvedPath.Item2);
        }

        public async Task ModifyFileRequestAsync(MetricsSource metricsSource, Id fileRequestId)
        {
            var modifyLinkVm = SimpleIoc.Default.GetNewInstance<ModifyFileRequestLinkViewModel>();
            // No dialog parameters are given here. The link id and metric source reach the view
            // model only through the navigation parameter.
            await _dialogService.ShowDialogAsync(modifyLinkVm, null, new ModifyFileRequestLinkNavigationParameters
            {
                FileRequestId = fileRequestId,
                MetricsSource = metricsSource
            });
        }

        /// <summary>
        /// Lets the user pick a new folder for a link whose destination is broken. `fileRequest` is
        /// read from the cache before the dialog opens, and the success handler reuses that
        /// snapshot.
        /// </summary>
        public async Task FixBrokenDestinationAsync(MetricsSource metricsSource, Id fileRequestId)
        {
            var viewModel = SimpleIoc.Default.GetNewInstance<ModifyFileRequestTargetViewModel>();

            ModifyFileRequestLinkNavigationParameters navigationParameter = new ModifyFileRequestLinkNavigationParameters
            {
                FileRequestId = fileRequestId,
                MetricsSource = metricsSource
            };

            ProtoWrapper<FileRequestLinkState> fileRequest = _coreService.Cache.FileRequests[fileRequestId];

            // Subscribed before `InitializeAsync` and before the dialog is shown, so a success
            // raised at any point is handled. The handler closes the dialog itself, because
            // nothing in this method does so after `ShowDialogAsync` returns.
            viewModel.FixedSuccessfully += (sender, args) =>
            {
                _dialogService.CloseLastDialog();

                // Only the relative path changes: tresor, title, expiration flag and expiration
                // date are copied from the snapshot. The call runs as fire-and-forget, so the
                // metric below is logged before the core finishes, and no failure reaches the user
                // here.
                TaskUtilities.FireAndForgetQuietAsync(_coreService.Core.ModifyFileRequestLinkAsync(fileRequestId, fileRequest.TresorId, args.RelPath, fileRequest.Proto.Title, fileRequest.Proto.IsExpirationDateSet, fileRequest.Proto.ExpirationDate), null);

                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileRequestFixDestination, new Dictionary<string, string>
                {
                    ["source"] = "showdestination",
                    ["result"] = "success",
                    ["link_id"] = fileRequest.Proto.DatabaseId
                });
            };
            FileRequestLinkViewModel fileRequestViewModel = new FileRequestLinkViewModel(fileRequest);

            // The destination name is wrapped in literal quotes before SmartFormat fills the
            // `destination` placeholder. For example, a destination named Reports becomes
            // "Reports" with the quotes.
            string title = Resources.FRL_DestinationBroken_Header.FormatSmart(new { destination = "\"" + fileRequestViewModel.DestinationName + "\"" });
            string warning = Resources.FRL_DestinationBroken_Warning;

            await viewModel.InitializeAsync(fileRequestViewModel, title, warning);
            await _dialogService.ShowDialogAsync(viewModel, null, navigationParameter);
        }

        /// <summary>
        /// Links missing from the cache are logged and ignored, and no toast appears. The metric is
        /// logged before the clipboard write, so it is recorded even if writing to the clipboard
        /// fails.
        /// </summary>
        public async Task CopyLinkAsync(MetricsSource source, Id fileRequestId)
        {
            if (!_coreService.Cache.FileRequests.ContainsKey(fileRequestId))
            {
                await _logger.LogErrorAsync("No file request with id");
                return;
            }

            var fileRequest = _coreService.Cache.FileRequests[fileRequestId];
            string url = fileRequest.Proto.Url;

            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileRequestLinkCopied, new Dictionary<string, string>
            {
                ["source"] = MetricsHelper.SourceToString(source),
                ["link_id"] = fileRequest.Proto.DatabaseId
            });

            CommonUtils.ClipboardSetText(url);
            ToastManager.Instance.ShowToastNotification(Resources.ELC_Finished, MessageBoxIconTypes.Success);
        }

        /// <summary>
        /// Passes the cached URL and title to the email link service. The provider it reports comes
        /// back in the returned metric and is logged as "email_provider".
        /// </summary>
        public async Task EmailLinkAsync(MetricsSource source, Id fileRequestId)
        {
            if (!_coreService.Cache.FileRequests.ContainsKey(fileRequestId))
            {
                await _logger.LogErrorAsync("No file request with id");
                return;
            }

            var fileRequest = _coreService.Cache.FileRequests[fileRequestId];
            string url = fileRequest.Proto.Url;
            string title = fileRequest.Proto.Title;
            // An empty URL stops the flow before any email client or provider choice is shown.
            if (url.IsNullOrEmpty())
            {
                await _logger.LogErrorAsync("Url is empty");
                return;
            }

            var metric = await SimpleIoc.Default.GetInstance<IEmailLinkService>().EmailFileRequestLinkAsync(url, title);

            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileRequestLinkEmailed, new Dictionary<string, string>
            {
                ["source"] = MetricsHelper.SourceToString(source),
                ["email_provider"] = metric.GetValue(),
                ["link_id"] = fileRequest.Proto.DatabaseId
            });
        }

        /// <summary>
        /// Revokes a link after the user confirms. The link stays in the cache, and only the core
        /// call changes its state.
        /// </summary>
        public async Task CloseAsync(MetricsSource source, Id fileRequestId)
        {
            if (!_coreService.Cache.FileRequests.ContainsKey(fileRequestId))
            {
                await _logger.LogErrorAsync("No file request with id");
                return;
            }

            var fileRequestWrapper = _coreService.Cache.FileRequests[fileRequestId];
            FileRequestLinkState fileRequest = fileRequestWrapper.Proto;
            bool? result = await _dialogService.ShowMessageAsync(
                title: Resources.FRL_CloseDialog_Title.FormatSmart(new { title = "\"" + fileRequest.Title + "\"" }),
                message: Resources.FRL_CloseDialog_Desc,
                okText: Resources.FRL_CloseRequest_BtnTitle,
                cancelText: Resources.MessageBox_Cancel);
            // Cancelling or dismissing the dialog (false or null) leaves the link untouched, and
            // no metric is logged.
            if (!(result == true))
            {
                return;
            }

            // Logged before the revoke call, so an attempt that then fails is still counted. For
            // example, a link with 3 pending files logs "pending_files" as "3".
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileRequestClosed, new Dictionary<string, string>
            {
                ["source"] = MetricsHelper.SourceToString(source),
                ["pending_files"] = $"{fileRequest.PendingFileCount}",
                ["link_id"] = fileRequest.DatabaseId
            });

            try
            {
                // Core failures are caught and shown as an error toast, so callers never see an
                // exception from this step.
                await _coreService.Core.RevokeFileRequestLinkAsync(fileRequestId, fileRequestWrapper.TresorId);
                ToastManager.Instance.ShowToastNotification(Resources.FRL_Toast_CloseSuccessful, MessageBoxIconTypes.Success);
            }
            catch (Exception exception)
            {
                await _logger.LogErrorAsync("Failed to close file request link", exception);
                ToastManager.Instance.ShowToastNotification(Resources.FRL_Toast_CloseError, MessageBoxIconTypes.Error);
            }
        }

        /// <summary>
        /// Removes a link after confirmation. It follows the same steps as `CloseAsync` but calls
        /// `RemoveFileRequestLinkAsync` and shows delete-specific texts.
        /// </summary>
        public async Task DeleteAsync(MetricsSource source, Id fileRequestId)
        {
            if (!_coreService.Cache.FileRequests.ContainsKey(fileRequestId))
            {
                await _logger.LogErrorAsync("No file request with id");
                return;
            }

            var fileRequestWrapper = _coreService.Cache.FileRequests[fileRequestId];
            FileRequestLinkState fileRequest = fileRequestWrapper.Proto;

            bool? result = await _dialogService.ShowMessageAsync(
                title: Resources.FRL_DeleteDialog_Title.FormatSmart(new { title = "\"" + fileRequest.Title + "\"" }),
                message: fileRequest.PendingFileCount > 0 ? Resources.FRL_DeleteDialog_Desc : null,
                okText: Resources.MessageBox_Delete,
                cancelText: Resources.MessageBox_Cancel,
                iconType: MessageBoxIconTypes.Error);
            if (!(result == true))
            {
                return;
            }

            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileRequestDeleted, new Dictionary<string, string>
            {
                ["source"] = MetricsHelper.SourceToString(source),
                ["pending_files"] = $"{fileRequest.PendingFileCount}",
                ["link_id"] = fileRequest.DatabaseId
            });

            try
            {
                await _coreService.Core.RemoveFileRequestLinkAsync(fileRequestId, fileRequestWrapper.TresorId);
                ToastManager.Instance.ShowToastNotification(Resources.FRL_Toast_DeleteSuccessful, MessageBoxIconTypes.Success);
            }
            catch (Exception exception)
            {
                await _logger.LogErrorAsync("Failed to delete file request link", exception);
                ToastManager.Instance.ShowToastNotification(Resources.FRL_Toast_DeleteError, MessageBoxIconTypes.Error);
            }
        }

        /// <summary>
        /// Shared body behind the three public pending-files entry points. The flags tell the
        /// dialog to start a bulk accept or download right away, and `DidTakeAction` is read once
        /// the dialog has closed.
        /// </summary>
        private async Task ViewPendingFilesInnerAsync(MetricsSource metricsSource, Id fileRequestId, string sessionId = null, bool acceptAll = false, bool downloadAll = false)
        {
            var viewModel = SimpleIoc.Default.GetNewInstance<FileRequestLinkPendingFilesViewModel>();
            // Either bulk flag opens the dialog already in the in-progress state. With neither
            // flag it opens on the plain list of pending files.
            viewModel.State = acceptAll || downloadAll ? FileRequestLinkPendingFilesState.InProgress : FileRequestLinkPendingFilesState.PendingFiles;

            FileRequestPendingFilesModelParameters par = new FileRequestPendingFilesModelParameters
            {
                FileRequestId = fileRequestId,
                SessionId = sessionId,
                MetricsSource = metricsSource,
                DownloadAllPendingFiles = downloadAll,
                AcceptAllPendingFiles = acceptAll
            };
            await _dialogService.ShowDialogAsync(viewModel, null, par);

            // The link is looked up only after the dialog closes, so the logged database id
            // reflects the cache at that moment rather than when the dialog opened.
            ProtoWrapper<FileRequestLinkState> fileRequest = _coreService.Cache.FileRequests[fileRequestId];
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileRequestPendingFileListOpened, new Dictionary<string, string>
            {
                ["source"] = MetricsHelper.SourceToString(metricsSource),
                ["did_take_action"] = viewModel.DidTakeAction.ToMetricsBool(),
                ["link_id"] = fileRequest.Proto.DatabaseId
            });
        }

        /// <summary>
        /// Opens the plain list. `sessionId` is forwarded so the dialog can use it.
        /// </summary>
        public Task ViewPendingFiles(MetricsSource metricsSource, Id fileRequestId, string sessionId = null) => ViewPendingFilesInnerAsync(metricsSource, fileRequestId, sessionId: sessionId);

        public Task DownloadAllPendingFiles(MetricsSource metricsSource, Id fileRequestId) => ViewPendingFilesInnerAsync(metricsSource, fileRequestId, downloadAll: true);

        public Task AcceptAllPendingFiles(MetricsSource metricsSource, Id fileRequestId) => ViewPendingFilesInnerAsync(metricsSource, fileRequestId, acceptAll: true);

        /// <summary>
        /// Matches on tresor id through `object.Equals` and on an exact, case-sensitive path
        /// comparison. A null `relPath` never matches.
        /// </summary>
        public bool HasFileRequestLink(object tresorId, string relPath)
        {
            return _coreService.Cache.FileRequests.Any(x => x.Value.TresorId.Equals(tresorId) && x.Value.Proto.Path.Equals(relPath));
        }

        /// <summary>
        /// Uses the same matching rule as `HasFileRequestLink`. It returns a new list, which is
        /// empty when nothing matches, so callers may change it without touching the cache.
        /// </summary>
        public List<ProtoWrapper<FileRequestLinkState>> GetAllFileRequestLinks(object tresorId, string relPath)
        {
            return _coreService.Cache.FileRequests.Where(x => x.Value.TresorId.Equals(tresorId) && x.Value.Proto.Path.Equals(relPath)).Select(x => x.Value).ToList();
        }
    }
}

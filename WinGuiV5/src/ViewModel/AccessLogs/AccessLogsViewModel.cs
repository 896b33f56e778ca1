/*
 * Holds the access log dialog of one live link. OnNavigatedTo takes the tresor, link and link
 * state from its parameter, fills the header fields and starts LoadDataAsync, which subscribes to
 * the core's access log change event and asks the core to watch the link. Each change event for
 * this link is moved to the GUI thread, where AddOrUpdate merges its items into a per-visit store
 * and rebuilds the matching group. Once the core marks the log as loaded, the loading flag drops
 * and the successful open count is computed. Dispose removes the subscription and ends the watch
 * if it began.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Win32;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.ViewModel.AccessLogs;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Access log dialog of one live link (opened by ILiveLinkService.OpenAccessLogsAsync with an
    /// AccessLogsModelInputParameters). It watches the link's access log in the core from
    /// OnNavigatedTo until Dispose and shows one group per visit (correlation id).
    /// </summary>
    public class AccessLogsViewModel : DialogViewModel
    {
        private readonly ICoreService _coreService;
        private readonly ILogger _logger;
        /// <summary>
        /// Raw log items per correlation id. Every group view model is rebuilt from the list kept
        /// here, so items are merged in this store, not in AccessLogs.
        /// </summary>
        private readonly Dictionary<string, List<LiveLinkAccessLogItem>> _itemsByCorrelationId = new Dictionary<string, List<LiveLinkAccessLogItem>>();
        private TresorId _tresorId;
        private Id _linkId;
        private LiveLinkState _link;
        /// <summary>
        /// Set only after the watch call succeeded, so Dispose unwatches only a link that is
        /// actually watched.
        /// </summary>
        private bool _isWatching;
        /// <summary>
        /// Starts true, so the view shows loading until the core reports the log as loaded or the
        /// watch fails.
        /// </summary>
        private bool _isLoading = true;
        private bool _isLoadError;
        private int _successfulOpenCount;

        public string Name { get; private set; }

        public LiveLinkState.Types.TrackingState State { get; private set; }

        public bool IsReadOnly { get; private set; }

        public ObservableCollection<AccessLogsGroupViewModel> AccessLogs { get; } = new ObservableCollection<AccessLogsGroupViewModel>();

        public bool IsLoading
        {
            get => _isLoading;
            set => SetField(ref _isLoading, value);
        }

        public bool IsLoadError
        {
            get => _isLoadError;
            set => SetField(ref _isLoadError, value);
        }

        public int SuccessfulOpenCount
        {
            get => _successfulOpenCount;
            set => SetField(ref _successfulOpenCount, value);
        }

        public ICommand ExportCommand { get; }

        public ICommand UpgradeCommand { get; }

        [PreferredConstructor]
        public AccessLogsViewModel(ICoreService coreService, ILogger logger)
        {
            _coreService = coreService;
            _logger = logger;

            ExportCommand = new AsyncDelegateCommand(async a => await ExportAsync());
            UpgradeCommand = new AsyncDelegateCommand(async a => await CommonUtils.NavigateToUpgradeSiteAsync(App.Current.Global, UpgradeMetricsType.UpgradeMetrics_AccessLogs));
        }

        public override void OnNavigatedTo(object parameter)
        {
            // Any other parameter leaves the view model empty, and nothing is watched.
            if (!(parameter is AccessLogsModelInputParameters inParams))
            {
                return;
            }

            _tresorId = inParams.TresorId;
            _linkId = inParams.LinkId;
            _link = inParams.LinkState;
            State = _link.TrackingState;

            var folderOrTresorName = "";
            var perm = TresorMemberState.Types.Permission.Viewer;
            // A tresor missing from the cache keeps the Viewer permission and an empty name, so
            // the dialog is read-only and a tresor link shows no name.
            if (_coreService.Cache.Tresors.ContainsKey(_tresorId))
            {
                var tresorState = _coreService.Cache.Tresors[_tresorId].Proto;
                perm = tresorState.Permission;
                folderOrTresorName = tresorState.Name;
            }

            // Read-only mode only for the viewer role.
            IsReadOnly = perm == TresorMemberState.Types.Permission.Viewer;
            Name = _link.IsTresorLink() ? folderOrTresorName : _link.FileName;
            // The three properties have private setters that raise no notification, so each change
            // is announced here.
            NotifyPropertyChanged(nameof(Name));
            NotifyPropertyChanged(nameof(State));
            NotifyPropertyChanged(nameof(IsReadOnly));

            // Loading runs without being awaited, and its exceptions go through the shared error
            // handler instead of reaching the caller.
            TaskUtilities.FireAndForgetSafeAsync(ErrorHandlerUtils.HandleExceptionsAsync(LoadDataAsync));
        }

        private async Task LoadDataAsync()
        {
            // Subscribing before the watch call means changes raised while that call is pending
            // are still handled; on failure the handler stays attached until Dispose removes it.
            _coreService.Core.LiveLinkAccessLogChangeEvent += Core_LiveLinkAccessLogChangeEvent;
            try
            {
                await _coreService.Core.WatchLiveLinkAccessLogAsync(_linkId, _tresorId);
                _isWatching = true;
            }
            catch (CoreException ex) when (ex.Error.Code == Error.Types.ErrorCode.FileIsNotShared)
            {
                // Not an error: the view falls back to the link's own open count (zero for folders).
                SuccessfulOpenCount = _link.IsDirectory ? 0 : (int)_link.OpenCount;
                IsLoading = false;
                IsLoadError = false;
            }
            catch (Exception ex)
            {
                IsLoading = false;
                IsLoadError = true;
                await _logger.LogErrorAsync("Failed to get access logs!", ex);
            }
        }

        private void Core_LiveLinkAccessLogChangeEvent(CoreBase core, ProtoWrapper<LiveLinkAccessLogChange> arg)
        {
            if (arg.Id != _linkId)
            {
                return;
            }

            // Core events can arrive off the UI thread, so the view model is only touched on it.
            DispatcherExtensions.RunOnGui(() => AddOrUpdate(arg.Proto));
        }

        private void AddOrUpdate(LiveLinkAccessLogChange change)
        {
            foreach (var item in change.Items)
            {
                if (!_itemsByCorrelationId.TryGetValue(item.CorrelationId, out var items))
                {
                    items = new List<LiveLinkAccessLogItem>();
                    _itemsByCorrelationId[item.CorrelationId] = items;
                }

                // Removing by Id before adding makes a repeated item replace the earlier copy. For
                // example, items 1 and 2 of visit "c1" followed by item 1 again leave two items,
                // with the newer copy of 1 last.
                items.RemoveAll(x => x.Id == item.Id);
                items.Add(item);

                var existing = AccessLogs.FirstOrDefault(x => x.CorrelationId == item.CorrelationId);
                // A fresh group is built from the whole list for each item, even when several
                // items of one change belong to the same visit.
                var group = IocExtensions.GetNewInstance<AccessLogsGroupViewModel>(SimpleIoc.Default);
                group.CorrelationId = item.CorrelationId;
                group.Initialize(items, State, _link);

                if (existing != null)
                {
                    // Replacing the element at its index, rather than changing the old group, lets
                    // the collection report a replacement to the bound list.
                    AccessLogs[AccessLogs.IndexOf(existing)] = group;
                }
                else
                {
                    AccessLogs.Add(group);
                }
            }

            if (change.IsLoaded)
            {
                IsLoading = false;
                // Counts visits, not items: each group whose IsFailedOpen is false adds one. Until
                // a change with IsLoaded arrives, the count keeps its earlier value.
                SuccessfulOpenCount = AccessLogs.Count(x => !x.IsFailedOpen);
            }
        }

        private async Task ExportAsync()
        {
            string fileName = Smart.Format(Properties.Resources.AccessLogs_Header, Name);

            var saveFileDialog = new SaveFileDialog
            {
                Title = Properties.Resources.AccessLogs_ExportCsvFileChooserHeader,
                FileName = fileName,
                DefaultExt = "csv",
                OverwritePrompt = true,
                Filter = " csv(*.csv)|*.csv| All files(*.*) | *.* ",
                InitialDirectory = CommonUtils.DownloadsPath
            };

            // ShowDialog returns a nullable bool, and anything but true, including a dialog closed
            // without a choice, cancels the export.
            if (saveFileDialog.ShowDialog() != true)
            {
                return;
            }

            var path = saveFileDialog.FileName;
            // For example, "log" becomes "log.csv", "log." becomes "log.csv", and "log.csv" stays
            // as it is.
            if (!path.EndsWith(".csv"))
            {
                path += path.EndsWith(".") ? "csv" : ".csv";
            }

            // This first toast appears before the export starts; a second toast then reports
            // success or failure.
            ToastManager.Instance.ShowToastNotification(Properties.Resources.AccessLogs_Exporting, MessageBoxIconTypes.Success);
            try
            {
                // The core writes the file directly to the chosen path.
                await _coreService.Core.DownloadLiveLinkAccessLogsAsync(_linkId, _tresorId, path);

                ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.AccessLogs_ExportSuccessful, Name), MessageBoxIconTypes.Success);
            }
            catch (Exception ex)
            {
                ToastManager.Instance.ShowToastNotification(Properties.Resources.AccessLogs_ExportFailed, MessageBoxIconTypes.Error);
                await _logger.LogErrorAsync("Failed to download access logs.", ex);
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            // The handler is removed whether or not the watch succeeded, matching the subscription
            // LoadDataAsync makes before it tries to watch.
            _coreService.Core.LiveLinkAccessLogChangeEvent -= Core_LiveLinkAccessLogChangeEvent;
            if (_isWatching)
            {
                // Cleared first, so a repeated Dispose does not unwatch again.
                _isWatching = false;
                // Not awaited, so Dispose returns before the core confirms it.
                _coreService.Core.UnwatchLiveLinkAccessLogAsync(_linkId, _tresorId);
            }
        }
    }
}

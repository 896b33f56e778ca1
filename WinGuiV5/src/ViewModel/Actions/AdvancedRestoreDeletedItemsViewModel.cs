/*
 * A dialog view model that restores a tresor's trashed items deleted within a chosen date range
 * and tracks the restore transfer group until it finishes. Navigation stores the tresor and
 * metrics source and subscribes to the core's transfer group state events. Leaving the view
 * unsubscribes. RestoreAsync starts the move, keeps the returned group id and asks for its state.
 * The event handler reacts only to that group: it shows a toast, removes the group, logs the
 * outcome and closes the dialog. Cancel removes a running group early, and metrics are logged for
 * opening, starting, hiding and the result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using SmartFormat;
using WinGuiV5.Metrics;
using WinGuiV5.Metrics.BatchItemsRestore;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using TresorId = Zenlavo.AsyncCore.ManagedWrapper.TresorId;
using Id = Zenlavo.AsyncCore.ManagedWrapper.Id;
using GroupId = Zenlavo.AsyncApi.Messages.GroupId;

namespace WinGuiV5.ViewModel.Actions
{
    public class AdvancedRestoreDeletedItemsViewModel : ViewModelBase
    {
        #region Fields

        private readonly ICoreService _coreService;
        private readonly ILogger _logger;
        private readonly IDialogService _dialogService;
        private readonly IToastManager _toastManager;
        private readonly IMetricsLogger _metricsLogger;

        private TresorId _tresorId;
        /// <summary>
        /// Set from the move result in RestoreAsync and reset after completion; both the event
        /// filter and CancelAsync depend on it.
        /// </summary>
        private Id _transferGroupId;
        private MetricsSource _metricsSource;
        /// <summary>
        /// Taken just before MoveFromTrashAsync; LogBatchItemsRestoreEventAsync subtracts it to get
        /// the duration.
        /// </summary>
        private DateTime _measurementStartDateTime;
        #endregion

        #region Structures

        // Navigation parameter for AdvancedRestoreDeletedItemsViewModel
        public struct Parameters
        {
            public TresorId TresorId { get; set; }
            public MetricsSource MetricsSource { get; set; }
        }
        #endregion

        #region Public Properties

        private bool _isInProgress = false;
        public bool IsInProgress
        {
            get
            {
                return _isInProgress;
            }
            private set
            {
                if (_isInProgress == value)
                    return;
                _isInProgress = value;
                NotifyPropertyChanged(nameof(IsInProgress));
            }
        }

        /// <summary>
        /// Defaults to midnight today, while ToDate defaults to the current time, so the initial
        /// range covers today up to now.
        /// </summary>
        private DateTime _fromDate = DateTime.Now.Date;
        public DateTime FromDate
        {
            get { return _fromDate; }
            set
            {
                if (DateTime.Equals(_fromDate, value))
                    return;
                _fromDate = value;
                NotifyPropertyChanged(nameof(FromDate));
            }
        }

        private DateTime _toDate = DateTime.Now;
        public DateTime ToDate
        {
            get { return _toDate; }
            set
            {
                if (DateTime.Equals(_toDate, value))
                    return;
                _toDate = value;
                NotifyPropertyChanged(nameof(ToDate));
            }
        }

        public ICommand RestoreCommand { get; }
        public ICommand CancelCommand { get; }
        public ICommand HideProgressCommand { get; }
        #endregion

        #region Constructors

        public AdvancedRestoreDeletedItemsViewModel(ICoreService coreService, ILogger logger, IDialogService dialogService, IToastManager toastManager, IMetricsLogger metricsLogger)
        {
            _coreService = coreService;
            _logger = logger;
            _dialogService = dialogService;
            _toastManager = toastManager;
            _metricsLogger = metricsLogger;
            RestoreCommand = new AsyncDelegateCommand(RestoreAsync);
            CancelCommand = new AsyncDelegateCommand(CancelAsync);
            HideProgressCommand = new DelegateCommand(HideProgress);
        }
        #endregion

        public override async Task OnNavigatedToAsync(object parameter)
        {
            // Only a Parameters struct is accepted; null or any other type throws.
            if (!(parameter is Parameters parameters))
                throw new ArgumentException($"{nameof(AdvancedRestoreDeletedItemsViewModel)} navigation parameter is not {nameof(TresorId)}");

            _tresorId = parameters.TresorId;
            _metricsSource = parameters.MetricsSource;
            // Paired with the removal in OnNavigatedFrom, so events stop reaching this handler
            // once the view is left.
            _coreService.Core.TransferGroupStateEvent += CoreOnTransferGroupStateEvent;

            await LogBatchItemsRestoreModalOpenedEventAsync();
        }

        public override void OnNavigatedFrom(object parameter)
        {
            _coreService.Core.TransferGroupStateEvent -= CoreOnTransferGroupStateEvent;
        }

        #region Event Handlers

        private void CoreOnTransferGroupStateEvent(CoreBase core, ProtoWrapper<TransferGroupState> arg)
        {
            // The core event returns at once; the async work runs fire-and-forget inside
            // HandleExceptionsAsync.
            TaskUtilities.FireAndForgetUnsafeAsync(ErrorHandlerUtils.HandleExceptionsAsync(async () =>
            {
                // Events for other groups, or for non-restore transfers, are ignored.
                if (arg.Id != _transferGroupId || arg.Proto.Type != TransferGroupState.Types.Type.Restore)
                    return;

                // Intermediate states are skipped; only a completed, removable group ends the
                // restore.
                if (arg.Proto.State == TransferGroupState.Types.State.Completed && arg.Proto.CanRemove)
                {
                    // For example, AllItems 10 with SuccessfulItems 10 shows the success toast
                    // with the count, while 10 with 7 shows the failure toast and logs an error.
                    if (arg.Proto.AllItems == arg.Proto.SuccessfulItems)
                    {
                        _toastManager.ShowToastNotification(Resources.Trash_ItemsRestoredFroMTrash.FormatSmart(arg.Proto.SuccessfulItems), MessageBoxIconTypes.Success);
                    }
                    else
                    {
                        _toastManager.ShowToastNotification(Resources.Trash_RestoreFails, MessageBoxIconTypes.Error);
                        await _logger.LogErrorAsync("Failed to restore items!");
                    }

                    // Removal has its own exception wrapper and passes a default TresorId, unlike
                    // CancelAsync, which passes _tresorId.
                    await ErrorHandlerUtils.HandleExceptionsAsync(async () =>
                    {
                        await _coreService.Core.RemoveTransferGroupAsync(_transferGroupId, default(TresorId));
                    });

                    // Resets the tracked id, using a null GroupId cast to Id, so later events no
                    // longer match the finished group.
                    _transferGroupId = (Id)(GroupId)null;

                    // Reports the real totals; the status is derived from them in
                    // LogBatchItemsRestoreEventAsync.
                    await LogBatchItemsRestoreEventAsync(false, arg.Proto.AllItems, arg.Proto.SuccessfulItems);

                    // The handler runs off the event callback, so closing the dialog is dispatched
                    // to the GUI thread.
                    DispatcherExtensions.RunOnGui(() =>
                    {
                        _dialogService.CloseLastDialog<AdvancedRestoreDeletedItemsViewModel>();
                    });
                }
            }));
        }
        #endregion

        #region Command Handlers

        private async Task RestoreAsync(object a)
        {
            // Switches the view into its progress state before the metric is logged and the move
            // starts.
            IsInProgress = true;

            await LogBatchItemsRestoreStartedEventAsync();

            // The chosen dates go to the core as Unix times for its deletion-time range filter.
            var fromUnixTime = FromDate.ToUnixTime();
            var toUnixTime = ToDate.ToUnixTime();

            _measurementStartDateTime = DateTime.Now;
            // No path or item list is given; colliding files are renamed and directories are
            // merged.
            var move = await _coreService.Core.MoveFromTrashAsync(_tresorId, default(string), default(IEnumerable<string>), Move.Types.FileCollisionHandling.Rename, Move.Types.DirectoryCollisionHandling.Merge,
                RelPathChanged.Types.Source.Default, true, fromUnixTime, toUnixTime);

            // The move result identifies the transfer group that the state events will report on.
            _transferGroupId = (Id)move.Result;

            // The returned state is discarded; progress and completion arrive through
            // CoreOnTransferGroupStateEvent.
            await Task.Run(async () =>
            {
                await _coreService.Core.GetTransferGroupStateAsync(_transferGroupId, _tresorId);
            });
        }

        private async Task CancelAsync(object a)
        {
            // The cancel metric is logged only when there was a tracked group to remove.
            bool handled = false;

            if (_transferGroupId.HasValue)
            {
                await _coreService.Core.RemoveTransferGroupAsync(_transferGroupId, _tresorId);

                handled = true;

                // The dialog closes only when a group was removed; with no tracked group, nothing
                // happens.
                _dialogService.CloseLastDialog<AdvancedRestoreDeletedItemsViewModel>();
            }

            if (handled)
                await LogBatchItemsRestoreEventAsync(true);
        }

        /// <summary>
        /// Hides the dialog without removing the transfer group, so the restore keeps running.
        /// </summary>
        private void HideProgress(object a)
        {
            _dialogService.CloseLastDialog<AdvancedRestoreDeletedItemsViewModel>();

            // Logging runs fire-and-forget, so hiding the dialog does not wait for it.
            TaskUtilities.FireAndForgetQuietAsync(LogBatchItemsRestoreProgressModalHiddenEventAsync());
        }
        #endregion

        #region Metrics

        /// <summary>
        /// Handles Batch_items_restore user event
        /// </summary>
        /// <returns></returns>
        private async Task LogBatchItemsRestoreEventAsync(bool isCancelled, ulong allItems = 0, ulong restoredFilesCount = 0)
        {
            // Elapsed milliseconds, floored and cast to uint; 2.5 seconds after the move request
            // gives 2500.
            uint duration = (uint)Math.Floor((DateTime.Now - _measurementStartDateTime).TotalMilliseconds);
            // Cancel takes precedence; otherwise equal counts give success, zero restored gives
            // failure, and any other count gives mixed. For example, 10/4 is mixed and 10/0 is
            // failure. With 0 items and 0 restored the result is success.
            string status = isCancelled ? "cancel"
                    : allItems == restoredFilesCount ? "success"
                    : restoredFilesCount == 0 ? "failure"
                    : "mixed";

            // The restored count is narrowed from ulong to int for the metric.
            await _metricsLogger.LogMetricAsync(new BatchItemsRestore(_metricsSource, (int)restoredFilesCount, duration, status));
        }

        /// <summary>
        /// Handles Batch_items_restore_modal_opened extended event
        /// </summary>
        /// <returns></returns>
        private async Task LogBatchItemsRestoreModalOpenedEventAsync()
        {
            // Each extended event in this class is tagged with log_type user_event.
            Dictionary<string, string> additionalData = new Dictionary<string, string>
            {
                { "log_type", "user_event" }
            };
            await _metricsLogger.LogMetricAsync(ExtendedMetricsType.Batch_Items_Restore_Modal_Opened, additionalData);
        }

        /// <summary>
        /// Handles Batch_items_restore_modal_closed extended event
        /// </summary>
        /// <returns></returns>
        public async Task LogBatchItemsRestoreModalClosedEventAsync()
        {
            Dictionary<string, string> additionalData = new Dictionary<string, string>
            {
                { "log_type", "user_event" }
            };
            await _metricsLogger.LogMetricAsync(ExtendedMetricsType.Batch_Items_Restore_Modal_Closed, additionalData);
        }

        /// <summary>
        /// Handles Batch_items_restore_started event
        /// </summary>
        /// <returns></returns>
        private async Task LogBatchItemsRestoreStartedEventAsync()
        {
            // Unlike the core call, the metric receives the selected range as DateTime values, not
            // Unix times.
            await _metricsLogger.LogMetricAsync(new BatchItemsRestoreStarted(FromDate, ToDate));
        }

        /// <summary>
        /// Handles Batch_items_restore_progress_modal_hidden extended event
        /// </summary>
        /// <returns></returns>
        private async Task LogBatchItemsRestoreProgressModalHiddenEventAsync()
        {
            Dictionary<string, string> additionalData = new Dictionary<string, string>
            {
                { "log_type", "user_event" }
            };
            await _metricsLogger.LogMetricAsync(ExtendedMetricsType.Batch_Items_Restore_Progress_Modal_Hidden, additionalData);
        }
        #endregion
    }
}

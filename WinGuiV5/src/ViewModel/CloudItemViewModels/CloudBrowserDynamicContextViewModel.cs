/*
 * Keeps the status of one cloud browser location current by listening to core events from
 * construction until Dispose. Transfer events for the location's sync transfer group collect error
 * codes per transfer in SyncErrors. UpdateSyncErrors turns those, plus the folder's network-drive
 * and sync-path state from tresor events, into the count, issue type and flags shown to the user.
 * Global, userspace, lock and selective-sync events refresh the base class's properties, and each
 * refresh ends by raising InnerStateChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using ErrorCode = Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    /// <summary>
    /// Dynamic status display.
    /// </summary>
    public class CloudBrowserDynamicContextViewModel : CloudBrowserStaticContextViewModel, IDisposable
    {
        private readonly IUserSpecificObjectsService _userSpecificObjectsService;
        private readonly ILogger _log;

        /// <summary>
        /// Raised after the individual property notifications of a refresh; for tresor and
        /// selective-sync events it comes only once their asynchronous update has finished.
        /// </summary>
        public event Action InnerStateChanged;

        /// <summary>
        /// Error code of each failing transfer keyed by its Id2; a new nonzero error replaces the
        /// entry, and removing the transfer drops it.
        /// </summary>
        private Dictionary<Id2, ErrorCode> SyncErrors { get; }

        /// <summary>
        /// Last values seen in a tresor state event for this folder; they stay false and null until
        /// such an event arrives.
        /// </summary>
        private bool _isNetworkDriveTresor;
        private ErrorCode? _tresorSyncError;

        #region Public properties

        private bool _hasSyncIssues;
        public override bool HasSyncIssues
        {
            get => _hasSyncIssues;
            // This and the following setters notify only on a real change, so refreshes with the
            // same result raise no PropertyChanged.
            protected set
            {
                if (_hasSyncIssues == value)
                {
                    return;
                }

                _hasSyncIssues = value;
                NotifyPropertyChanged();
            }
        }

        private bool _isInvalidNamesPresent;
        public override bool IsInvalidNamesPresent
        {
            get => _isInvalidNamesPresent;
            protected set
            {
                if (_isInvalidNamesPresent == value)
                {
                    return;
                }

                _isInvalidNamesPresent = value;
                NotifyPropertyChanged();
            }
        }

        private int _syncErrorsCount;
        public override int SyncErrorsCount
        {
            get => _syncErrorsCount;
            protected set
            {
                if (_syncErrorsCount == value)
                {
                    return;
                }

                _syncErrorsCount = value;
                NotifyPropertyChanged();
            }
        }

        private TresorIssueType _issueType;
        public override TresorIssueType IssueType
        {
            get => _issueType;
            protected set
            {
                if (_issueType == value)
                {
                    return;
                }

                _issueType = value;
                NotifyPropertyChanged();
            }
        }
        #endregion

        public CloudBrowserDynamicContextViewModel(TresorId tresorId, string relPath, bool isTrash)
            : base(tresorId, relPath, isTrash)
        {
            _log = SimpleIoc.Default.GetInstance<ILogger>();
            SyncErrors = new Dictionary<Id2, ErrorCode>();
            _userSpecificObjectsService = SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>();

            // Every handler attached here is detached in Dispose; CoreBase.GlobalStateEvent is
            // static, so a missed detach would keep this object reachable and updating.
            CoreBase.GlobalStateEvent += Core_GlobalStateEvent;
            CoreService.Core.UserspaceStateEvent += Core_UserspaceStateEvent;
            CoreService.Core.TresorStateEvent += Core_TresorStateEvent;
            CoreService.Core.FileLockAddedEvent += Core_FileLockAddedEvent;
            CoreService.Core.FileLockRemovedEvent += Core_FileLockRemovedEvent;
            _userSpecificObjectsService.UserSpecificObjects.SelectiveSyncRulesChangedForTresor +=
                UserSpecificObjects_SelectiveSyncRulesChangedForTresor;
            CoreService.Core.TransferAddedEvent += CoreOnTransferStateEvent;
            CoreService.Core.TransferStateEvent += CoreOnTransferStateEvent;
            CoreService.Core.TransferRemovedEvent += CoreOnTransferRemovedEvent;

            _log.LogDebug($"* DynamicContext created for \"{TresorId.Value}\" \"{RelPath}\" \"{IsTrash}\"");
        }

        private void CoreOnTransferRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            // Only a removal that actually dropped an error triggers a recount; transfers that
            // never failed are ignored.
            if (SyncErrors.Remove(arg.Id2))
            {
                UpdateSyncErrors();
            }
        }

        private void CoreOnTransferStateEvent(CoreBase core, ProtoWrapper<TransferState> arg)
        {
            // A missing proto, a missing error or a code of 0 all count as no error, as do
            // transfers from other groups.
            if (SyncTransferGroupId != arg.Id ||
                (arg.Proto?.Error?.Code ?? 0) == 0)
            {
                return;
            }

            SyncErrors[arg.Id2] = arg.Proto.Error.Code;
            UpdateSyncErrors();
        }

        private void UpdateSyncErrors()
        {
            SyncErrorsCount = SyncErrors.Count;
            // True only when exactly one error is recorded and it is a locally invalid path; it is
            // computed before the extra count below is added.
            IsInvalidNamesPresent = SyncErrorsCount == 1 &&
                                    SyncErrors.First().Value == ErrorCode.LocallyInvalidPath;

            // A network drive wins over a lost sync path, and each adds one folder-level issue.
            // Example: two transfer errors on a network-drive folder give SyncErrorsCount 2, then
            // 3, with IssueType Network and HasSyncIssues true. The increment goes through the
            // setter, so the count is notified twice.
            if (_isNetworkDriveTresor)
            {
                IssueType = TresorIssueType.Network;
                SyncErrorsCount++;
            }
            else if (_tresorSyncError == ErrorCode.NoSyncPath)
            {
                IssueType = TresorIssueType.PathLost;
                SyncErrorsCount++;
            }
            else
            {
                // Without a folder-level problem the issue type follows the transfer errors alone:
                // none gives NoIssue, one or more gives AttentionNeeded.
                IssueType = SyncErrors.Count == 0 ? TresorIssueType.NoIssue : TresorIssueType.AttentionNeeded;
            }

            HasSyncIssues = SyncErrorsCount > 0;
            InnerStateChanged?.Invoke();
        }

        #region Inner events

        private void Core_GlobalStateEvent(GlobalState arg)
        {
            // Every global state change refreshes this context, with no filtering.
            UpdateGlobalStateRelatedProperties(arg, App.Current.Global.GlobalSpecificData);
            InnerStateChanged?.Invoke();
        }

        private void UserSpecificObjects_SelectiveSyncRulesChangedForTresor(TresorId tresorId)
        {
            UserSpecificObjects_SelectiveSyncRulesChangedForTresorAsync(tresorId).FireAndForgetSafeAsync();
        }

        private async Task UserSpecificObjects_SelectiveSyncRulesChangedForTresorAsync(TresorId tresorId)
        {
            // Rules for other folders, or for a folder not yet in the cache, are ignored;
            // otherwise the cached tresor state drives the refresh.
            if (tresorId != TresorId || !CoreService.Cache.Tresors.ContainsKey(tresorId))
            {
                return;
            }

            await UpdateTresorRelatedPropertiesAsync(CoreService.Cache.Tresors[tresorId].Proto);
            InnerStateChanged?.Invoke();
        }

        private void Core_FileLockRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            // Lock removed recalculate the value
            UpdateHasLockedFile();
            InnerStateChanged?.Invoke();
        }

        private void Core_FileLockAddedEvent(CoreBase core, ProtoWrapper<FileLockState> arg)
        {
            // Lock added recalculate the value
            UpdateHasLockedFile();
            InnerStateChanged?.Invoke();
        }

        private void Core_TresorStateEvent(CoreBase _, ProtoWrapper<TresorState> arg)
        {
            Core_TresorStateEventAsync(arg).FireAndForgetSafeAsync();
        }

        private async Task Core_TresorStateEventAsync(ProtoWrapper<TresorState> arg)
        {
            if (arg.TresorId != TresorId)
            {
                return;
            }

            // Both fields are stored before the awaited refresh, so the following UpdateSyncErrors
            // sees the new network and sync-path state.
            _isNetworkDriveTresor = arg.Proto.IsNetworkDriveTresor();
            _tresorSyncError = arg.Proto.SyncError?.Code;
            await UpdateTresorRelatedPropertiesAsync(arg.Proto);
            UpdateSyncErrors();
        }

        private void Core_UserspaceStateEvent(CoreBase core, ProtoWrapper<UserspaceState> arg)
        {
            // Only the core's current userspace updates this context.
            if (arg.UserspaceId != CoreService.Core.UserspaceId)
            {
                return;
            }

            UpdateUserspaceRelatedProperties(arg.Proto);
            InnerStateChanged?.Invoke();
        }

        #endregion

        /// <summary>
        /// Detaches the same handlers the constructor attached and leaves SyncErrors and the other
        /// state as they are.
        /// </summary>
        public void Dispose()
        {
            CoreBase.GlobalStateEvent -= Core_GlobalStateEvent;
            CoreService.Core.UserspaceStateEvent -= Core_UserspaceStateEvent;
            CoreService.Core.TresorStateEvent -= Core_TresorStateEvent;
            CoreService.Core.FileLockAddedEvent -= Core_FileLockAddedEvent;
            CoreService.Core.FileLockRemovedEvent -= Core_FileLockRemovedEvent;
            _userSpecificObjectsService.UserSpecificObjects.SelectiveSyncRulesChangedForTresor -=
                UserSpecificObjects_SelectiveSyncRulesChangedForTresor;
            CoreService.Core.TransferAddedEvent -= CoreOnTransferStateEvent;
            CoreService.Core.TransferStateEvent -= CoreOnTransferStateEvent;
            CoreService.Core.TransferRemovedEvent -= CoreOnTransferRemovedEvent;

            _log.LogDebug($"# DynamicContext disposed for \"{TresorId.Value}\" \"{RelPath}\" \"{IsTrash}\"");
        }
    }
}

/*
 * Mirrors drive file transfers as desktop progress notifications. A global-state listener tracks
 * the current drive transfer group id. Whenever that id changes, all open reporters are disposed
 * and the core's transfer events are re-attached, or left detached when the new id is 0. Added
 * transfers of that group get a reporter keyed by Id2, state events forward their progress to it,
 * and removal completes, disposes and forgets it.
 */
using System;
using System.Collections.Generic;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;
using WinGuiV5.ZenlavoExtensions.MessagesExtensions;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.WebDAV.WebDAV;

namespace WinGuiV5.Services.Drive
{
    public class CbfsProgressService : ICbfsProgressService
    {
        private readonly ICoreService _coreService;
        private readonly IDriveUiService _driveUiService;
        /// <summary>
        /// Open reporters keyed by transfer Id2; entries are added on transfer add, removed on
        /// transfer removal and all cleared when the group changes.
        /// </summary>
        private readonly Dictionary<Id2, ZenlavoWebDavStore.IProgressReporter> _progressReporters;
        /// <summary>
        /// Starts at 0, so a global state whose group id is still 0 is treated as no change and
        /// subscribes nothing.
        /// </summary>
        private ulong _previousDriveTransferGroupId;

        public CbfsProgressService(ICoreService coreService, IDriveUiService driveUiService)
        {
            _coreService = coreService;
            _driveUiService = driveUiService;

            _progressReporters = new Dictionary<Id2, ZenlavoWebDavStore.IProgressReporter>();
        }

        public void Initialize()
        {
            // Attaching first and then replaying the current state picks up a group that is
            // already active at start-up without waiting for the next event.
            CoreBase.GlobalStateEvent += CoreBase_GlobalStateEvent;
            CoreBase_GlobalStateEvent(CoreBase.GlobalState);
        }
        
        private void CoreBase_GlobalStateEvent(GlobalState arg)
        {
            // Repeated global-state events with the same group id leave subscriptions and
            // reporters untouched.
            if (_previousDriveTransferGroupId == arg.DriveTransferGroupId)
                return;

            _previousDriveTransferGroupId = arg.DriveTransferGroupId;

            if (arg.DriveTransferGroupId == 0)
            {
                UnsubscribeFromEvents();
            }
            else
            {
                // Detaching before attaching keeps the handlers from being attached twice and
                // drops the reporters of the old group.
                UnsubscribeFromEvents();
                SubscribeToEvents();
            }
        }

        private void SubscribeToEvents()
        {
            // With no core yet, nothing is attached until the group id changes again.
            if (_coreService.Core == null)
                return;

            _coreService.Core.TransferAddedEvent += Core_TransferAddedEvent;
            _coreService.Core.TransferStateEvent += Core_TransferStateEvent;
            _coreService.Core.TransferRemovedEvent += Core_TransferRemovedEvent;
        }

        private void Core_TransferAddedEvent(CoreBase core, ProtoWrapper<TransferState> arg)
        {
            // Only transfers of the current drive group are shown; other transfers raised on the
            // same core events are ignored.
            if (arg.Id.Value != CoreBase.GlobalState.DriveTransferGroupId)
                return;

            // Without the cached tresor there is no drive name to build the path from, so the
            // transfer is skipped.
            if (!_coreService.Cache.Tresors.ContainsKey(arg.TresorId))
                return;
            var tresor = _coreService.Cache.Tresors[arg.TresorId];

            DriveProgressType? progressType = TransferTypeToProgressType(arg.Proto.Type);
            // Only Download and Upload map to a progress type; other transfer types get no
            // notification.
            if (progressType == null)
                return;

            string fsPath = RelPathUtils.Combine(tresor.Proto.DriveName, arg.Proto.RelPath);
            var progressReporter = _driveUiService.CreateProgressReporter(progressType.Value, fsPath);

            // Null comes back when notifications are off or the window is not yet created; such
            // transfers are never stored, so their later state and removal events are ignored.
            if (progressReporter != null)
                _progressReporters[arg.Id2] = progressReporter;
        }

        private void Core_TransferStateEvent(CoreBase core, ProtoWrapper<TransferState> arg)
        {
            if (arg.Id.Value != CoreBase.GlobalState.DriveTransferGroupId)
                return;

            if (!_progressReporters.ContainsKey(arg.Id2))
                return;

            _progressReporters[arg.Id2].SetProgress(arg.Proto.Progress);
        }

        private void Core_TransferRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            if (arg.Id.Value != CoreBase.GlobalState.DriveTransferGroupId)
                return;

            if (!_progressReporters.ContainsKey(arg.Id2))
                return;

            // Set to 1 so the notification ends as complete even if the last state event reported
            // less.
            _progressReporters[arg.Id2].SetProgress(1);
            _progressReporters[arg.Id2].Dispose();
            _progressReporters.Remove(arg.Id2);
        }

        private void UnsubscribeFromEvents()
        {
            // Reporters are disposed before the detach step, so they are released even when the
            // core is null.
            foreach (var progressReporter in _progressReporters.Values)
                progressReporter.Dispose();
            _progressReporters.Clear();

            if (_coreService.Core == null)
                return;

            _coreService.Core.TransferAddedEvent -= Core_TransferAddedEvent;
            _coreService.Core.TransferStateEvent -= Core_TransferStateEvent;
            _coreService.Core.TransferRemovedEvent -= Core_TransferRemovedEvent;
        }

        private static DriveProgressType? TransferTypeToProgressType(TransferState.Types.Type transferType)
        {
            switch (transferType)
            {
                case TransferState.Types.Type.Download:
                    return DriveProgressType.Download;
                case TransferState.Types.Type.Upload:
                    return DriveProgressType.Upload;
                default:
                    return null;
            }
        }
    }
}

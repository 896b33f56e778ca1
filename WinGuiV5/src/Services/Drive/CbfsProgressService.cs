/*
 * Shows drive transfers reported by the core as desktop progress notifications. Global state
 * changes control the lifecycle. When the drive transfer group id changes to a nonzero value, the
 * service attaches to the core's transfer added, state and removed events. When the id becomes
 * zero, it detaches and disposes every open reporter. Added transfers of the current group get a
 * reporter from the drive UI service, stored by Id2; state events update that reporter, and
 * removal completes, disposes and forgets it.
 */
using System.Collections.Generic;
using WinGuiV5.Enums;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.WebDAV.WebDAV;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Services.Drive
{
    public class CbfsProgressService : ICbfsProgressService
    {
        private readonly ICoreService _coreService;
        private readonly IDriveUiService _driveUiService;

        /// <summary>
        /// Open reporters keyed by transfer Id2. Only transfers that received a non-null reporter
        /// appear here, so later state and removed events for any other transfer are ignored.
        /// </summary>
        private readonly Dictionary<Id2, ZenlavoWebDavStore.IProgressReporter> _progressReporters;
        /// <summary>
        /// Last group id seen. It starts at 0, so an initial global state whose group id is also 0
        /// triggers no work.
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
            CoreBase.GlobalStateEvent += CoreBase_GlobalStateEvent;
            // Runs the handler once with the current state, so a group that already exists is
            // picked up without waiting for the next global state event.
            CoreBase_GlobalStateEvent(CoreBase.GlobalState);
        }

        private void CoreBase_GlobalStateEvent(GlobalState arg)
        {
            // Only a change of group id matters; repeated states carrying the same id return here.
            if (_previousDriveTransferGroupId == arg.DriveTransferGroupId)
            {
                return;
            }

            _previousDriveTransferGroupId = arg.DriveTransferGroupId;

            // Zero means there is no drive transfer group: all reporters are dropped and the
            // handlers detached.
            if (arg.DriveTransferGroupId == 0)
            {
                UnsubscribeFromEvents();
                return;
            }

            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            if (_coreService.Core == null)
            {
                return;
            }

            // A new group replaces the old one, so each handler is attached once.
            UnsubscribeFromEvents();
            _coreService.Core.TransferAddedEvent += Core_TransferAddedEvent;
            _coreService.Core.TransferStateEvent += Core_TransferStateEvent;
            _coreService.Core.TransferRemovedEvent += Core_TransferRemovedEvent;
        }

        private void Core_TransferAddedEvent(CoreBase core, ProtoWrapper<TransferState> arg)
        {
            // Skips transfers of other groups and transfers whose tresor is not in the cache,
            // because the tresor's drive-relative path is needed to build the displayed path.
            if (arg.Id.Value != CoreBase.GlobalState.DriveTransferGroupId ||
                !_coreService.Cache.Tresors.ContainsKey(arg.TresorId))
            {
                return;
            }

            var tresorState = _coreService.Cache.Tresors[arg.TresorId];
            var progressType = TransferTypeToProgressType(arg.Proto.Type);

            // Transfer types other than download and upload get no notification.
            if (!progressType.HasValue)
            {
                return;
            }

            // The notification path is the tresor's drive-relative path joined with the transfer's
            // path inside that tresor.
            var fsPath = RelPathUtils.Combine(tresorState.Proto.DriveRelPath, arg.Proto.RelPath);

            var progressReporter = _driveUiService.CreateProgressReporter(progressType.Value, fsPath);
            // Null when desktop notifications are off or the window is missing; such transfers are
            // simply not tracked.
            if (progressReporter != null)
            {
                _progressReporters[arg.Id2] = progressReporter;
            }
        }

        private void Core_TransferStateEvent(CoreBase core, ProtoWrapper<TransferState> arg)
        {
            if (arg.Id.Value != CoreBase.GlobalState.DriveTransferGroupId ||
                !_progressReporters.ContainsKey(arg.Id2))
            {
                return;
            }

            _progressReporters[arg.Id2].SetProgress(arg.Proto.Progress);
        }

        private void Core_TransferRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            if (arg.Id.Value != CoreBase.GlobalState.DriveTransferGroupId ||
                !_progressReporters.ContainsKey(arg.Id2))
            {
                return;
            }

            // Progress is pushed to 1 so the notification shows completion before the reporter is
            // disposed and removed.
            _progressReporters[arg.Id2].SetProgress(1);
            _progressReporters[arg.Id2].Dispose();
            _progressReporters.Remove(arg.Id2);
        }

        private void UnsubscribeFromEvents()
        {
            // Reporters are disposed and cleared even when Core is null, so no notification
            // outlives its group.
            foreach (var progressReporter in _progressReporters.Values)
            {
                progressReporter.Dispose();
            }
            _progressReporters.Clear();

            if (_coreService.Core == null)
            {
                return;
            }

            _coreService.Core.TransferAddedEvent -= Core_TransferAddedEvent;
            _coreService.Core.TransferStateEvent -= Core_TransferStateEvent;
            _coreService.Core.TransferRemovedEvent -= Core_TransferRemovedEvent;
        }

        /// <summary>
        /// Maps download and upload to their progress types and every other transfer type to null.
        /// </summary>
        private static DriveProgressType? TransferTypeToProgressType(TransferState.Types.Type transferType)
        {
            switch (transferType)
            {
                case TransferState.Types.Type.Download:
                    return DriveProgressType.Download;
                case TransferState.Types.Type.Upload:
                    return DriveProgressType.Upload;
            }

            return null;
        }
    }
}

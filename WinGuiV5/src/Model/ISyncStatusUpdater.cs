/*
 * Declares a disposable updater for global sync status items keyed by ulong. It also hands out a
 * refresh updater and raises adhoc sync status changes per tresor.
 */
using System;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ViewModel.GlobalSyncStatusViewModels;

namespace WinGuiV5.Model
{
    public interface ISyncStatusUpdater : IDisposable
    {
        bool RemoveGlobalSyncStatusItem(ulong key, bool ignoreVisibility = false);

        IRefreshUpdater GetRefreshUpdater();
        /// <summary>
        /// filterForOthers is a predicate over wrapped transfer group states, passed in with the
        /// added item.
        /// </summary>
        void AddCustomUserGlobalSyncStatusItem(AGlobalGenericSyncStatusItemModel toAdd, Func<ProtoWrapper<Zenlavo.AsyncApi.Messages.TransferGroupState>, bool> filterForOthers);

        event Action<TresorId, AdhocSyncStatus> AdhocSyncStatusChanged;
        void FireCurrentStateChanges();
    }
}

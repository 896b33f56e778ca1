/*
 * Declares a disposable keeper of the global sync-status list. Items are added together with a
 * filter over transfer-group states and removed by numeric key. Ad-hoc sync status changes for
 * each tresor are published through an event, and current state changes can be fired on demand.
 */
using System;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.GlobalSyncStatusViewModels;

namespace WinGuiV5.Model
{
    public interface ISyncStatusUpdater : IDisposable
    {
        /// <summary>
        /// ignoreVisibility defaults to false, and the bool result reports how the removal went.
        /// </summary>
        bool RemoveGlobalSyncStatusItem(ulong key, bool ignoreVisibility = false);
        IRefreshUpdater GetRefreshUpdater();

        void AddCustomUserGlobalSyncStatusItem(AGlobalGenericSyncStatusItemModel toAdd,
            Func<Zenlavo.AsyncCore.ManagedWrapper.ProtoWrapper<Zenlavo.AsyncApi.Messages.TransferGroupState>,
                bool> filterForOthers);
        event Action<Zenlavo.AsyncCore.ManagedWrapper.TresorId, AdhocSyncStatus> AdhocSyncStatusChanged;
        void FireCurrentStateChanges();
    }
}

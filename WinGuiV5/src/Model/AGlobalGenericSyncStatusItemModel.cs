/*
 * Abstract base for one entry in the global sync status list. It keeps the sync status updater and
 * the refresh updater obtained from it, and gives each instance a random default id from 1 to
 * int.MaxValue - 2, which subclasses can replace by overriding GetId.
 */
using System;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.GlobalSyncStatusViewModels;

namespace WinGuiV5.Model
{
    public abstract class AGlobalGenericSyncStatusItemModel : ZenlavoModelBase, IDisposable
    {

        #region Constructors and destructors

        public AGlobalGenericSyncStatusItemModel(ISyncStatusUpdater ssu)
        {
            TheId = (ulong) Dummies.R.Next(1, int.MaxValue - 1);
            SyncStatusUpdater = ssu;
            HostVm = ssu.GetRefreshUpdater();
        }
        #endregion

        private ulong TheId { get; set; }
        public virtual ulong GetId() => TheId;
        public abstract IGlobalSyncStatusItemViewModel GetViewModel();
        protected IRefreshUpdater HostVm { get; }
        protected ISyncStatusUpdater SyncStatusUpdater { get; }
        public abstract void Dispose();
    }
}

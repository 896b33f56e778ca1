/*
 * Global sync-status item whose view model tracks emptying all trashes.
 */
using WinGuiV5.ViewModel.GlobalSyncStatusViewModels;

namespace WinGuiV5.Model
{
    internal class EmptyAllTrashesItemModel : AGlobalGenericSyncStatusItemModel
    {
        public bool IsInterrupted { get; set; }

        public EmptyAllTrashesItemViewModel Vm { get; }

        public EmptyAllTrashesItemModel(ISyncStatusUpdater ssu, int totalCount) : base(ssu)
        {
            // When the view model calls back, the item is marked interrupted and the refresh
            // updater's filter is updated with true.
            Vm = new EmptyAllTrashesItemViewModel(totalCount, delegate { 
                IsInterrupted = true;
                ssu.GetRefreshUpdater().UpdateFilter(true);
            });
        }

        public override IGlobalSyncStatusItemViewModel GetViewModel()
        {
            return Vm;
        }

        /// <summary>
        /// Holds no resources, so Dispose does nothing.
        /// </summary>
        public override void Dispose()
        {
        }
    }
}

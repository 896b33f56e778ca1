/*
 * Presents an EmptyAllTrashesItemViewModel as a global sync status item and returns it from
 * GetViewModel.
 */
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.GlobalSyncStatusViewModels;

namespace WinGuiV5.Model
{
    class EmptyAllTrashesItemModel : AGlobalGenericSyncStatusItemModel
    {
        public EmptyAllTrashesItemViewModel Vm { get; }
        public bool IsInterrupted { get; set; }

        public EmptyAllTrashesItemModel(ISyncStatusUpdater ssu, int totalCount) : base(ssu)
        {
            // The callback given to the view model marks this item interrupted, then asks the sync
            // status updater's refresh updater to update its filter with true.
            Vm = new EmptyAllTrashesItemViewModel(totalCount, () => { IsInterrupted = true; ssu.GetRefreshUpdater().UpdateFilter(true); });
        }

        public override IGlobalSyncStatusItemViewModel GetViewModel()
        {
            return Vm;
        }

        public override void Dispose() { }
    }
}

/*
 * Common status of a sync list item: active, finished or in error, plus its kind.
 */
namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    public interface IGlobalSyncStatusItemViewModel
    {
        bool IsActive { get; }
        bool IsFinished { get; }
        bool IsInError { get; }
        GlobalSyncStatusItemType Type { get; }
    }
}

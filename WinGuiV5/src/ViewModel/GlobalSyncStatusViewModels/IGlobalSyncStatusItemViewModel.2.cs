/*
 * Common shape of a global sync status item: three read-only status flags and a
 * GlobalSyncStatusItemType naming its kind.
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

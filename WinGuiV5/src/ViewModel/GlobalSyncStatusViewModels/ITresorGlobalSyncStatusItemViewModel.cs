/*
 * A sync status entry that carries the name of its tresor.
 */
namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    public interface ITresorGlobalSyncStatusItemViewModel
    {
        string TresorName { get; }
    }
}

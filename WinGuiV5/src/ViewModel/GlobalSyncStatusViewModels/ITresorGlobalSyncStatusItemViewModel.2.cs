/*
 * Extends the basic status item with the name of its tresor.
 */
namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    public interface ITresorGlobalSyncStatusItemViewModel : IGlobalSyncStatusItemViewModel
    {
        string TresorName { get; }
    }
}

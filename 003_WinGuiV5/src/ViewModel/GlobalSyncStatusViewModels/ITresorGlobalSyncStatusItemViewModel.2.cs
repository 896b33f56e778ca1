namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    public interface ITresorGlobalSyncStatusItemViewModel
    {
        string TresorName { get; }
    }
}

/*
 * Uses the parameterless base constructor, so no state machine is configured.
 */
namespace WinGuiV5.ViewModel.Share.Refactor
{
    class ShareViewModelDesignTime : ShareViewModel
    {
        public ShareViewModelDesignTime()
        {
        }
    }
}

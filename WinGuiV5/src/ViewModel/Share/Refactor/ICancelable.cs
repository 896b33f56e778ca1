/*
 * Lets a view model react when its flow is cancelled.
 */
namespace WinGuiV5.ViewModel.Share.Refactor
{
    public interface ICancelable 
    {
        void OnCancel();
    }
}

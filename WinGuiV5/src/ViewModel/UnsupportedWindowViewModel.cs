/*
 * Empty view model with only a parameterless constructor and no state.
 */
namespace WinGuiV5.ViewModel
{
    public class UnsupportedWindowViewModel
    {
        public UnsupportedWindowViewModel()
        {
        }
    }
}

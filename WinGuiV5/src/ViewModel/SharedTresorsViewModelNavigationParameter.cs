/*
 * Holds a single UserViewModel, settable and readable, with no validation or default.
 */
namespace WinGuiV5.ViewModel
{
    public class SharedTresorsViewModelNavigationParameter
    {
        public UserViewModel User { get; set; }
    }
}

/*
 * Has no state: the view model holds just an empty constructor.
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

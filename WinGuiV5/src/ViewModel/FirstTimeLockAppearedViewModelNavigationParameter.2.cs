/*
 * Navigation payload carrying a file name, a tresor name and a locker view model.
 */
namespace WinGuiV5.ViewModel
{
    public class FirstTimeLockAppearedViewModelNavigationParameter
    {
        public string FileName { get; set; }
        public string TresorName { get; set; }
        public LockerViewModel Locker { get; set; }
    }
}

/*
 * Carries the file name, tresor name and locker into the dialog's view model.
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

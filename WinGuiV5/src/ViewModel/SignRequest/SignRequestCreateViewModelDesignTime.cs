/*
 * Design-time subclass of the create view model that passes null for all six base dependencies and
 * fixes IsHeaderVisible at true.
 */
namespace WinGuiV5.ViewModel.SignRequest
{
    public class SignRequestCreateViewModelDesignTime : SignRequestCreateViewModel
    {
        public bool IsHeaderVisible
        {
            get
            {
                return true;
            }
        }

        public SignRequestCreateViewModelDesignTime()
            : base(null, null, null, null, null, null)
        {
        }
    }
}

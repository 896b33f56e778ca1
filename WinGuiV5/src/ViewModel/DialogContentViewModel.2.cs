/*
 * Holds one text message for a dialog's content and raises a change notification when it is
 * replaced.
 */
using System;

namespace WinGuiV5.ViewModel
{
    public class DialogContentViewModel : ViewModelBase
    {
        private string _message;
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                // Ordinal comparison means a case-only change still counts as new text and
                // notifies.
                if (string.Equals(_message, value, StringComparison.Ordinal)) return;
                _message = value;
                NotifyPropertyChanged(nameof(Message));
            }
        }

        public DialogContentViewModel(string message)
        {
            Message = message;
        }
    }
}

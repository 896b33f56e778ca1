/*
 * Holds one message string for dialog content, raising a change notification only when Message
 * gets a different value.
 */
using System;

namespace WinGuiV5.ViewModel
{
    public class DialogContentViewModel : ViewModelBase
    {
        private string _message;
        public string Message
        {
            get => _message;
            set
            {
                // Ordinal match, two nulls included, means no notification.
                if (string.Equals(_message, value, StringComparison.Ordinal))
                {
                    return;
                }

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

/*
 * Bundles the texts, button visibility, email list and optional commands for a custom error dialog
 * into one immutable object that CustomErrorViewModel reads. The constructor fills in defaults so
 * that readers never have to handle missing button texts or a missing email list.
 */
using System.Collections.Generic;
using System.Windows.Input;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.Share.Refactor
{
    public class CustomErrorParams
    {
        public CustomErrorParams(string header, string longText, string okText = "", bool isOkVisible = true, string cancelText = "", bool isCancelVisible = false, List<string> emailList = null, ICommand okCommand = null, ICommand cancelCommand = null, ICommand closeCommand = null)
        {
            Header = header;
            LongText = longText;
            // A non-empty button text makes that button visible even when the flag is false. For
            // example, cancelText "Retry" with isCancelVisible false still shows a Cancel button
            // labelled "Retry".
            IsOkVisible = isOkVisible || okText.IsNotNullOrEmpty();
            IsCancelVisible = isCancelVisible || cancelText.IsNotNullOrEmpty();
            // An empty text falls back to the localized default label.
            OkText = okText.IsNullOrEmpty() ? Resources.MessageBox_OK : okText;
            CancelText = cancelText.IsNullOrEmpty() ? Resources.MessageBox_Cancel : cancelText;
            // A missing list becomes an empty one, so consumers can enumerate EmailList without a
            // null check.
            EmailList = emailList ?? new List<string>();
            OkCommand = okCommand;
            CancelCommand = cancelCommand;
            CloseCommand = closeCommand;
        }

        public string Header { get; }
        public string LongText { get; }
        public bool IsOkVisible { get; }
        public bool IsCancelVisible { get; }
        public string OkText { get; }
        public string CancelText { get; }
        public List<string> EmailList { get; }
        public ICommand OkCommand { get; }
        public ICommand CancelCommand { get; }
        public ICommand CloseCommand { get; }
    }
}

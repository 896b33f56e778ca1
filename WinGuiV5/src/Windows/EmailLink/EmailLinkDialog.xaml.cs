/*
 * Loads the email-link dialog markup and exposes the dialog's DataContext as an
 * EmailLinkViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.ViewModel.EmailLink;

namespace WinGuiV5.Windows.EmailLink
{
    public partial class EmailLinkDialog : UserControl
    {
        /// <summary>
        /// Because of the as cast, this is null whenever DataContext is unset or holds another
        /// type, so callers must check it.
        /// </summary>
        public EmailLinkViewModel VM => DataContext as EmailLinkViewModel;

        public EmailLinkDialog()
        {
            InitializeComponent();
        }
    }
}

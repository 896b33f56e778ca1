/*
 * Code-behind that loads the dialog's XAML and exposes DataContext as an EmailLinkViewModel, or
 * null for any other type.
 */
using System.Windows.Controls;
using WinGuiV5.ViewModel.EmailLink;

namespace WinGuiV5.Windows.EmailLink
{
    public partial class EmailLinkDialog : UserControl
    {  
        public EmailLinkViewModel VM => DataContext as EmailLinkViewModel;

        public EmailLinkDialog()
        {
            InitializeComponent();
        }
    }
}

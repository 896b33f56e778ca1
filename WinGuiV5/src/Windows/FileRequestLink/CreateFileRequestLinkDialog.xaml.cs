/*
 * Code-behind for a dialog whose only behavior beyond loading its markup is closing on Escape,
 * which it hands to the view model bound as its data context.
 */
namespace WinGuiV5.Windows.FileRequestLink
{
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using GalaSoft.MvvmLight.Ioc;
    using WinGuiV5.ViewModel.FileRequestLink;
    using WinGuiV5.Model.ErrorHandlers;
    using WinGuiV5.Utilities;

    /// <summary>
    /// Interaction logic for CreateFileRequestLinkDialog.xaml
    /// </summary>
    public partial class CreateFileRequestLinkDialog : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateFileRequestLinkDialog" /> class.
        /// </summary>
        public CreateFileRequestLinkDialog()
        {
            this.InitializeComponent();
        }

        private void _this_KeyDown(object sender, KeyEventArgs e)
        {
            // If the data context is not a CreateFileRequestLinkViewModel, the cast yields null
            // and Escape does nothing.
            if (e.Key == Key.Escape)
            {
                (this.DataContext as CreateFileRequestLinkViewModel)?.Close();
            }
        }
    }
}

/*
 * Code-behind that loads its XAML and forwards each change of the password box's content to the
 * view model's PasswordSetCommand.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.View;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows.Share
{
    /// <summary>
    /// Interaction logic for LinkCreateGetPasswordDialog.xaml
    /// </summary>
    public partial class LinkCreateGetPasswordDialog : UserControl
    {
        #region CTOR

        public LinkCreateGetPasswordDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Passes the current value from GetPassword as the command parameter; nothing happens when
        /// DataContext is not a LinkCreateGetPasswordDialogViewModel.
        /// </summary>
        private void TextBoxPassword_PasswordContentChanged(object sender, RoutedEventArgs e)
        {
            (DataContext as WinGuiV5.ViewModel.Share.LinkCreateGetPasswordDialogViewModel)?.PasswordSetCommand.Execute(TextBoxPassword.GetPassword());
        }

        #endregion
    }
}

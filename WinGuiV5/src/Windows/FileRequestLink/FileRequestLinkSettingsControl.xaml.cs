/*
 * Code-behind for the link settings form: it focuses the title box on load, selects the title text
 * once when an existing link is being modified, and marks the view model when the email
 * verification checkbox is clicked.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.ViewModel.FileRequestLink;

namespace WinGuiV5.Windows.FileRequestLink
{
    public partial class FileRequestLinkSettingsControl
    {
        /// <summary>
        /// Set once the title has been selected, so later typing is not selected again on every
        /// change.
        /// </summary>
        private bool _selectedTitle;

        public FileRequestLinkSettingsControl()
        {
            InitializeComponent();
        }

        private void FileRequestLinkSettingsControl_OnLoaded(object sender, RoutedEventArgs e)
        {
            TitleBox.TextBox.Focus();
            Keyboard.Focus(TitleBox.TextBox);
        }

        private void TitleBox_OnTextboxContentChanged(object sender, TextChangedEventArgs e)
        {
            if (_selectedTitle) return;

            var vm = DataContext as FileRequestLinkSettingsViewModel;

            if (vm == null || !vm.IsModifying) return;

            // Selects only once the box text equals the view model's title, meaning the existing
            // title has been filled in.
            if (TitleBox.TextBox.Text != vm.Title) return;

            _selectedTitle = true;
            TitleBox.TextBox.SelectAll();
        }

        private void EmailVerificationCheckBox_OnClick(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as FileRequestLinkSettingsViewModel;

            if (vm == null) return;

            vm.DidModifyEmailVerification = true;
        }
    }
}

using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.Utilities;

namespace WinGuiV5.Windows.FileRequestLink
{
    public partial class FileRequestCreateSuccessfulDialog
    {
        /// <summary>
        /// Code-behind for the dialog shown after a link is created; it keeps the link address
        /// selected so it can be copied at once.
        /// </summary>
        public FileRequestCreateSuccessfulDialog()
        {
            InitializeComponent();
            IsVisibleChanged += FileRequestCreateSuccessfulDialog_IsVisibleChanged;
        }

        private void FileRequestCreateSuccessfulDialog_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The handler also fires when the dialog is hidden, so only the change to Visible does
            // the selection.
            if (Visibility != Visibility.Visible) return;

            // Hope the view is displayed at this point and the textbox has the correct focus
            SelectAllLink(UrlTextBox, new EventArgs());

            // Unsubscribe as needed only once
            IsVisibleChanged -= FileRequestCreateSuccessfulDialog_IsVisibleChanged;
        }

        private void SelectAllLink(object sender, EventArgs e)
        {
            // Not awaited: the retry after the delay runs later on the UI thread, and the event
            // handler returns at once.
            SelectAllLinkAsync(sender).FireAndForgetQuietAsync();
        }

        // This method exists due to problems with different KeyBoard focus situations 
        // The textbox text is not always in a selected state 
        private static async Task SelectAllLinkAsync(object sender)
        {
            TextBox tb = sender as TextBox;
            if (tb == null) return;

            tb.SelectAll();
            tb.Focus();

            // Gives focus changes from showing the dialog time to settle before the selection is
            // checked again.
            await Task.Delay(150);

            // Check again if textbox is still selected
            if (tb.IsSelectionActive) return;

            // Focus just in case of situations like this : https://stackoverflow.com/questions/36164255/textbox-selectall-not-always-selecting-text
            Keyboard.Focus(tb);
            tb.SelectAll();
            tb.Focus();
        }

        private void UrlTextBox_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // When the box already has keyboard focus the click is left alone, so the user can
            // still place the caret or drag a selection.
            if (!(sender is TextBox txtBox) || txtBox.IsKeyboardFocusWithin) return;
            // Marking the first click handled stops it from collapsing the selection that focusing
            // brings back.
            e.Handled = true;
            txtBox.Focus();
        }

        private void UrlTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // For some reason the Selection might get changed. Paint it back
            if (sender is TextBox txtBox && !txtBox.IsKeyboardFocusWithin)
            {
                e.Handled = true;
                txtBox.Focus();
            }

            // Runs on every text change, so a newly bound address is selected again.
            SelectAllLink(sender, null);
        }
    }
}

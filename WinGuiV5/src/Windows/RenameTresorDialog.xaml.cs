/*
 * Shows a rename prompt inside a modal dialog host, and on load focuses the name box and selects
 * its text so that typing replaces the current name. The rename button reports Yes, the other
 * button reports No, and both the X button and Escape report Exit. Each of these reports through
 * HostWindow.ReportBlockingDialogResultAndClose and then raises Closed with false, so HostWindow
 * must be set before any of them runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WinGuiV5.Windows
{
    public partial class RenameTresorDialog : UserControl, IQuestionDialogUserControl
    {
        public int Id { get; } = DialogHelpers.GetId();

        public RenameTresorDialog()
        {
            InitializeComponent();
            Loaded += RenameTresorDialog_Loaded;
        }

        void ContentTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The handler removes itself first, so only the first text change (such as the name
            // arriving after load) gets selected, and later keystrokes aren't reselected.
            tresorNameBox.ContentTextBox.TextChanged -= ContentTextBox_TextChanged;
            tresorNameBox.ContentTextBox.SelectAll();
        }

        private void RenameTresorDialog_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            tresorNameBox.ContentTextBox.Focus();
            Keyboard.Focus(tresorNameBox.ContentTextBox);
            // An empty box at load means the name hasn't arrived yet, so selecting it is deferred
            // to the first TextChanged.
            if (String.IsNullOrEmpty(tresorNameBox.ContentTextBox.Text))
            {
                tresorNameBox.ContentTextBox.TextChanged += ContentTextBox_TextChanged;
            }
            else
                tresorNameBox.ContentTextBox.SelectAll();
        }

        private void _this_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                close(ModalDialogResult.Exit, false);
            }
        }

        private void renameButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                close(ModalDialogResult.Yes, false);
            }
            catch (InvalidOperationException)
            {
                // If reporting the result throws InvalidOperationException, the dialog is still
                // removed without a reported result, so it doesn't stay on screen.
                ForceClose(false);
            }
        }

        private void close(ModalDialogResult res, bool isblocking)
        {
            HostWindow.ReportBlockingDialogResultAndClose(res, this);
            Closed?.Invoke(isblocking);
        }

        public IModalDialogHandler HostWindow { get; set; }

        public void ForceClose(bool blockingClose)
        {
            HostWindow.CloseWithoutReportingNonblockingDialogResult(this);
            Closed?.Invoke(blockingClose);
        }


        public bool CanClose()
        {
            return false;
        }

        public int IsTopAligned()
        {
            return -1;
        }

        public event Action<bool> Closed;

        public void Close(ModalDialogResult result)
        {
            CloseTheDialog(result);
        }

        public void CloseTheDialog(ModalDialogResult res)
        {
            HostWindow.ReportBlockingDialogResultAndClose(res, this);
            Closed?.Invoke(false);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            close(ModalDialogResult.No, false);
        }

        private void WinX_Click(object sender, RoutedEventArgs e)
        {
            close(ModalDialogResult.Exit, false);
        }
    }
}

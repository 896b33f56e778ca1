/*
 * Code-behind for a dialog that creates or connects a tresor through a ConnectTresorViewModel in
 * its DataContext. On load it focuses the main grid and hands the view model a CloseTheWindow
 * callback, so the view model can close the dialog with No. Pressing Return in the email box adds
 * an invite, and OK runs CreateTresorCommand, which closes the dialog itself. Every close except
 * ForceClose goes through CloseTheDialog, which reports the result to HostWindow and raises Closed
 * with true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using WinGuiV5.ViewModel;
using WinGuiV5.Controls;
using System.IO;
using Microsoft.Win32;

namespace WinGuiV5.Windows
{
    public partial class ConnectTresorDialog : UserControl, IQuestionDialogUserControl
    {
        bool folderBoxSet;

        public ConnectTresorDialog()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(NewTresorDialog_Loaded);
        }

        void NewTresorDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // Focusable has to be set first, since Focus does nothing on an element that cannot
            // take focus.
            MainGrid.Focusable = true;
            MainGrid.Focus();

            var ctvm = this.DataContext as ConnectTresorViewModel;
            if (ctvm != null)
            {
                ctvm.CloseTheWindow = () => { CloseTheDialog(ModalDialogResult.No); };
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button))
                return;

            // Uses the button's own DataContext; if it is not a ConnectTresorViewModel, nothing
            // happens.
            var vm = (sender as Button).DataContext as ConnectTresorViewModel;

            if (vm == null)
                return;

            // The command closes the dialog itself once TheFinalFolderPath is set, also after the
            // temp-folder error and its fallback to the default location.
            vm.CreateTresorCommand.Execute(this);
            
                
            
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                CloseTheDialog(ModalDialogResult.Exit);
            }
        }

        private void enterEmailBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && sender is WatermarkComboBox)
            {
                e.Handled = true;
                // Reads the typed text straight from the inner ContentComboBox.
                string email = (sender as WatermarkComboBox).ContentComboBox.Text;
                addUser(email);
            }
        }

        private void addUser(string email)
        {
            {
                // A TextBox binding updates its source on lost focus by default, so the focused
                // box is pushed to the view model here so it holds the latest typed value when
                // InsertInviteCommand runs.
                var tb = Keyboard.FocusedElement as TextBox;
                if (tb != null)
                {
                    var be = tb.GetBindingExpression(TextBox.TextProperty);
                    if (be != null)
                    {
                        be.UpdateSource();
                    }
                }
            }
            
            ConnectTresorViewModel cstvm = this.DataContext as ConnectTresorViewModel;
            if (cstvm != null)
                cstvm.InsertInviteCommand.Execute(email);
        }

        private void folderBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Only the first Loaded event raised by a DarkWatermarkTextBox sets the flag; any
            // later Loaded event returns at once.
            if(folderBoxSet)
                return;

            if (!(sender is DarkWatermarkTextBox))
                return;

            folderBoxSet = true;
        }

        private void CloseTheDialog(ModalDialogResult res)
        {
            HostWindow.ReportBlockingDialogResultAndClose(res, this);

            if (Closed != null)
                Closed(true);
        }

        public IModalDialogHandler HostWindow { get; set; }

        public void ForceClose(bool blocking)
        {
            // Removes the dialog without reporting a result and raises Closed with true, whatever
            // blocking is.
            HostWindow.CloseWithoutReportingNonblockingDialogResult(this);

            if (Closed != null)
                Closed(true);
        }
        public void Close(ModalDialogResult res)
        {
            CloseTheDialog(res);
        }

        public bool CanClose()
        {
            return false;
        }

        public event Action<bool> Closed;

        public int Id { get; } = DialogHelpers.GetId();

        private void CanceWinButton_Click(object sender, RoutedEventArgs e)
        {
            CloseTheDialog(ModalDialogResult.Exit);
        }

        private void CancelButton_Click_1(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as ConnectTresorViewModel;
            if (vm != null)
            {
                // CancelPressed marks this path; the X button closes with Exit and leaves it
                // unchanged.
                vm.CancelPressed = true;
            }
            CloseTheDialog(ModalDialogResult.No);
        }

        public int IsTopAligned()
        {
            return 20;
        }
    }
}

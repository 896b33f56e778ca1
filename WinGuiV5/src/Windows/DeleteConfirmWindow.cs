/*
 * A delete-confirmation user control shown as a modal dialog inside a host that implements
 * IModalDialogHandler, possibly alongside progress from a ConfirmAndProgressViewModel. Button
 * clicks and the Escape key go through Report, which either passes the result to the view model or
 * closes the dialog through the host. Close reports the result to HostWindow and then raises
 * Closed with false, so HostWindow must be set before any button or ForceClose path reaches Close.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for DeleteConfirmWindow.xaml
    /// </summary>
    public partial class DeleteConfirmWindow : UserControl, IQuestionDialogUserControl, IDialogUserControl, INotifyPropertyChanged 
    {
        public int Id { get; } = DialogHelpers.GetId();

        private IModalDialogHandler hostWindow;
      
        public DeleteConfirmWindow()
        {
            InitializeComponent();
            // Focus is set once the control is loaded and in the visual tree, so the grid can take
            // keyboard focus and key presses such as Escape are handled without the user clicking
            // first.
            Loaded += DeleteConfirmWindow_Loaded;
        }

        private void DeleteConfirmWindow_Loaded(object sender, RoutedEventArgs e)
        {
            gr.Focusable = true;
            gr.Focus();
            Keyboard.Focus(gr);
        }

        public IModalDialogHandler HostWindow
        {
            get
            {
                return hostWindow;
            }
            set
            {
                // Assigning the same host again returns early and raises no PropertyChanged.
                if (object.Equals(hostWindow, value))
                {
                    return;
                }
                hostWindow = value;
                OnPropertyChanged("HostWindow");
            }
        }

        public void ForceClose(bool blockingClose)
        {
            // The blockingClose argument is not used; Exit is reported with ignore set, and then
            // Close runs whichever branch Report took.
            Report(ModalDialogResult.Exit, ignore: true);
            Close(ModalDialogResult.Exit);
        }

        public bool CanClose()
        {
            return true;
        }

        public int IsTopAligned()
        {
            return 20;
        }

        public event Action<bool> Closed;

        public void Close(ModalDialogResult result)
        {
            // The host is told the result before Closed fires; a null HostWindow throws here.
            HostWindow.ReportBlockingDialogResultAndClose(result, this);
            Closed?.Invoke(false);
        }

        public void Report(ModalDialogResult res, bool ignore = false)
        {
            var viewModel = this.DataContext as ConfirmAndProgressViewModel;
            // With no ConfirmAndProgressViewModel as DataContext, viewModel?.IsRestore is null,
            // null == false is false, and the dialog closes directly; only a view model with
            // IsRestore false receives the result.
            if (viewModel?.IsRestore == false)
            {
                viewModel.SetResult(res, ignore);
            }
            else
            {
                Close(res);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void notifyPropertyChanged([CallerMemberName] string property = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        private void WinX_Click(object sender, RoutedEventArgs e){ Report(ModalDialogResult.No, false); }
        private void trash_Click(object sender, RoutedEventArgs e){ Report(ModalDialogResult.Yes, false); }
        private void cancel_Click(object sender, RoutedEventArgs e){ Report(ModalDialogResult.No, false); }
        private void _this_KeyDown(object sender, KeyEventArgs e){ if (e.Key == Key.Escape) Report(ModalDialogResult.Exit, false); }
        /// <summary>
        /// Cancelling progress goes straight to the view model command with this control as the
        /// parameter and does not close the dialog here.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e) { (DataContext as ConfirmAndProgressViewModel)?.CancelProgressCommand.Execute(this); }
        /// <summary>
        /// Unlike the other buttons, this bypasses Report and the view model and closes through the
        /// host with Yes.
        /// </summary>
        private void sendToBackgroundButton_Click(object sender, RoutedEventArgs e) { Close(ModalDialogResult.Yes); }

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

/*
 * Code-behind for a conflict dialog hosted by an IModalDialogHandler, with a
 * ConflictingFilesViewModel expected as DataContext. The five choice buttons only write a
 * ConflictResult and a first ModalDialogResult into the view model through reportResult; they do
 * not close the dialog. Every close path first reports ConflictResult.None with Exit to the view
 * model, then asks HostWindow to report its own result and remove the dialog. The public Close
 * overloads then also raise Closed. HostWindow must be set before any close path runs.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Zenlavo.IOC;
using WinGuiV5.ViewModel;
using WinGuiV5.vmServiceProxies;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for ConflictingFilesWindow.xaml
    /// </summary>
    public partial class ConflictingFilesWindow : UserControl, IQuestionDialogUserControl
    {
        public event Action<bool> Closed;
        /// <summary>
        /// The view model always gets Exit here, and result goes only to the host; Closed is raised
        /// with false.
        /// </summary>
        public void Close(ModalDialogResult result)
        {
            reportResult(ConflictResult.None, ModalDialogResult.Exit);

            HostWindow.ReportBlockingDialogResultAndClose(result, this);

            if(Closed != null)
                Closed(false);
        }
        public void Close()
        {
            Close(false);
        }

        public int Id { get; } = DialogHelpers.GetId();

        public ConflictingFilesWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Used by the X button, Escape and send-to-background; unlike the public Close overloads
        /// it does not raise Closed.
        /// </summary>
        private void close(ModalDialogResult res)
        {
            reportResult(ConflictResult.None, ModalDialogResult.Exit);

            HostWindow.ReportBlockingDialogResultAndClose(res, this);
        }

        public IModalDialogHandler HostWindow { get; set; }

        public void Close(bool blockingClose)
        {
            reportResult(ConflictResult.None, ModalDialogResult.Exit);

            HostWindow.ReportBlockingDialogResultAndClose(ModalDialogResult.Exit, this);

            if (Closed != null)
                Closed(blockingClose);
        }

        /// <summary>
        /// Routes to Close(false), so the host gets Exit and Closed is raised with false, whatever
        /// blockingClose is.
        /// </summary>
        public void ForceClose(bool blockingClose)
        {
            Close(false);
        }

        public bool CanClose()
        {
            return false;
        }

        public void Close(bool blockingClose, bool result)
        {
            reportResult(ConflictResult.None, ModalDialogResult.Exit);

            // A true result maps to Yes and false to Exit for the host, while the view model
            // receives Exit either way.
            HostWindow.ReportBlockingDialogResultAndClose(result ? ModalDialogResult.Yes : ModalDialogResult.Exit, this);

            if (Closed != null)
                Closed(blockingClose);
        }

        public int IsTopAligned()
        {
            return 20;
        }

        private void WinX_Click(object sender, RoutedEventArgs e)
        {
            close(ModalDialogResult.Exit);
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Escape)
            {
                close(ModalDialogResult.Exit);
            }
        }

        private void TextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Only widths above 270 set the flag, and this handler never clears it.
            if (e.NewSize.Width > 270)
            {
                var tb = sender as TextBlock;
                if (tb != null)
                {
                    var cvm = tb.DataContext as ConflictingFileViewModel;
                    if (cvm != null)
                        cvm.IsTooLongText = true;
                }
            }
        }

        /// <summary>
        /// Does nothing unless the DataContext is a ConflictingFilesViewModel; both values are
        /// stored before UserResponseSignaled is called, so they are in place when the signal goes
        /// out.
        /// </summary>
        private void reportResult(ConflictResult result, ModalDialogResult firstResponse)
        {
            var vm = this.DataContext as ConflictingFilesViewModel;
            if (vm == null)
                return;

            vm.ModalDialogFirstResult = firstResponse;
            vm.ChosenConflictResult = result;
            vm.UserResponseSignaled();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            reportResult(ConflictResult.Skip, ModalDialogResult.No);
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            reportResult(ConflictResult.ResolveConflicts, ModalDialogResult.Yes);
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            reportResult(ConflictResult.MergeFolders, ModalDialogResult.Yes);
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            reportResult(ConflictResult.KeepBoth, ModalDialogResult.Yes);
        }

        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            reportResult(ConflictResult.Overwrite, ModalDialogResult.Yes);
        }

        private void sendToBackgroundButton_Click(object sender, RoutedEventArgs e)
        {
            // The host gets OK, but the view model still receives ConflictResult.None and Exit
            // from close.
            close(ModalDialogResult.OK);
        }

        /// <summary>
        /// Does nothing if the DataContext is not a ConflictingFilesViewModel or has no
        /// CancelProgressCommand; the dialog stays open.
        /// </summary>
        private void interruptButton_Click(object sender, RoutedEventArgs e)
        {
            (this.DataContext as ConflictingFilesViewModel)?.CancelProgressCommand?.Execute(this);
        }
    }
}

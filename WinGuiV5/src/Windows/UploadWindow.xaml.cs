/*
 * Code-behind for an upload progress view. Its conflict buttons and Escape report a ConflictResult
 * to the UploadViewModel, and the interrupt button runs the view model's cancel command.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for UploadWindow.xaml
    /// </summary>
    public partial class UploadWindow : UserControl
    {
        public UploadWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Escape reports ConflictResult.None, whatever res holds.
        /// </summary>
        private void ClosePrivate(ModalDialogResult res)
        {
            ReportResult(ConflictResult.None, false);
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                ClosePrivate(ModalDialogResult.Exit);
            }
        }

        /// <summary>
        /// Both values are written before UserResponseSignaled, so the signalled side sees the
        /// chosen result. Every caller in this class passes false for firstResponse.
        /// </summary>
        private void ReportResult(ConflictResult result, bool firstResponse)
        {
            VM.ModalDialogFirstResult = firstResponse;
            VM.ChosenConflictResult = result;
            VM.UserResponseSignaled();
        }

        /// <summary>
        /// Skip, KeepBoth and Overwrite map to the three conflict buttons in the handlers below.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ReportResult(ConflictResult.Skip, false);
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            ReportResult(ConflictResult.KeepBoth, false);
        }

        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            ReportResult(ConflictResult.Overwrite, false);
        }

        public UploadViewModel VM => DataContext as UploadViewModel;

        /// <summary>
        /// The view itself is passed as the command parameter. Nothing happens when no command is
        /// set.
        /// </summary>
        private void interruptButton_Click(object sender, RoutedEventArgs e)
        {
            VM.CancelProgressCommand?.Execute(this);
        }
    }
}

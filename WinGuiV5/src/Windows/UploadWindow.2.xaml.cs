/*
 * Code-behind for choosing how a conflict is resolved. Each conflict button, and the Escape key,
 * ends in ReportResult, which writes the choice onto the UploadViewModel and then calls
 * UserResponseSignaled. The interrupt button instead runs the view model's cancel-progress
 * command.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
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
        #region Properties
        public UploadViewModel VM
        {
            get
            {
                return this.DataContext as UploadViewModel;
            }
        }

        #endregion

        #region CTORS

        public UploadWindow () {
            this.InitializeComponent();
        }

        #endregion

        #region Handle UI closing and key events

        /// <summary>
        /// The res argument is not used: every call reports ConflictResult.None with firstResponse
        /// false.
        /// </summary>
        private void ClosePrivate (ModalDialogResult res) {
            ReportResult ( ConflictResult.None, false );
        }

        /// <summary>
        /// Because PreviewKeyDown tunnels from the root down, Escape is caught even when a child
        /// control has focus; other keys pass through untouched.
        /// </summary>
        private void UserControl_PreviewKeyDown (object sender, KeyEventArgs e) {
            if ( e.Key == Key.Escape )
            {
                ClosePrivate ( ModalDialogResult.Exit );
            }
        }

        #endregion

        /// <summary>
        /// Both properties are set before UserResponseSignaled so the signalled side reads the new
        /// choice; every caller in this class passes false for firstResponse.
        /// </summary>
        private void ReportResult (ConflictResult result, Boolean firstResponse) {
            this.VM.ModalDialogFirstResult = firstResponse;
            this.VM.ChosenConflictResult = result;
            this.VM.UserResponseSignaled();
        }

        /// <summary>
        /// Button_Click reports Skip, Button_Click_3 reports KeepBoth and Button_Click_4 reports
        /// Overwrite.
        /// </summary>
        private void Button_Click (object sender, RoutedEventArgs e) {
            ReportResult ( ConflictResult.Skip, false );
        }

        private void Button_Click_3 (object sender, RoutedEventArgs e) {
            ReportResult ( ConflictResult.KeepBoth, false );
        }

        private void Button_Click_4 (object sender, RoutedEventArgs e) {
            ReportResult ( ConflictResult.Overwrite, false );
        }

        private void interruptButton_Click (object sender, RoutedEventArgs e) {
            // The ?. skips the call when CancelProgressCommand is null; the control itself is the
            // command parameter.
            VM.CancelProgressCommand?.Execute(this);
        }
    }
}

/*
 * Code-behind for a confirm-and-progress control. The close (X), trash and cancel buttons and the
 * Escape key all go through Report, which either passes the choice to the view model's SetResult
 * or closes the most recent dialog through the view model's DialogService. On load, the root grid
 * is made focusable and given focus so that keyboard input reaches this control. Two buttons
 * bypass Report: one runs the view model's cancel-progress command, and the other closes the
 * dialog with true.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using WinGuiV5.ViewModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for ConfirmAndProgressWindow.xaml
    /// </summary>
    public partial class ConfirmAndProgressWindow : UserControl
    {
        #region Properties

        /// <summary>
        /// Null when DataContext is unset or is not a ConfirmAndProgressViewModel.
        /// </summary>
        public ConfirmAndProgressViewModel VM
        {
            get {
                return this.DataContext as ConfirmAndProgressViewModel;
            }
        }

        #endregion

        #region Ctor

        public ConfirmAndProgressWindow()
        {
            this.InitializeComponent();
            this.Loaded += ConfirmAndProgressWindow_Loaded;
        }

        private void ConfirmAndProgressWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Focusable must be true first, because Focus does nothing on an element that cannot
            // take focus; Keyboard.Focus then sets keyboard focus explicitly as well.
            gr.Focusable = true;
            gr.Focus();
            Keyboard.Focus(gr);
        }

        #endregion

        #region Methods

        public void Report(Boolean result) {
            var vm = this.DataContext as ConfirmAndProgressViewModel;
            // The lifted comparison is true only for a non-null view model whose IsRestore is
            // false. Both a true IsRestore and a missing view model take the else branch, which
            // closes the last dialog with the result.
            if ( vm?.IsRestore == false )
            {
                vm.SetResult ( result );
            } else
            {
                VM.DialogService.CloseLastDialog ( result );
            }
        }

        #endregion

        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([CallerMemberName] String property = "") {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        #endregion

        private void WinX_Click (object sender, RoutedEventArgs e) {
            Report ( false );
        }

        /// <summary>
        /// Only the trash button reports true; the X button, the cancel button and Escape all
        /// report false.
        /// </summary>
        private void trash_Click (object sender, RoutedEventArgs e) {
            Report ( true );
        }

        private void cancel_Click (object sender, RoutedEventArgs e) {
            Report ( false );
        }

        private void _this_KeyDown (object sender, KeyEventArgs e) {
            // Other keys are ignored, and e.Handled is left unset.
            if ( e.Key == Key.Escape )
            {
                Report ( false );
            }
        }

        private void Button_Click (object sender, RoutedEventArgs e) {
            var viewModel = this.DataContext as ConfirmAndProgressViewModel;
            // Does nothing when DataContext is not a ConfirmAndProgressViewModel; the control
            // itself is the command parameter.
            viewModel?.CancelProgressCommand.Execute ( this );
        }

        private void sendToBackgroundButton_Click (object sender, RoutedEventArgs e) {
            // Closes with true directly, skipping Report, so SetResult is not called even when
            // IsRestore is false.
            VM.DialogService.CloseLastDialog ( true );
        }
    }
}

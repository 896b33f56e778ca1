/*
 * Hosts the modal form for creating a new Tresor in either synced (folder browse) or non-synced
 * (name entry) mode, and leaves the actual work to a NewNewTresorViewModel taken from DataContext.
 * On load the two radio buttons are set from the view model's mode flags. Their click handlers run
 * the matching mode command and uncheck the other button by hand. Both create paths end in
 * callCreateTresor, which checks the selection and shows an error box instead of creating when
 * something is wrong. Every close the user starts goes through CloseTheDialog, which needs
 * HostWindow to be assigned by the host first.
 */
namespace WinGuiV5.Windows
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Properties;
    using Utilities;
    using ViewModel;

    /// <summary>
    /// Defines a dialog for creating a new Tresor.
    /// </summary>
    public partial class NewNewTresorDialog : UserControl, IQuestionDialogUserControl
    {
        /// <inheritdoc/>
        public int Id { get; } = DialogHelpers.GetId();

        public NewNewTresorDialog()
        {
            this.InitializeComponent();
            // Radio state is read from the DataContext in the Loaded handler, so it reflects
            // whatever view model is attached by the time the control is shown.
            this.Loaded += this.NewNewTresorDialog_Loaded;
        }

        private void NewNewTresorDialog_Loaded(object sender, RoutedEventArgs e)
        {
            this.MainGrid.Focusable = true;
            // Focus() moves nothing on a Grid unless Focusable is set first.
            this.MainGrid.Focus();
            var context = this.DataContext as NewNewTresorViewModel;

            // Without a view model the dialog falls back to synced mode checked, and the
            // non-synced radio keeps its markup default.
            if (context == null)
            {
                this.syncedRadio.IsChecked = true;
                return;
            }

            // Each radio mirrors one flag, so with both flags false neither button is checked.
            this.syncedRadio.IsChecked = context.IsBrowsable;
            this.nonSyncedRadio.IsChecked = context.IsTresorNameModify;
        }

        private void _this_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape is marked handled and closes with Exit, which differs from the No result
                // of the cancel buttons.
                e.Handled = true;
                this.CloseTheDialog(ModalDialogResult.Exit);
            }
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.CloseTheDialog(ModalDialogResult.No);
        }

        private void tresorNameBox_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void TresorNamePreText_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void folderBox_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void FolderPreText_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void tresorNameBox_TextboxContentChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void folderBox_TextboxContentChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void nonSyncedRadio_Click(object sender, RoutedEventArgs e)
        {
            var context = this.DataContext as NewNewTresorViewModel;

            if (context == null)
            {
                return;
            }

            // The command updates the view model's mode first, then the synced radio is cleared
            // here because the two buttons are kept exclusive in code.
            context.ChooseNonSyncedModeCommand.Execute(this);
            this.syncedRadio.IsChecked = false;
            // BeginInvoke queues the focus move until this click has finished processing, so focus
            // ends on the name box rather than the radio just clicked; both logical and keyboard
            // focus are set.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.trNameBx.Focus();
                Keyboard.Focus(this.trNameBx);
            }));
        }

        private void syncedRadio_Click(object sender, RoutedEventArgs e)
        {
            var context = this.DataContext as NewNewTresorViewModel;

            if (context == null)
            {
                return;
            }

            context.ChooseSyncedModeCommand.Execute(this);
            this.nonSyncedRadio.IsChecked = false;
        }

        private void lockedFolderBox_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Close the dialog according to the sent parameter <paramref name="res"/>.
        /// </summary>
        /// <param name="res">Function parameters for dialog autoclose. True: Yes, False: No.</param>
        public void CloseDialog(bool res)
        {
            // true maps to Yes and false to No; Exit cannot come from this method.
            this.CloseTheDialog(res ? ModalDialogResult.Yes : ModalDialogResult.No);
        }

        private void cancelCreationButton_Click(object sender, RoutedEventArgs e)
        {
            this.CloseTheDialog(ModalDialogResult.No);
        }

        private void createTresorButton_Click(object sender, RoutedEventArgs e)
        {
            // The press metric is logged before any checks run, so it counts clicks that are later
            // rejected.
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_NewTresorCreatePressed, false);

            // A null parameter marks a plain create, whereas the hyperlink handler passes true.
            this.callCreateTresor(null);
        }

        private void callCreateTresor(bool? param)
        {
            var context = this.DataContext as NewNewTresorViewModel;

            if (context == null)
            {
                return;
            }

            // At least one of the three modes (browsable, name-modify, locked folder) must be set
            // before anything else is checked.
            if (!context.IsBrowsable && !context.IsTresorNameModify && !context.IsFolderPathLocked)
            {
                MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.NewTresor_NoModeSelectedError, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error);
                return;
            }

            if (!context.IsTresorCreationEnabled)
            {
                // The error shown follows the active mode: the folder error in browsable mode, the
                // name error otherwise. Example: name mode with TresorName and TresorNameErrorText
                // both empty gives NewTresor_EmptyTresorName, and a non-empty name with no error
                // text gives NewTresor_PathIsInvalid.
                string error = context.IsBrowsable ? context.FolderErrorText : context.TresorNameErrorText;

                if (string.IsNullOrEmpty(error))
                {
                    if (context.IsTresorNameModify && string.IsNullOrEmpty(context.TresorName))
                    {
                        error = Properties.Resources.NewTresor_EmptyTresorName;
                    }
                    else
                    {
                        error = Properties.Resources.NewTresor_PathIsInvalid;
                    }
                }

                MessageBoxShows.ShowUnknownErrorDialog(error, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error);
                return;
            }

            // A mode metric is logged only after the checks pass, and locked-folder mode logs
            // none.
            if (context.IsBrowsable)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_NewTresor_SyncingSelected, false);
            }
            else if (context.IsTresorNameModify)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_NewTresor_NotSyncingSelected, false);
            }

            // param reaches CreateTresorCommand unchanged: null from the create button, true from
            // the hyperlink.
            context.CreateTresorCommand.Execute(param);
        }

        private void ZenlavoHyperlink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_NewTresorCreateAndSharePressed, false);
            // Goes through the same checks as the create button. The only differences are a
            // separate metric and true as the command parameter.
            this.callCreateTresor(true);
        }

        private void folderBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var context = this.DataContext as NewNewTresorViewModel;

            if (context == null)
            {
                return;
            }

            // The clicked folder box itself is the BrowseCommand parameter; without a view model
            // the click does nothing.
            context.BrowseCommand.Execute(sender);
        }

        /// <summary>
        /// Close the dialog according to the sent parameter <paramref name="res"/>.
        /// </summary>
        /// <param name="res">Closing mode of the dialog.</param>
        public void CloseTheDialog(ModalDialogResult res)
        {
            // The result is reported to HostWindow first, then Closed fires with false. If
            // HostWindow is unassigned this throws.
            this.HostWindow.ReportBlockingDialogResultAndClose(res, this);
            this.Closed?.Invoke(false);
        }

        /// <inheritdoc/>
        public IModalDialogHandler HostWindow { get; set; }

        /// <inheritdoc/>
        public void ForceClose(bool blocking)
        {
            // Unlike CloseTheDialog, no result is reported to the host, and Closed carries the
            // caller's blocking flag instead of false.
            this.HostWindow.CloseWithoutReportingNonblockingDialogResult(this);
            this.Closed?.Invoke(blocking);
        }

        /// <inheritdoc/>
        public bool CanClose()
        {
            return false;
        }

        /// <inheritdoc/>
        public int IsTopAligned()
        {
            return 20;
        }

        /// <inheritdoc/>
        public event Action<bool> Closed;

        /// <summary>
        /// Close the dialog when the user clicks on the WinX (regular) button.
        /// </summary>
        /// <param name="result">Just a dummy parameter.</param>
        public void Close(ModalDialogResult result)
        {
            // Routes the host's close request through CloseTheDialog, so the given result is
            // reported and Closed fires with false.
            this.CloseTheDialog(result);
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Closes with Exit, the same result as Escape.
            CloseTheDialog(ModalDialogResult.Exit);
        }
    }
}

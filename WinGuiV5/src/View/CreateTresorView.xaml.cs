/*
 * Code-behind for a dialog where the user picks a synced or non-synced mode, names the item or
 * picks a folder, and starts creation. The two mode radios call view-model commands and uncheck
 * each other by hand. Both the create button and the hyperlink go through one validation path.
 * That path shows an error dialog and stops, or logs a mode metric and then runs the create
 * command.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.View
{
    /// <summary>
    /// Interaction logic for CreateTresorView.xaml
    /// </summary>
    public partial class CreateTresorView : UserControl
    {
        /// <summary>
        /// Soft cast of DataContext, so this is null whenever DataContext is some other type, and
        /// every handler below dereferences it without a check.
        /// </summary>
        public CreateTresorViewModel VM => DataContext as CreateTresorViewModel;

        public CreateTresorView()
        {
            InitializeComponent();
            Loaded += NewNewTresorDialog_Loaded;
        }

        private void NewNewTresorDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus() only succeeds on a focusable element, so the grid must be made focusable
            // before it is asked to take focus.
            MainGrid.Focusable = true;
            MainGrid.Focus();
        }

        private void nonSyncedRadio_Click(object sender, RoutedEventArgs e)
        {
            VM.ChooseNonSyncedModeCommand.Execute(this);
            // Unchecking the other radio by hand is what keeps the two mode buttons mutually
            // exclusive.
            syncedRadio.IsChecked = false;

            trNameBx.Focus();
            // Focus() sets logical focus; Keyboard.Focus also moves keyboard input to the name
            // box.
            Keyboard.Focus(trNameBx);
        }

        private void syncedRadio_Click(object sender, RoutedEventArgs e)
        {
            VM.ChooseSyncedModeCommand.Execute(this);
            nonSyncedRadio.IsChecked = false;
        }

        private void createTresorButton_Click(object sender, RoutedEventArgs e)
        {
            CallCreateTresor();
        }

        /// <summary>
        /// The parameter is passed unchanged to the create command: null from the button, true from
        /// the hyperlink.
        /// </summary>
        private void CallCreateTresor(bool? param = null)
        {
            // None of the three flags set is treated as no mode chosen.
            if (!VM.IsBrowsable && !VM.IsTresorNameModify && !VM.IsFolderPathLocked)
            {
                MessageBoxShows.ShowUnknownErrorDialog(WinGuiV5.Properties.Resources.NewTresor_NoModeSelectedError);

                return;
            }

            if (!VM.IsTresorCreationEnabled)
            {
                // The error text comes from the folder when IsBrowsable, otherwise from the name.
                string message = VM.IsBrowsable
                    ? VM.FolderErrorText
                    : VM.TresorNameErrorText;

                if (string.IsNullOrEmpty(message))
                {
                    // Fallback when that text is empty: with name mode on, TresorName "" and an
                    // empty TresorNameErrorText, the empty-name message is shown; any other case
                    // gets the invalid-path message.
                    message = (VM.IsTresorNameModify && string.IsNullOrEmpty(VM.TresorName))
                        ? WinGuiV5.Properties.Resources.NewTresor_EmptyTresorName
                        : WinGuiV5.Properties.Resources.NewTresor_PathIsInvalid;
                }

                MessageBoxShows.ShowUnknownErrorDialog(message);

                return;
            }
            else
            {
                if (VM.IsBrowsable)
                {
                    // The metric is logged only once validation has passed, just before the
                    // command runs.
                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_NewTresor_SyncingSelected);
                }
                else if (VM.IsTresorNameModify)
                {
                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_NewTresor_NotSyncingSelected);
                }
            }

            VM.CreateTresorCommand.Execute(param);
        }

        private void ZenlavoHyperlink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CallCreateTresor(true);
        }

        private void folderBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The clicked element is the command parameter.
            VM.BrowseCommand.Execute(sender);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            VM.Close();
        }
    }
}

/*
 * Code-behind for the tresor creation control, which turns clicks into calls on the view-model
 * held as DataContext. The two mode radios each run their view-model command and clear the other
 * radio by hand. The create button and the hyperlink both go through CallCreateTresor, which
 * checks the mode and readiness flags, shows an error dialog or logs a metric, and then runs the
 * create command.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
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
        /// Read on every access; null when DataContext is unset or of another type, and the
        /// handlers below use it without a null check.
        /// </summary>
        public CreateTresorViewModel VM => DataContext as CreateTresorViewModel;

        public CreateTresorView()
        {
            InitializeComponent();
            Loaded += NewNewTresorDialog_Loaded;
        }

        /// <summary>
        /// The grid is made focusable first, because Focus does nothing on an element that is not
        /// focusable.
        /// </summary>
        private void NewNewTresorDialog_Loaded(object sender, RoutedEventArgs e)
        {
            MainGrid.Focusable = true;
            MainGrid.Focus();
        }

        private void nonSyncedRadio_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            VM.ChooseNonSyncedModeCommand.Execute(this);

            // Clearing the other radio by hand keeps the pair exclusive; SetCurrentValue keeps its
            // IsBrowsable binding.
            syncedRadio.SetCurrentValue(RadioButton.IsCheckedProperty, false);

            // Choosing non-synced mode moves focus to the name box so the name can be typed
            // straight away.
            trNameBx.Focus();
            Keyboard.Focus(trNameBx);
        }

        private void syncedRadio_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            VM.ChooseSyncedModeCommand.Execute(this);

            nonSyncedRadio.SetCurrentValue(RadioButton.IsCheckedProperty, false); // keeps its IsTresorNameModify binding
        }

        private void createTresorButton_Click(object sender, RoutedEventArgs e)
        {
            CallCreateTresor(null);
        }

        /// <summary>
        /// The param value goes unchanged to CreateTresorCommand: null from the button, true from
        /// the hyperlink.
        /// </summary>
        private void CallCreateTresor(bool? param)
        {
            // All three flags false means no mode is chosen, so nothing is created.
            if (!VM.IsBrowsable && !VM.IsTresorNameModify && !VM.IsFolderPathLocked)
            {
                MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.NewTresor_NoModeSelectedError, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, Error.Types.ErrorCode.Unknown);
                return;
            }

            if (!VM.IsTresorCreationEnabled)
            {
                // Shows the error for the active mode: the folder error when browsable, otherwise
                // the name error.
                var targetTheField = VM.IsBrowsable ? VM.FolderErrorText : VM.TresorNameErrorText;

                if (string.IsNullOrEmpty(targetTheField))
                {
                    // Fallback when the view-model gives no text: an empty name in name-modify
                    // mode shows EmptyTresorName, and any other case, such as browsable mode with
                    // blank FolderErrorText, shows PathIsInvalid.
                    targetTheField = VM.IsTresorNameModify && string.IsNullOrEmpty(VM.TresorName) ?
                      Properties.Resources.NewTresor_EmptyTresorName : Properties.Resources.NewTresor_PathIsInvalid;
                }

                MessageBoxShows.ShowUnknownErrorDialog(targetTheField, 
                    Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, Error.Types.ErrorCode.Unknown);
                return;
            }
            // A metric is logged only for browsable or name-modify mode, so the folder-locked-only
            // case logs nothing.
            if (VM.IsBrowsable)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_NewTresor_SyncingSelected);
            }
            else if (VM.IsTresorNameModify)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_NewTresor_NotSyncingSelected);
            }
            VM.CreateTresorCommand.Execute(param);
        }

        private void ZenlavoHyperlink_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CallCreateTresor(true);
        }

        private void folderBox_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            VM.BrowseCommand.Execute(sender);
        }

        void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            VM.Close();
        }
    }
}

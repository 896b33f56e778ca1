/*
 * Shows a text-entry dialog backed by an NpsViewModel and hosted as a modal by an
 * IModalDialogHandler. On load it hands its private close method to the view model, so the view
 * model decides when the dialog ends and with which result. A text box handler keeps a count of
 * characters left against a fixed limit and highlights the count when the limit is reached
 * exactly.
 */
namespace WinGuiV5.Windows
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using ViewModel;

    /// <summary>
    /// Interaction logic for NpsWindow
    /// </summary>
    public partial class NpsWindow : UserControl, IQuestionDialogUserControl
    {
        /// <summary>
        /// The counter shows this limit minus the current length. For example, 650 typed characters
        /// display 50.
        /// </summary>
        private const int NPS_INI_LIMIT = 700;

        /// <inheritdoc/>
        public int Id { get; } = DialogHelpers.GetId();

        public NpsWindow()
        {
            this.InitializeComponent();
            this.Loaded += this.NpsWindow_Loaded;
        }

        private void NpsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            var context = this.DataContext as NpsViewModel;

            if (context != null)
            {
                // This assignment gives the view model its only way to close the dialog, and it
                // happens only when the DataContext is an NpsViewModel at load time.
                context.Close = this.close;
            }
        }

        private void close(ModalDialogResult r)
        {
            // Reports the result and closes, but unlike Close(bool) it does not raise Closed.
            this.HostWindow.ReportBlockingDialogResultAndClose(r, this);
        }

        private void _this_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is TextBox)
            {
                int remaining = ((TextBox)sender).Text.Length;

                this.remainingChars.Text = (NPS_INI_LIMIT - remaining).ToString(CultureInfo.InvariantCulture);
                // Alert styling applies only at exactly NPS_INI_LIMIT characters, and any other
                // length restores the normal look. Red or Gray is used when the application
                // resource is missing or is not a SolidColorBrush.
                if (remaining == NPS_INI_LIMIT)
                {
                    this.remainingChars.Background = (Application.Current.Resources["ZenlavoRed"] as SolidColorBrush) ?? Brushes.Red;
                    this.remainingChars.FontWeight = FontWeights.Bold;
                    this.remainingChars.Foreground = Brushes.White;
                }
                else
                {
                    this.remainingChars.Background = Brushes.Transparent;
                    this.remainingChars.FontWeight = FontWeights.Normal;
                    this.remainingChars.Foreground = (Application.Current.Resources["ZenlavoDarkGray"] as SolidColorBrush) ?? Brushes.Gray;
                }
            }
        }

        /// <inheritdoc/>
        public IModalDialogHandler HostWindow { get; set; }

        /// <inheritdoc/>
        public void Close(bool blocking)
        {
            this.HostWindow.CloseWithoutReportingNonblockingDialogResult(this);
            // Closes without reporting a result and raises Closed with true, whatever blocking is.
            this.Closed?.Invoke(true);
        }

        /// <inheritdoc/>
        public void ForceClose(bool blockingClose)
        {
            // Force closing behaves exactly like Close(bool).
            this.Close(blockingClose);
        }

        /// <inheritdoc/>
        public bool CanClose()
        {
            return false;
        }

        /// <inheritdoc/>
        public int IsTopAligned()
        {
            return -1;
        }

        /// <inheritdoc/>
        public event Action<bool> Closed;

        /// <summary>
        /// Close the dialog according to the sent parameter <paramref name="result"/>.
        /// </summary>
        /// <param name="result">Closing mode of the dialog.</param>
        public void Close(ModalDialogResult result)
        {
            this.close(result);
        }
    }
}

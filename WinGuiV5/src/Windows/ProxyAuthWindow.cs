namespace WinGuiV5.Windows
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using Controls;
    using Utilities;
    using ViewModel;

    /// <summary>
    /// Interaction logic for ProxyAuthWindow
    /// </summary>
    public partial class ProxyAuthWindow : UserControl, IQuestionDialogUserControl
    {
        /// <inheritdoc/>
        public int Id { get; } = DialogHelpers.GetId();

        public ProxyAuthWindow()
        {
            this.InitializeComponent();
            this.Loaded += this.ProxyAuthWindow_Loaded;
        }

        private void ProxyAuthWindow_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Escape closes with Exit, which differs from the No result sent by the second button.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.close(ModalDialogResult.Exit);
            }
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Text typed into the focused box is pushed to the view model first. That box has not lost
        /// focus, so a binding that updates only on focus loss would otherwise keep the old value.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Update focused textbox sources for validation
            if (Keyboard.FocusedElement is TextBox)
            {
                BindingExpression myBindingExpression = (Keyboard.FocusedElement as TextBox).GetBindingExpression(TextBox.TextProperty);

                if (myBindingExpression != null)
                {
                    myBindingExpression.UpdateSource();
                }
            }

            if (this.DataContext is ProxyAuthViewModel)
            {
                ProxyAuthViewModel context = (ProxyAuthViewModel)this.DataContext;

                // The password is read from the control here rather than through a binding.
                context.Password = ContextEnvironment.GetPasswordFromPasswordBox(this.watermarkedPasswordField);

                // Save the credentials if remembering them is enabled
                context.SaveCredentialsCommand.Execute(context.RememberCredentials);
            }

            // The dialog closes with Yes even when the DataContext is not a ProxyAuthViewModel, in
            // which case nothing is saved.
            this.close(ModalDialogResult.Yes);
        }

        private void WinX_Click(object sender, RoutedEventArgs e)
        {
            this.close(ModalDialogResult.Exit);
        }

        private void close(ModalDialogResult res)
        {
            // The result is reported to the host before Closed is raised, always with false.
            this.HostWindow.ReportBlockingDialogResultAndClose(res, this);
            this.Closed?.Invoke(false);
        }

        /// <inheritdoc/>
        public IModalDialogHandler HostWindow { get; set; }

        /// <inheritdoc/>
        public void ForceClose(bool blockingClose)
        {
            // Stay as close to the interface as possible, so no logging
            this.HostWindow.ReportBlockingDialogResultAndClose(ModalDialogResult.Exit, this);
            this.Closed?.Invoke(blockingClose);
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
            // Stay as close to the interface as possible, so no logging
            this.close(result);
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.close(ModalDialogResult.No);
        }
    }
}

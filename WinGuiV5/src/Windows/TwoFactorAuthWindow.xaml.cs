/*
 * Code-behind for a two-factor verification view. The constructor takes its model from the
 * SimpleIoc container and hooks Loaded. Several handlers put keyboard focus on the verification
 * code field when the view loads, when its group box becomes visible, and when the field becomes
 * enabled or visible. A button handler pushes the focused text box's text into its binding source.
 * Mouse-down on the grid drags the main window, and two title-bar buttons minimize or hide it.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model;
using ViewBase = WinGuiV5.View.ViewBase;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for TwoFactorAuthWindow.xaml
    /// </summary>
    public partial class TwoFactorAuthWindow : ViewBase
    {
        public TwoFactorAuthWindow()
        {
            InitializeComponent();
            // NavigationService creates this page; its model is the container's TwoFactorAuthModel
            // (LoginService clears that instance before each two-factor navigation).
            Model = SimpleIoc.Default.GetInstance<TwoFactorAuthModel>();

            Loaded += TwoFactorAuthWindow_Loaded;
        }


        private void TwoFactorAuthWindow_Loaded(object sender, RoutedEventArgs e)
        {
            focusOnTheField();
        }


        private void focusOnTheField()
        {
            // Focus sets logical focus within the field's focus scope, and Keyboard.Focus also
            // moves keyboard focus there, so typing goes straight into the field.
            TwoFactorVerificationCodeField.Focus();
            Keyboard.Focus(TwoFactorVerificationCodeField);
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                try
                {
                    Application.Current.MainWindow.DragMove();
                }
                catch (InvalidOperationException)
                {
                    // Don't drag if mouse is not pressed anymore.
                }
        }

        private void GroupBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // NewValue arrives boxed, so this returns unless it is a bool that is true, meaning
            // the group box has just become visible.
            if (!(e.NewValue is bool) || !(bool) e.NewValue) return; //not visible
            TwoFactorVerificationCodeField.Focus();
            Keyboard.Focus(TwoFactorVerificationCodeField);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var textField = Keyboard.FocusedElement as TextBox;
            if (textField == null) return;

            BindingExpression be = textField.GetBindingExpression(TextBox.TextProperty);
            if (be == null) return;

            // Writes the current text to the bound source right away, whatever the binding's
            // update trigger, so the model has the typed code when the click is handled.
            be.UpdateSource();
        }

        private void WinDarkDown_Click(object sender, RoutedEventArgs e)
        {
            App.Current.MainWindow.WindowState = WindowState.Minimized;
        }

        private void WinDarkX_Click(object sender, RoutedEventArgs e)
        {
            // Hide leaves the main window alive and only takes it off screen.
            App.Current.MainWindow.Hide();
        }
        
        private async void TwoFactorVerificationCodeField_OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if(!TwoFactorVerificationCodeField.IsEnabled) return;
            // The 75 ms delay returns control to WPF before focus is set, and the field is focused
            // afterwards on the UI thread.
            await Task.Delay(75);
            focusOnTheField();
        }

        private async void TwoFactorVerificationCodeField_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            await Task.Delay(75);
            focusOnTheField();
        }
    }
}

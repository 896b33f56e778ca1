/*
 * Wires a BorderedRegTextbox to view-model commands for password entry. Event handlers are
 * attached on Loaded and removed on Unloaded, so the subscriptions stay balanced when the control
 * is reloaded. Each content change forwards the SecurePassword, clears an invalid flag and
 * triggers a log command. On the first keyboard focus, a placeholder password is swapped out, with
 * the reset toggle set before and after the clear. The Enter key runs DoneCommand.
 */
using System.Windows;
using System.Windows.Input;
using WinGuiV5.Controls;
using Microsoft.Xaml.Behaviors;

namespace WinGuiV5.Behaviors
{
    using System.Windows.Controls;

    /// <summary>
    /// This behavior:
    /// - forwards the entered password through the PasswordSet command
    /// - clears the placeholder password value and sets the ToggleReset command when the control
    ///     gets keyboard focus the first time.
    /// - executes the Done command when the Enter key is hit
    /// </summary>
    internal class PasswordContainerBehavior : Behavior<BorderedRegTextbox>
    {
        /// <summary>
        /// Every command below defaults to null; each call site uses ?. so unbound commands are
        /// skipped.
        /// </summary>
        public static readonly DependencyProperty ToggleResetCommandProperty =
            DependencyProperty.Register(@"ToggleResetCommand", typeof(ICommand), typeof(PasswordContainerBehavior), new PropertyMetadata(null));

        public ICommand ToggleResetCommand
        {
            get { return (ICommand)GetValue(ToggleResetCommandProperty); }
            set { SetValue(ToggleResetCommandProperty, value); }
        }

        public static readonly DependencyProperty PasswordSetCommandProperty =
            DependencyProperty.Register(@"PasswordSetCommand", typeof(ICommand), typeof(PasswordContainerBehavior), new PropertyMetadata(null));

        public ICommand PasswordSetCommand
        {
            get { return (ICommand)GetValue(PasswordSetCommandProperty); }
            set { SetValue(PasswordSetCommandProperty, value); }
        }


        public static readonly DependencyProperty PasswordInvalidateSetCommandProperty =
            DependencyProperty.Register(@"PasswordInvalidateSetCommand", typeof(ICommand), typeof(PasswordContainerBehavior), new PropertyMetadata(null));

        public ICommand PasswordInvalidateSetCommand
        {
            get { return (ICommand)GetValue(PasswordInvalidateSetCommandProperty); }
            set { SetValue(PasswordInvalidateSetCommandProperty, value); }
        }


        public static readonly DependencyProperty LogPasswordCommandProperty =
            DependencyProperty.Register(@"LogPasswordCommand", typeof(ICommand), typeof(PasswordContainerBehavior), new PropertyMetadata(null));

        public ICommand LogPasswordCommand
        {
            get { return (ICommand)GetValue(LogPasswordCommandProperty); }
            set { SetValue(LogPasswordCommandProperty, value); }
        }

        public static readonly DependencyProperty DoneCommandProperty =
            DependencyProperty.Register(@"DoneCommand", typeof(ICommand), typeof(PasswordContainerBehavior), new PropertyMetadata(null));

        public ICommand DoneCommand
        {
            get => (ICommand)GetValue(DoneCommandProperty);
            set => SetValue(DoneCommandProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += OnLoaded;
            AssociatedObject.Unloaded += OnUnloaded;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= OnLoaded;
            AssociatedObject.Unloaded -= OnUnloaded;
            base.OnDetaching();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            BorderedRegTextbox textbox = sender as BorderedRegTextbox;
            if (textbox == null)
            {
                return;
            }

            // These subscriptions are added on every load and removed in OnUnloaded, so a control
            // that is unloaded and loaded again keeps one subscription per event.
            textbox.GotKeyboardFocus += OnGotKeyboardFocus;
            textbox.PasswordContentChanged += OnPasswordContentChanged;
            textbox.PreviewKeyDown += OnPreviewKeyDown;
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            //The sender could only be a BorderedRegTextbox due to AttachedObject
            if (!(sender is BorderedRegTextbox))
            {
                return;
            }

            // Marking the key handled keeps Enter from reaching the control and its ancestors
            // after DoneCommand has run.
            if (e.Key == Key.Return)
            {
                DoneCommand?.Execute(null);
                e.Handled = true;
            }
        }

        private void OnPasswordContentChanged(object sender, RoutedEventArgs e)
        {
            // Nothing is forwarded unless the event's sender is a PasswordBox.
            PasswordBox passwordBox = sender as PasswordBox;

            if (passwordBox == null)
            {
                return;
            }

            // Order of calls: the new SecurePassword first, then the invalid flag set to false,
            // then the log command with no parameter.
            PasswordSetCommand?.Execute(passwordBox.SecurePassword);
            PasswordInvalidateSetCommand?.Execute(false);
            LogPasswordCommand?.Execute(null);
        }

        /// <summary>
        /// Per-behavior flag that is never reset, so the placeholder check runs at most once in the
        /// lifetime of this behavior instance.
        /// </summary>
        private bool fakePasswordRemoved;
        private void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            BorderedRegTextbox textbox = sender as BorderedRegTextbox;

            if (textbox == null)
            {
                return;
            }

            // Only the exact placeholder literal triggers the swap; a real password the user typed
            // is left alone.
            if (!fakePasswordRemoved && textbox.PasswordBox.Password == "*!*!*!*!")
            {
                // The Clear is bracketed by ToggleResetCommand(false) before and (true) after, so
                // the view model sees both states around the change that clearing causes.
                ToggleResetCommand?.Execute(false);
                textbox.PasswordBox.Clear();
                ToggleResetCommand?.Execute(true);

                fakePasswordRemoved = true;
            }

        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            BorderedRegTextbox textbox = sender as BorderedRegTextbox;

            if (textbox == null)
            {
                return;
            }

            textbox.GotKeyboardFocus -= OnGotKeyboardFocus;
            textbox.PasswordContentChanged -= OnPasswordContentChanged;
            textbox.PreviewKeyDown -= OnPreviewKeyDown;
        }
    }
}

/*
 * Connects a BorderedRegTextbox to view-model commands. Return runs DoneCommand. Each password
 * change passes SecurePassword to PasswordSetCommand, then runs PasswordInvalidateSetCommand with
 * false and LogPasswordCommand. The first keyboard focus clears a fixed placeholder password. The
 * box's Loaded and Unloaded events attach and detach these handlers, while OnAttached and
 * OnDetaching only manage those two lifetime handlers. Each command is optional, and a null one is
 * skipped.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using Zenlavo.Serilog;
using WinGuiV5.Controls;
using WinGuiV5.Utilities;

namespace WinGuiV5.Behaviors
{
    class PasswordContainerBehavior : Behavior<BorderedRegTextbox>
    {
        #region DP
        /// <summary>
        /// Sets the password check flag.
        /// </summary>
        public ICommand ToggleResetCommand
        {
            get { return (ICommand)GetValue(ToggleResetCommandProperty); }
            set { SetValue(ToggleResetCommandProperty, value); }
        }

        public static readonly DependencyProperty ToggleResetCommandProperty =
            DependencyProperty.Register(nameof(ToggleResetCommand), typeof(ICommand), typeof(PasswordContainerBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Updates Password
        /// </summary>
        public ICommand PasswordSetCommand
        {
            get { return (ICommand)GetValue(PasswordSetCommandProperty); }
            set { SetValue(PasswordSetCommandProperty, value); }
        }

        public static readonly DependencyProperty PasswordSetCommandProperty =
            DependencyProperty.Register(nameof(PasswordSetCommand), typeof(ICommand), typeof(PasswordContainerBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Sets if the password is correct.
        /// </summary>
        public ICommand PasswordInvalidateSetCommand
        {
            get { return (ICommand)GetValue(PasswordInvalidateSetCommandProperty); }
            set { SetValue(PasswordInvalidateSetCommandProperty, value); }
        }

        public static readonly DependencyProperty PasswordInvalidateSetCommandProperty =
            DependencyProperty.Register(nameof(PasswordInvalidateSetCommand), typeof(ICommand), typeof(PasswordContainerBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Runs with a null parameter after each password change, once the other two commands have
        /// run.
        /// </summary>
        public ICommand LogPasswordCommand
        {
            get { return (ICommand)GetValue(LogPasswordCommandProperty); }
            set { SetValue(LogPasswordCommandProperty, value); }
        }

        public static readonly DependencyProperty LogPasswordCommandProperty =
            DependencyProperty.Register(nameof(LogPasswordCommand), typeof(ICommand), typeof(PasswordContainerBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Submits the credentials.
        /// </summary>
        public ICommand DoneCommand
        {
            get { return (ICommand)GetValue(DoneCommandProperty); }
            set { SetValue(DoneCommandProperty, value); }
        }

        public static readonly DependencyProperty DoneCommandProperty =
            DependencyProperty.Register(nameof(DoneCommand), typeof(ICommand), typeof(PasswordContainerBehavior), new PropertyMetadata(null));
        #endregion

        /// <summary>
        /// Set after the placeholder has been cleared once, so a later focus never clears a typed
        /// password equal to the placeholder text. It belongs to this behavior instance and is not
        /// reset on unload.
        /// </summary>
        private bool fakePasswordRemoved;

        protected override void OnAttached()
        {
            base.OnAttached();
            // Input handlers are added on Loaded rather than here, so each load subscribes again
            // after an unload has removed them.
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
            if (!(sender is BorderedRegTextbox box))
            {
                return;
            }

            box.GotKeyboardFocus += OnGotKeyboardFocus;
            box.PasswordContentChanged += OnPasswordContentChanged;
            box.PreviewKeyDown += OnPreviewKeyDown;
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!(sender is BorderedRegTextbox box))
            {
                return;
            }

            // Only Return submits. Marking the event handled on this tunnelling preview stops the
            // key from reaching the inner controls.
            if (e.Key != Key.Return)
            {
                return;
            }

            DoneCommand?.Execute(null);
            e.Handled = true;
        }

        private void OnPasswordContentChanged(object sender, RoutedEventArgs e)
        {
            // The sender must be a PasswordBox, not the BorderedRegTextbox. The commands run only
            // when PasswordContentChanged is raised with the inner PasswordBox as sender.
            if (!(sender is PasswordBox box))
            {
                return;
            }

            PasswordSetCommand?.Execute(box.SecurePassword);
            PasswordInvalidateSetCommand?.Execute(false);
            LogPasswordCommand?.Execute(null);
        }

        private void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (!(sender is BorderedRegTextbox box))
            {
                return;
            }

            // Clears only when the box still holds the fixed placeholder string and has not been
            // cleared before. For example, a box prefilled with the placeholder is emptied on
            // first focus, while any other content is left alone.
            if (fakePasswordRemoved || box.PasswordBox.Password != "*!*!*!*!")
            {
                return;
            }

            // ToggleResetCommand runs with false before Clear and with true after it, so anything
            // Clear raises happens between the two calls.
            ToggleResetCommand?.Execute(false);
            box.PasswordBox.Clear();
            ToggleResetCommand?.Execute(true);

            fakePasswordRemoved = true;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (!(sender is BorderedRegTextbox box))
            {
                return;
            }

            // Mirrors OnLoaded, so a later reload does not add the same handlers twice.
            box.GotKeyboardFocus -= OnGotKeyboardFocus;
            box.PasswordContentChanged -= OnPasswordContentChanged;
            box.PreviewKeyDown -= OnPreviewKeyDown;
        }
    }
}

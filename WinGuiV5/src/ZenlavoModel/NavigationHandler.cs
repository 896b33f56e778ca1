/*
 * Keeps a stack of back-navigation actions and runs the most recently registered one on Back or
 * BrowserBack key presses, or when the XButton1 mouse button is released. Views register actions
 * through RegisterNavigateBack. Registrations made while an action runs, and for 500 ms
 * afterwards, are ignored. When the handler is disabled at construction, nothing is subscribed and
 * both public methods return without effect.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using System.Windows.Input;
using WinGuiV5.Utilities;

namespace WinGuiV5.ZenlavoModel
{
    public class NavigationHandler
    {
        private readonly ConcurrentStack<Action> navigateStack = new ConcurrentStack<Action>();
        public bool IsEnabled { get; private set; }

        /// <summary>
        /// True from just before a back action runs until 500 ms after it; RegisterNavigateBack
        /// drops calls while it is set.
        /// </summary>
        private bool blockNavigationAddition = false;

        public NavigationHandler(bool isEnabled)
        {
            IsEnabled = isEnabled;
            if(IsEnabled)
            {
                SubscribeOnce();
            }
        }

        /// <summary>
        /// Returns false while MainWindow does not exist yet, so SubscribeOnceAsync can retry.
        /// </summary>
        private bool Subscribe()
        {
            if (App.Current.MainWindow == null)
            {
                return false;
            }

            App.Current.MainWindow.KeyDown += MainWindow_KeyDown;
            App.Current.MainWindow.MouseUp += MainWindow_MouseUp;
            return true;
        }

        private void SubscribeOnce()
        {
            TaskUtilities.FireAndForgetQuietAsync(SubscribeOnceAsync());
        }

        /// <summary>
        /// Polls once a second until the main window exists, then attaches both handlers once. It
        /// runs fire-and-forget, so the constructor does not wait for it.
        /// </summary>
        private async Task SubscribeOnceAsync()
        {
            while (!Subscribe())
            {
                await Task.Delay(1000);
            }
        }

        private void MainWindow_MouseUp(object sender, MouseButtonEventArgs e)
        {
            TaskUtilities.FireAndForgetQuietAsync(MainWindow_MouseUpAsync(e));
        }

        private async Task MainWindow_MouseUpAsync(MouseButtonEventArgs e)
        {
            // A released XButton1 with no button still held counts as a back gesture. Handled is
            // set before the first await, so it takes effect while the event is still being
            // routed.
            bool pressedNone = e.LeftButton != MouseButtonState.Pressed &&
                   e.RightButton != MouseButtonState.Pressed &&
                   e.MiddleButton != MouseButtonState.Pressed &&
                   e.XButton1 != MouseButtonState.Pressed &&
                   e.XButton2 != MouseButtonState.Pressed;

            if (pressedNone &&
                e.ChangedButton == MouseButton.XButton1)
            {
                e.Handled = true;
                await ExecuteNavigateBackAsync();
            }
        }

        private async Task ExecuteNavigateBackAsync()
        {
            if (!IsEnabled)
            {
                return;
            }

            // An empty stack returns early, without setting the block flag.
            if (navigateStack.Count == 0)
            {
                return;
            }

            try
            {
                blockNavigationAddition = true;

                // TryPop can still fail if another back request emptied the stack after the count
                // check; a null action is popped and discarded.
                if (navigateStack.TryPop(out Action var) && var != null)
                {
                    var.Invoke();
                }

                // The delay keeps the block in place after the action, so registrations it
                // triggers shortly afterwards are dropped too.
                await Task.Delay(500);
            }
            finally
            {
                blockNavigationAddition = false;
            }
        }

        public void ClearNavigation()
        {
            if (!IsEnabled)
            {
                return;
            }

            navigateStack.Clear();
        }

        private void MainWindow_KeyDown(object sender, KeyEventArgs e)
        {
            TaskUtilities.FireAndForgetQuietAsync(MainWindow_KeyDownAsync(e));
        }

        private async Task MainWindow_KeyDownAsync(KeyEventArgs e)
        {
            // Both keys trigger back. As with the mouse, Handled is set before awaiting, so the
            // key press is marked handled synchronously.
            if (e.Key == Key.BrowserBack ||
                e.Key == Key.Back)
            {
                e.Handled = true;
                await ExecuteNavigateBackAsync();
            }
        }

        /// <summary>
        /// Pushes onto the top, so the latest registration runs first; a null action can be pushed
        /// and is skipped when popped.
        /// </summary>
        public void RegisterNavigateBack(Action back)
        {
            if (!IsEnabled)
            {
                return;
            }

            if (!blockNavigationAddition)
            {
                navigateStack.Push(back);
            }
        }
    }
}

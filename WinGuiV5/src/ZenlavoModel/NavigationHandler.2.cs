/*
 * Keeps a stack of "go back" actions that callers register. Backspace, the browser-back key, or
 * releasing the first extra mouse button on the main window pops and runs the newest action.
 * Subscribing to the window is retried every second until MainWindow exists. While a back action
 * runs, and for 500 ms afterwards, new registrations are dropped, so navigation caused by going
 * back is not itself recorded. A handler built disabled never subscribes, and its public methods
 * do nothing.
 */
namespace WinGuiV5.ZenlavoModel
{
    using System;
    using System.Collections.Concurrent;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using WinGuiV5.Utilities;

    public class NavigationHandler
    {
        public bool IsEnabled { get; private set; }

        /// <summary>
        /// Last in, first out: the most recently registered action is the one undone first.
        /// </summary>
        private readonly ConcurrentStack<Action> navigateStack = new ConcurrentStack<Action>();
        /// <summary>
        /// True only inside ExecuteNavigateBackAsync, where it makes RegisterNavigateBack ignore
        /// pushes.
        /// </summary>
        private bool blockNavigationAddition;

        public NavigationHandler(bool isEnabled)
        {
            IsEnabled = isEnabled;

            if (IsEnabled)
            {
                SubscribeOnce();
            }
        }

        private bool Subscribe()
        {
            if (App.Current.MainWindow == null)
            {
                return false;
            }

            App.Current.MainWindow.KeyDown += this.MainWindow_KeyDown;
            App.Current.MainWindow.MouseUp += this.MainWindow_MouseUp;
            return true;
        }

        private void SubscribeOnce()
        {
            TaskUtilities.FireAndForgetQuietAsync(this.SubscribeOnceAsync());
        }

        /// <summary>
        /// Loops until MainWindow is non-null, so the handlers are attached exactly once, as soon
        /// as the window appears.
        /// </summary>
        private async Task SubscribeOnceAsync()
        {
            while (!this.Subscribe())
            {
                await Task.Delay(1000);
            }
        }

        private void MainWindow_MouseUp(object sender, MouseButtonEventArgs e)
        {
            TaskUtilities.FireAndForgetQuietAsync(this.MainWindow_MouseUpAsync(e));
        }

        private async Task MainWindow_MouseUpAsync(MouseButtonEventArgs e)
        {
            // This matches only the release of XButton1 with no other button still held.
            if (e.LeftButton != MouseButtonState.Pressed
                && e.RightButton != MouseButtonState.Pressed
                && e.MiddleButton != MouseButtonState.Pressed
                && e.XButton1 != MouseButtonState.Pressed
                && e.XButton2 != MouseButtonState.Pressed
                && e.ChangedButton == MouseButton.XButton1)
            {
                e.Handled = true;
                // The async method runs synchronously up to its first await, so Handled is set and
                // the back action runs before the event handler returns.
                await this.ExecuteNavigateBackAsync();
            }
        }

        private async Task ExecuteNavigateBackAsync()
        {
            if (!this.IsEnabled)
            {
                return;
            }

            if (this.navigateStack.Count == 0)
            {
                return;
            }

            try
            {
                this.blockNavigationAddition = true;

                // TryPop can still find the stack empty despite the count check, and a registered
                // null action is skipped.
                if (this.navigateStack.TryPop(out var back) && back != null)
                {
                    back();
                }

                // Holds the block for 500 ms so registrations made shortly after the back action
                // are also discarded.
                await Task.Delay(500);
            }
            finally
            {
                this.blockNavigationAddition = false;
            }
        }

        public void ClearNavigation()
        {
            if (!this.IsEnabled)
            {
                return;
            }

            this.navigateStack.Clear();
        }

        private void MainWindow_KeyDown(object sender, KeyEventArgs e)
        {
            TaskUtilities.FireAndForgetQuietAsync(this.MainWindow_KeyDownAsync(e));
        }

        private async Task MainWindow_KeyDownAsync(KeyEventArgs e)
        {
            // Key.Back is Backspace, so a Backspace reaching the main window's KeyDown is consumed
            // here as a back navigation.
            if (e.Key == Key.BrowserBack || e.Key == Key.Back)
            {
                e.Handled = true;
                await this.ExecuteNavigateBackAsync();
            }
        }

        public void RegisterNavigateBack(Action back)
        {
            if (!this.IsEnabled)
            {
                return;
            }

            // Registrations made while blocked are dropped, not queued.
            if (!this.blockNavigationAddition)
            {
                this.navigateStack.Push(back);
            }
        }
    }
}

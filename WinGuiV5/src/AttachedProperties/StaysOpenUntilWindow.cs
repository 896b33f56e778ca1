/*
 * Ties a Popup's visibility to the application's main window through an attached boolean. While
 * the value is true, the popup stays open, closes when the window deactivates, and reopens on
 * activation. Moving the window closes the popup and schedules a reopen 500 ms later; any newer
 * schedule cancels the pending one, so a drag yields a single reopen once the window settles.
 * Per-popup handlers are kept in a weak table so they can be removed when the value becomes false.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Primitives;
using WinGuiV5.Utilities;

namespace WinGuiV5.AttachedProperties
{
    class StaysOpenUntilWindow
    {
        public static readonly DependencyProperty StaysOpenUntilWindowProperty =
            DependencyProperty.RegisterAttached("StaysOpenUntilWindow", typeof(bool), typeof(StaysOpenUntilWindow),
            new PropertyMetadata(false, PropertyChangedCallback));

        /// <summary>
        /// Shared by all popups: each ScheduleReOpen call cancels whatever reopen was pending
        /// before it, whichever popup scheduled that reopen.
        /// </summary>
        private static CancellationTokenSource _cts;

        /// <summary>
        /// Handlers attached to the main window for each popup, so they can be detached later.
        /// </summary>
        private static readonly ConditionalWeakTable<DependencyObject, EventHandler[]> _handlers = new ConditionalWeakTable<DependencyObject, EventHandler[]>();

        private static void ScheduleReOpen(DependencyObject d)
        {
            // This debounces moves: with moves at 0, 100 and 300 ms, only the reopen from the 300
            // ms move survives, running about 800 ms in.
            _cts?.Cancel();                      // Cancel previous
            _cts = new CancellationTokenSource();
            var token = _cts.Token;
            Task.Run(async () =>
            {
                await Task.Delay(500);           // wait 0.5s
                DispatcherExtensions.RunOnGui(() =>
                {
                    // Checked here on the GUI thread because the delay doesn't take the token; a
                    // cancelled wait still finishes and then stops at this line.
                    if (token.IsCancellationRequested)
                        return;
                    if (d is not Popup popup)
                        return;
                    // Keeps the popup closed if another application took focus during the wait.
                    if (App.Current.MainWindow?.IsActive != true)
                        return;

                    // Re-read so that a popup switched off during the delay is not reopened.
                    if (GetStaysOpenUntilWindow(d))
                    {
                        popup.StaysOpen = true;
                        popup.IsOpen = true;
                    }
                });
            }, _cts.Token).FireAndForgetQuietAsync(null);
        }

        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not Popup popup)
                return;

            if (e.NewValue is not bool value)
                return;

            // Without a main window nothing is hooked and the popup keeps its current state.
            var mw = App.Current.MainWindow;
            if (mw == null)
                return;

            popup.StaysOpen = value;
            popup.IsOpen = value;

            if (value)
            {
                EventHandler moved = (sender, args) =>
                {
                    popup.StaysOpen = false;
                    popup.IsOpen = false;
                    ScheduleReOpen(d);
                };
                EventHandler activated = (sender, args) =>
                {
                    var backup = GetStaysOpenUntilWindow(d);
                    popup.StaysOpen = backup;
                    popup.IsOpen = backup;
                };
                EventHandler deactivated = (sender, args) =>
                {
                    popup.StaysOpen = false;
                    popup.IsOpen = false;
                };
                mw.LocationChanged += moved;
                mw.Activated += activated;
                mw.Deactivated += deactivated;
                // Add throws on an existing key, so a stale entry is removed first.
                _handlers.Remove(d);
                _handlers.Add(d, new[] { moved, activated, deactivated });
            }
            else
            {
                if (_handlers.TryGetValue(d, out var handlers))
                {
                    // The indexes follow the order in which the array was built.
                    mw.LocationChanged -= handlers[0];
                    mw.Activated -= handlers[1];
                    mw.Deactivated -= handlers[2];
                    _handlers.Remove(d);
                }
            }
        }

        public static void SetStaysOpenUntilWindow(DependencyObject element, bool value)
        {
            element.SetValue(StaysOpenUntilWindowProperty, value);
        }

        public static bool GetStaysOpenUntilWindow(DependencyObject element)
        {
            return (bool)element.GetValue(StaysOpenUntilWindowProperty);
        }
    }
}

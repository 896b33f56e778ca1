/*
 * Ties a Popup's open state to the window returned by the dialog service. While the attached flag
 * is true, the popup stays open, closes when that window is deactivated, and reopens when it is
 * activated again. The handlers added to the window are kept per popup in a weak table, so that
 * setting the flag to false can remove exactly those delegates. If the service returns no dialog
 * when the flag changes, nothing is done.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls.Primitives;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Services;

namespace WinGuiV5.AttachedProperties
{
    internal class StaysOpenUntilDialog
    {
        public static readonly DependencyProperty StaysOpenUntilDialogProperty = DependencyProperty.RegisterAttached(
            "StaysOpenUntilDialog",
            typeof(bool),
            typeof(StaysOpenUntilDialog),
            new PropertyMetadata(false, PropertyChangedCallback)
        );

        /// <summary>
        /// Handlers attached to the dialog for each popup, so they can be detached later.
        /// </summary>
        private static readonly ConditionalWeakTable<DependencyObject, EventHandler[]> _handlers = new ConditionalWeakTable<DependencyObject, EventHandler[]>();

        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is Popup popup))
            {
                return;
            }

            if (!(e.NewValue is bool v))
            {
                return;
            }

            // The dialog is looked up on every change. The true and false changes must therefore
            // see the same window for the stored handlers to be removed from it.
            var dialog = SimpleIoc.Default.GetInstance<IDialogService>().GetDialog();
            if (dialog == null)
            {
                return;
            }

            // Setting both StaysOpen and IsOpen to the flag opens a pinned popup on true and
            // closes it on false.
            popup.StaysOpen = v;
            popup.IsOpen = v;

            if (v)
            {
                // The flag is read again when the event fires, so the popup reopens only while it
                // is still true.
                EventHandler activated = (sender, args) =>
                {
                    var value = GetStaysOpenUntilDialog(d);
                    popup.StaysOpen = value;
                    popup.IsOpen = value;
                };
                EventHandler deactivated = (sender, args) =>
                {
                    popup.StaysOpen = false;
                    popup.IsOpen = false;
                };
                dialog.Activated += activated;
                dialog.Deactivated += deactivated;
                // ConditionalWeakTable.Add throws on a key that is already present, so any earlier
                // entry for this popup is removed before the new pair is stored.
                _handlers.Remove(d);
                _handlers.Add(d, new[] { activated, deactivated });
            }
            else
            {
                // A new lambda never matches the subscribed one, so the stored handlers are removed.
                if (_handlers.TryGetValue(d, out var handlers))
                {
                    // Index 0 holds the Activated handler and index 1 the Deactivated one,
                    // matching the order in which the pair was stored.
                    dialog.Activated -= handlers[0];
                    dialog.Deactivated -= handlers[1];
                    _handlers.Remove(d);
                }
            }
        }

        public static void SetStaysOpenUntilDialog(DependencyObject element, bool value)
        {
            element.SetValue(StaysOpenUntilDialogProperty, value);
        }

        public static bool GetStaysOpenUntilDialog(DependencyObject element)
        {
            return (bool)element.GetValue(StaysOpenUntilDialogProperty);
        }
    }
}

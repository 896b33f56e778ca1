/*
 * Keeps a Popup open while the dialog supplied by the registered IDialogService is active, driven
 * by an attached boolean. Setting true opens the popup with StaysOpen and subscribes to the
 * dialog's Activated and Deactivated events. Deactivation closes the popup, and reactivation
 * restores it from the property's current value. The handler pair is stored per popup in a weak
 * table so that setting false can unsubscribe the same delegates.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls.Primitives;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Services;

namespace WinGuiV5.AttachedProperties
{
    class StaysOpenUntilDialog
    {
        public static readonly DependencyProperty StaysOpenUntilDialogProperty =
            DependencyProperty.RegisterAttached("StaysOpenUntilDialog", typeof(bool), typeof(StaysOpenUntilDialog),
            new PropertyMetadata(false, PropertyChangedCallback));

        /// <summary>
        /// Handlers attached to the dialog for each popup, so they can be detached later.
        /// </summary>
        private static readonly ConditionalWeakTable<DependencyObject, EventHandler[]> _handlers = new ConditionalWeakTable<DependencyObject, EventHandler[]>();

        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not Popup popup)
                return;

            if (e.NewValue is not bool value)
                return;

            var ds = SimpleIoc.Default.GetInstance<IDialogService>();
            // Hooks the dialog returned at the moment of the change; if there is none, the popup's
            // state is left untouched.
            var dialog = ds.GetDialog(false);
            if (dialog == null)
                return;

            popup.StaysOpen = value;
            popup.IsOpen = value;

            if (value)
            {
                EventHandler activated = (sender, args) =>
                {
                    // Reads the property at event time instead of assuming it is true.
                    var backup = GetStaysOpenUntilDialog(d);
                    popup.StaysOpen = backup;
                    popup.IsOpen = backup;
                };
                EventHandler deactivated = (sender, args) =>
                {
                    popup.StaysOpen = false;
                    popup.IsOpen = false;
                };
                dialog.Activated += activated;
                dialog.Deactivated += deactivated;
                // ConditionalWeakTable.Add throws on an existing key, so any earlier entry for
                // this popup is removed first.
                _handlers.Remove(d);
                _handlers.Add(d, new[] { activated, deactivated });
            }
            else
            {
                // A new lambda never matches the subscribed one, so the stored handlers are removed.
                if (_handlers.TryGetValue(d, out var handlers))
                {
                    // The indexes follow the order in which the array was built.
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

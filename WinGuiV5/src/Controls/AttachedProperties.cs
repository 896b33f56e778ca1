/*
 * Defines an attached boolean that makes an element show its tooltip when left-clicked and close
 * it three seconds later. Setting it true hooks MouseLeftButtonUp and Unloaded. Unloading removes
 * the click hook and arms a one-shot Loaded handler, which rehooks only if the property is still
 * true. This keeps an element that leaves and re-enters the tree working, because the change
 * callback does not fire again. The click starts an async routine through a fire-and-forget
 * helper, and string tooltips share one static ToolTip field.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.Utilities;

namespace WinGuiV5.Controls
{
    public static class AttachedProperties
    {
        /// <summary>
        /// Shared by all elements: the last ToolTip built from a string, kept so the next string
        /// tooltip can close it first.
        /// </summary>
        private static ToolTip activeTooltip = null;

        public static readonly DependencyProperty IsClickableToolTipProperty =
            DependencyProperty.RegisterAttached(
                "IsClickableToolTip",
                typeof(bool),
                typeof(AttachedProperties),
                new PropertyMetadata(false, Callback)
            );

        public static bool GetIsClickableToolTip(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsClickableToolTipProperty);
        }

        public static void SetIsClickableToolTip(DependencyObject obj, bool value)
        {
            obj.SetValue(IsClickableToolTipProperty, value);
        }

        private static async Task FrameworkElement_MouseUpAsync(object sender)
        {
            FrameworkElement fe = sender as FrameworkElement;

            if (fe == null)
                return;

            object tooltip = fe.ToolTip;

            if (tooltip != null)
            {
                if (tooltip is ToolTip)
                {
                    ToolTip tip = tooltip as ToolTip;
                    // A ToolTip opened by code rather than by hovering has no target, so it is
                    // anchored to the clicked element.
                    if (tip.PlacementTarget == null)
                        tip.PlacementTarget = fe;

                    // If the tooltip closes during the delay, the Closed handler clears this flag
                    // and the timer leaves a later reopening alone.
                    bool shouldClose = true;
                    tip.ListenOnceRouted("Closed", (sndr, rgs) =>
                    {
                        shouldClose = false;
                    });

                    tip.IsOpen = true;

                    // Keeps the tooltip open for 3000 ms unless it closes earlier.
                    await Task.Delay(3000);

                    if (shouldClose)
                        tip.IsOpen = false;
                }
                else if (tooltip is string)
                {
                    string tipText = tooltip as string;

                    // Closes any previous string tooltip so only one shows at a time.
                    if (activeTooltip != null)
                    {
                        activeTooltip.IsOpen = false;
                        activeTooltip = null;
                    }

                    // StaysOpen false lets a click outside the tooltip close it before the delay
                    // ends.
                    activeTooltip = new ToolTip
                    {
                        Content = tipText,
                        StaysOpen = false,
                        IsOpen = true
                    };

                    await Task.Delay(3000);

                    if (activeTooltip != null)
                        activeTooltip.IsOpen = false;
                }
            }
        }

        private static void FrameworkElement_MouseUp(object sender, EventArgs ea)
        {
            // Event handlers must return void, so the async work is handed to the fire-and-forget
            // helper instead of awaited.
            TaskUtilities.FireAndForgetQuietAsync(FrameworkElement_MouseUpAsync(sender));
        }

        private static void FrameworkElement_Unload(object sender, EventArgs ea)
        {
            FrameworkElement fe = sender as FrameworkElement;

            if (fe == null)
                return;

            // The callback runs only when the value changes, so the element is hooked again when
            // it is next loaded.
            fe.MouseLeftButtonUp -= FrameworkElement_MouseUp;
            fe.Unloaded -= FrameworkElement_Unload;
            // Removing before adding keeps a single Loaded handler even if Unloaded fires
            // repeatedly.
            fe.Loaded -= FrameworkElement_Load;
            fe.Loaded += FrameworkElement_Load;
        }

        private static void FrameworkElement_Load(object sender, EventArgs ea)
        {
            FrameworkElement fe = sender as FrameworkElement;

            if (fe == null)
                return;

            // Unsubscribes first so this handler runs once per unload.
            fe.Loaded -= FrameworkElement_Load;

            // If the property was cleared while unloaded, the element stays unhooked.
            if (!GetIsClickableToolTip(fe))
                return;

            // Remove-then-add prevents a second subscription when the element is already hooked.
            fe.MouseLeftButtonUp -= FrameworkElement_MouseUp;
            fe.MouseLeftButtonUp += FrameworkElement_MouseUp;
            fe.Unloaded -= FrameworkElement_Unload;
            fe.Unloaded += FrameworkElement_Unload;
        }

        private static void Callback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            object val;

            // && binds tighter than ||, so this returns when the new value is false or when d is
            // not a FrameworkElement.
            if ((val = e.NewValue) is bool && (bool)val == false || (d as FrameworkElement) == null)
                return;

            ((FrameworkElement)d).MouseLeftButtonUp += FrameworkElement_MouseUp;
            ((FrameworkElement)d).Unloaded += FrameworkElement_Unload;
        }
    }
}

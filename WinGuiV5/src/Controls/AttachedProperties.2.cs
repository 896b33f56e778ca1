/*
 * An attached property that makes an element show its tooltip for three seconds when left-clicked,
 * not only on hover. Setting it to true hooks the element's MouseLeftButtonUp and Unloaded events.
 * Unloading unhooks them and waits for the next Loaded event to hook them again if the property is
 * still true. Each click starts an async routine that opens the element's own ToolTip object, or
 * builds one from string content, and then closes it after the delay.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.Utilities;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for "ClickableToolTip" wpf attached property, to make wpf tooltips clickable.
    /// </summary>
    public static class AttachedProperties {
        /// <summary>
        /// Defaults to false. Callback runs whenever the value changes.
        /// </summary>
        public static readonly DependencyProperty IsClickableToolTipProperty =
            DependencyProperty.RegisterAttached("IsClickableToolTip", typeof(bool), typeof(AttachedProperties),
                new PropertyMetadata(false, Callback));

        public static bool GetIsClickableToolTip(DependencyObject obj) {
            return (bool) obj.GetValue(IsClickableToolTipProperty);
        }

        public static void SetIsClickableToolTip(DependencyObject obj, bool value) {
            obj.SetValue(IsClickableToolTipProperty, value);
        }
        /// <summary>
        /// Continues on the UI thread after each await, so it can touch the tooltip again. Tooltip
        /// content that is neither a ToolTip nor a string is ignored.
        /// </summary>
        private static async Task FrameworkElement_MouseUpAsync(object sender) {
            var frameworkElement = sender as FrameworkElement;
            if (frameworkElement == null)
                return;

            var tooltip = frameworkElement.ToolTip;

            // if the content is a string then the ToolTip will be created automatically, 
            // therefore force the creation of it here manually if the ToolTip is null and the content is a string
            if (tooltip != null) {
                var toolTip = tooltip as ToolTip;
                if (toolTip != null) {
                    // Gives a manually opened ToolTip the clicked element to position against when
                    // none is set.
                    if (toolTip.PlacementTarget == null)
                        toolTip.PlacementTarget = frameworkElement;
                    var shouldClose = true;

                    // The Closed handler records that the tooltip has already closed, so the timed
                    // close below leaves it alone.
                    toolTip.ListenOnceRouted("Closed", (sndr, rgs) => shouldClose = false);
                    toolTip.IsOpen = true;

                    await Task.Delay(TimeSpan.FromMilliseconds(3000d));

                    if (shouldClose)
                        toolTip.IsOpen = false;
                }
                else {
                    var tt = tooltip as string;
                    if (tt != null) {

                        // Only one string-based tooltip is open at a time. The previous one is
                        // closed before a new one replaces it in the shared static field.
                        if (activeTooltip != null) {
                            activeTooltip.IsOpen = false;
                            activeTooltip = null;
                        }

                        activeTooltip = new ToolTip
                        {
                            Content = tt,
                            StaysOpen = false,
                            IsOpen = true,
                        };

                        await Task.Delay(TimeSpan.FromMilliseconds(3000d));
                        // Closes whichever tooltip the field holds once the delay ends, which is
                        // the newer one if another click replaced it meanwhile.
                        if (activeTooltip != null)
                            activeTooltip.IsOpen = false;
                    }
                   
                }
            }
        }
        /// <summary>
        /// Shared by every element using this property, and holds the last string tooltip opened.
        /// </summary>
        static ToolTip activeTooltip = null;

        private static void FrameworkElement_MouseUp(object sender, EventArgs ea) {
            // Event handlers cannot await, so the task is handed to FireAndForgetQuietAsync
            // instead.
            FrameworkElement_MouseUpAsync(sender).FireAndForgetQuietAsync(null);
        }

        /// <summary>
        /// Handlers are detached on unload and attached again when the element is next loaded.
        /// </summary>
        private static void FrameworkElement_Unload(object sender, EventArgs ea) {
            var frameworkElement = sender as FrameworkElement;

            if (frameworkElement == null)
                return;


            // Removing Load before adding it keeps a single subscription even if Unloaded fires
            // more than once.
            frameworkElement.MouseLeftButtonUp -= FrameworkElement_MouseUp;
            frameworkElement.Unloaded -= FrameworkElement_Unload;
            frameworkElement.Loaded -= FrameworkElement_Load;
            frameworkElement.Loaded += FrameworkElement_Load;
        }

        private static void FrameworkElement_Load(object sender, EventArgs ea) {
            var frameworkElement = sender as FrameworkElement;

            if (frameworkElement == null)
                return;

            // Each Load subscription serves one reload. The click and unload handlers come back
            // only if the property is still true, and the -= before each += prevents duplicate
            // handlers.
            frameworkElement.Loaded -= FrameworkElement_Load;

            if (!GetIsClickableToolTip(frameworkElement))
                return;

            frameworkElement.MouseLeftButtonUp -= FrameworkElement_MouseUp;
            frameworkElement.MouseLeftButtonUp += FrameworkElement_MouseUp;
            frameworkElement.Unloaded -= FrameworkElement_Unload;
            frameworkElement.Unloaded += FrameworkElement_Unload;
        }


        private static void Callback(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var value = e.NewValue;
            // A change to false returns here and leaves existing handlers attached. They are
            // dropped at the next unload, when Load finds the property false.
            if (value is bool && !(bool) value)
                return;

            var fw = d as FrameworkElement;
            if (fw == null)
                return;

            fw.MouseLeftButtonUp += FrameworkElement_MouseUp;
            fw.Unloaded += FrameworkElement_Unload;
        }
    }
}

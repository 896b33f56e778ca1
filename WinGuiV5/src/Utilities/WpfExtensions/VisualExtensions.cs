using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace WinGuiV5.Utilities
{
    public static class VisualExtensions
    {
        /// <summary>
        /// Depth-first search of the visual tree below element (element included) for the first
        /// visual of the given type; null when there is none.
        /// </summary>
        public static Visual GetDescendantByType(this Visual element, Type type)
        {
            if (element == null)
            {
                return null;
            }

            if (type.IsInstanceOfType(element))
            {
                return element;
            }

            (element as FrameworkElement)?.ApplyTemplate();
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var found = GetDescendantByType(VisualTreeHelper.GetChild(element, i) as Visual, type);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// Handles the routed event of that name (e.g. "Closed") once: the handler removes itself
        /// before it runs.
        /// </summary>
        public static void ListenOnceRouted(this UIElement element, string routedEventName, RoutedEventHandler handler)
        {
            var routedEvent = EventManager.GetRoutedEvents()
                .First(e => e.Name == routedEventName && e.OwnerType.IsInstanceOfType(element));
            RoutedEventHandler once = null;
            once = (sender, args) =>
            {
                element.RemoveHandler(routedEvent, once);
                handler(sender, args);
            };
            element.AddHandler(routedEvent, once);
        }
    }
}

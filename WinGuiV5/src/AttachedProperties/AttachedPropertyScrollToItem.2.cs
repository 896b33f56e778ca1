/*
 * Lets XAML set or bind an item on a ListBox so that the list scrolls that item into view whenever
 * the attached value changes. The change callback ignores targets that are not a ListBox. It reads
 * the new value back through the getter, ignores null, and then calls ScrollIntoView.
 */
using System.Windows;
using System.Windows.Controls;
using Zenlavo.Serilog;
using WinGuiV5.Controls;

namespace WinGuiV5.AttachedProperties
{
    class AttachedPropertyScrollToItem
    {
        public static readonly DependencyProperty ScrollToItemProperty = DependencyProperty.RegisterAttached(
            "ScrollToItem",
            typeof(object),
            typeof(AttachedPropertyScrollToItem),
            new PropertyMetadata(null, OnScrollToItemChanged)
        );

        private static void OnScrollToItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is ListBox))
            {
                return;
            }

            var listBox = (ListBox)d;
            // Setting the same item again raises no property change, so the list does not scroll
            // back to it a second time. The value must first change to something else.
            var item = GetScrollToItem(d);
            if (item == null)
            {
                return;
            }

            listBox.ScrollIntoView(item);
        }

        public static void SetScrollToItem(DependencyObject element, object value)
        {
            element.SetValue(ScrollToItemProperty, value);
        }
        public static object GetScrollToItem(DependencyObject element)
        {
            return (object)element.GetValue(ScrollToItemProperty);
        }
    }
}

/*
 * Lets XAML set an item on a ListBox and have the list scroll until that item is visible, because
 * changing the attached value calls ScrollIntoView with it.
 */
using System.Windows;
using System.Windows.Controls;

namespace WinGuiV5.AttachedProperties
{
    class AttachedPropertyScrollToItem
    {
        public static readonly DependencyProperty ScrollToItemProperty =
            DependencyProperty.RegisterAttached("ScrollToItem", typeof(object), typeof(AttachedPropertyScrollToItem),
                new PropertyMetadata(null, OnScrollToItemChanged));

        /// <summary>
        /// Runs only when the value changes, so assigning the same item again won't scroll; targets
        /// that aren't a ListBox, and a null item, are ignored.
        /// </summary>
        private static void OnScrollToItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not ListBox listBox)
                return;

            var itemToScroll = GetScrollToItem(d);
            if (itemToScroll == null)
                return;

            listBox.ScrollIntoView(itemToScroll);
        }

        public static void SetScrollToItem(DependencyObject element, object value)
        {
            element.SetValue(ScrollToItemProperty, value);
        }

        public static object GetScrollToItem(DependencyObject element)
        {
            return element.GetValue(ScrollToItemProperty);
        }
    }
}

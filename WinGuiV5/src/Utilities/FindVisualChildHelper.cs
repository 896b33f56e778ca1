/*
 * Searches the WPF visual tree under an element for the first descendant of a given type,
 * recursing depth-first through VisualTreeHelper.
 */
using System.Windows;
using System.Windows.Media;

namespace WinGuiV5.Utilities
{
    public static class FindVisualChildHelper
    {
        /// <summary>
        /// The search is pre-order. Each child is tested before its own descendants, and a whole
        /// sibling subtree is searched before the next sibling. For example, with child 0 a Grid
        /// holding a TextBox and child 1 a TextBox, a search for TextBox returns the one inside the
        /// Grid. The element passed in is never matched itself. A null element, or no match, gives
        /// null.
        /// </summary>
        public static T GetFirstChildOfType<T>(DependencyObject dependencyObject) where T : DependencyObject
        {
            if (dependencyObject == null)
            {
                return null;
            }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(dependencyObject); i++)
            {
                var child = VisualTreeHelper.GetChild(dependencyObject, i);

                if (child is T AsT)
                {
                    return AsT;
                }

                var childOfChild = GetFirstChildOfType<T>(child);

                if (childOfChild is not null)
                {
                    return childOfChild;
                }
            }

            return null;
        }
    }
}

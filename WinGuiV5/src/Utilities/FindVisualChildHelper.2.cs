/*
 * Searches the visual tree depth-first for the first descendant of type T. Each child is returned
 * if it is a T; otherwise its own subtree is searched before the next sibling. A null start or no
 * match yields null, and the start object itself is never tested.
 */
using System.Windows;
using System.Windows.Media;

namespace WinGuiV5.Utilities
{
    public static class FindVisualChildHelper
    {
        public static T GetFirstChildOfType<T>(DependencyObject dependencyObject) where T : DependencyObject
        {
            if (dependencyObject == null)
            {
                return default;
            }

            // ReSharper disable once PossibleNullReferenceException
            // ReSharper disable once LoopCanBeConvertedToQuery
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(dependencyObject); i++)
            {
                var child = VisualTreeHelper.GetChild(dependencyObject, i);

                dynamic fromChild = child as T ?? GetFirstChildOfType<T>(child);

                if (fromChild != null)
                {
                    return fromChild;
                }
            }

            return null;
        }
    }
}

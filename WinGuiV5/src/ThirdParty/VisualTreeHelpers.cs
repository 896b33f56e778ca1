namespace WinGuiV5.ThirdParty
{
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Searches of the visual tree.
    /// </summary>
    public static class VisualTreeHelpers
    {
        /// <summary>
        /// Depth-first search below <paramref name="parent"/> for the first element of type T whose
        /// Name is <paramref name="name"/>; null when there is none. Templates that are not applied yet
        /// have no visual children, so their parts are not found.
        /// </summary>
        public static T FindElementByName<T>(this DependencyObject parent, string name) where T : FrameworkElement
        {
            if (parent == null)
            {
                return null;
            }

            var count = VisualTreeHelper.GetChildrenCount(parent);
            for (var i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T element && element.Name == name)
                {
                    return element;
                }

                var found = FindElementByName<T>(child, name);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
    }
}

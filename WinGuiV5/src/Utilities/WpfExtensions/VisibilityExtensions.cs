using System.Windows;

namespace WinGuiV5.Utilities
{
    public static class VisibilityExtensions
    {
        /// <summary>
        /// Shows the element, or collapses it when visible is false (it then takes no space).
        /// </summary>
        public static void Visible(this UIElement element, bool visible = true)
        {
            element.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}

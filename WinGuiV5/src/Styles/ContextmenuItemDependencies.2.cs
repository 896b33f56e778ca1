/*
 * Registers two attached properties that let a UIElement carry an image and a flag marking it as
 * imaged, for styles and templates to read through bindings or triggers. The static Get and Set
 * pairs are what XAML needs for the attached-property syntax, and both setters store local values.
 */
using System.Windows;
using System.Windows.Media;

namespace WinGuiV5.Styles
{
    public class ContextMenuItemDependencies
    {
        /// <summary>
        /// No default value is given, so an element that never sets the image reads null from
        /// GetMenuItemImage.
        /// </summary>
        public static readonly DependencyProperty MenuItemImageProperty =
            DependencyProperty.RegisterAttached("MenuItemImage", typeof(ImageSource),
                typeof(ContextMenuItemDependencies), new FrameworkPropertyMetadata());


        public static readonly DependencyProperty IsImagedMenuItemProperty =
            DependencyProperty.RegisterAttached("IsImagedMenuItem", typeof(bool),
                typeof(ContextMenuItemDependencies), new FrameworkPropertyMetadata(false));

        public static void SetMenuItemImage(UIElement element, ImageSource value)
        {
            element.SetValue(MenuItemImageProperty, value);
        }

        public static ImageSource GetMenuItemImage(UIElement element)
        {
            return (ImageSource)element.GetValue(MenuItemImageProperty);
        }

        public static void SetIsImagedMenuItem(UIElement element, bool value)
        {
            element.SetValue(IsImagedMenuItemProperty, value);
        }

        public static bool GetIsImagedMenuItem(UIElement element)
        {
            return (bool)element.GetValue(IsImagedMenuItemProperty);
        }
    }
}

/*
 * Defines attached properties that menu item templates read for an icon, a disabled icon and icon
 * visibility, plus flags for imaged and new items. Setting InnerImage turns an icon name into
 * normal and disabled image paths and resolves each through MultiDpiExtension into the two image
 * properties. It then recomputes ImageVisibility from ImageVisibilityRule and the normal image,
 * and changing the rule recomputes it too. Setting an image directly through SetMenuItemImage or
 * SetInnerIcon does not recompute visibility, so ImageVisibility keeps its last computed value or
 * its Collapsed default.
 */
using System.Windows;
using System.Windows.Media;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Styles
{
    public class ContextMenuItemDependencies
    {
        public static readonly DependencyProperty MenuItemImageProperty =
            DependencyProperty.RegisterAttached("MenuItemImage", typeof(ImageSource),
                typeof(ContextMenuItemDependencies),
                new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty MenuItemImageDisabledProperty =
            DependencyProperty.RegisterAttached("MenuItemImageDisabled", typeof(ImageSource),
                typeof(ContextMenuItemDependencies),
                new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty IsImagedMenuItemProperty =
            DependencyProperty.RegisterAttached("IsImagedMenuItem", typeof(bool),
                typeof(ContextMenuItemDependencies),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Written in this class only by CalculateImageVisibility; it has no public setter and is
        /// read through GetVisibility.
        /// </summary>
        public static readonly DependencyProperty ImageVisibilityProperty =
            DependencyProperty.RegisterAttached("ImageVisibility", typeof(Visibility),
                typeof(ContextMenuItemDependencies),
                new FrameworkPropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Defaults to CollapseIfNull. Change callbacks fire only on real changes, so an element
        /// that never sets the rule or InnerImage keeps ImageVisibility at Collapsed.
        /// </summary>
        public static readonly DependencyProperty ImageVisibilityRuleProperty =
            DependencyProperty.RegisterAttached("ImageVisibilityRule", typeof(VisibilityRule),
                typeof(ContextMenuItemDependencies),
                new PropertyMetadata(VisibilityRule.CollapseIfNull, (dependencyObject, dependencyPropertyChangedEventArgs) =>
                {
                    // Non-UIElement targets are ignored because CalculateImageVisibility takes a
                    // UIElement.
                    var d = dependencyObject as UIElement;
                    if (d != null)
                    {
                        CalculateImageVisibility(d);
                    }
                }));

        /// <summary>
        /// Example: setting InnerImage to copy passes ../../Images/toolicons/copy.png and
        /// ../../Images/toolicons/copy disabled.png to MultiDpiExtension for the normal and
        /// disabled images.
        /// </summary>
        public static readonly DependencyProperty InnerImageProperty =
            DependencyProperty.RegisterAttached("InnerImage", typeof(string), typeof(ContextMenuItemDependencies),
                new PropertyMetadata(string.Empty, (dependencyObject, dependencyPropertyChangedEventArgs) =>
                {
                    var d = dependencyObject as UIElement;
                    if (d != null)
                    {
                        d.SetValue(MenuItemImageProperty, new MultiDpiExtension(Img(GetInnerImage(d))).MyProvideValue());
                        d.SetValue(MenuItemImageDisabledProperty, new MultiDpiExtension(DisImg(GetInnerImage(d))).MyProvideValue());
                        // Runs after both images are stored, because the null check in
                        // CalculateImageVisibility reads the new normal image.
                        CalculateImageVisibility(d);
                    }
                }));

        public static readonly DependencyProperty IsNewProperty =
            DependencyProperty.RegisterAttached("IsNew", typeof(bool),
                typeof(ContextMenuItemDependencies),
                new FrameworkPropertyMetadata(false));

        private static string Img(string main)
        {
            return "../../Images/toolicons/" + main + ".png";
        }

        private static string DisImg(string main)
        {
            return "../../Images/toolicons/" + main + " disabled.png";
        }

        public static void SetMenuItemImage(UIElement element, ImageSource value)
        {
            element.SetValue(MenuItemImageProperty, value);
        }

        public static ImageSource GetMenuItemImage(UIElement element)
        {
            return (ImageSource) element.GetValue(MenuItemImageProperty);
        }

        public static void SetMenuItemImageDisabled(UIElement element, ImageSource value)
        {
            element.SetValue(MenuItemImageDisabledProperty, value);
        }

        public static ImageSource GetMenuItemImageDisabled(UIElement element)
        {
            return (ImageSource) element.GetValue(MenuItemImageDisabledProperty);
        }

        public static void SetIsImagedMenuItem(UIElement element, bool value)
        {
            element.SetValue(IsImagedMenuItemProperty, value);
        }

        public static bool GetIsImagedMenuItem(UIElement element)
        {
            return (bool) element.GetValue(IsImagedMenuItemProperty);
        }

        /// <summary>
        /// Uses one image for both states and, unlike InnerImage, builds no paths and does not
        /// recompute ImageVisibility.
        /// </summary>
        public static void SetInnerIcon(UIElement element, ImageSource imageSource)
        {
            element.SetValue(MenuItemImageProperty, imageSource);
            element.SetValue(MenuItemImageDisabledProperty, imageSource);
        }

        public static void SetInnerImage(UIElement element, string value)
        {
            element.SetValue(InnerImageProperty, value);
        }

        public static string GetInnerImage(UIElement element)
        {
            return (string) element.GetValue(InnerImageProperty);
        }

        public static void SetIsNew(UIElement element, bool value)
        {
            element.SetValue(IsNewProperty, value);
        }

        public static bool GetIsNew(UIElement element)
        {
            return (bool) element.GetValue(IsNewProperty);
        }

        public static Visibility GetVisibility(UIElement element)
        {
            return (Visibility)element.GetValue(ImageVisibilityProperty);
        }

        public static VisibilityRule GetImageVisibilityRule(UIElement element)
        {
            return (VisibilityRule)element.GetValue(ImageVisibilityRuleProperty);
        }

        public static void SetImageVisibilityRule(UIElement element, VisibilityRule value)
        {
            element.SetValue(ImageVisibilityRuleProperty, value);
        }

        /// <summary>
        /// The explicit Collapsed, Hidden and Visible rules win regardless of the image. Any other
        /// rule shows the image when MenuItemImage is non-null. With no image, CollapseIfNull
        /// collapses it and every remaining rule hides it while keeping its layout space.
        /// </summary>
        private static void CalculateImageVisibility(UIElement element)
        {
            var vr = (VisibilityRule) element.GetValue(ImageVisibilityRuleProperty);
            var imageSource = (ImageSource) element.GetValue(MenuItemImageProperty);
            if (vr == VisibilityRule.Collapsed)
            {
                element.SetValue(ImageVisibilityProperty, Visibility.Collapsed);
                return;
            }

            if (vr == VisibilityRule.Hidden)
            {
                element.SetValue(ImageVisibilityProperty, Visibility.Hidden);
                return;
            }

            if (vr == VisibilityRule.Visible)
            {
                element.SetValue(ImageVisibilityProperty, Visibility.Visible);
                return;
            }

            if (imageSource != null)
            {
                element.SetValue(ImageVisibilityProperty, Visibility.Visible);
            }
            else
            {
                if (vr == VisibilityRule.CollapseIfNull)
                {
                    element.SetValue(ImageVisibilityProperty, Visibility.Collapsed);
                }
                else
                {
                    element.SetValue(ImageVisibilityProperty, Visibility.Hidden);
                }
            }
        }
    }
}

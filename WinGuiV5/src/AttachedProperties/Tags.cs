/*
 * Two attached properties of type object, with null defaults and no change callbacks, let XAML
 * store two extra values on any element beside its built-in Tag.
 */
using System.Windows;

namespace WinGuiV5.AttachedProperties
{
    class Tags
    {
        /// <summary>
        /// Nothing reacts to changes, so the value matters only to bindings or code that read it
        /// back.
        /// </summary>
        public static readonly DependencyProperty Tag1Property =
            DependencyProperty.RegisterAttached("Tag1", typeof(object), typeof(Tags),
            new PropertyMetadata(null));

        public static void SetTag1(DependencyObject element, object value)
        {
            element.SetValue(Tag1Property, value);
        }

        public static object GetTag1(DependencyObject element)
        {
            return element.GetValue(Tag1Property);
        }

        public static readonly DependencyProperty Tag2Property =
            DependencyProperty.RegisterAttached("Tag2", typeof(object), typeof(Tags),
            new PropertyMetadata(null));

        public static void SetTag2(DependencyObject element, object value)
        {
            element.SetValue(Tag2Property, value);
        }

        public static object GetTag2(DependencyObject element)
        {
            return element.GetValue(Tag2Property);
        }
    }
}

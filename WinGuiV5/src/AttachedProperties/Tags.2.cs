/*
 * Registers two general attached properties, Tag1 and Tag2. Both are of type object with a null
 * default and no change callback, giving any element two extra slots that XAML can set or bind.
 */
using System.Windows;
using System.Windows.Controls;
using Zenlavo.Serilog;
using WinGuiV5.Controls;

namespace WinGuiV5.AttachedProperties
{
    class Tags
    {
        /// <summary>
        /// Setting these has no side effect; values are only stored and read back through the
        /// getters.
        /// </summary>
        public static readonly DependencyProperty Tag1Property = DependencyProperty.RegisterAttached("Tag1",
            typeof(object), typeof(Tags), new PropertyMetadata(null));

        public static void SetTag1(DependencyObject element, object value)
        {
            element.SetValue(Tag1Property, value);
        }
        public static object GetTag1(DependencyObject element)
        {
            return (object)element.GetValue(Tag1Property);
        }

        public static readonly DependencyProperty Tag2Property = DependencyProperty.RegisterAttached("Tag2",
            typeof(object), typeof(Tags), new PropertyMetadata(null));

        public static void SetTag2(DependencyObject element, object value)
        {
            element.SetValue(Tag2Property, value);
        }
        public static object GetTag2(DependencyObject element)
        {
            return (object)element.GetValue(Tag2Property);
        }
    }
}

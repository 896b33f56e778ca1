/*
 * Lets a WebBrowser's Source be set or bound through an attached property; the change callback
 * copies each new value into Source. A non-blank string is turned into a Uri, and a Uri is used as
 * is. A null, empty or white-space string, or any value of another type, sets Source to null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Zenlavo.Serilog;
using WinGuiV5.Controls;

namespace WinGuiV5.Behaviors
{
    public static class WebBrowserBehavior
    {
        public static readonly DependencyProperty BindableSourceProperty = DependencyProperty.RegisterAttached(
            "BindableSource",
            typeof(object),
            typeof(WebBrowserBehavior),
            new UIPropertyMetadata(null, BindableSourcePropertyChanged));

        public static object GetBindableSource(DependencyObject obj)
        {
            return obj.GetValue(BindableSourceProperty);
        }

        public static void SetBindableSource(DependencyObject obj, object value)
        {
            obj.SetValue(BindableSourceProperty, value);
        }

        public static void BindableSourcePropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            if (!(o is WebBrowser browser))
            {
                return;
            }

            Uri uri = null;

            if (e.NewValue is string stirngValue)
            {
                // new Uri throws UriFormatException for a string that is not an absolute URI, such
                // as a relative path, so such a value raises out of the callback.
                uri = string.IsNullOrWhiteSpace(stirngValue) ? null : new Uri(stirngValue);
            }
            else if (e.NewValue is Uri)
            {
                uri = e.NewValue as Uri;
            }

            browser.Source = uri;
        }
    }
}

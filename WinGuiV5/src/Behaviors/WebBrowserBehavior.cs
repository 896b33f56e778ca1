/*
 * Adds an attached BindableSource property so a WebBrowser's address can be set through data
 * binding, since WebBrowser.Source is not a dependency property. Each change converts the new
 * value to a Uri and assigns it to Source; changes on elements that are not a WebBrowser are
 * ignored.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WinGuiV5.Behaviors
{
    public static class WebBrowserBehavior
    {
        public static readonly DependencyProperty BindableSourceProperty
            = DependencyProperty.RegisterAttached("BindableSource",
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
            var webBrowser = o as WebBrowser;
            if (webBrowser == null)
            {
                return;
            }

            // A string becomes a Uri unless it is blank, and a Uri is used as is; any other value,
            // including null, leaves uri null and so clears Source.
            Uri uri = null;
            var uriAsString = e.NewValue as string;
            if (uriAsString != null)
            {
                // A non-blank string must be an absolute URI, because new Uri(string) throws
                // UriFormatException otherwise.
                uri = string.IsNullOrWhiteSpace(uriAsString) ? null : new Uri(uriAsString);
            }
            else if (e.NewValue is Uri)
            {
                uri = e.NewValue as Uri;
            }

            webBrowser.Source = uri;
        }
    }
}

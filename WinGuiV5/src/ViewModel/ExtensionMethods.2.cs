/*
 * Helpers for INotifyPropertyChanged: raising the event when a handler exists, and running an
 * action when one property, named by a lambda, changes. OnDangerousPropertyChanged resolves the
 * name through ExpressionUtilities and adds an anonymous handler, which cannot be removed
 * afterwards.
 */
using System;

using System.Linq.Expressions;
using System.Windows;
using System.Windows.Forms;

using System.ComponentModel;

using WinGuiV5.Expressions;

namespace WinGuiV5.ViewModel
{
    public static class ExtensionMethods
    {
        public static void RaisePropertyChangedEvent(this PropertyChangedEventHandler notify, string propertyName, object sender)
        {
            if (notify != null)
                notify(sender, new PropertyChangedEventArgs(propertyName));
        }

        private static void OnPropertyChanged<T>(this T obj, string propName, Action action) where T : INotifyPropertyChanged
        {
            obj.PropertyChanged += (sender, args) =>
            {
                // Exact name match: a notification with a null or empty name (all properties) does
                // not run the action.
                if (args.PropertyName == propName)
                    action();
            };
        }

        public static void OnDangerousPropertyChanged<T>(this T obj, Expression<Func<T, object>> expression, Action action) where T : INotifyPropertyChanged
        {
            var name = ExpressionUtilities.PropertyToString(expression);
            obj.OnPropertyChanged(name, action);
        }
    }
}

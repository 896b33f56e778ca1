/*
 * Helpers for property-change events. One raises the event only when a handler is attached. The
 * other subscribes an action that runs only when a named property changes, and gets that name from
 * a lambda through ExpressionUtilities.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using WinGuiV5.View;

namespace WinGuiV5.ViewModel;

public static class ExtensionMethods
{
    public static void RaisePropertyChangedEvent(this PropertyChangedEventHandler notify, string propertyName, object sender)
    {
        if (notify != null) notify(sender, new PropertyChangedEventArgs(propertyName));
    }

    private static void OnPropertyChanged<T>(this T obj, string propName, Action action) where T : INotifyPropertyChanged
    {
        obj.PropertyChanged += delegate (object sender, PropertyChangedEventArgs args)
        {
            // Names are compared by exact string equality, so a null or empty name, which signals
            // that all properties changed, does not run the action.
            if (args.PropertyName == propName) { action.Invoke(); }
        };
    }

    public static void OnDangerousPropertyChanged<T>(this T obj, Expression<Func<T, object>> expression, Action action) where T : INotifyPropertyChanged
    {
        string propName = ExpressionUtilities.PropertyToString(expression);
        obj.OnPropertyChanged(propName, action);
    }
}

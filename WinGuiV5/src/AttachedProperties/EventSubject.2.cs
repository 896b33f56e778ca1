/*
 * Pushes control state into an IObserver supplied through XAML. A TextBox sends its text on each
 * text change; for a ZenlavoSearchBox, its inner ContentTextBox is used instead. A ToggleButton
 * sends its checked state on each check or uncheck. The change callbacks wire a control only on
 * the first non-null assignment. The actual Rx subscription is created when the control loads,
 * disposed on unload, and created again on the next load.
 */
using System;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WinGuiV5.Controls;

namespace WinGuiV5.AttachedProperties
{
    internal class EventSubject
    {
        public static readonly DependencyProperty TextChangedObserverProperty = DependencyProperty.RegisterAttached(
            "TextChangedObserver",
            typeof(IObserver<string>),
            typeof(EventSubject),
            new PropertyMetadata(null, OnTextChangedObserverPropertyChangedCallback)
        );

        private static void OnTextChangedObserverPropertyChangedCallback(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            // Only the first assignment from null wires the control. Later replacements are
            // ignored, so the observer captured below stays in use. Setting the property back to
            // null does not unhook the Loaded and Unloaded handlers.
            if (e.OldValue != null) return;

            TextBox textBox = null;
            // For an ZenlavoSearchBox its inner ContentTextBox is used. Other element types are
            // ignored.
            switch (d)
            {
                case ZenlavoSearchBox searchBox:
                    textBox = searchBox.ContentTextBox;
                    break;
                case TextBox tb:
                    textBox = tb;
                    break;
            }

            if (textBox == null) return;

            // At this point the getter returns the new value, which is then captured by the
            // lambdas below.
            var observer = GetTextChangedObserver(d);
            if (observer == null) return;

            IDisposable subscription = null;

            // The subscription starts on Loaded rather than here, so a control that is loaded,
            // unloaded and loaded again resumes sending text. Each TextChanged sends the whole
            // current Text, not only the change.
            textBox.Loaded += (_, __) =>
                subscription = Observable
                    .FromEventPattern<TextChangedEventHandler, TextChangedEventArgs>(
                        h => textBox.TextChanged += h, h => textBox.TextChanged -= h)
                    .Select(___ => textBox.Text)
                    .Subscribe(observer);

            // Disposing runs the remove delegate given to FromEventPattern, which detaches
            // TextChanged. The Loaded and Unloaded handlers themselves stay attached.
            textBox.Unloaded += (_, __) =>
                subscription?.Dispose();
        }

        public static void SetTextChangedObserver(DependencyObject element, IObserver<string> value)
        {
            element.SetValue(TextChangedObserverProperty, value);
        }

        public static IObserver<string> GetTextChangedObserver(DependencyObject element)
        {
            return (IObserver<string>)element.GetValue(TextChangedObserverProperty);
        }

        public static readonly DependencyProperty CheckChangedObserverProperty = DependencyProperty.RegisterAttached(
            "CheckChangedObserver",
            typeof(IObserver<bool>),
            typeof(EventSubject),
            new PropertyMetadata(null, OnCheckChangedObserverPropertyChangedCallback)
        );

        private static void OnCheckChangedObserverPropertyChangedCallback(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            // Same first-assignment rule as the text observer: a later replacement or clearing of
            // the observer is ignored.
            if (e.OldValue != null) return;
            if (!(d is ToggleButton toggleButton)) return;

            var observer = GetCheckChangedObserver(d);
            if (observer == null) return;

            IDisposable subscription = null;

            // Checked and Unchecked share one handler, so the observer gets true after Checked and
            // false after Unchecked. GetValueOrDefault turns a null IsChecked into false.
            toggleButton.Loaded += (_, __) =>
                subscription = Observable
                    .FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
                        h =>
                        {
                            toggleButton.Checked += h;
                            toggleButton.Unchecked += h;
                        }, h =>
                        {
                            toggleButton.Checked -= h;
                            toggleButton.Unchecked -= h;
                        })
                    .Select(___ => toggleButton.IsChecked.GetValueOrDefault())
                    .Subscribe(observer);

            // Disposing detaches both Checked and Unchecked through the remove delegate; a later
            // Loaded subscribes again.
            toggleButton.Unloaded += (_, __) => subscription?.Dispose();
        }

        public static void SetCheckChangedObserver(DependencyObject element, IObserver<bool> value)
        {
            element.SetValue(CheckChangedObserverProperty, value);
        }

        public static IObserver<bool> GetCheckChangedObserver(DependencyObject element)
        {
            return (IObserver<bool>)element.GetValue(CheckChangedObserverProperty);
        }
    }
}

/*
 * Turns a text box's text changes or a toggle button's check changes into an Rx stream that is
 * pushed into an observer given through an attached property. Setting the observer hooks the
 * element's Loaded and Unloaded events. Each load subscribes the observer to the event stream, and
 * each unload disposes that subscription, so an element that is unloaded and loaded again keeps
 * feeding the observer. A ZenlavoSearchBox is observed through its inner ContentTextBox.
 */
using System;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WinGuiV5.Controls;

namespace WinGuiV5.AttachedProperties
{
    class EventSubject
    {
        public static readonly DependencyProperty TextChangedObserverProperty =
            DependencyProperty.RegisterAttached("TextChangedObserver", typeof(IObserver<string>), typeof(EventSubject),
            new PropertyMetadata(null, OnTextChangedObserverPropertyChangedCallback));

        private static void OnTextChangedObserverPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only the first assignment, from null to an observer, wires events; any later change
            // returns here.
            if (e.OldValue != null)
            {
                return;
            }

            TextBox textBox = null;
            if (d is ZenlavoSearchBox tsb)
            {
                textBox = tsb.ContentTextBox;
            }
            else if (d is TextBox tb)
            {
                textBox = tb;
            }

            if (textBox == null) return;

            var observer = GetTextChangedObserver(d);
            if (observer is null) return;

            // Shared by the Loaded and Unloaded lambdas so that unloading disposes whatever
            // subscription the latest load created.
            IDisposable subscription = null;

            textBox.Loaded += (_, __) =>
            {
                // Each TextChanged emits the box's current Text rather than the event args, so
                // typing 'ab' sends 'a' and then 'ab'.
                subscription = Observable.FromEventPattern<TextChangedEventHandler, TextChangedEventArgs>(
                        h => textBox.TextChanged += h,
                        h => textBox.TextChanged -= h)
                    .Select(_ => textBox.Text)
                    .Subscribe(observer);
            };

            textBox.Unloaded += (_, __) =>
            {
                // Stays null until the first Loaded has run.
                subscription?.Dispose();
            };
        }

        public static void SetTextChangedObserver(DependencyObject element, IObserver<string> value)
        {
            element.SetValue(TextChangedObserverProperty, value);
        }

        public static IObserver<string> GetTextChangedObserver(DependencyObject element)
        {
            return (IObserver<string>)element.GetValue(TextChangedObserverProperty);
        }

        public static readonly DependencyProperty CheckChangedObserverProperty =
            DependencyProperty.RegisterAttached("CheckChangedObserver", typeof(IObserver<bool>), typeof(EventSubject),
            new PropertyMetadata(null, OnCheckChangedObserverPropertyChangedCallback));

        private static void OnCheckChangedObserverPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The same one-time wiring rule as the text observer applies here.
            if (e.OldValue != null)
            {
                return;
            }

            if (d is not ToggleButton toggleButton)
            {
                return;
            }

            var observer = GetCheckChangedObserver(d);
            if (observer is null) return;

            IDisposable subscription = null;

            toggleButton.Loaded += (_, __) =>
            {
                // Checked and Unchecked feed one stream; the Indeterminate event isn't hooked, so
                // moving to the third state emits nothing.
                subscription = Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
                        h =>
                        {
                            toggleButton.Checked += h;
                            toggleButton.Unchecked += h;
                        },
                        h =>
                        {
                            toggleButton.Checked -= h;
                            toggleButton.Unchecked -= h;
                        })
                    .Select(_ => toggleButton.IsChecked ?? false) // convert nullable to bool
                    .Subscribe(observer);
            };

            toggleButton.Unloaded += (_, __) =>
            {
                subscription?.Dispose();
            };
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

/*
 * Declares attached properties that a toggle switch style reads for its on and off texts, toggle
 * width and brushes, each with a static Get and Set accessor. Every default is built once, when
 * the class is first used. The texts come from the localized resources at that moment, and the
 * border brush is looked up by key in Application.Current.Resources, so an application object must
 * exist by then.
 */
using System.Windows;
using System.Windows.Media;
using WinGuiV5.Properties;

namespace WinGuiV5.Styles
{
    public class SwitchCheckboxDependencies
    {
        /// <summary>
        /// Read from Resources once; a later change of UI culture does not update the default for
        /// elements that never set the property.
        /// </summary>
        public static readonly DependencyProperty CheckedTextProperty =
            DependencyProperty.RegisterAttached("CheckedText", typeof(string),
                typeof(SwitchCheckboxDependencies),
                new FrameworkPropertyMetadata(Resources.SyncToggle_ON));

        public static readonly DependencyProperty UncheckedTextProperty =
            DependencyProperty.RegisterAttached("UncheckedText", typeof(string),
                typeof(SwitchCheckboxDependencies),
                new FrameworkPropertyMetadata(Resources.SyncToggle_OFF));

        /// <summary>
        /// Default width of 12 device-independent units.
        /// </summary>
        public static readonly DependencyProperty ToggleWidthProperty =
            DependencyProperty.RegisterAttached("ToggleWidth", typeof(double),
                typeof(SwitchCheckboxDependencies),
                new FrameworkPropertyMetadata(12.0));

        /// <summary>
        /// Evaluated during type initialization. If Application.Current is null then, the type
        /// fails to initialize. The brush found is a snapshot, so replacing that resource entry
        /// later does not change this default.
        /// </summary>
        public static readonly DependencyProperty BorderBrushProperty =
            DependencyProperty.RegisterAttached("BorderBrush", typeof(Brush),
                typeof(SwitchCheckboxDependencies),
                new PropertyMetadata(Application.Current.Resources["ZenlavoGray_dynamic"]));
        
        public static readonly DependencyProperty InnerBorderBrushProperty =
            DependencyProperty.RegisterAttached("InnerBorderBrush", typeof(Brush),
                typeof(SwitchCheckboxDependencies), new PropertyMetadata(Brushes.Transparent));

        public static readonly DependencyProperty CheckedForegroundProperty =
            DependencyProperty.RegisterAttached("CheckedForeground", typeof(Brush),
                typeof(SwitchCheckboxDependencies), new PropertyMetadata(Brushes.White));

        public static readonly DependencyProperty UncheckedForegroundProperty =
            DependencyProperty.RegisterAttached("UncheckedForeground", typeof(Brush),
                typeof(SwitchCheckboxDependencies),
                new PropertyMetadata(Brushes.Gray));

        /// <summary>
        /// One brush instance serves as the default for every element that does not set its own.
        /// The gradient runs from top to bottom, and the two stops at offset 0.5 make a hard edge
        /// at mid-height instead of a blend.
        /// </summary>
        public static readonly DependencyProperty CheckedBackgroundProperty =
            DependencyProperty.RegisterAttached("CheckedBackground", typeof(Brush),
                typeof(SwitchCheckboxDependencies),
                new PropertyMetadata(new LinearGradientBrush
                {
                    EndPoint = new Point(0, 1),
                    StartPoint = new Point(0, 0),
                    GradientStops = new GradientStopCollection
                    {
                        new GradientStop(Color.FromRgb(0,96,182), 0),
                        new GradientStop(Color.FromRgb(0,116,224), 0.1),
                        new GradientStop(Color.FromRgb(0,123,237), 0.5),
                        new GradientStop(Color.FromRgb(0,131,251), 0.5),
                        new GradientStop(Color.FromRgb(0,132,255), 1)
                    }
                }));

        /// <summary>
        /// Same stop layout as the checked gradient, with each stop lighter than the one before it.
        /// </summary>
        public static readonly DependencyProperty UncheckedBackgroundProperty =
            DependencyProperty.RegisterAttached("UncheckedBackground", typeof(Brush),
                typeof(SwitchCheckboxDependencies),
                new PropertyMetadata(new LinearGradientBrush
                {
                    EndPoint = new Point(0, 1),
                    StartPoint = new Point(0, 0),
                    GradientStops = new GradientStopCollection()
                    {
                        new GradientStop(Color.FromRgb(181,181,181), 0),
                        new GradientStop(Color.FromRgb(222,222,222), 0.1),
                        new GradientStop(Color.FromRgb(238,238,238), 0.5),
                        new GradientStop(Color.FromRgb(250,250,250), 0.5),
                        new GradientStop(Color.FromRgb(254,254,254), 1)
                    }
                }));

        public static readonly DependencyProperty ToggleBackgroundProperty =
            DependencyProperty.RegisterAttached("ToggleBackground", typeof(Brush),
                typeof(SwitchCheckboxDependencies),
                new PropertyMetadata(new SolidColorBrush
                {
                    Color = Colors.White
                }));

        /// <summary>
        /// These Set and Get pairs, named after the registered names, let XAML set the values with
        /// attached syntax such as SwitchCheckboxDependencies.CheckedText.
        /// </summary>
        public static void SetCheckedText(UIElement element, string value)
        {
            element.SetValue(CheckedTextProperty, value);
        }

        public static string GetCheckedText(UIElement element)
        {
            return (string) element.GetValue(CheckedTextProperty);
        }

        public static void SetUncheckedText(UIElement element, string value)
        {
            element.SetValue(UncheckedTextProperty, value);
        }

        public static string GetUncheckedText(UIElement element)
        {
            return (string) element.GetValue(UncheckedTextProperty);
        }

        public static void SetToggleWidth(UIElement element, double value)
        {
            element.SetValue(ToggleWidthProperty, value);
        }

        public static double GetToggleWidth(UIElement element)
        {
            return (double) element.GetValue(ToggleWidthProperty);
        }

        public static void SetBorderBrush(UIElement element, Brush value)
        {
            element.SetValue(BorderBrushProperty, value);
        }

        public static Brush GetBorderBrush(UIElement element)
        {
            return (Brush) element.GetValue(BorderBrushProperty);
        }

        public static void SetInnerBorderBrush(UIElement element, Brush value)
        {
            element.SetValue(InnerBorderBrushProperty, value);
        }

        public static Brush GetInnerBorderBrush(UIElement element)
        {
            return (Brush) element.GetValue(InnerBorderBrushProperty);
        }
        public static void SetCheckedForeground(UIElement element, Brush value)
        {
            element.SetValue(CheckedForegroundProperty, value);
        }

        public static Brush GetCheckedForeground(UIElement element)
        {
            return (Brush) element.GetValue(CheckedForegroundProperty);
        }

        public static void SetUncheckedForeground(UIElement element, Brush value)
        {
            element.SetValue(UncheckedForegroundProperty, value);
        }

        public static Brush GetUncheckedForeground(UIElement element)
        {
            return (Brush) element.GetValue(UncheckedForegroundProperty);
        }

        public static void SetCheckedBackground(UIElement element, Brush value)
        {
            element.SetValue(CheckedBackgroundProperty, value);
        }

        public static Brush GetCheckedBackground(UIElement element)
        {
            return (Brush) element.GetValue(CheckedBackgroundProperty);
        }

        public static void SetUncheckedBackground(UIElement element, Brush value)
        {
            element.SetValue(UncheckedBackgroundProperty, value);
        }

        public static Brush GetUncheckedBackground(UIElement element)
        {
            return (Brush) element.GetValue(UncheckedBackgroundProperty);
        }

        public static void SetToggleBackground(UIElement element, Brush value)
        {
            // Unlike the other setters, uses SetCurrentValue, which changes the effective value
            // without changing its value source, so a binding on the property stays in place.
            element.SetCurrentValue(ToggleBackgroundProperty, value);
        }

        public static Brush GetToggleBackground(UIElement element)
        {
            return (Brush) element.GetValue(ToggleBackgroundProperty);
        }
    }
}

/*
 * Registers attached properties that describe how a switch-style checkbox looks in each state: the
 * on and off text, the toggle width, border brushes, and foreground and background brushes for
 * checked and unchecked, plus the toggle's own brush. Each property has a static Get and Set pair
 * for XAML's attached syntax. Every default is built once, when the class's static fields
 * initialize. All elements that leave a property unset therefore share the same default object.
 */
using System.Windows;
using System.Windows.Media;
using WinGuiV5.Properties;

namespace WinGuiV5.Styles
{
    public class SwitchCheckboxDependencies
    {
        #region Dependency properties

        /// <summary>
        /// The default is read from Resources.SyncToggle_ON once, at static initialization; a later
        /// change to that resource value does not reach this default.
        /// </summary>
        public static readonly DependencyProperty CheckedTextProperty =
            DependencyProperty.RegisterAttached("CheckedText", typeof(string), typeof(SwitchCheckboxDependencies),
                new FrameworkPropertyMetadata(Resources.SyncToggle_ON));

        public static readonly DependencyProperty UncheckedTextProperty =
            DependencyProperty.RegisterAttached("UncheckedText", typeof(string), typeof(SwitchCheckboxDependencies),
                new FrameworkPropertyMetadata(Resources.SyncToggle_OFF));

        /// <summary>
        /// GetToggleWidth returns 12.0 for any element that never sets the property.
        /// </summary>
        public static readonly DependencyProperty ToggleWidthProperty =
            DependencyProperty.RegisterAttached("ToggleWidth", typeof (double), typeof (SwitchCheckboxDependencies),
                new FrameworkPropertyMetadata(12.0));

        /// <summary>
        /// Application.Current must exist, and its resources must be loaded, before this class is
        /// first touched. The lookup runs once at type initialization: a missing key makes the
        /// default null, and a null Application.Current makes initialization throw. Later
        /// replacement of that resource entry is not picked up.
        /// </summary>
        public static readonly DependencyProperty BorderBrushProperty =
            DependencyProperty.RegisterAttached("BorderBrush", typeof(Brush), typeof(SwitchCheckboxDependencies),
                new PropertyMetadata(Application.Current.Resources["ZenlavoGray_dynamic"]));

        public static readonly DependencyProperty InnerBorderBrushProperty =
            DependencyProperty.RegisterAttached("InnerBorderBrush", typeof(Brush), typeof(SwitchCheckboxDependencies),
                new PropertyMetadata(Brushes.Transparent));

        /// <summary>
        /// Foreground defaults are white when checked and gray when unchecked; the static Brushes
        /// instances are frozen, so one instance can serve as the default for every element.
        /// </summary>
        public static readonly DependencyProperty CheckedForegroundProperty =
            DependencyProperty.RegisterAttached("CheckedForeground", typeof(Brush),
                typeof(SwitchCheckboxDependencies), new PropertyMetadata(Brushes.White));

        public static readonly DependencyProperty UncheckedForegroundProperty =
            DependencyProperty.RegisterAttached("UncheckedForeground", typeof(Brush),
                typeof(SwitchCheckboxDependencies), new PropertyMetadata(Brushes.Gray));

        /// <summary>
        /// The gradient runs top to bottom in relative coordinates, from StartPoint 0,0 to EndPoint
        /// 0,1. The two stops at offset 0.5 have different colors, so there is a hard step at the
        /// midline instead of a smooth blend.
        /// </summary>
        public static readonly DependencyProperty CheckedBackgroundProperty =
            DependencyProperty.RegisterAttached("CheckedBackground", typeof(Brush), typeof(SwitchCheckboxDependencies),
                new PropertyMetadata(new LinearGradientBrush
                {
                    EndPoint = new Point(0, 1),
                    StartPoint = new Point(0, 0),
                    GradientStops = new GradientStopCollection
                    {
                        new GradientStop(Color.FromRgb(0, 96, 182), 0.0),
                        new GradientStop(Color.FromRgb(0, 116, 224), 0.1),
                        new GradientStop(Color.FromRgb(0, 123, 237), 0.5),
                        new GradientStop(Color.FromRgb(0, 131, 251), 0.5),
                        new GradientStop(Color.FromRgb(0, 132, 255), 1.0)
                    }
                }));

        /// <summary>
        /// Same layout as the checked brush but in grays, again with a hard step at offset 0.5;
        /// this single instance is the shared default for every element that sets no brush of its
        /// own.
        /// </summary>
        public static readonly DependencyProperty UncheckedBackgroundProperty =
            DependencyProperty.RegisterAttached("UncheckedBackground", typeof(Brush), typeof(SwitchCheckboxDependencies),
                new PropertyMetadata(new LinearGradientBrush
                {
                    EndPoint = new Point(0, 1),
                    StartPoint = new Point(0, 0),
                    GradientStops = new GradientStopCollection
                    {
                        new GradientStop(Color.FromRgb(181, 181, 181), 0.0),
                        new GradientStop(Color.FromRgb(222, 222, 222), 0.1),
                        new GradientStop(Color.FromRgb(238, 238, 238), 0.5),
                        new GradientStop(Color.FromRgb(250, 250, 250), 0.5),
                        new GradientStop(Color.FromRgb(254, 254, 254), 1.0)
                    }
                }));

        /// <summary>
        /// Unlike the other brush defaults, this is a newly created SolidColorBrush rather than the
        /// frozen Brushes.White, though it paints the same color.
        /// </summary>
        public static readonly DependencyProperty ToggleBackgroundProperty =
            DependencyProperty.RegisterAttached("ToggleBackground", typeof(Brush), typeof(SwitchCheckboxDependencies),
                new PropertyMetadata(new SolidColorBrush
                {
                    Color = Colors.White
                }));
        #endregion


        #region CheckedText accessors

        /// <summary>
        /// SetValue stores a local value, which takes precedence over style and template setters;
        /// every setter here but SetToggleBackground works this way.
        /// </summary>
        public static void SetCheckedText(UIElement element, string value)
        {
            element.SetValue(CheckedTextProperty, value);
        }

        /// <summary>
        /// With no local value, GetValue falls back to a style value or the metadata default, which
        /// is the resource text captured at initialization.
        /// </summary>
        public static string GetCheckedText(UIElement element)
        {
            return (string)element.GetValue(CheckedTextProperty);
        }

        #endregion


        #region UncheckedText accessors

        public static void SetUncheckedText(UIElement element, string value)
        {
            element.SetValue(UncheckedTextProperty, value);
        }

        public static string GetUncheckedText(UIElement element)
        {
            return (string)element.GetValue(UncheckedTextProperty);
        }

        #endregion

        #region ToggleWidth accessors

        public static void SetToggleWidth(UIElement element, double value)
        {
            element.SetValue(ToggleWidthProperty, value);
        }

        /// <summary>
        /// The unboxing cast matches the registered type, since WPF rejects any value that is not a
        /// double when it is set.
        /// </summary>
        public static double GetToggleWidth(UIElement element)
        {
            return (double)element.GetValue(ToggleWidthProperty);
        }

        #endregion

        #region BorderBrush accessors

        public static void SetBorderBrush(UIElement element, Brush value)
        {
            element.SetValue(BorderBrushProperty, value);
        }

        /// <summary>
        /// With nothing set, this returns the resource brush captured at initialization, which is
        /// null if the key was missing then.
        /// </summary>
        public static Brush GetBorderBrush(UIElement element)
        {
            return (Brush)element.GetValue(BorderBrushProperty);
        }

        #endregion

        #region InnerBorderBrush accessors

        public static void SetInnerBorderBrush(UIElement element, Brush value)
        {
            element.SetValue(InnerBorderBrushProperty, value);
        }

        public static Brush GetInnerBorderBrush(UIElement element)
        {
            return (Brush)element.GetValue(InnerBorderBrushProperty);
        }

        #endregion

        #region CheckedForeground accessors

        public static void SetCheckedForeground(UIElement element, Brush value)
        {
            element.SetValue(CheckedForegroundProperty, value);
        }

        public static Brush GetCheckedForeground(UIElement element)
        {
            return (Brush)element.GetValue(CheckedForegroundProperty);
        }

        #endregion

        #region UncheckedForeground accesors

        public static void SetUncheckedForeground(UIElement element, Brush value)
        {
            element.SetValue(UncheckedForegroundProperty, value);
        }

        public static Brush GetUncheckedForeground(UIElement element)
        {
            return (Brush)element.GetValue(UncheckedForegroundProperty);
        }

        #endregion

        #region CheckedBackground accessors

        public static void SetCheckedBackground(UIElement element, Brush value)
        {
            element.SetValue(CheckedBackgroundProperty, value);
        }

        public static Brush GetCheckedBackground(UIElement element)
        {
            return (Brush)element.GetValue(CheckedBackgroundProperty);
        }

        #endregion

        #region UncheckedBackground accessors

        public static void SetUncheckedBackground(UIElement element, Brush value)
        {
            element.SetValue(UncheckedBackgroundProperty, value);
        }

        public static Brush GetUncheckedBackground(UIElement element)
        {
            return (Brush)element.GetValue(UncheckedBackgroundProperty);
        }

        #endregion

        #region ToggleBackground accessors

        /// <summary>
        /// SetCurrentValue is used here, unlike the other setters. The new brush becomes the
        /// effective value without displacing a binding or style setter that already supplies
        /// ToggleBackground.
        /// </summary>
        public static void SetToggleBackground(UIElement element, Brush value)
        {
            element.SetCurrentValue(ToggleBackgroundProperty, value);
        }

        /// <summary>
        /// Returns the effective value, whether it came from SetToggleBackground, a binding, a
        /// style or the white default.
        /// </summary>
        public static Brush GetToggleBackground(UIElement element)
        {
            return (Brush)element.GetValue(ToggleBackgroundProperty);
        }

        #endregion
    }
}

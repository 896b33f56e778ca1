/*
 * Registers two attached double properties, X and Y, each defaulting to 0.0. The static Get and
 * Set pairs are the accessors XAML uses to read and write them on any UIElement.
 */
using System.Windows;
using WinGuiV5.Properties;

namespace WinGuiV5.Styles
{
    public class AnimationVariables
    {
        public static readonly DependencyProperty XProperty =
            DependencyProperty.RegisterAttached("X", typeof(double), typeof(AnimationVariables),
                new FrameworkPropertyMetadata(0.0));


        public static readonly DependencyProperty YProperty =
            DependencyProperty.RegisterAttached("Y", typeof(double), typeof(AnimationVariables),
                new FrameworkPropertyMetadata(0.0));

        /// <summary>
        /// SetCurrentValue changes the effective value but keeps the value source, so a binding,
        /// style setter or animation already driving X is not replaced by this call; SetY behaves
        /// the same way.
        /// </summary>
        public static void SetX(UIElement element, double value)
        {
            element.SetCurrentValue(AnimationVariables.XProperty, value);
        }

        public static double GetX(UIElement element)
        {
            return (double)element.GetValue(AnimationVariables.XProperty);
        }

        public static void SetY(UIElement element, double value)
        {
            element.SetCurrentValue(AnimationVariables.YProperty, value);
        }

        public static double GetY(UIElement element)
        {
            return (double)element.GetValue(AnimationVariables.YProperty);
        }
    }
}

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WinGuiV5.Utilities.AttachedBehaviors
{
    /// <summary>
    /// Smooth scrolling of a ScrollViewer: its VerticalOffset cannot be animated, so an attached
    /// property is animated and forwards each value to ScrollToVerticalOffset.
    /// </summary>
    public static class ScrollAnimationBehavior
    {
        public static readonly DependencyProperty VerticalOffsetProperty =
            DependencyProperty.RegisterAttached("VerticalOffset", typeof(double), typeof(ScrollAnimationBehavior),
                new UIPropertyMetadata(0.0, OnVerticalOffsetChanged));

        public static double GetVerticalOffset(DependencyObject target) => (double)target.GetValue(VerticalOffsetProperty);

        public static void SetVerticalOffset(DependencyObject target, double value) => target.SetValue(VerticalOffsetProperty, value);

        private static void OnVerticalOffsetChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            (target as ScrollViewer)?.ScrollToVerticalOffset((double)e.NewValue);
        }

        /// <summary>
        /// Scrolls from the current offset to the given one.
        /// </summary>
        public static void AnimateScroll(ScrollViewer scrollViewer, double toValue)
        {
            var animation = new DoubleAnimation
            {
                From = scrollViewer.VerticalOffset,
                To = toValue,
                Duration = new Duration(TimeSpan.FromMilliseconds(300)),
                EasingFunction = new CubicEase { EasingMode = EasingMode.EaseOut }
            };
            scrollViewer.BeginAnimation(VerticalOffsetProperty, animation);
        }
    }
}

/*
 * Turns logical widths into thicknesses and doubles that are rounded to whole scaled units and
 * then divided by ContextEnvironment.GetDpiX(). Every property recomputes its value from
 * ContextEnvironment on each access, so a DPI change shows up on the next read. The two share
 * margins and the all-zero thickness are fixed values that do not scale.
 */
namespace WinGuiV5.Styles
{
    using System;
    using System.Windows;
    using WinGuiV5.Utilities;

    internal class DpiDependentThicknessConsts
    {
        public static Thickness DpiIndependentOne => new Thickness(Val());

        public static Thickness DpiIndependentHalf => new Thickness(Val(0.5));

        public static Thickness DpiIndependentFive => new Thickness(Val() * 5);

        public static double DpiIndependentOneD => Val();

        public static double DpiIndependentHalfD => Val(0.5);

        public static double DpiIndependentZeroD => Val(0);

        public static double DpiIndependentTwoD => Val() * 2;

        public static double DpiIndependentOneAndHalfD => Val(1.5);

        /// <summary>
        /// Rounds width times the DPI percent to a whole number, divides that by GetDpiX(), and
        /// adds a tiny epsilon.
        /// </summary>
        private static double Val(double width = 1)
        {
            return GetDpiThickness(width) / ContextEnvironment.GetDpiX() + 0.000000001;
        }

        private static double GetDpiThickness(double width = 1)
        {
            // Math.Round uses banker's rounding by default, so an exact 1.5 would go to 2 but an
            // exact 2.5 would go to 2. The added 1e-9 pushes such midpoints upward: at 250
            // percent, width 1 gives 2.5 plus epsilon, which rounds to 3.
            return Math.Round(((width * ContextEnvironment.GetDpiPercent()) / 100) + 0.000000001, 0);
        }

        public static Thickness DpiIndependentOneZeroOneOne => new Thickness(Val(), 0, Val(), Val());

        public static Thickness DpiIndependentZeroMinusoneZeroZero => new Thickness(0, -1 * Val(), 0, 0);

        public static Thickness DpiIndependentZeroOneZeroZero => new Thickness(0, 1 * Val(), 0, 0);

        public static Thickness DpiIndependentZeroZeroZeroOne => new Thickness(0, 0, 0, 1 * Val());

        public static Thickness DpiIndependentZeroZeroZeroZero => new Thickness(0, 0, 0, 0);

        /// <summary>
        /// Unlike the others, this multiplies by GetDpiX() instead of going through Val.
        /// </summary>
        public static Thickness DpiMultipliedZeroZeroZeroMinusone => new Thickness(0, 0, 0, -1 * ContextEnvironment.GetDpiX());

        public static Thickness DpiIndependentMarginShareDefault => new Thickness(0, 0, 50, 0);

        public static Thickness DpiIndependentMarginShareHasIssues => new Thickness(0, 0, 90, 0);

        public static double GetDpiIndependentValue(double width)
        {
            return Val(width);
        }
    }
}

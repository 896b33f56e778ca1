/*
 * Supplies thickness and double values, recomputed on every access, that snap a nominal width to
 * whole device pixels at the current DPI percent and convert back by dividing by
 * ContextEnvironment.GetDpiX.
 */
using System.Windows;
using WinGuiV5.Utilities;

namespace WinGuiV5.Styles
{
    internal class DpiDependentThicknessConsts
    {
        public static Thickness DpiIndependentOne => new Thickness(Val());
        public static Thickness DpiIndependentHalf => new Thickness(Val(0.5));
        public static Thickness DpiIndependentFive => new Thickness(Val() * 5);
        public static Thickness DpiIndependentOneAndHalf => new Thickness(Val() * 1.5);
        public static double DpiIndependentOneD => Val();
        public static double DpiIndependentHalfD => Val(0.5);
        public static double DpiIndependentZeroD => Val(0.0);
        public static double DpiIndependentTwoD => Val() * 2;
        public static double DpiIndependentOneAndHalfD => Val(1.5);
        
        /// <summary>
        /// Rounds width × percent / 100 to a whole number and divides by GetDpiX. The 1e-9 inside
        /// the rounding pushes exact halves up past the default to-even rounding, and the final
        /// 1e-9 keeps even Val(0.0) above zero. Example at 100 percent: Val(0.5) rounds 0.500000001
        /// to 1, and Val(1.5) gives 2 over GetDpiX while Val() * 1.5 gives 1.5 over it.
        /// </summary>
        private static double Val(double width = 1.0)
        {
            return GetDpiThickness(width) / ContextEnvironment.GetDpiX() + 0.000000001;
        }

        private static double GetDpiThickness(double width = 1.0)
        {
            return System.Math.Round(width * ContextEnvironment.GetDpiPercent() / 100.0 + 0.000000001, 0);
        }

        public static Thickness DpiIndependentOneZeroOneOne => new Thickness(Val(), 0, Val(), Val());
        public static Thickness DpiIndependentZeroMinusoneZeroZero => new Thickness(0, -1 * Val(), 0, 0);
        public static Thickness DpiIndependentZeroOneZeroZero => new Thickness(0, 1 * Val(), 0, 0);
        public static Thickness DpiIndependentZeroZeroZeroOne => new Thickness(0, 0, 0, 1 * Val());

        public static Thickness DpiIndependentZeroZeroZeroZero => new Thickness(0, 0, 0, 0);
        /// <summary>
        /// Multiplies by GetDpiX instead of dividing, unlike the Val-based values.
        /// </summary>
        public static Thickness DpiMultipliedZeroZeroZeroMinusone => new Thickness(0, 0, 0, -1 * ContextEnvironment.GetDpiX());
        /// <summary>
        /// These two margins are fixed and do not follow DPI.
        /// </summary>
        public static Thickness DpiIndependentMarginShareDefault => new Thickness(0, 0, 50, 0);
        public static Thickness DpiIndependentMarginShareHasIssues => new Thickness(0, 0, 90, 0);
        public static Thickness DpiIndependentExceptRight => new Thickness(Val(), Val(), 0, Val());
        
        public static double GetDpiIndependentValue(double width) => Val(width);
    }
}

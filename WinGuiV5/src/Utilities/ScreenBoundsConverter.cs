using System.Windows;
using System.Windows.Media;

namespace WinGuiV5.Utilities
{
    /// <summary>
    /// Converts screen rectangles in device pixels (System.Windows.Forms.Screen) to the WPF units
    /// of a visual's window, so they can be compared with Left/Top/Width/Height.
    /// </summary>
    public class ScreenBoundsConverter
    {
        private readonly Matrix transform;

        private ScreenBoundsConverter(Matrix transform)
        {
            this.transform = transform;
        }

        /// <summary>Null while the visual is not shown in a window yet.</summary>
        public static ScreenBoundsConverter Create(Visual visual)
        {
            var source = visual == null ? null : PresentationSource.FromVisual(visual);
            if (source?.CompositionTarget == null)
                return null;
            return new ScreenBoundsConverter(source.CompositionTarget.TransformFromDevice);
        }

        public Rect ConvertBounds(System.Drawing.Rectangle bounds)
        {
            var topLeft = transform.Transform(new Point(bounds.Left, bounds.Top));
            var bottomRight = transform.Transform(new Point(bounds.Right, bounds.Bottom));
            return new Rect(topLeft, bottomRight);
        }
    }
}

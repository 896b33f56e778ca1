/*
 * Draws a progress ring as an elliptical arc that starts at the top and sweeps clockwise in
 * proportion to Value, read as a percentage. The static constructor registers Value so that every
 * change is clamped and triggers a redraw. It also replaces the inherited stroke, fill and
 * thickness defaults. WPF reads DefiningGeometry whenever it needs the shape, and each read
 * rebuilds the arc from the current Value, RenderSize and StrokeThickness.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace WinGuiV5.View.Components
{
    /// <summary>
    /// Round progress bar indicator.
    /// </summary>
    public class CircularProgress : Shape
    {
        /// <summary>
        /// Actual circular progress value.
        /// </summary>
        public static readonly DependencyProperty ValueProperty;
        static private FrameworkPropertyMetadata valueMetadata;

        static CircularProgress()
        {
            // AffectsRender makes each change of Value redraw the arc, and CoerceValue runs on
            // every set before the value is stored.
            valueMetadata = new FrameworkPropertyMetadata(0.0,
                                      FrameworkPropertyMetadataOptions.AffectsRender,
                                      null, CoerceValue);
            ValueProperty = DependencyProperty.Register("Value",
                typeof(double), typeof(CircularProgress), valueMetadata);

            SolidColorBrush aquaBrush = new SolidColorBrush(Color.FromArgb(255, 0, 169, 226)); // AQUA color
            // A frozen brush can be shared safely by every instance that takes this default.
            aquaBrush.Freeze();
            StrokeProperty.OverrideMetadata(typeof(CircularProgress), new FrameworkPropertyMetadata(aquaBrush));
            FillProperty.OverrideMetadata(typeof(CircularProgress), new FrameworkPropertyMetadata(Brushes.Transparent));
            StrokeThicknessProperty.OverrideMetadata(typeof(CircularProgress), new FrameworkPropertyMetadata((double)10));
        }

        /// <inheritdoc />
        /// <summary>
        /// Actual circular progress value as double.
        /// </summary>
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static object CoerceValue(DependencyObject depObj, object baseVal)
        {
            // Clamps to 0..99.999, so 150 becomes 99.999 and -5 becomes 0. At exactly 100 the
            // arc's start and end points would coincide and the ArcTo would draw nothing.
            return Math.Max(Math.Min((double)baseVal, 99.999), 0);
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                const double startAngle = 90;
                // Angles are in degrees, counterclockwise from the positive x axis, so 90 is the
                // top. Value 25 gives endAngle 0 (right side), and Value 50 gives -90 (bottom).
                var endAngle = 90 - (Value / 100) * 360;

                // The stroke is centred on the path, so shrinking the radii by the thickness keeps
                // the whole stroke inside the render bounds. The result is clamped at 0 for
                // controls smaller than the stroke.
                var xsize = Math.Max(0, RenderSize.Width - StrokeThickness);
                var ysize = Math.Max(0, RenderSize.Height - StrokeThickness);
                var xstart = xsize / 2 * Math.Cos(startAngle * Math.PI / 180);
                var ystart = ysize / 2 * Math.Sin(startAngle * Math.PI / 180);
                var xend = xsize / 2 * Math.Cos(endAngle * Math.PI / 180);
                var yend = ysize / 2 * Math.Sin(endAngle * Math.PI / 180);

                var sg = new StreamGeometry();

                using (StreamGeometryContext ctx = sg.Open())
                {
                    // Y is subtracted because screen y grows downward while the angles use
                    // mathematical orientation. The figure is filled but left open.
                    ctx.BeginFigure(new Point(RenderSize.Width / 2 + xstart, RenderSize.Height / 2 - ystart), true, false);

                    ctx.ArcTo(
                        new Point(RenderSize.Width / 2 + xend, RenderSize.Height / 2 - yend),
                        new Size(xsize / 2, ysize / 2),
                        0,
                        startAngle - endAngle > 180,
                        SweepDirection.Clockwise,
                        true,
                        false
                    );
                }

                return sg;
            }
        }
    }
}

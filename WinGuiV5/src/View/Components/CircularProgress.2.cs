/*
 * Draws a progress ring as an open elliptical arc whose sweep follows a percentage in Value. The
 * static constructor registers Value with a coercion that clamps it and with AffectsRender, so
 * each change re-runs DefiningGeometry. It also sets the type's default stroke, transparent fill
 * and stroke thickness. DefiningGeometry turns the coerced Value into an arc that starts at the
 * top and runs clockwise, shrunk by the stroke thickness so the stroke stays inside the render
 * bounds.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace WinGuiV5.View.Components {
    public class CircularProgress : System.Windows.Shapes.Shape {
        private static readonly FrameworkPropertyMetadata valueMetadata;
        public static readonly DependencyProperty ValueProperty;

        static CircularProgress() {
            // CoerceValue runs before a new value is stored. AffectsRender makes every stored
            // change invalidate rendering, so the arc is rebuilt.
            valueMetadata = new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender, null, CoerceValue);
            ValueProperty = DependencyProperty.Register(
                "Value",
                typeof (Double),
                typeof (CircularProgress),
                valueMetadata
                );

            // The brush is frozen so the single default instance is read-only and can be shared by
            // every CircularProgress.
            var strokeBrush = new SolidColorBrush(Color.FromArgb(255, 0, 169, 226));
            strokeBrush.Freeze();
            StrokeProperty.OverrideMetadata(typeof (CircularProgress), new FrameworkPropertyMetadata(strokeBrush));
            FillProperty.OverrideMetadata(typeof (CircularProgress), new FrameworkPropertyMetadata(Brushes.Transparent));
            StrokeThicknessProperty.OverrideMetadata(typeof (CircularProgress), new FrameworkPropertyMetadata(10.0d));
        }

        public double Value {
            get => (double) GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// Clamps into [0, 99.999], so 150 becomes 99.999 and -5 becomes 0. The cap below 100 keeps
        /// the end point apart from the start point, because an arc whose endpoints are the same
        /// point draws nothing.
        /// </summary>
        private static object CoerceValue(DependencyObject depObj, object baseVal) {
            return Math.Max(
                Math.Min((double) baseVal, 99.999),
                0.0
                );
        }

        protected override Geometry DefiningGeometry {
            get {
                // Angles are in degrees, measured counterclockwise from the positive X axis. 90 is
                // the top, because Y is flipped when the points are placed.
                const double startAngle = 90.0d;
                // Value 25 gives 90 - 90 = 0, the rightmost point of the ellipse. Value 50 gives
                // -90, the bottom.
                var endAngle = 90.0d - (Value / 100 * 360);

                // Removing the whole thickness cuts the radius by half a stroke on each side. The
                // size is clamped at 0 when the control is smaller than the stroke.
                var adjustedWidth = Math.Max(0.0, RenderSize.Width - StrokeThickness);
                var adjustedHeight = Math.Max(0.0, RenderSize.Height - StrokeThickness);

                var startX = adjustedWidth / 2.0 * Math.Cos(startAngle * Math.PI / 180.0);
                var startY = adjustedHeight / 2.0 * Math.Sin(startAngle * Math.PI / 180.0);

                var endX = adjustedWidth / 2.0 * Math.Cos(endAngle * Math.PI / 180.0);
                var endY = adjustedHeight / 2.0 * Math.Sin(endAngle * Math.PI / 180.0);

                var streamGeometry = new StreamGeometry();

                using (var context = streamGeometry.Open()) {
                    // Y is subtracted because screen Y grows downward, which puts the start at top
                    // centre. The figure is filled but not closed.
                    context.BeginFigure(new Point(RenderSize.Width / 2.0 + startX, RenderSize.Height / 2.0 - startY), true, false);
                    // The large-arc flag is set once the sweep passes 180 degrees. Value 60 sweeps
                    // 216 degrees and needs the large arc. Clockwise matches the falling angle
                    // once Y is flipped.
                    context
                        .ArcTo(
                            new Point(RenderSize.Width / 2.0 + endX, RenderSize.Height / 2.0 - endY),
                            new Size(adjustedWidth / 2.0, adjustedHeight / 2.0),
                            0.0,
                            startAngle - endAngle > 180.0,
                            SweepDirection.Clockwise,
                            true,
                            false);
                }
                return streamGeometry;
            }
        }
    }
}

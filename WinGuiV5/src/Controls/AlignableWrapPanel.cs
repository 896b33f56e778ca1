/*
 * Lays children out left to right and starts a new line whenever the next child would overflow the
 * width, then aligns each line left, center or right. MeasureOverride and ArrangeOverride apply
 * the same wrapping test. As a result, the lines that arrange positions are the ones whose sizes
 * measure added up. Arrange reads each child's DesiredSize from the measure pass. A child wider
 * than the whole width always gets a line of its own. ArrangeLine places one line's children,
 * given their index range and the line's size.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WinGuiV5.Controls
{
    public class AlignableWrapPanel : Panel
    {
        /// <summary>
        /// Defaults to Left; AffectsArrange re-runs only arrangement on change, since alignment
        /// moves lines without changing their sizes.
        /// </summary>
        public static readonly DependencyProperty HorizontalContentAlignmentProperty =
            DependencyProperty.Register(
                "HorizontalContentAlignment",
                typeof(HorizontalAlignment),
                typeof(AlignableWrapPanel),
                new FrameworkPropertyMetadata
                {
                    DefaultValue = HorizontalAlignment.Left,
                    AffectsArrange = true
                }
            );
        public HorizontalAlignment HorizontalContentAlignment
        {
            get { return (HorizontalAlignment)GetValue(HorizontalContentAlignmentProperty); }
            set { SetValue(HorizontalContentAlignmentProperty, value); }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // size tracks the open line (summed widths, tallest height); lineSize collects the
            // widest finished line and the total height of finished lines.
            Size size = new Size(),
                lineSize = new Size();

            foreach (UIElement child in Children)
            {
                child.Measure(constraint);
                Size childSize = child.DesiredSize;

                // E.g. with width 100 and children 60 then 50, 60 + 50 > 100, so the first line
                // closes at 60 wide and the 50 opens a new one; with an infinite constraint width
                // nothing ever wraps.
                if (size.Width + childSize.Width > constraint.Width)
                {
                    lineSize.Width = Math.Max(size.Width, lineSize.Width);
                    lineSize.Height += size.Height;
                    size = childSize;

                    // An oversized child is closed as a line by itself at once, so the next child
                    // starts on an empty line.
                    if (childSize.Width > constraint.Width)
                    {
                        lineSize.Width = Math.Max(childSize.Width, lineSize.Width);
                        lineSize.Height += childSize.Height;
                        size = new Size();
                    }
                }
                else
                {
                    size.Width += childSize.Width;
                    size.Height = Math.Max(childSize.Height, size.Height);
                }
            }

            // Adds the still-open last line; with no children the result is 0 by 0.
            lineSize.Width = Math.Max(size.Width, lineSize.Width);
            lineSize.Height += size.Height;

            return lineSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // start is the index of the first child on the line being collected.
            int start = 0;
            Size lineSize = new Size();
            double y = 0;

            for (int i = 0; i < Children.Count; i++)
            {
                Size childSize = Children[i].DesiredSize;

                if (lineSize.Width + childSize.Width > arrangeBounds.Width) //next line
                {
                    ArrangeLine(y, lineSize, arrangeBounds.Width, start, i);
                    y += lineSize.Height;
                    lineSize = childSize;

                    // The oversized child is arranged alone over the range [i, i+1), and the next
                    // line begins after it.
                    if (childSize.Width > arrangeBounds.Width)
                    {
                        ArrangeLine(y, childSize, arrangeBounds.Width, i, i + 1);
                        y += childSize.Height;
                        lineSize = new Size();
                        start = i + 1;
                    }
                    else
                        start = i;
                }
                else //continue line
                {
                    lineSize.Width += childSize.Width;
                    lineSize.Height = Math.Max(childSize.Height, lineSize.Height);
                }
            }

            // Skipped when the last child was oversized and already placed, since start then
            // equals Children.Count.
            if (start < Children.Count)
                ArrangeLine(y, lineSize, arrangeBounds.Width, start, Children.Count);

            // Claims the full bounds whatever the content needs.
            return arrangeBounds;
        }

        private void ArrangeLine(double y, Size lineSize, double boundsWidth, int start, int end)
        {
            double x = 0;

            if (HorizontalContentAlignment == HorizontalAlignment.Center)
                x = (boundsWidth - lineSize.Width) / 2;
            else if (HorizontalContentAlignment == HorizontalAlignment.Right)
                x = boundsWidth - lineSize.Width;

            for (int i = start; i < end; i++)
            {
                UIElement child = Children[i];
                // Each child's slot is as tall as the whole line, not its own height.
                Rect rect = new Rect(x, y, child.DesiredSize.Width, lineSize.Height);
                child.Arrange(rect);
                x += child.DesiredSize.Width;
            }
        }
    }
}

/*
 * Lays out children from left to right and wraps to a new line when the next child would exceed
 * the available width. Each line can be aligned left, center or right. MeasureOverride and
 * ArrangeOverride run the same line-breaking pass over each child's DesiredSize, so the arranged
 * lines match the measured size. ArrangeLine then places one line's children, starting at an x
 * offset chosen by HorizontalContentAlignment. A child wider than the available width always gets
 * a line of its own.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;

namespace WinGuiV5.Controls {
    public class AlignableWrapPanel : Panel {

        /// <summary>
        /// Defaults to Left. AffectsArrange re-runs only the arrange pass on a change, since
        /// alignment moves children sideways without changing the measured size.
        /// </summary>
        public static readonly DependencyProperty HorizontalContentAlignmentProperty = DependencyProperty.Register(
            "HorizontalContentAlignment", typeof(HorizontalAlignment), typeof(AlignableWrapPanel),
            new FrameworkPropertyMetadata(HorizontalAlignment.Left, FrameworkPropertyMetadataOptions.AffectsArrange));

        public HorizontalAlignment HorizontalContentAlignment {
            get { return (HorizontalAlignment) GetValue(HorizontalContentAlignmentProperty); }
            set { SetValue(HorizontalContentAlignmentProperty, value); }
        }

        /// <summary>
        /// Each child is measured against the full constraint, not the space left on its line.
        /// Example with width 100 and child widths 40, 50 and 30: 40 and 50 share a 90-wide line,
        /// and 30 starts a second line. The result is 90 wide and as tall as both line heights
        /// added. With an infinite width nothing ever wraps.
        /// </summary>
        protected override Size MeasureOverride(Size constraint) {
            var currentLineSize = new Size();
            var panelSize = new Size();
            foreach (UIElement child in Children) {
                 child.Measure(constraint);
                var childSize = child.DesiredSize;
                if (currentLineSize.Width + childSize.Width > constraint.Width) {
                    // went to far
                    //switch to a new line
                    panelSize.Width = Math.Max(currentLineSize.Width, panelSize.Width);
                    // An oversized first child also comes here, and the empty open line adds zero
                    // height.
                    panelSize.Height += currentLineSize.Height;
                    currentLineSize = childSize;
                    if (childSize.Width > constraint.Width) {
                        //if the element is wider then the constraint - give it a separate line
                        panelSize.Width = Math.Max(childSize.Width, panelSize.Width);
                        panelSize.Height += childSize.Height;
                        currentLineSize = new Size();
                    }
                }
                else {
                    //continue to accumulate a line
                    currentLineSize.Width += childSize.Width;
                    currentLineSize.Height = Math.Max(childSize.Height, currentLineSize.Height);
                }
            }

            // Folds the last open line into the total. That line is empty if the final child took
            // a line of its own.
            panelSize.Width = Math.Max(currentLineSize.Width, panelSize.Width);
            panelSize.Height += currentLineSize.Height;
            return panelSize;
        }

        /// <summary>
        /// Must break lines exactly as MeasureOverride did, using the DesiredSize values from that
        /// pass. firstInLine is the index in Children where the pending line starts. Returns all of
        /// arrangeBounds as the panel's size.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeBounds) {
            var firstInLine = 0;
            var currentLineSize = new Size();
            var accumulatedHeight = 0D;
            var 
             elements = Children;


            for (var i = 0; i < elements.Count; i++) {
                var sz = elements[i].DesiredSize;

                if (currentLineSize.Width + sz.Width > arrangeBounds.Width) {
                    // Need a new line;
                    ArrangeLine(accumulatedHeight, currentLineSize, arrangeBounds.Width, firstInLine, i);
                    accumulatedHeight += currentLineSize.Height;
                    currentLineSize = sz;
                    firstInLine = i;
                    if (sz.Width > arrangeBounds.Width) {
                        // The element is wider than the constraint - give it a separate line.                    
                        ArrangeLine(accumulatedHeight, sz, arrangeBounds.Width, i, i + 1);
                        accumulatedHeight += sz.Height;
                        currentLineSize = new Size();
                        firstInLine = i + 1;
                    }
                }
                else {
                    // Continue to accumulate a line
                    currentLineSize.Width += sz.Width;
                    currentLineSize.Height = Math.Max(sz.Height, currentLineSize.Height);
                }
            }

            // Skipped when the last child went on its own line and nothing is pending.
            if (firstInLine < elements.Count)
                ArrangeLine(accumulatedHeight, currentLineSize, arrangeBounds.Width, firstInLine, elements.Count);

            return arrangeBounds;
        }

        /// <summary>
        /// Left alignment keeps x at 0. With boundsWidth 100 and a 90-wide line, Center starts at 5
        /// and Right at 10, and an oversized line gets a negative start. Each child is given its
        /// own width but the whole line's height, so a shorter child's own VerticalAlignment
        /// decides where it sits within the line.
        /// </summary>
        void ArrangeLine(double y, Size lineSize, double boundsWidth, int start, int end) {
            double x = 0;

            if (HorizontalContentAlignment == HorizontalAlignment.Center) {
                x = (boundsWidth - lineSize.Width) / 2;
            }
            else if (HorizontalContentAlignment == HorizontalAlignment.Right) {
                x = (boundsWidth - lineSize.Width);
            }

            var children = Children;

            for (var i = start; i < end; i++) {
                var child = children[i];
               var bounds = new Rect(x, y, child.DesiredSize.Width, lineSize.Height);
                child.Arrange(bounds);
                x += child.DesiredSize.Width;
            }
        }
    }
}

/*
 * ListView whose items defer selection on an already selected item until mouse-up, so a
 * press-and-drag on a selection leaves it intact while a click still selects. It also provides a
 * depth-first search of its visual tree for the first ScrollViewer.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Enhances the standard <see cref="ListView"/>:
    /// <para></para>
    /// 1) Deferred selection on mouse-up (i.e. click: select on mouse-up; mousedown+drag: no change)
    /// </summary>
    public class ListViewEx : ListView
    {
        /// <summary>
        /// Container returned by GetContainerForItemOverride, so every item in the list uses this
        /// deferred-selection logic.
        /// </summary>
        private class ListViewItemEx : ListViewItem
        {
            private bool deferSelection;

            protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
            {
                // A single press on an already selected item skips the base handler, which would
                // otherwise reset a multi-item selection at once. Double clicks and unselected
                // items are handled at once.
                if (e.ClickCount == 1 && IsSelected)
                {
                    deferSelection = true;
                }
                else
                {
                    base.OnMouseLeftButtonDown(e);
                }
            }

            protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
            {
                if (deferSelection)
                {
                    try
                    {
                        // Replays the skipped mouse-down at release time. finally clears the flag
                        // even if the base call throws.
                        base.OnMouseLeftButtonDown(e);
                    }
                    finally
                    {
                        deferSelection = false;
                    }
                }

                base.OnMouseLeftButtonUp(e);
            }

            /// <summary>
            /// Leaving the item, such as during a drag, cancels the pending selection, so the later
            /// mouse-up changes nothing.
            /// </summary>
            protected override void OnMouseLeave(MouseEventArgs e)
            {
                deferSelection = false;
                base.OnMouseLeave(e);
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ListViewItemEx();
        }

        /// <summary>
        /// Returns the first ScrollViewer found depth-first, including o itself, or null when none
        /// exists. For example, the search returns null before the template has produced any visual
        /// children.
        /// </summary>
        private static DependencyObject GetScrollViewerInner(DependencyObject o)
        {
            if (o is ScrollViewer)
            {
                return o;
            }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(o); i++)
            {
                var child = VisualTreeHelper.GetChild(o, i);
                if (child != null)
                {
                    var result = GetScrollViewerInner(child);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }

            return null;
        }

        internal DependencyObject GetScrollViewer()
        {
            return GetScrollViewerInner(this);
        }
    }
}

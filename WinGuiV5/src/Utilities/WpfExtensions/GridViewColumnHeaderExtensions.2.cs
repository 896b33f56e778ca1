/*
 * Clamps a column's width during resize so that it stays one unit inside the header's MinWidth and
 * MaxWidth.
 */
using System.Windows.Controls;

namespace WinGuiV5.Utilities.WpfExtensions
{
    internal static class GridViewColumnHeaderExtensions
    {
        public static void HandleColumnResize(this GridViewColumnHeader columnHeader, System.Windows.SizeChangedEventArgs e)
        {
            // Example: with MinWidth 50, a new width of 50 sets the column to 51 and marks the
            // event handled.
            if (e.NewSize.Width <= columnHeader.MinWidth + 1)
            {
                e.Handled = true;
                columnHeader.Column.Width = columnHeader.MinWidth + 1;
            }
            // The two checks are independent, so if the limits are two units apart or closer, the
            // max clamp runs last and wins.
            if (e.NewSize.Width >= columnHeader.MaxWidth - 1)
            {
                e.Handled = true;
                columnHeader.Column.Width = columnHeader.MaxWidth - 1;
            }
        }
    }
}

/*
 * Keeps a resized grid column one unit inside its header's minimum and maximum width.
 */
using System.Windows;
using System.Windows.Controls;

namespace WinGuiV5.Utilities.WpfExtensions
{
  internal static class GridViewColumnHeaderExtensions
  {
    public static void HandleColumnResize(GridViewColumnHeader columnHeader, SizeChangedEventArgs e)
    {
      // Example: with MinWidth 50, dragging to 40 sets the column to 51 and marks the event
      // handled.
      if (e.NewSize.Width <= columnHeader.MinWidth + 1)
      {
        e.Handled = true;
        columnHeader.Column.Width = columnHeader.MinWidth + 1;
      }

      if (e.NewSize.Width >= columnHeader.MaxWidth - 1)
      {
        e.Handled = true;
        columnHeader.Column.Width = columnHeader.MaxWidth - 1;
      }
    }
  }
}

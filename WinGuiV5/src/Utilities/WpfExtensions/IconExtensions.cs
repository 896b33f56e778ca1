/*
 * Converts a GDI icon into a WPF image by going through a bitmap handle.
 */
using System.Runtime.InteropServices;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.ComponentModel;

namespace WinGuiV5.Utilities.WpfExtensions
{
  static internal class IconExtensions
  {
    [DllImport("gdi32.dll", SetLastError = true)]
    private static extern bool DeleteObject(global::System.IntPtr hObject);

    public static ImageSource ToImageSource(this System.Drawing.Icon icon)
    {
      var bitmap = icon.ToBitmap();
      var hBitmap = bitmap.GetHbitmap();

      var wpfBitmap = Imaging.CreateBitmapSourceFromHBitmap(
          hBitmap,
          System.IntPtr.Zero,
          System.Windows.Int32Rect.Empty,
          BitmapSizeOptions.FromEmptyOptions());

      // GetHbitmap creates a GDI object that must be freed explicitly; SetLastError lets
      // Win32Exception report why deletion failed.
      if (!DeleteObject(hBitmap))
      {
        throw new Win32Exception();
      }

      return wpfBitmap;
    }
  }
}

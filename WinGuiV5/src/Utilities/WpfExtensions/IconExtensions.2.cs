/*
 * Converts a GDI icon into a WPF image source through a temporary GDI bitmap handle.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WinGuiV5.Utilities.WpfExtensions
{
    internal static class IconExtensions
    {
        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern bool DeleteObject(IntPtr hObject);

        public static ImageSource ToImageSource(this System.Drawing.Icon icon)
        {
            // GetHbitmap creates a GDI bitmap that WPF does not free, so it must be released below
            // once the image source is built.
            var hdcBitmap = icon.ToBitmap().GetHbitmap();
            ImageSource imageSource = Imaging.CreateBitmapSourceFromHBitmap(
                hdcBitmap,
                IntPtr.Zero,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());

            // If DeleteObject fails, Win32Exception is raised and picks up the error code recorded
            // because the import sets SetLastError.
            if (!DeleteObject(hdcBitmap))
                throw new Win32Exception();

            return imageSource;
        }
    }
}

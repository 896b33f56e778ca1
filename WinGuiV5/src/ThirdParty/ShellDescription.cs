using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace WinGuiV5.ThirdParty
{
    /// <summary>
    /// The shell's file-type description of a file name (for example "Text Document"), from
    /// SHGetFileInfo by extension only; the file need not exist.
    /// </summary>
    public static class ShellDescription
    {
        private const uint SHGFI_TYPENAME = 0x000000400;

        /// <summary>
        /// Throws when the shell lookup fails; callers fall back to their own text.
        /// </summary>
        public static string GetFileTypeDescription(string fileName)
        {
            var shfi = new Shell32.SHFILEINFO();
            if (Shell32.SHGetFileInfo(fileName, Shell32.FILE_ATTRIBUTE_NORMAL, ref shfi, (uint)Marshal.SizeOf(shfi),
                    Shell32.SHGFI_USEFILEATTRIBUTES | SHGFI_TYPENAME) == IntPtr.Zero)
            {
                throw new Win32Exception();
            }

            return shfi.szTypeName;
        }
    }
}

/*
 * Exposes the Win32 DestroyIcon call, used to release native icon handles.
 */
using System;
using System.Runtime.InteropServices;

namespace WinGuiV5.ThirdParty
{
    public class User32
    {
        [DllImport("User32.dll")]
        public static extern int DestroyIcon(IntPtr hIcon);
    }
}

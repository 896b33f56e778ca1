/*
 * Declares Win32 entry points through P/Invoke and wraps several of them in helpers: idle time
 * from the last input tick, internet connectivity, the default program for a file extension,
 * mount-folder detection and base64url decoding. The helpers report failure by returning 0, false
 * or an empty string rather than throwing, except Base64UrlDecode, which passes on any error from
 * Convert.FromBase64String. The public externs are called directly with the constants below as
 * arguments or compared against their results.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace WinGuiV5
{
    /// <summary>
    /// The Windows API calls the client makes (restart registration, idle time, connectivity,
    /// file associations, network connections, folder customisation) and small helpers around them.
    /// </summary>
    public static class WinApi
    {
        /// <summary>
        /// Result codes of WNetCancelConnection2.
        /// </summary>
        public const int NO_ERROR = 0;
        public const int ERROR_ALREADY_ASSIGNED = 85;
        public const int ERROR_NOT_CONNECTED = 2250;

        /// <summary>
        /// Values for the dwReadWrite argument and the dwMask field of
        /// SHGetSetFolderCustomSettings.
        /// </summary>
        public const uint FCS_READ = 0x00000001;
        public const uint FCS_FORCEWRITE = 0x00000002;
        public const uint FCSM_ICONFILE = 0x00000010;

        /// <summary>
        /// Combined bitwise to exclude cases from RegisterApplicationRestart; NONE allows restart
        /// in all of them.
        /// </summary>
        [Flags]
        public enum RestartFlags
        {
            NONE = 0,
            RESTART_NO_CRASH = 1,
            RESTART_NO_HANG = 2,
            RESTART_NO_PATCH = 4,
            RESTART_NO_REBOOT = 8
        }

        /// <summary>
        /// Field order and types must match the native structure, because it is marshalled
        /// sequentially; dwSize carries the structure's size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct LPSHFOLDERCUSTOMSETTINGS
        {
            public uint dwSize;
            public uint dwMask;
            public IntPtr pvid;
            public string pszWebViewTemplate;
            public uint cchWebViewTemplate;
            public string pszWebViewTemplateVersion;
            public string pszInfoTip;
            public uint cchInfoTip;
            public IntPtr pclsid;
            public uint dwFlags;
            public string pszIconFile;
            public uint cchIconFile;
            public int iIconIndex;
            public string pszLogo;
            public uint cchLogo;
        }

        /// <summary>
        /// GetLastInputInfo requires cbSize to be set before the call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LASTINPUTINFO
        {
            public uint cbSize;
            public uint dwTime;
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern int RegisterApplicationRestart(string pwzCommandline, RestartFlags dwFlags);

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern int SHGetSetFolderCustomSettings(ref LPSHFOLDERCUSTOMSETTINGS pfcs, string pszPath, uint dwReadWrite);

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        public static extern int WNetCancelConnection2(string lpName, int dwFlags, bool fForce);

        [DllImport("user32.dll")]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        [DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(out int lpdwFlags, int dwReserved);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool GetVolumePathName(string lpszFileName, StringBuilder lpszVolumePathName, uint cchBufferLength);

        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
        private static extern uint AssocQueryString(uint flags, uint str, string pszAssoc, string pszExtra, StringBuilder pszOut, ref uint pcchOut);

        private const uint ASSOCF_NONE = 0;
        private const uint ASSOCSTR_EXECUTABLE = 2;

        /// <summary>Milliseconds since the last keyboard or mouse input.</summary>
        public static uint GetIdleTimeMs()
        {
            // Sets cbSize in the initializer so the native call accepts the struct.
            var info = new LASTINPUTINFO { cbSize = (uint)Marshal.SizeOf(typeof(LASTINPUTINFO)) };
            // On failure the idle time is reported as 0, that is, as active.
            if (!GetLastInputInfo(ref info))
                return 0;
            // The unsigned subtraction also works across the tick counter wrap: a tick of 5
            // against a dwTime of 4294967290 gives 11.
            return (uint)Environment.TickCount - info.dwTime;
        }

        public static bool IsConnectedToInternet()
        {
            return InternetGetConnectedState(out _, 0);
        }

        /// <summary>The file name of the program that opens the file by default (e.g. "WINWORD.EXE"); empty if none.</summary>
        public static string GetDefaultApplicationNameForFile(string path)
        {
            var extension = Path.GetExtension(path);
            if (string.IsNullOrEmpty(extension))
                return string.Empty;

            uint length = 0;
            // This first call passes no buffer and only asks for the required length in
            // characters.
            AssocQueryString(ASSOCF_NONE, ASSOCSTR_EXECUTABLE, extension, null, null, ref length);
            if (length == 0)
                return string.Empty;
            // The buffer capacity is the length reported by the first call.
            var sb = new StringBuilder((int)length);
            // A nonzero HRESULT means no executable could be resolved.
            if (AssocQueryString(ASSOCF_NONE, ASSOCSTR_EXECUTABLE, extension, null, sb, ref length) != 0)
                return string.Empty;
            // Keeps only the file name, so a full path ending in WINWORD.EXE becomes WINWORD.EXE.
            return Path.GetFileName(sb.ToString());
        }

        /// <summary>
        /// True when the path lies on a volume mounted into a folder (its volume path is not the
        /// root of its drive).
        /// </summary>
        public static bool IsMountPath(string path)
        {
            try
            {
                var root = Path.GetPathRoot(path);
                // Relative paths and UNC paths never count as mount paths.
                if (string.IsNullOrEmpty(root) || root.StartsWith(@"\\"))
                    return false;
                // A capacity of 32768 characters leaves room for extended-length paths.
                var volumePath = new StringBuilder(32768);
                if (!GetVolumePathName(path, volumePath, (uint)volumePath.Capacity))
                    return false;
                // Trailing backslashes are trimmed before the comparison: a volume path of C:\
                // against the root C:\ gives false, and C:\Mount\Data\ gives true.
                return !string.Equals(volumePath.ToString().TrimEnd('\\'), root.TrimEnd('\\'), StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Any exception, such as one for an invalid path, counts as not mounted.
                return false;
            }
        }

        /// <summary>Decodes base64url (RFC 4648 §5, padding optional) to UTF-8 text.</summary>
        public static string Base64UrlDecode(string input)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(input))
                return input;
            // Maps the URL-safe alphabet back to the standard base64 characters.
            var base64 = input.Replace('-', '+').Replace('_', '/');
            // Restores the optional padding: a remainder of 2 needs "==", 3 needs "=", and 0 needs
            // none, so "YQ" becomes "YQ==" and decodes to "a".
            switch (base64.Length % 4)
            {
                case 2: base64 += "=="; break;
                case 3: base64 += "="; break;
            }
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }
    }
}

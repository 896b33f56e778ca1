using System;
using WinGuiV5.Utilities;

namespace WinGuiV5.DRM.Helpers
{
    /// <summary>
    /// Windows version checks for the Office 2010 hotfix choice. Read from the registry, because
    /// on .NET Framework Environment.OSVersion reports 6.2 on Windows 8.1 and 10 unless the
    /// manifest declares them.
    /// </summary>
    public static class OSVersionHelper
    {
        private const string CurrentVersionKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion";

        /// <summary>
        /// Major.minor of Windows: CurrentMajorVersionNumber/CurrentMinorVersionNumber from
        /// Windows 10 on, else the CurrentVersion text ("6.3" is 8.1, "6.2" is 8, "6.1" is 7).
        /// </summary>
        private static Version WindowsVersion
        {
            get
            {
                if (RegistryHelper.GetValueSafe(CurrentVersionKey, "CurrentMajorVersionNumber") is int major)
                {
                    var minor = RegistryHelper.GetValueSafe(CurrentVersionKey, "CurrentMinorVersionNumber") as int? ?? 0;
                    return new Version(major, minor);
                }
                return Version.TryParse(RegistryHelper.GetValueSafe(CurrentVersionKey, "CurrentVersion") as string, out var version)
                    ? version
                    : Environment.OSVersion.Version;
            }
        }

        public static bool IsWindows10OrGreater => WindowsVersion >= new Version(10, 0);

        public static bool IsWindows8Point1OrGreater => WindowsVersion >= new Version(6, 3);

        public static bool IsWindows8OrGreater => WindowsVersion >= new Version(6, 2);

        public static bool IsWindows7OrGreater => WindowsVersion >= new Version(6, 1);

        /// <summary>
        /// The Windows 10 release (ReleaseId, e.g. 1709); 0 before Windows 10 or when not set.
        /// </summary>
        public static int Windows10VersionNumber
        {
            get
            {
                if (!IsWindows10OrGreater)
                {
                    return 0;
                }
                return int.TryParse(RegistryHelper.GetValueSafe(CurrentVersionKey, "ReleaseId") as string, out var releaseId) ? releaseId : 0;
            }
        }
    }
}

using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;
using WinGuiV5.Utilities;
using static Zenlavo.AsyncApi.Messages.Log.Types;

namespace WinGuiV5.WebDAV
{
    /// <summary>
    /// Helpers of the WebDAV drive: logging through the GUI logger with the drive's path password
    /// masked, network connections of the Windows WebDAV client, and the Internet settings the
    /// client needs (intranet zone, proxy bypass, thumbnails).
    /// </summary>
    public static class WebDavUtils
    {
        private const string InternetSettingsKey = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings";
        private const string ExplorerPolicyKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer";
        private const string ThumbnailsPolicyValue = "DisableThumbnailsOnNetworkFolders";

        /// <summary>
        /// Text masked in every logged message (the drive's path password).
        /// </summary>
        public static string SecretFilter { get; set; }

        /// <summary>
        /// Explorer shows thumbnails on network folders unless the machine policy turns them off.
        /// </summary>
        public static bool IsThumbnailsEnabled
        {
            get
            {
                using (var key = Registry.LocalMachine.OpenSubKey(ExplorerPolicyKey))
                {
                    return !(key?.GetValue(ThumbnailsPolicyValue) is int disabled && disabled == 1);
                }
            }
        }

        public static void CoreLog(string message, Severity severity = Severity.Info, Exception e = null)
        {
            if (!string.IsNullOrEmpty(SecretFilter))
            {
                message = message?.Replace(SecretFilter, "***");
            }

            TaskUtilities.FireAndForgetQuietAsync(App.Current.Logger.LogAsync(message, e, severity));
        }

        /// <summary>
        /// Runs the action and logs instead of throwing.
        /// </summary>
        public static void Try(Action action, string errorMsg = null)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                CoreLog(errorMsg ?? "WebDAV operation failed", Severity.Error, e);
            }
        }

        /// <summary>
        /// Runs the function and logs how long it took.
        /// </summary>
        public static T LogTime<T>(Func<T> func, string name)
        {
            var watch = Stopwatch.StartNew();
            try
            {
                return func();
            }
            finally
            {
                CoreLog($"{name} took {watch.ElapsedMilliseconds} ms");
            }
        }

        /// <summary>
        /// Random text of letters and digits without look-alikes (0/O, 1/l/I).
        /// </summary>
        public static string GenerateReadableRandom(int length)
        {
            const string chars = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            var bytes = new byte[length];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }

            var result = new StringBuilder(length);
            foreach (var b in bytes)
            {
                result.Append(chars[b % chars.Length]);
            }

            return result.ToString();
        }

        /// <summary>
        /// Connects localName (a drive letter with colon, or null for a connection without a
        /// letter) to the remote path for this user; returns the Win32 error code, 0 on success.
        /// </summary>
        public static int AddNetworkConnection(string localName, string remoteName)
        {
            var resource = new NetResource
            {
                dwType = RESOURCETYPE_DISK,
                lpLocalName = localName,
                lpRemoteName = remoteName,
            };
            return WNetAddConnection2(resource, null, null, 0);
        }

        /// <summary>
        /// The remote path a drive letter is connected to, or null.
        /// </summary>
        public static string GetNetworkConnectionLocation(string driveLetter)
        {
            var localName = driveLetter.TrimEnd(':', '\\') + ":";
            var length = 1024;
            var remote = new StringBuilder(length);
            return WNetGetConnection(localName, remote, ref length) == 0 ? remote.ToString() : null;
        }

        /// <summary>
        /// Puts the host on the port into the Local intranet zone so the WebDAV client sends
        /// credentials and Office opens files without warnings; a negative port takes the host out
        /// of the zone again, on every port.
        /// </summary>
        public static void TrustAsIntranet(string host, int port)
        {
            using (var trust = new InternetTrustManager())
            {
                if (port >= 0)
                {
                    trust.SetTrust(InternetTrustManager.UrlZone.Intranet, $"http://{host}:{port}", true);
                }
                else
                {
                    foreach (var mapping in trust.GetZoneMappings(InternetTrustManager.UrlZone.Intranet) ?? new string[0])
                    {
                        if (mapping.StartsWith($"http://{host}", StringComparison.OrdinalIgnoreCase))
                        {
                            trust.SetTrust(InternetTrustManager.UrlZone.Intranet, mapping, false);
                        }
                    }
                }

                trust.NotifyIfChanged();
            }
        }

        /// <summary>
        /// Adds the host to the proxy bypass list of this user, so requests to the local WebDAV
        /// server do not go to a proxy.
        /// </summary>
        public static void ConfigWebDavAsProxyException(string host)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(InternetSettingsKey))
            {
                var current = key?.GetValue("ProxyOverride") as string ?? string.Empty;
                foreach (var entry in current.Split(';'))
                {
                    if (string.Equals(entry.Trim(), host, StringComparison.OrdinalIgnoreCase))
                    {
                        return;
                    }
                }

                key?.SetValue("ProxyOverride", string.IsNullOrEmpty(current) ? host : host + ";" + current);
            }

            InternetTrustManager.NotifyChanges();
        }

        private const int RESOURCETYPE_DISK = 1;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class NetResource
        {
            public int dwScope;
            public int dwType;
            public int dwDisplayType;
            public int dwUsage;
            public string lpLocalName;
            public string lpRemoteName;
            public string lpComment;
            public string lpProvider;
        }

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetAddConnection2(NetResource netResource, string password, string username, int flags);

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetGetConnection(string localName, StringBuilder remoteName, ref int length);
    }
}

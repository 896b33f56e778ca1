/*
 * Finds a free drive letter, maps it to the local WebDAV server path through the Windows
 * network-connection API, and removes that mapping again. Mounted drives are found by asking
 * mpr.dll for each drive's remote name and keeping those whose host is a known alias. A successful
 * MountTheZenlavoDrive stores the chosen letter in DriveLetter and in the persisted
 * LastDriveLetter, and sets a per-letter Explorer icon in HKCU. UnmountTheZenlavoDrive and
 * RemountZenlavoDrive rely on that stored letter, so they are meaningful only after a successful
 * mount. RunAdminToolsAndRemount runs the admin tools and then retries the remount with growing
 * pauses.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using WinGuiV5.Utilities;
using WinGuiV5.WebDAV;

namespace WinGuiV5.ZenlavoModel
{
    public static class WebDavMountHelper
    {
        /// <summary>
        /// Bare letter without colon, e.g. "T". Set only by a successful MountTheZenlavoDrive and
        /// null until then.
        /// </summary>
        public static string DriveLetter { get; private set; }

        /// <summary>
        /// Candidate letters in trial order: the last used letter first, then T to Z. Distinct
        /// drops the repeat, so with a stored "V" the order is V, T, U, W, X, Y, Z. A missing
        /// global object or stored letter falls back to "T".
        /// </summary>
        static string[] GetUsableDriveLetters()
        {
            return new[] {
                App.Current.Global?.GlobalSpecificData?.LastDriveLetter ?? "T",
                "T", "U", "V", "W", "X", "Y", "Z",
            }
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .Distinct()
                .ToArray();
        }

        #region Network drive

        /// <summary>
        /// length is passed by ref and is the buffer capacity; 256 matches the StringBuilder
        /// capacity used by the caller.
        /// </summary>
        [DllImport("mpr.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern int WNetGetConnection(
            [MarshalAs(UnmanagedType.LPTStr)] string localName,
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder remoteName,
            ref int length);


        /// <summary>
        /// Maps each local name such as "T:" to its remote name, for drives whose remote name
        /// starts with "\\alias@" (the host@port form of the server path). Drives that fail to
        /// resolve are logged and skipped. Any failure, including two drives with the same key,
        /// returns an empty dictionary.
        /// </summary>
        static System.Collections.Generic.Dictionary<string /* drive letter */, string /* mounted to */> GetMountedTDrives(string[] aliases = null)
        {
            try
            {
                var r = DriveInfo.GetDrives()
                    .Select(x =>
                    {
                        var localName = "<null>";
                        try
                        {
                            // DriveInfo names look like "T:\", and the API expects "T:", which is
                            // also the dictionary key form.
                            localName = x.Name.TrimEnd('\\');
                            int length = 256;
                            var sb = new StringBuilder(length);
                            WNetGetConnection(localName, sb, ref length);
                            var remoteNameTmp = sb.ToString();
                            // The return code is not read. An empty buffer counts as not a network
                            // drive and is filtered out below.
                            return string.IsNullOrEmpty(remoteNameTmp) ? null : new { localName, remoteName = remoteNameTmp };
                        }
                        catch (Exception exc)
                        {
                            WebDavUtils.CoreLog("Could not resolve drive " + localName + "'s remote name", Zenlavo.AsyncApi.Messages.Log.Types.Severity.Warning, exc);
                            return null;
                        }
                    })
                    .Where(x => x != null)
                    .ToArray();

                var tDriveAliases = aliases ?? new[] { "drive.zenlavo.com", "127.0.0.1", "localhost" };
                return r.Where(x => tDriveAliases.Any(alias => x.remoteName.StartsWith(@"\\" + alias + @"@")))
                    .ToDictionary(x => x.localName, x => x.remoteName);
            }
            catch (Exception e)
            {
                WebDavUtils.CoreLog("Could get mounted drives", Zenlavo.AsyncApi.Messages.Log.Types.Severity.Error, e);
                return new System.Collections.Generic.Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Returns true when the letter ends up mapped to location. It returns true at once if the
        /// letter is already mapped there, and remaps it if it points to another server path. It
        /// returns false if the letter is taken by any other drive. letterShouldBeFree changes only
        /// how code 1202 is logged.
        /// </summary>
        static bool MountNetworkDrive(string driveLetter, string location, bool letterShouldBeFree)
        {
            if (location == null) throw new ArgumentNullException(nameof(location));
            if (driveLetter == null) throw new ArgumentNullException(nameof(driveLetter));
            string localName = driveLetter + ":";

            // ReSharper disable once ImplicitlyCapturedClosure
            Action<string, Exception> log =
                (str, e) => WebDavUtils.CoreLog("Could not mount drive " + localName + " to path '" + location + "', " + str, Zenlavo.AsyncApi.Messages.Log.Types.Severity.Error, e);

            // ReSharper disable once ImplicitlyCapturedClosure
            Action<string, Exception> logDebug =
                (str, e) => WebDavUtils.CoreLog("Could not mount drive " + localName + " to path '" + location + "', " + str, Zenlavo.AsyncApi.Messages.Log.Types.Severity.Information, e);

            // Expects the DriveInfo name form, e.g. "T:\".
            bool IsDriveExists(string driveLetterWithColonAndSlash)
            {
                return DriveInfo.GetDrives().Any(x => x.Name == driveLetterWithColonAndSlash);
            }

            try
            {
                var mountedTDrives = GetMountedTDrives();

                // first try to update the drive letter to the new location if exists
                if (mountedTDrives.ContainsKey(localName) && mountedTDrives[localName] != location)
                {
                    // If this unmount fails, the drive still exists, so the check below returns
                    // false.
                    UnmountNetworkDrive(localName);
                }
                else if (mountedTDrives.ContainsKey(localName))
                {
                    return true;
                }

                // if still exists, it is another drive (not zenlavo)
                if (IsDriveExists(driveLetter + @":\"))
                {
                    return false;
                }


                // add at user level
                var result = WebDavUtils.AddNetworkConnection(localName, location);

                bool success = (result == WinApi.NO_ERROR);

                // The letter may already point at the same path, e.g. from an earlier run, which
                // counts as success.
                if (result == WinApi.ERROR_ALREADY_ASSIGNED)
                {
                    // maybe we already added
                    var netPath = WebDavUtils.GetNetworkConnectionLocation(driveLetter);
                    if (netPath != null && netPath == location)
                    {
                        success = true;
                    }
                    // else fall down
                }

                // Code 1202 is logged as an error only when the letter had to be free. Code 67 is
                // logged at Information level, and every other failure is logged as an error.
                if (!success && (result != 1202u || letterShouldBeFree) && result != 67u)
                {
                    log("error code: " + result, null);
                }
                else if (!success && result == 67u)
                {
                    logDebug("error code: " + result, null);
                }

                return success;
            }
            catch (Exception exc)
            {
                log("exception", exc);
                return false;
            }
        }

        static bool RemountZenlavoDrive()
        {
            // DriveLetter must come from a successful MountTheZenlavoDrive. A null letter throws
            // ArgumentNullException before the try in MountNetworkDrive, so it reaches the caller.
            return MountNetworkDrive(DriveLetter, WebDavUiHandler.ServerNetworkPath, true);
        }

        /// <summary>
        /// name may be a drive ("T:") or a UNC path. Unless errorIfNotExists is set, a
        /// not-connected result counts as success, so unmounting twice does not fail.
        /// </summary>
        static bool UnmountNetworkDrive(string name, bool errorIfNotExists = false)
        {
            Action<string, Exception> log =
                (str, e) => WebDavUtils.CoreLog("Could not unmount drive '" + name + "', " + str, Zenlavo.AsyncApi.Messages.Log.Types.Severity.Error, e);

            try
            {
                var result = WinApi.WNetCancelConnection2(name, 1, true);
                if (!errorIfNotExists && result == WinApi.ERROR_NOT_CONNECTED)
                {
                    result = WinApi.NO_ERROR;
                }

                if (result != WinApi.NO_ERROR)
                {
                    log("error code: " + result, null);
                }
                return (result == WinApi.NO_ERROR);
            }
            catch (Exception exc)
            {
                log("exception", exc);
                return false;
            }
        }

        /// <summary>
        /// If no letter was mounted, DriveLetter + ":" matches no key and only the letterless
        /// connection to the server path is cancelled. Both results are combined, so one failure
        /// makes the whole call return false.
        /// </summary>
        public static bool UnmountTheZenlavoDrive()
        {
            bool success = true;

            var mounted = GetMountedTDrives().Keys;
            if (mounted.Contains(DriveLetter + ":"))
            {
                // The icon is cleared before the unmount, while the letter is still known to be
                // this app's drive.
                RemoveTDriveIcon(DriveLetter);
                success &= UnmountNetworkDrive(DriveLetter + ":");
            }

            success &= UnmountNetworkDrive(WebDavUiHandler.ServerNetworkPath);

            return success;
        }

        /// <summary>
        /// Registry.GetValue yields null for a missing key, and the ?? turns that into an empty
        /// string, so EndsWith is safe. The value is blanked rather than deleted.
        /// </summary>
        static void RemoveTDriveIcon(string letter)
        {
            WebDavUtils.Try(() =>
            {
                var path = $@"HKEY_CURRENT_USER\SOFTWARE\Classes\Applications\Explorer.exe\Drives\{letter}\DefaultIcon";

                var current = Registry.GetValue(path, "", "") as string ?? "";
                // Only an icon ending in zenlavo.ico is cleared, so icons set by others are kept.
                if (current.EndsWith("zenlavo.ico"))
                {
                    Registry.SetValue(path, "", "");
                }
            }, "Removing Zenlavo Drive icon: " + letter);
        }

        /// <summary>
        /// Runs over every candidate letter, so an icon left on a previously used letter is cleared
        /// even if a different letter wins this time.
        /// </summary>
        static void RemoveTDriveIcons()
        {
            WebDavUtils.Try(() =>
            {
                foreach (var letter in GetUsableDriveLetters())
                {
                    RemoveTDriveIcon(letter);
                }
            }, "Removing Zenlavo Drive icon");
        }

        /// <summary>
        /// Tries the letters in order and stops at the first that mounts. Passing false for
        /// letterShouldBeFree keeps code 1202 on occupied letters out of the error log while moving
        /// on.
        /// </summary>
        public static bool MountTheZenlavoDrive()
        {
            var usableBackupLetters = GetUsableDriveLetters();

            RemoveTDriveIcons();

            foreach (var letter in usableBackupLetters)
            {
                if (!MountNetworkDrive(letter, WebDavUiHandler.ServerNetworkPath, false))
                {
                    continue; /* fail, go to next letter */
                }

                var global = App.Current.Global.GlobalSpecificData;
                DriveLetter = letter;
                // Persisted so the next mount tries this letter first.
                global.LastDriveLetter = letter;

                WebDavUtils.Try(() =>
                {
                    // BaseDirectory is concatenated directly, so the icon must sit next to the
                    // executable. RemoveTDriveIcon recognises it later by the zenlavo.ico suffix.
                    Registry.SetValue($@"HKEY_CURRENT_USER\SOFTWARE\Classes\Applications\Explorer.exe\Drives\{letter}\DefaultIcon", "",
                        AppDomain.CurrentDomain.BaseDirectory + "zenlavo.ico");
                },"Setting ZenlavoDrive icon");

                return true;
            }

            return false; /* fail */
        }

        /// <summary>
        /// Blocks the calling thread. Up to 9 remount attempts are made, with 8 pauses of 500·r² ms
        /// for r = 1 to 8: 500, 2000, 4500, 8000, 12500, 18000, 24500 and 32000 ms, about 102 s in
        /// total. It returns false immediately if the admin tools were not permitted.
        /// </summary>
        public static bool RunAdminToolsAndRemount(bool? enableThumbnails = null)
        {
            var permitted = WebDavAdminUtils.RunAdminTools(enableThumbnails);

            if (!permitted)
                return false;

            bool success = false;
            int retry = 1;
            while (!(success = RemountZenlavoDrive()) && retry < 9)
            {
                System.Threading.Thread.Sleep(500 * retry * retry);
                retry++;
            }
            return success;
        }

        #endregion
    }
}

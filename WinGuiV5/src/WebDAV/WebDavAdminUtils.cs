using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace WinGuiV5.WebDAV
{
    /// <summary>
    /// The machine-wide settings the WebDAV drive needs, which only an administrator may change:
    /// RunAdminTools starts this program elevated with AdminArgument, and that instance applies
    /// them in HandleZenlavoDriveAdminArgument and exits.
    /// </summary>
    public static class WebDavAdminUtils
    {
        public const string AdminArgument = "/zenlavodriveadmin";
        public const string DriveHost = "drive.zenlavo.com";

        private const string WebClientParametersKey = @"SYSTEM\CurrentControlSet\Services\WebClient\Parameters";
        private const string ExplorerPolicyKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer";
        private const uint MaxFileSizeLimit = uint.MaxValue;

        private static string HostsFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), @"drivers\etc\hosts");

        /// <summary>
        /// Starts this program elevated with AdminArgument and waits for it. False when the user
        /// declined elevation or the tools failed. enableThumbnails null leaves thumbnails as
        /// they are.
        /// </summary>
        public static bool RunAdminTools(bool? enableThumbnails = null)
        {
            try
            {
                var startInfo = new ProcessStartInfo
                {
                    FileName = Process.GetCurrentProcess().MainModule.FileName,
                    Arguments = AdminArgument + (enableThumbnails.HasValue ? " " + (enableThumbnails.Value ? "thumbnails=on" : "thumbnails=off") : string.Empty),
                    UseShellExecute = true,
                    Verb = "runas"
                };
                using (var process = Process.Start(startInfo))
                {
                    process.WaitForExit();
                    return process.ExitCode == 0;
                }
            }
            catch (Win32Exception)
            {
                // Elevation declined.
                return false;
            }
        }

        /// <summary>
        /// In the elevated instance started by RunAdminTools: maps the drive host to this machine,
        /// lifts the WebDAV client's file size limit, starts the client service, applies the
        /// thumbnail choice, and ends the process (exit code 0 on success). Does nothing without
        /// AdminArgument.
        /// </summary>
        public static void HandleZenlavoDriveAdminArgument(Action<object> log, Action<string, Exception> logError)
        {
            var args = Environment.GetCommandLineArgs();
            if (!args.Contains(AdminArgument))
            {
                return;
            }

            var exitCode = 0;
            try
            {
                if (!IsDriveInHostFile())
                {
                    File.AppendAllText(HostsFile, Environment.NewLine + "127.0.0.1 " + DriveHost + Environment.NewLine);
                    log("WebDAV admin: added " + DriveHost + " to the hosts file");
                }

                using (var key = Registry.LocalMachine.CreateSubKey(WebClientParametersKey))
                {
                    key.SetValue("FileSizeLimitInBytes", unchecked((int)MaxFileSizeLimit), RegistryValueKind.DWord);
                }

                if (args.Contains("thumbnails=on") || args.Contains("thumbnails=off"))
                {
                    using (var key = Registry.LocalMachine.CreateSubKey(ExplorerPolicyKey))
                    {
                        key.SetValue("DisableThumbnailsOnNetworkFolders", args.Contains("thumbnails=on") ? 0 : 1, RegistryValueKind.DWord);
                    }
                }

                RunSc("config WebClient start= auto");
                RunSc("stop WebClient");
                RunSc("start WebClient");
                log("WebDAV admin: WebClient configured and restarted");
            }
            catch (Exception e)
            {
                logError("WebDAV admin tools failed", e);
                exitCode = 1;
            }

            Environment.Exit(exitCode);
        }

        /// <summary>
        /// True when the hosts file maps the drive host.
        /// </summary>
        public static bool IsDriveInHostFile()
        {
            if (!File.Exists(HostsFile))
            {
                return false;
            }

            return File.ReadAllLines(HostsFile)
                .Select(line => line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .Any(parts => parts.Length > 1 && parts.Skip(1).Any(h => string.Equals(h, DriveHost, StringComparison.OrdinalIgnoreCase)));
        }

        private static void RunSc(string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo("sc.exe", arguments) { UseShellExecute = false, CreateNoWindow = true }))
            {
                process?.WaitForExit();
            }
        }
    }
}

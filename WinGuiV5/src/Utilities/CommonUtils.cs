/*
 * Static helpers for the WPF client. They cover path and file-name handling, byte and percent
 * text, launching processes, Explorer, the browser and mail, XML serialization, file and folder
 * pickers, avatar initials and colors, and thumbnail decoding; most of them are independent of
 * each other. The ProcessStart and Explorer helpers run FilePathSecCheck before Process.Start, and
 * NavigateToWebsite sends its https links through ProcessStart, so URLs get the same check. The
 * pickers share one piece of state, ContextEnvironment.DefaultOpenSaveItemsLastPath: they read it
 * for the start folder and write it back after a choice. Path equality, mount-path validation and
 * support or portal URLs are asked of the core, while RelPathEquals and IsPathValid decide
 * locally; thumbnails flow from GetImageFromByteArray into CreateBitmapSourceFromGdiBitmap on the
 * GUI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using GalaSoft.MvvmLight.Ioc;
using global::WinGuiV5.Properties;
using global::WinGuiV5.Services;
using global::WinGuiV5.ZenlavoModel;
using global::WinGuiV5.Utilities.AsyncApiExtensions;
using global::WinGuiV5.Utilities.PathUtilities;
using global::WinGuiV5.ViewModel;
using Microsoft.Win32;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.Error.Types;
using static Zenlavo.AsyncApi.Messages.GenerateSupportFormUrl.Types;
using static Zenlavo.AsyncApi.Messages.GetAccountPortalUrl.Types;
using static Zenlavo.AsyncApi.Messages.Move.Types;
using static Zenlavo.AsyncApi.Messages.ProxySettings.Types;
using static Zenlavo.AsyncApi.Messages.Thumbnail.Types;
using static Zenlavo.AsyncApi.Messages.UserspaceState.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using WPFFolderBrowser;
using DriveType = System.IO.DriveType;

namespace WinGuiV5.Utilities
{
    public static class CommonUtils
    {
        /// <summary>
        /// Bucket size (500) used only by TransferProgressTotalCount. That method rounds a large
        /// total down to a multiple of this value until the finished count reaches that multiple.
        /// </summary>
        const uint RushingSyncLimit = 500;

        /// <summary>
        /// Entries are lowercase and have no dot because HasEditableFileExtension lowercases the
        /// result of GetTrueExtension before the lookup. An entry written with a dot or with
        /// capital letters would never match anything.
        /// </summary>
        public static string[] EditableExtensions = new string[] { "doc", "docx", "xls", "xlsx", "ppt", "pptx", "odp", "ods", "odt", "txt", "rtf", "xlsm", "xlm" };


        #region Format function

        /// <summary>
        /// Thread unsafe!
        /// https://github.com/scottrippey/SmartFormat/blob/main/DOCS.md
        /// </summary>
        /// <param name="format">"{s} has {i} characters."</param>
        /// <param name="param">new </param>
        /// <returns></returns>
        public static string Format(string format, object param) => SmartFormat.Smart.Format(format, param);

        #endregion

        #region Tuple function

        public static Tuple<object, object> CreateTuple2(object item1, object item2)
        {
            return Tuple.Create(item1, item2);
        }

        #endregion

        /// <summary>
        /// Appends one trailing backslash unless one is already present, so "C:\a" becomes "C:\a\"
        /// and "C:\a\" comes back unchanged. A null path yields an empty string, not "\". A
        /// trailing forward slash is not treated as a separator, so "C:/a/" becomes "C:/a/\".
        /// </summary>
        public static string FixPath(this string path)
        {
            if (path == null)
                return "";
            else
                return path.EndsWith("\\") ? path : path + "\\";
        }

        public static string GetTrueExtension(this string anything)
        {
            return RelPathUtils.GetExtension(anything);
        }

        /// <summary>
        /// Case-insensitive lookup: for "Report.DOCX", RelPathUtils yields the extension, it is
        /// lowered to "docx", and that value is in EditableExtensions.
        /// </summary>
        public static bool HasEditableFileExtension(string anything)
        {
            return EditableExtensions.Contains(GetTrueExtension(anything).ToLower());
        }

        /// <summary>
        /// It validates the formatting either, so not tells you where the drive is actually mapped on windows...
        /// Only for filtering out the invalid path formats at the start before doing anything bad :)
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsNetworkPath(string path)
        {
            if (path == null)
                return false;

            // UNC-style prefixes with either slash direction are accepted from the text alone,
            // without touching the file system. So "\\srv\share" returns true even when the server
            // cannot be reached.
            if (path.Length >= 2 && (path.StartsWith(@"\\") || path.StartsWith(@"//")))
            {
                return true;
            }

            // Any other path goes to DriveInfo, which looks at the drive root of the path, so a
            // mapped network drive letter reports Network. Input that DriveInfo rejects, such as
            // relative paths, empty strings or malformed text, throws into the catch and makes the
            // method return false instead of failing.
            try
            {
                DriveInfo info = new DriveInfo(path);
                if (info.DriveType == DriveType.Network)
                {
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the support text and asks the core for a prefilled contact form. When errorCode
        /// is not None, its enum name is appended in parentheses. A second line carries the OS
        /// version and the .NET version, plus a DPI note such as " 150% DPI" only when scaling is
        /// not 100%. Any failure is logged, and the fixed contact page is used instead, so a
        /// browser launch is still attempted.
        /// </summary>
        public static async Task ContactSupportAsync(string message, ErrorCode errorCode = ErrorCode.None)
        {
            string supportUrl = null;

            try
            {
                int dpi = ContextEnvironment.GetDpiPercent();
                string dpiInfo = dpi == 100 ? "" : $" {dpi}% DPI";

                string additionalInfo = ContextEnvironment.GetOsVersion() + " " + ContextEnvironment.GetDotNetVersion() +
                                        dpiInfo;

                string fmessage = errorCode != ErrorCode.None ? message + $" ({errorCode})" : message;

                var formUrlResult =
                    await Core.Master.GenerateSupportFormUrlAsync(HelpType.ContactUs,
                        Resources.Support_MessageSubject, fmessage + Environment.NewLine + additionalInfo);
                // A null Result throws here and lands in the catch. A null Url_ leaves supportUrl
                // null. Both paths end in the fallback link below.
                supportUrl = formUrlResult.Result.Url_;
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to get support URL!", ex);
            }

            // NavigateToWebsite only opens https links on the service's own domain, so a form URL
            // that the core returns on any other host is dropped without being opened.
            NavigateToWebsite(supportUrl ?? "https://cloudvault.example/contact");
        }


        #region Copy Directory

        /// <summary>
        /// Copies the contents of source directory to target directory.
        /// </summary>
        /// <param name="sourceDir"></param>
        /// <param name="targetDir"></param>
        /// <param name="logOnError"></param>
        /// <param name="chosenDirMode"></param>
        /// <param name="fixName"></param>
        public static void CopyDirectory(string sourceDir, string targetDir, Action<Exception> logOnError = null,
            DirectoryCollisionHandling chosenDirMode = DirectoryCollisionHandling.Cancel, Func<string, string> fixName = null)
        {
            // Merge, Overwrite and Replace all mean overwrite = true for File.Copy. Rename and
            // Cancel copy without overwriting, so a file already present in the target makes
            // File.Copy throw. That error is passed to logOnError, and the loop goes on with the
            // next file.
            bool overwrite = chosenDirMode == DirectoryCollisionHandling.Merge ||
                             chosenDirMode == DirectoryCollisionHandling.Overwrite ||
                             chosenDirMode == DirectoryCollisionHandling.Replace;

            try
            {
                // This setup phase settles the target folder. Cancel on an existing folder throws
                // into the catch below. Rename replaces targetDir with fixName's answer but does
                // not create that folder here. A missing target is created.
                if (Directory.Exists(targetDir))
                {
                    // This exception reaches logOnError, and nothing is copied.
                    if (chosenDirMode == DirectoryCollisionHandling.Cancel)
                        throw new Exception("Directory already exists.");

                    if (!overwrite && chosenDirMode == DirectoryCollisionHandling.Rename && fixName != null)
                        targetDir = fixName(targetDir);
                }
                else
                {
                    Directory.CreateDirectory(targetDir);
                }
            }
            catch (Exception ex)
            {
                logOnError?.Invoke(ex);
                // With Cancel, the copy stops only if the target exists at this point. If
                // CreateDirectory itself failed, execution continues, and each file copy then
                // fails on its own and reaches logOnError.
                if (chosenDirMode == DirectoryCollisionHandling.Cancel && Directory.Exists(targetDir))
                    return;
            }

            // File errors are caught per file. Directory.GetFiles on sourceDir is outside any try,
            // so a missing or unreadable source directory throws straight to the caller.
            foreach (var file in Directory.GetFiles(sourceDir))
            {
                try
                {
                    var fileName = MyPath.GetFileName(file, true);
                    if (fileName != null)
                    {
                        string targetPath = MyPath.Combine(true, targetDir, fileName);
                        File.Copy(file, targetPath, overwrite);
                    }
                }
                catch (Exception ex)
                {
                    logOnError?.Invoke(ex);
                }
            }

            // Each subfolder recurses with the same mode and callbacks, into targetDir plus the
            // subfolder's name. Cancel and Rename are therefore applied again at every level.
            foreach (var d in Directory.GetDirectories(sourceDir))
            {
                var dirName = MyPath.GetFileName(d, true);
                if (dirName != null)
                    CopyDirectory(d, MyPath.Combine(true, targetDir, dirName), logOnError, chosenDirMode, fixName);
            }
        }

        #endregion

        #region Directory

        /// <summary>
        /// A missing path counts as empty: null, "", a directory that does not exist, or one that
        /// vanishes between the Exists check and the listing all return true. Cases where the
        /// content cannot be read (bad characters, too long, no permission) return false, so the
        /// caller sees "not empty". Hidden files count as content because GetFiles lists them.
        /// </summary>
        public static bool IsZenlavoEmptyFolder(string path)
        {
            if (string.IsNullOrEmpty(path))
                return true;

            if (!Directory.Exists(path))
                return true;

            try
            {
                var dInfo = new DirectoryInfo(path);
                if (dInfo.GetDirectories().Length == 0 && dInfo.GetFiles().Length == 0)
                    return true;

                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (DirectoryNotFoundException)
            {
                return true;
            }
            catch (PathTooLongException)
            {
                return false;
            }
            catch (SecurityException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the full path of the parent of an existing directory. It returns null when the
        /// input is empty, when the directory does not exist, when it is a root such as "C:\"
        /// (DirectoryInfo.Parent is null), or when the path is rejected. Exists and DirectoryInfo
        /// both see the form returned by MyPath.BackFixPath, not the raw input.
        /// </summary>
        public static string GetDirectoryParentOrNull(string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;

            DirectoryInfo result = null;
            path = MyPath.BackFixPath(path);

            try
            {
                if (Directory.Exists(path))
                    result = new DirectoryInfo(path).Parent;
            }
            catch (SecurityException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
            catch (PathTooLongException)
            {
                return null;
            }

            if (result == null)
                return null;

            return result.FullName;
        }

        #endregion

        /// <summary>
        /// Runs action up to tryCount times, sleeping before every retry and doubling the wait each
        /// time. With the defaults 5 and 50, the waits are 50, 100, 200 and 400 ms, 750 ms in total
        /// before the fifth try. The waits block the calling thread, so on the UI thread the window
        /// freezes while they run. After the last failure, the last exception is rethrown and the
        /// earlier ones are dropped.
        /// </summary>
        public static void Backoff(Action action, int tryCount = 5, int startTimeMs = 50)
        {
            if (tryCount < 1) throw new ArgumentException("Argument tryCount must be at least 1.", "tryCount");

            int delay = startTimeMs;
            Exception e = null;

            for (int i = 0; i < tryCount; i++)
            {
                if (i != 0)
                {
                    System.Threading.Thread.Sleep(delay);
                    delay *= 2;
                }

                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    e = ex;
                    continue;
                }

                return;
            }

            if (e != null) throw e;
        }

        #region Size functions

        /// <summary>
        /// Three bands. Under 268 bytes gives the empty-size resource text, 268 to 1023 bytes gives
        /// "&lt;1 KB", and 1024 bytes or more go to FormatBytes with KB as the smallest unit. For
        /// example, 3000 bytes gives "3 KB".
        /// </summary>
        public static string GetTresorSizeText(ulong size)
        {
            if (size < 268)
                return Resources.Tresor_Size_Empty;

            if (size < 1024)
                return "<1 KB";

            return FormatBytes(size, "KB");
        }

        /// <summary>
        /// Formats given bytes
        /// </summary>
        /// <param name="bytes">ulong number of bytes</param>
        /// <param name="minSuffix"></param>
        /// <param name="useSmallerThan1Mb"></param>
        /// <param name="useDecimalPlacesForGB"></param>
        /// <param name="useDecimalForAll"></param>
        /// <returns></returns>
        public static string FormatBytes(this ulong bytes, string minSuffix = "MB", bool useSmallerThan1Mb = true,
            bool useDecimalPlacesForGB = true, bool useDecimalForAll = false)
        {
            // Each suffix begins with a space, so results read like "2.5 GB". The index into this
            // array equals the number of times the value was divided by 1024.
            string[] suffix = { " B", " KB", " MB", " GB", " TB" };

            int i;
            double dblBytes = bytes;

            // i2 is the position of minSuffix in the array (KB gives 1, MB gives 2). The loop
            // below divides at least that many times, even when the value is already small; that
            // is how a small size is shown in the minimum unit. A minSuffix that matches no entry
            // gives 5, which forces five divisions.
            var i2 = suffix.TakeWhile(ms => !ms.EndsWith(minSuffix)).Count();

            // Each pass divides the integer bytes by 1024 and stores that step's quotient as a
            // double, so only the last division keeps its fraction. Trace for 2684354560 bytes
            // with an MB minimum: 2621440 (i=1), 2560 (i=2), then 2.5 with i=3. The loop then
            // stops because 2/1024 is 0 and i2 is no longer positive.
            for (i = 0; (bytes / 1024) > 0 || i2 > 0; bytes /= 1024, i2--)
            {
                dblBytes = bytes / 1024.0;
                i++;
            }

            // With MB as the minimum, any value that ends below 1 MB, including 0 bytes, gives "<1
            // MB", or "0 MB" when useSmallerThan1Mb is false. For example, 500 bytes goes through
            // two forced divisions, which leave dblBytes at 0.
            if (minSuffix == "MB" && dblBytes < 1)
            {
                if (useSmallerThan1Mb)
                    return "<1 MB";
                return "0 MB";
            }

            // More than four divisions has no suffix and returns an empty string. That happens for
            // a minSuffix that matched nothing, or for sizes of 1024 TB and above.
            if (i >= suffix.Length)
                return "";

            var formatStr = "{0:0.#}{1}";

            // TB always gets one optional decimal. GB gets it unless useDecimalPlacesForGB is
            // false, and any unit gets it with useDecimalForAll ("#" drops a zero, so 1.0 shows as
            // "1"). GB without decimals is rounded to a whole number. B, KB or MB values strictly
            // between 0 and 1 are rounded up with Ceiling, so with a KB minimum 500 bytes shows "1
            // KB". Invariant culture keeps the decimal point a dot in every locale.
            if ((i >= 4 || i >= 3 && useDecimalPlacesForGB) || useDecimalForAll)
                return string.Format(CultureInfo.InvariantCulture, formatStr, dblBytes, suffix[i]);
            else if (i >= 3)
                return string.Format(CultureInfo.InvariantCulture, "{0:0}{1}", dblBytes, suffix[i]);
            else if (dblBytes > 0 && dblBytes < 1)
                return string.Format(CultureInfo.InvariantCulture, "{0:0}{1}", Math.Ceiling(dblBytes), suffix[i]);

            // Whole-number case for B, KB and MB values of at least one unit, or exactly 0 with a
            // non-MB minimum. For example, 3000 bytes with a KB minimum gives "3 KB".
            return string.Format(CultureInfo.InvariantCulture, "{0:0}{1}", dblBytes, suffix[i]);
        }

        #endregion

        /// <summary>
        /// Fills the localized percentage template with the percent value and the formatted
        /// maximum. Zero used bytes gives "0" and a zero maximum gives "100", both before any
        /// division. Otherwise Percentage supplies the value, and the maximum is formatted with GB
        /// decimals turned off; the two early cases use FormatBytes defaults instead.
        /// </summary>
        public static string GetPercentageTextFromBytes(ulong usedBytes, ulong maximumBytes, int digits = 0)
        {
            if (usedBytes == 0)
            {
                return SmartFormat.Smart.Format(Resources.Misc_PercentageText, "0", FormatBytes(maximumBytes));
            }

            if (maximumBytes == 0)
            {
                return SmartFormat.Smart.Format(Resources.Misc_PercentageText, "100", FormatBytes(maximumBytes));
            }

            return SmartFormat.Smart.Format(Resources.Misc_PercentageText, Percentage(usedBytes, maximumBytes, digits), FormatBytes(maximumBytes, "MB", true, false));
        }

        /// <summary>
        /// The ratio is clamped to 0..100, so used bytes above the maximum show "100". Below 1%
        /// with digits &gt; 0, one decimal is kept: 3 of 1000 bytes gives "0.3" rather than "0".
        /// Every other case, including any call with digits 0, rounds to a whole number, so 456 of
        /// 1000 gives "46". Only the sign of digits matters; its size is not used.
        /// </summary>
        public static string Percentage(ulong smaller, ulong maximum, int digits)
        {
            if (maximum == 0) return "100";

            double perc = Math.Max(0, Math.Min((double)smaller / maximum * 100.0, 100));
            if (perc < 1 && digits > 0) // we don't want to have 0% if there is already some data uploaded.
                return string.Format(CultureInfo.InvariantCulture, "{0:0.#}", perc);
            else
                return Math.Round(perc, 0).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Formats a 0..1 progress value by cutting its invariant-culture text to at most digits
        /// characters, then removing a dangling separator. For example, 0.12345 gives "12.345",
        /// which is cut to "12.3%". With digits 3 the cut gives "12.", and the result is "12%". The
        /// value is truncated, not rounded.
        /// </summary>
        public static string Percentage(double progressfrom0To1, int digits = 4)
        {
            string result = (progressfrom0To1 * 100).ToString(CultureInfo.InvariantCulture);
            result = result.Substring(0, Math.Min(result.Length, digits));
            result = result.EndsWith(".")
                ? result.Substring(0, result.Length - 1)
                : (result.EndsWith(",") ? result.Substring(0, result.Length - 1) : result);
            return result + "%";
        }

        /// <summary>
        /// Throws SecurityException for any character with code below 32, and for a "\..\" segment.
        /// Forward slashes are first treated as backslashes, so "a/../b" is rejected too.
        /// </summary>
        private static void FilePathSecCheck(string path)
        {
            if (path.Any(c => c < 32))
                throw new SecurityException("Path cannot contain character with charcode < 32!");
            if (path.Replace("/", @"\").Contains(@"\..\"))
                throw new SecurityException(@"Path cannot contain \..\ !");
        }

        /// <summary>
        /// NavigateToWebsite also comes through here with URLs, so those get the same character
        /// check before Process.Start.
        /// </summary>
        public static void ProcessStart(string path)
        {
            FilePathSecCheck(path);

            Process.Start(path);
        }

        /// <summary>
        /// With a callback, the process is started and awaited inside a new Task. The caller
        /// returns at once, and afterExited later receives the exit code on that task's thread.
        /// Exceptions thrown by the callback are swallowed. Without a callback nothing waits for
        /// the process.
        /// </summary>
        public static void ProcessStartArg(string path, string arguments, Action<int> afterExited = null)
        {
            FilePathSecCheck(path);

            if (afterExited != null)
            {
                new Task(() =>
                {
                    Process p = Process.Start(path, arguments);
                    if (p != null)
                    {
                        p.WaitForExit();
                        try
                        {
                            afterExited(p.ExitCode);
                        }
                        catch
                        {
                            // ignored
                        }
                    }
                }).Start();
            }
            else
            {
                Process.Start(path, arguments);
            }
        }

        /// <summary>
        /// The path is placed inside quotes on a cmd command line. Characters that cmd treats as
        /// command chaining, piping, variable expansion, redirection or a closing quote are
        /// therefore refused before the general check runs.
        /// </summary>
        public static void ProcessStartCmd(string path, string arguments = null, Action<int> afterExited = null)
        {
            if (path.Contains("&") || path.Contains("|") || path.Contains("%") || path.Contains("\"") ||
                path.Contains("<") || path.Contains(">"))
                throw new SecurityException("Path cannot contain any of '&|%\"<>' characters if it is used as cmd argument!");

            FilePathSecCheck(path);

            // Arguments are appended verbatim after one space. For example, path C:\t\run.bat with
            // arguments "-q" gives the command line /C "C:\t\run.bat" -q.
            string argText = "";
            if (arguments != null)
            {
                argText = " " + arguments;
            }

            // /C ends cmd once the command has run (/K kept the hidden cmd alive, so WaitForExit
            // never returned and processes piled up). CreateNoWindow only takes effect with
            // UseShellExecute false.
            var psi = new ProcessStartInfo
            {
                FileName = MyPath.Combine(true, ContextEnvironment.GetSystem32DirectoryPath(), @"cmd.exe"),
                CreateNoWindow = true,
                UseShellExecute = false,
                Arguments = "/C \"" + path + "\"" + argText
            };

            // Same waiting and exit-code callback pattern as ProcessStartArg, with callback
            // exceptions swallowed.
            if (afterExited != null)
            {
                new Task(() =>
                {
                    Process p = Process.Start(psi);
                    if (p != null)
                    {
                        p.WaitForExit();
                        try
                        {
                            afterExited(p.ExitCode);
                        }
                        catch
                        {
                            // ignored
                        }
                    }
                }).Start();
            }
            else
            {
                Process.Start(psi);
            }
        }

        /// <summary>
        /// Modulo that stays within 0..m-1 for negative x, unlike C#'s %, which keeps the sign of
        /// x. Mod(-1, 5) is (-1 % 5 + 5) % 5 = 4, and Mod(7, 5) is 2. m must not be zero.
        /// </summary>
        public static int Mod(int x, int m)
        {
            return (x % m + m) % m;
        }

        /// <summary>
        /// Roots the relative path at "C:\" through MyPath.Combine, giving a full-path form without
        /// consulting the file system.
        /// </summary>
        internal static string ShortestFullPathFromRelPath(string newRelPath)
        {
            return MyPath.Combine(true, @"C:\", newRelPath);
        }

        /// <summary>
        /// IUrlService.GetUri builds the Uri from site and utmSource. Only two kinds of link are
        /// acted on. An https link on the service's own domain or one of its subdomains opens
        /// through ProcessStart. A link in the app's own scheme has its fragment, without the "#",
        /// passed to IFeatureLinkService. Everything else, including plain http, is ignored without
        /// a log entry.
        /// </summary>
        public static void NavigateToWebsite(string site, UTMsource utmSource = UTMsource.App)
        {
            try
            {
                var uri = SimpleIoc.Default.GetInstance<IUrlService>().GetUri(site, utmSource);
                if (uri.Scheme == "https")
                {
                    if (uri.Host.EndsWith(".cloudvault.example") || uri.Host == "cloudvault.example")
                    {
                        ProcessStart(uri.ToString());
                    }
                }
                else if (uri.Scheme == "zenlavo" && uri.Fragment.StartsWith("#"))
                {
                    SimpleIoc.Default.GetInstance<IFeatureLinkService>().HandleFeatureLink(uri.Fragment.Substring(1));
                }
            }
            catch (Win32Exception e)
            {
                // One specific Win32 error code is reported to the user as "no default browser",
                // through a dialog queued on the UI dispatcher with BeginInvoke because this
                // method can run off that thread. Other Win32 errors, and all other exceptions,
                // are only logged, and the log call is not awaited.
                if (e.ErrorCode == -2147467259)
                {
                    App.Current?.Dispatcher.BeginInvoke(new Action(() =>
                        MessageBoxShows.ShowUnknownErrorDialog(Resources.Misc_NoDefaultBrowser, Resources.MessageBox_OK, MessageBoxIconTypes.Error)
                    ));
                }
                else
                    App.Current.Logger.LogErrorAsync("Failed to start process to show website!", e);
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogErrorAsync("Failed to start process to show website!", ex);
            }
        }

        /// <summary>
        /// Without global objects, this opens the fixed pricing page and records the metric. A
        /// storage-limit reason goes to the plans page, using the personal-plans anchor for
        /// Personal subscribers. Any other reason asks the core for the account-portal upgrade URL
        /// and falls back to the pricing page when the result is empty. The metric is recorded
        /// after navigation, so an exception from the core skips it and is only logged.
        /// </summary>
        internal static async Task NavigateToUpgradeSiteAsync(GlobalObjects globalObjects, UpgradeMetricsType upgradeReason = UpgradeMetricsType.UpgradeMetrics_General, Dictionary<string, string> properties = null)
        {
            if (globalObjects == null)
            {
                NavigateToWebsite("https://cloudvault.example/pricing"); LogMetricAlways();
                return;
            }

            try
            {
                if (upgradeReason == UpgradeMetricsType.UpgradeMetrics_StorageLimit)
                    NavigateToWebsite(globalObjects.TheCore.UserspaceState.SubscriptionType ==
                                      SubscriptionType.Personal
                        ? "https://www.cloudvault.example/plans#personal"
                        : "https://www.cloudvault.example/plans");
                else
                {
                    var accPortalResult =
                        await globalObjects.TheCore.GetAccountPortalUrlAsync(Subpage.Upgrade);

                    NavigateToWebsite(accPortalResult.Result?.Url_ ?? "https://cloudvault.example/pricing");
                }
                LogMetricAlways();
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to get Account portal url", ex);
            }

            // Local helper so that every path records the upgrade reason and the extra properties
            // in the same way.
            void LogMetricAlways()
            {
                UserSessionLogger.Instance.LogMetricAlways(upgradeReason, properties);
            }
        }

        /// <summary>
        /// Same routing as the overload above, but the subscription state comes from ICoreService's
        /// cache. When the user is not logged in, it returns without navigating and without
        /// recording a metric.
        /// </summary>
        internal static async Task NavigateToUpgradeSiteAsync(UpgradeMetricsType upgradeReason = UpgradeMetricsType.UpgradeMetrics_General, Dictionary<string, string> properties = null)
        {
            var core = SimpleIoc.Default.GetInstance<ICoreService>();

            if (!core.Cache.UserspaceState.IsLoggedIn())
                return;

            try
            {
                if (upgradeReason == UpgradeMetricsType.UpgradeMetrics_StorageLimit)
                    NavigateToWebsite(core.Cache.UserspaceState.SubscriptionType == SubscriptionType.Personal 
                        ? "https://www.cloudvault.example/plans#personal"
                        : "https://www.cloudvault.example/plans");
                else
                {
                    var accPortalResult = await core.Core.GetAccountPortalUrlAsync(Subpage.Upgrade);
                    NavigateToWebsite(accPortalResult.Result?.Url_ ?? "https://cloudvault.example/pricing");
                }

                LogMetricAlways();
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to get Account portal url", ex);
            }

            void LogMetricAlways()
            {
                UserSessionLogger.Instance.LogMetricAlways(upgradeReason, properties);
            }
        }

        #region SerializeDeserialize

        /// <summary>
        /// XmlSerializer builds a T from the stream, and the stream is not disposed here. The new()
        /// constraint serves the file overload below, which falls back to new T(). The byte-array
        /// overload wraps the data in a MemoryStream, and neither of these two catches exceptions.
        /// </summary>
        public static T Deserialize<T>(Stream stream) where T : new()
        {
            var serializer = new XmlSerializer(typeof(T));
            return (T)serializer.Deserialize(stream);
        }

        public static T Deserialize<T>(byte[] data) where T : new()
        {
            return Deserialize<T>(new MemoryStream(data));
        }

        /// <summary>
        /// The out flag means "the content came from the file". A missing file, or any read or
        /// parse error, gives false and a fresh new T(). The flag is set to true before parsing,
        /// but a parse exception reaches the catch, which sets it back to false.
        /// </summary>
        public static T Deserialize<T>(string filename, out bool deserialized) where T : new()
        {
            try
            {
                if (File.Exists(filename))
                {
                    using (var stream = File.OpenRead(filename))
                    {
                        deserialized = true;
                        return Deserialize<T>(stream);
                    }
                }
                else
                {
                    deserialized = false;
                    return new T();
                }
            }
            catch
            {
                deserialized = false;
                return new T();
            }
        }

        /// <summary>
        /// Writes obj as XML, creating or truncating the file. Every error, such as no access or an
        /// unserializable type, is swallowed, so the caller cannot tell whether the file was
        /// written.
        /// </summary>
        public static void Serialize<T>(string filename, T obj)
        {
            try
            {
                using (var stream = File.Create(filename))
                {
                    var serializer = new XmlSerializer(typeof(T));
                    serializer.Serialize(stream, obj);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the XML as bytes, or null on any error, so callers must check for null before
        /// using the result.
        /// </summary>
        public static byte[] Serialize<T>(T obj)
        {
            try
            {
                using (var ms = new MemoryStream())
                {
                    var serializer = new XmlSerializer(typeof(T));
                    serializer.Serialize(ms, obj);
                    return ms.ToArray();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion

        #region Shell functions

        #region Outlook

        /// <summary>
        /// !!!!SYNCHRONOUS_FUNCTION!!!!
        /// It reports, whether it can find anything in the next registry locations:
        /// </summary>
        /// <param name="emailAddress"></param>
        /// <param name="subject"></param>
        /// <param name="body"></param>
        /// <param name="shouldUseAlternative"></param>
        /// <param name="alternativeLink"></param>
        /// <returns></returns>
        public static bool MailtoEmailAddress(string emailAddress, string subject = "", string body = "", bool shouldUseAlternative = false, string alternativeLink = "https://cloudvault.example/contact")
        {
            // The mailto handler counts as registered if any of three registry keys exists: the
            // per-user classes key, the merged classes root, or a mailto key directly under
            // HKEY_LOCAL_MACHINE. The first lookup has no inner try, so an error reading it goes
            // to the outer catch and then to the fallback.
            try
            {
                bool mailtoExists = false;

                //In: HKEY_CURRENT_USER\Software\Classes\mailto\shell\open\command
                using (var registryKey = Registry.CurrentUser.OpenSubKey(@"Software\Classes\mailto\shell\open\command", false))
                {
                    if (registryKey != null)
                    {
                        mailtoExists = true;
                    }
                }


                //In: HKEY_CLASSES_ROOT\mailto\shell\open\command
                try
                {
                    using (var registryKey = Registry.ClassesRoot.OpenSubKey(@"mailto\shell\open\command", false))
                    {
                        if (registryKey != null)
                        {
                            mailtoExists = true;
                        }
                    }
                }
                catch
                {
                    // ignored
                }


                //In: HKEY_LOCAL_MACHINE\mailto\shell\open\command
                try
                {
                    using (var registryKey = Registry.LocalMachine.OpenSubKey(@"mailto\shell\open\command", false))
                    {
                        if (registryKey != null)
                        {
                            mailtoExists = true;
                        }
                    }
                }
                catch
                {
                    // ignored
                }

                if (mailtoExists)
                {
                    // Builds "?subject=...&body=...", with each value percent-escaped by
                    // Uri.EscapeDataString; with neither value the link ends in a bare "?". The
                    // address is escaped as well, so "@" is sent as "%40".
                    string queryparams = "?";

                    if (!string.IsNullOrEmpty(subject))
                        queryparams += "subject=" + Uri.EscapeDataString(subject);

                    if (!string.IsNullOrEmpty(body))
                    {
                        if (!string.IsNullOrEmpty(subject))
                            queryparams += ("&body=" + Uri.EscapeDataString(body));
                        else
                            queryparams += ("body=" + Uri.EscapeDataString(body));
                    }

                    Process.Start("mailto:" + Uri.EscapeDataString(emailAddress ?? "") + queryparams);
                    return true;
                }
                else throw new InvalidOperationException("Mailto not registered! Falling back to website...");
            }
            catch
            {
                // Any failure, whether no registered handler or Process.Start throwing, opens
                // alternativeLink when shouldUseAlternative is set and still returns true. So true
                // means a mail link or the fallback page was attempted, not that a mail client
                // started.
                if (shouldUseAlternative)
                {
                    NavigateToWebsite(alternativeLink);
                    return true;
                }

                return false;
            }
        }

        #endregion

        #endregion

        #region DownloadsPath

        /// <summary>
        /// Picks a file path in Downloads that does not exist yet. If "report.pdf" is taken, it
        /// tries "report (0).pdf", "report (1).pdf" and so on, keeping the first free name. If all
        /// 100,000 candidates exist, the original, existing path is returned.
        /// </summary>
        public static string GetDownloadFullName(string fileName)
        {
            string destFileName = fileName;

            destFileName = MyPath.Combine(true, DownloadsPath, destFileName);

            if (File.Exists(destFileName))
            {
                // max 100,000 open downloads, should be more than enough...
                for (int i = 0; i < 100000; i++)
                {
                    string newDestFileName = MyPath.Combine(true, MyPath.GetContainingDirectoryName(destFileName, true),
                        MyPath.GetFileNameWithoutExtension(destFileName, true)) + " (" + i + ")." +
                                             GetTrueExtension(destFileName);
                    if (!File.Exists(newDestFileName))
                    {
                        destFileName = newDestFileName;
                        break;
                    }
                }
            }

            return destFileName;
        }

        /// <summary>
        /// Builds a versioned download name. It joins the base name without its last extension, " -
        /// v" and the version, the timestamp as year.month.day hour.minute (month, day, hour and
        /// minute passed through ZeroesUp(2)), the user's email, the resource suffix, and finally
        /// the extension of fileRelPath. Colons are then turned into dots, because Windows file
        /// names cannot contain them. Returns null when no name can be taken from fileRelPath.
        /// </summary>
        public static string GetDownloadFullName(string fileRelPath, DateTime timestamp, string version,
            string userEmail)
        {
            string fileName = MyPath.GetFileName(fileRelPath, false);
            if (fileName == null)
            {
                // When MyPath yields no name, the text from the last backslash, then from the last
                // forward slash, is used instead. The slash check runs second, so it wins when
                // both separators occur.
                if (fileRelPath.Contains(@"\"))
                    fileName = fileRelPath.Substring(fileRelPath.LastIndexOf(@"\", StringComparison.Ordinal));
                if (fileRelPath.Contains(@"/"))
                    fileName = fileRelPath.Substring(fileRelPath.LastIndexOf(@"/", StringComparison.Ordinal));
            }

            string downloadsFolder = DownloadsPath;
            if (fileName == null)
                return null;

            // Only the part after the last dot is removed, so "a.tar.gz" keeps "a.tar" as its
            // base. A name without a dot is kept whole.
            int indexOfDot = fileName.LastIndexOf('.');
            if (fileName.Contains('.'))
                fileName = fileName.Substring(0, indexOfDot);

            string fileVersion = fileName
                + " - v" + version
                + " " + timestamp.Year + "." + timestamp.Month.ToString().ZeroesUp(2) + "." +
                timestamp.Day.ToString().ZeroesUp(2) + " " + timestamp.Hour.ToString().ZeroesUp(2) + "." +
                timestamp.Minute.ToString().ZeroesUp(2) + " " + userEmail
                + Resources.Misc_DownloadedFileVersion + "." +
                GetTrueExtension(fileRelPath);
            fileVersion = fileVersion.Replace(':', '.');

            return MyPath.Combine(true, downloadsFolder, fileVersion);
        }

        /// <summary>
        /// If no needed file exists (profile / settings/ login or cache file is missing) - the whole profile is deleted...
        /// </summary>
        /// <param name="userEmail"></param>
        public static void CheckProfileAndDeleteIfNeeded(string userEmail)
        {
            // All the work sits inside one catch-all, so a file that cannot be deleted ends the
            // cleanup at that point without any report.
            try
            {
                // The profile folder is named after the email, under
                // ContextEnvironment.ProfilesDirectory. Nothing happens if that folder does not
                // exist.
                string userProfilePath = MyPath.Combine(true, ContextEnvironment.ProfilesDirectory, userEmail);
                if (Directory.Exists(userProfilePath))
                {
                    // A profile that still holds its profile, settings, login and cache files is kept.
                    string[] fileNames = Directory.GetFiles(userProfilePath).Select(x => MyPath.GetFileName(x, true)).ToArray();
                    // The test needs four kinds of file at once: a "*.profile" file, a
                    // "settings.*" file, a "login.*" file and a "*.cache" file. The comparisons
                    // are exact and case-sensitive.
                    if (fileNames.Any(x => GetTrueExtension(x) == "profile") &&
                        fileNames.Any(x => MyPath.GetFileNameWithoutExtension(x, true) == "settings") &&
                        fileNames.Any(x => MyPath.GetFileNameWithoutExtension(x, true) == "login") &&
                        fileNames.Any(x => GetTrueExtension(x) == "cache"))
                        return;

                    foreach (string filePath in Directory.GetFiles(userProfilePath))
                    {
                        string fileName = MyPath.GetFileName(filePath, true);
                        string ext = GetTrueExtension(fileName);
                        string fileNameNoExt = MyPath.GetFileNameWithoutExtension(fileName, true);

                        // Otherwise every file matching this list is deleted. Files not on the list
                        // are kept, and they keep the folder alive.
                        if (ext == "cache" || ext == "backup" || ext == "db-wal" || ext == "db" || ext == "profile" ||
                            fileNameNoExt == "login" || fileNameNoExt == "login.profile" ||
                            fileNameNoExt == "settings" || fileNameNoExt == "settings.profile" ||
                            fileNameNoExt == "tresors" || fileNameNoExt == "tresors.cache" ||
                            fileNameNoExt == "account" || fileNameNoExt == "account.cache" ||
                            fileNameNoExt == "roaming" || fileNameNoExt == "roaming.profile" ||
                            fileNameNoExt == "token" || fileNameNoExt == "token.profile" ||
                            fileNameNoExt == "contacts" || fileNameNoExt == "contacts.cache" ||
                            fileNameNoExt == "sync" || fileNameNoExt == "sync.profile" ||
                            fileNameNoExt == "credentials" || fileNameNoExt == "credentials.cache" ||
                            fileNameNoExt == "cache" || fileNameNoExt == "local")
                        {
                            File.Delete(filePath);
                        }
                    }

                    // The folder itself is removed only when the deletions left it with no files
                    // and no subfolders.
                    if (Directory.GetFileSystemEntries(userProfilePath).Length == 0)
                    {
                        Directory.Delete(userProfilePath);
                    }
                }
            }
            catch
            {
                // ignored
            }
        }

        #endregion

        #region RemoveIllegalCharsFromFilename

        /// <summary>
        /// Removes every character listed by Path.GetInvalidFileNameChars, one Replace per
        /// character, so "a:b?.txt" becomes "ab.txt". Separators are invalid in names too, so "x\y"
        /// becomes "xy". Null and empty input come back unchanged.
        /// </summary>
        public static string RemoveIllegalCharsFromFilename(this string filename)
        {
            if (filename == null)
                return null;
            if (filename == "")
                return filename;

            return Path.GetInvalidFileNameChars().Aggregate(
                filename,
                (current, character) =>
                    current.Replace(character.ToString(CultureInfo.InvariantCulture), string.Empty));
        }

        /// <summary>
        /// Same pattern for full paths, using the smaller GetInvalidPathChars set. Separators,
        /// drive colons and wildcards stay in place, so "C:\a|b" becomes "C:\ab". Null and empty
        /// input come back unchanged.
        /// </summary>
        public static string RemoveIllegalCharsFromLocalFullPath(string fullPath)
        {
            if (fullPath == null)
                return null;
            if (fullPath == "")
                return fullPath;


            return Path.GetInvalidPathChars().Aggregate(
                fullPath,
                (current, character) =>
                    current.Replace(character.ToString(CultureInfo.InvariantCulture), string.Empty));
        }

        #endregion

        #region Base64

        /// <summary>
        /// Encodes the UTF-8 bytes of the text as Base64. Null input makes GetBytes throw, and the
        /// method then returns null.
        /// </summary>
        public static string Base64Encode(string plainText)
        {
            try
            {
                var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(plainTextBytes);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Malformed Base64 or null input returns null. Bytes that are not valid UTF-8 are not an
        /// error; they decode with replacement characters.
        /// </summary>
        public static string Base64Decode(string base64EncodedData)
        {
            try
            {
                var base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
                return Encoding.UTF8.GetString(base64EncodedBytes);
            }
            catch
            {
                return null;
            }
        }

        #endregion

        #region ProxyType

        /// <summary>
        /// Maps each Timed proxy type to the message enum member of the same name. Any value not
        /// listed becomes None.
        /// </summary>
        public static ProxyType ConvertProxyType(Timed.ProxyType proxyType)
        {
            switch (proxyType)
            {
                case Timed.ProxyType.None:
                    return ProxyType.None;
                case Timed.ProxyType.Http:
                    return ProxyType.Http;
                case Timed.ProxyType.Socks4:
                    return ProxyType.Socks4;
                case Timed.ProxyType.Socks4a:
                    return ProxyType.Socks4a;
                case Timed.ProxyType.Socks5:
                    return ProxyType.Socks5;
                case Timed.ProxyType.Socks5h:
                    return ProxyType.Socks5h;
                default:
                    return ProxyType.None;
            }
        }

        /// <summary>
        /// Inverse of ConvertProxyType, so a round trip keeps the six listed types and turns
        /// anything else into None.
        /// </summary>
        public static Timed.ProxyType ConvertProxyTypeBack(ProxyType proxyType)
        {
            switch (proxyType)
            {
                case ProxyType.None:
                    return Timed.ProxyType.None;
                case ProxyType.Http:
                    return Timed.ProxyType.Http;
                case ProxyType.Socks4:
                    return Timed.ProxyType.Socks4;
                case ProxyType.Socks4a:
                    return Timed.ProxyType.Socks4a;
                case ProxyType.Socks5:
                    return Timed.ProxyType.Socks5;
                case ProxyType.Socks5h:
                    return Timed.ProxyType.Socks5h;
                default:
                    return Timed.ProxyType.None;
            }
        }

        #endregion

        /// <summary>
        /// Tries to create the folder that would contain path, ignores any failure, and returns
        /// path either way. The result therefore says nothing about whether the folder exists. Null
        /// input returns null.
        /// </summary>
        public static string CreatePathIfNeeded(string path)
        {
            if (path == null)
                return null;

            if (!Directory.Exists(MyPath.GetContainingDirectoryName(path, true)))
                try
                {
                    Directory.CreateDirectory(MyPath.GetContainingDirectoryName(path, true));
                    return path;
                }
                catch
                {
                    // ignored
                }

            return path;
        }

        /// <summary>
        /// The test is a case-insensitive substring match, so the temp path may appear anywhere in
        /// folderPath, not only at its start. A null folderPath throws.
        /// </summary>
        public static bool CheckIfInTempDirectory(string folderPath)
        {
            //In earlier versions, there was a check for the Zenlavo Virtual Drive,
            //but it has been unmounted.
            //In latest versions, en crypted files are placed in the System Temp folder.
            //Until retrying the core.CreateDtoFromRemoteAsync, if it was unsuccessful,
            //we need to keep the user from writing into that directory.

            if (folderPath.ToLower().Contains(ContextEnvironment.GetUserProfileTempPath().ToLower()))
                return true;

            return false;
        }

        /// <summary>
        /// Local check that needs no call to the core. It returns false for empty input, for a
        /// WebDAV path while WebDavUiHandler.DfoAvailable is set, for anything GetFullPath rejects,
        /// for any invalid path character, and for a last segment made only of dots. An unexpected
        /// exception from GetFullPath is logged without awaiting, and that alone does not fail the
        /// check.
        /// </summary>
        public static bool IsPathValid(string path)
        {
            if (string.IsNullOrEmpty(path))
                return false;

            if (WebDavUiHandler.DfoAvailable && WebDavUiHandler.IsWebDavPath(path))
                return false;

            try
            {
                System.IO.Path.GetFullPath(path);
            }
            catch (PathTooLongException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (NotSupportedException)
            {
                return false;
            }
            catch (Exception e)
            {
                TaskUtilities.FireAndForgetQuietAsync(
                    App.Current.Logger.LogErrorAsync(
                        "Failed to create path from given path in new tresor dialog.", e));
            }

            char[] thinv = System.IO.Path.GetInvalidPathChars();
            if (path.Any(x => thinv.Contains(x)))
            {
                return false;
            }

            try
            {
                // indexofsep is the last separator of either kind. "C:\a\.." gives 4, and the tail
                // ".." is all dots, so the path is invalid. A path ending in a separator, such as
                // "C:\a\", skips this test because nothing follows the separator.
                int indexofsep = Math.Max(path.LastIndexOf('/'), path.LastIndexOf('\\'));
                if (indexofsep + 1 < path.Length)
                {
                    if (path.Substring(indexofsep + 1).All(x => x == '.'))
                        return false;
                }
            }
            catch
            {
            }

            return true;
        }

        /// <summary>
        /// Runs the same local checks as IsPathValid, each with its own localized hint. For a new
        /// tresor, the core's ValidateSyncPathForNewTresorAsync then decides, and its verdict is
        /// final. For an existing one, ValidateSyncPathAsync is asked: an error in its result means
        /// invalid, and a thrown exception is ignored. The trailing-dots test follows.
        /// </summary>
        public static async Task<Tuple<bool, string>> IsMountPathValidAsync(string tresorNewPath, bool isForNewTresor, TresorId theIdIfExisting)
        {
            string hintText = "";

            // The lambda captures the hintText variable, not its current value, so every branch
            // has to set hintText before calling retu.
            Func<bool, Tuple<bool, string>> retu = res => new Tuple<bool, string>(res, hintText);

            if (string.IsNullOrEmpty(tresorNewPath))
                return retu(false);

            if (WebDavUiHandler.DfoAvailable && WebDavUiHandler.IsWebDavPath(tresorNewPath))
            {
                hintText = Resources.NewTresor_TryingToMountZenlavoDriveFolders;
                return retu(false);
            }

            try
            {
                System.IO.Path.GetFullPath(tresorNewPath);
            }
            catch (PathTooLongException)
            {
                hintText = Resources.NewTresor_PathTooLong;
                return retu(false);
            }
            catch (ArgumentException)
            {
                hintText = Resources.NewTresor_PathcontainsInvalidChars;
                return retu(false);
            }
            catch (NotSupportedException)
            {
                hintText = Resources.NewTresor_PathcontainsInvalidChars;
                return retu(false);
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("Failed to create path from given path in new tresor dialog.",
                    e);
            }

            char[] thinv = System.IO.Path.GetInvalidPathChars();
            if (tresorNewPath.Any(x => thinv.Contains(x)))
            {
                hintText = Resources.NewTresor_PathcontainsInvalidChars;
                return retu(false);
            }

            // For a new tresor the method always returns from inside this block, so the core check
            // and the trailing-dots test further down apply only to existing tresors.
            if (isForNewTresor)
            {
                ValidateSyncPathForNewTresorResult isOkay = null;
                try
                {
                    isOkay = await App.Current.Global.TheCore.ValidateSyncPathForNewTresorAsync(tresorNewPath);
                }
                catch (CoreException ce)
                {
                    await App.Current.Logger.LogErrorAsync("Failed to validate path.", ce);
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogErrorAsync("Failed to validate path.", e);
                }

                // The core names the verdict as text; an unknown name counts as an invalid path.
                switch (Enum.TryParse(isOkay.Result.Result, true, out ValidateSyncPathResultInner.Types.SyncPathResult syncPathResult) ? syncPathResult : (ValidateSyncPathResultInner.Types.SyncPathResult)(-1))
                {
                    //Okay = 0
                    case ValidateSyncPathResultInner.Types.SyncPathResult.Okay:
                        return retu(true);

                    //ParentOfMasterDirectory = 1
                    case ValidateSyncPathResultInner.Types.SyncPathResult.ParentOfMasterDirectory:
                        hintText = Resources.NewTresor_ParentOfTresor;
                        return retu(false);
                    //MountPathAlreadySyncRoot = 2
                    case ValidateSyncPathResultInner.Types.SyncPathResult.MountPathAlreadySyncRoot:
                        hintText = Resources.NewTresor_ChildOfTresor;
                        return retu(false);
                    case ValidateSyncPathResultInner.Types.SyncPathResult.MountPathEqualSyncPath:
                        hintText = Resources.NewTresor_AlreadyTresor;
                        return retu(false);

                    // These three verdicts about drive folders and locations that cannot be
                    // mounted share the drive-folder hint.
                    case ValidateSyncPathResultInner.Types.SyncPathResult.CannotCreateDirectoryAtMountPath:
                    case ValidateSyncPathResultInner.Types.SyncPathResult.MountPathVirtualDfoPath:
                    case ValidateSyncPathResultInner.Types.SyncPathResult
                        .MountPathNotMatchingNetworkDriveRegex:
                        hintText = Resources.NewTresor_TryingToMountZenlavoDriveFolders;
                        return retu(false);

                    // Malformed-path verdicts, and every unlisted value, get the
                    // invalid-characters hint. Unlisted values include the -1 used for a verdict
                    // name that could not be parsed.
                    case ValidateSyncPathResultInner.Types.SyncPathResult.MountPathHasDotOrDotDotAtEnd:
                    case ValidateSyncPathResultInner.Types.SyncPathResult.MountPathWin32BadPath:
                    case ValidateSyncPathResultInner.Types.SyncPathResult
                        .MountPathNotFullyQualified:
                        hintText = Resources.NewTresor_PathcontainsInvalidChars;
                        return retu(false);
                    default:
                        hintText = Resources.NewTresor_PathcontainsInvalidChars;
                        return retu(false);
                }
            }

            // Only existing tresors reach this point. The core compares the path with the given
            // TresorId, and any error it reports makes the path invalid.
            try
            {
                if ((await App.Current.Global.TheCore.ValidateSyncPathAsync(theIdIfExisting, tresorNewPath))
                    .Error.IsError())
                {
                    hintText = Resources.NewTresor_PathcontainsInvalidChars;
                    return retu(false);
                }
            }
            catch
            {
                // ignored
            }

            try
            {
                int indexofsep = Math.Max(tresorNewPath.LastIndexOf('/'), tresorNewPath.LastIndexOf('\\'));
                if (indexofsep + 1 < tresorNewPath.Length)
                {
                    if (tresorNewPath.Substring(indexofsep + 1).All(x => x == '.'))
                    {
                        hintText = Resources.NewTresor_PathcontainsInvalidChars;
                        return retu(false);
                    }
                }
            }
            catch
            {
            }

            return retu(true);
        }

        public static string TrimHttps(this string uri)
        {
            try
            {
                if (!string.IsNullOrEmpty(uri))
                {
                    if (uri.StartsWith("https://"))
                        return uri.Substring("https://".Length);
                }
            }
            catch
            {
                // ignored
            }

            return uri;
        }

        /// <summary>
        /// Accepts an extension with or without one leading dot, in any case, so ".JPG" and "jpg"
        /// both give Jpeg. Extensions not listed give Unknown.
        /// </summary>
        public static KnownFileTypes ConvertToFileType(string ext)
        {
            if (ext.StartsWith("."))
                ext = ext.Substring(1);
            ext = ext.ToLower();

            switch (ext.ToLower())
            {
                case "pdf":
                    return KnownFileTypes.Pdf;
                case "ppdf":
                    return KnownFileTypes.Ppdf;
                case "doc":
                case "docx":
                    return KnownFileTypes.Word;
                case "xls":
                case "xlsx":
                    return KnownFileTypes.Excel;
                case "txt":
                case "rtf":
                case "log":
                    return KnownFileTypes.Textfile;
                case "key":
                case "keynote":
                    return KnownFileTypes.Keynote;
                case "numbers":
                    return KnownFileTypes.Numbers;
                case "pages":
                    return KnownFileTypes.Pages;
                case "jpg":
                case "jpeg":
                    return KnownFileTypes.Jpeg;
                case "bmp":
                    return KnownFileTypes.Bitmap;
                case "tif":
                case "tiff":
                    return KnownFileTypes.Tiff;
                case "png":
                case "psd":
                case "ico":
                case "ecw":
                case "emf":
                case "fsh":
                case "jng":
                case "jpm":
                case "pcx":
                case "pbm":
                case "tga":
                case "gif":
                case "ppm":
                case "raw":
                case "webp":
                    return KnownFileTypes.Image;

                case "ppt":
                case "pptx":
                    return KnownFileTypes.Presentation;

                case "zip":
                case "cab":
                case "rar":
                case "7z":
                    return KnownFileTypes.Zipped;

                case "avi":
                case "mkv":
                case "mp4":
                case "3gp":
                case "mov":
                    return KnownFileTypes.Video;

                case "mp3":
                case "flac":
                    return KnownFileTypes.Music;

                case "exe":
                    return KnownFileTypes.Runnable;

                case "xml":
                case "xaml":
                case "html":
                case "cs":
                case "cpp":
                case "hpp":
                case "c":
                case "h":
                case "m":
                case "htm":
                case "config":
                    return KnownFileTypes.Code;
                case "bat":
                    return KnownFileTypes.Bat;
                case "dmg":
                    return KnownFileTypes.Dmg;

                default:
                    return KnownFileTypes.Unknown;
            }
        }

        /// <summary>
        /// Decomposes the text to FormD, drops the combining marks (NonSpacingMark), and recomposes
        /// to FormC, so "Ångström" becomes "Angstrom". Letters that have no decomposition, such as
        /// "ø" or "ß", stay as they are.
        /// </summary>
        public static string RemoveDiacritics(string text)
        {
            return
                string.Concat(
                    text.Normalize(NormalizationForm.FormD)
                        .Where(ch => CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.NonSpacingMark))
                    .Normalize(NormalizationForm.FormC);
        }

        public static string GetLettersFromNameAndEmail(string firstname, string lastname, string email)
        {
            if (email != null && (email.StartsWith("sampleuser") || email == "sample.user@mail.example"))
                return "wB";

            if (!string.IsNullOrEmpty(firstname) && !string.IsNullOrEmpty(lastname))
            {
                return (firstname.Substring(0, 1) + lastname.Substring(0, 1)).ToUpper();
            }
            else if (email != null)
            {
                if (email.Contains('.'))
                {
                    int index = email.IndexOf('.');

                    if (email[index + 1] == '@')
                        return email.Substring(0, 2).ToUpper();

                    return (email.Substring(0, 1) + email.Substring(index + 1, 1))
                        .ToUpper();
                }
                else
                {
                    return email.Substring(0, Math.Min(2, email.Length)).ToUpper();
                }
            }

            return "";
        }

        /// <summary>
        /// Returns "" when email and both names are empty, before the overload above runs. A null
        /// user throws.
        /// </summary>
        public static string GetLettersFromNameAndEmail(User user)
        {
            if (string.IsNullOrEmpty(user.Email) && string.IsNullOrEmpty(user.FirstName) &&
                string.IsNullOrEmpty(user.LastName))
                return "";

            return GetLettersFromNameAndEmail(user.FirstName, user.LastName, user.Email);
        }

        #region Default user colors

        /// <summary>
        /// Fifteen ARGB hex colors form the avatar palette. GetColor and GetColorFromEmail index it
        /// modulo its length, so adding or reordering entries changes the color every existing user
        /// gets.
        /// </summary>
        static readonly string[] Colors =
        {
            "#FFBD3C3C", "#FF78BD3C", "#FF3A93B1", "#FF783CBD", "#FFBDA33C",
            "#FF453CBD", "#FFD64575", "#FF3CBDAC", "#FF3CBD3C", "#FFBD703C", "#FFC345D6", "#FF3C9ABD", "#FFA3BD3C",
            "#FF3C67BD",
            "#FFD645AF"
        };

        /// <summary>
        /// Cycles through the palette, so index 15 maps back to the first entry. index must be
        /// non-negative.
        /// </summary>
        public static Color GetColor(int index)
        {
            return (Color)ColorConverter.ConvertFromString(Colors[index % Colors.Length]);
        }

        /// <summary>
        /// Light grey used for pending users, regardless of their email.
        /// </summary>
        private static readonly string PendingColor = "#EDEDED";

        /// <summary>
        /// A null email takes precedence over isPending and gives the first palette color.
        /// Otherwise pending users get PendingColor and sample accounts get the fourth entry. Every
        /// other email picks a color by the sum of its character codes modulo 15: "ab" sums to 97 +
        /// 98 = 195, and 195 % 15 = 0 selects the first color. Any failure yields Transparent.
        /// </summary>
        public static Color GetColorFromEmail(string email, bool isPending = false)
        {
            try
            {
                if (email == null)
                {
                    return (Color)ColorConverter.ConvertFromString(Colors[0]);
                }

                if (isPending)
                {
                    return (Color)ColorConverter.ConvertFromString(PendingColor);
                }

                if (email.StartsWith("sampleuser") || email == "sample.user@mail.example")
                {
                    var ret = ColorConverter.ConvertFromString(Colors[3]);
                    if (ret is Color)
                        return (Color)ret;
                    else return System.Windows.Media.Colors.Transparent;
                }

                // unchecked lets the sum wrap instead of throwing. A wrapped, negative index then
                // throws on the array access, and the catch turns that into Transparent.
                int index = 0;
                foreach (char c in email)
                    unchecked
                    {
                        index += c;
                    }

                var result = ColorConverter.ConvertFromString(Colors[index % Colors.Length]);
                if (result is Color)
                    return (Color)result;
                else return System.Windows.Media.Colors.Transparent;
            }
            catch
            {
                return System.Windows.Media.Colors.Transparent;
            }
        }

        #endregion

        #region Clipboard

        /// <summary>
        /// Any exception from SetDataObject is logged as critical without awaiting, and the method
        /// returns false.
        /// </summary>
        public static bool ClipboardSetText(string text)
        {
            try
            {
                Clipboard.SetDataObject(text);
                return true;
            }
            catch (Exception exception)
            {
                App.Current.Logger.LogCriticalAsync("Failed to set text to clipboard!", exception);
                return false;
            }
        }

        #endregion

        #region Common functions

        /// <summary>
        /// Single-file mode of ChoosePath. Returns the selected file, or null when the dialog is
        /// cancelled.
        /// </summary>
        public static string ChooseFilePath(string overrideDefaultLastPath = null)
        {
            return ChoosePath(overrideDefaultLastPath, true, false)?[0];
        }

        /// <summary>
        /// Multi-file mode of ChoosePath. Returns all selected files, or null when the dialog is
        /// cancelled.
        /// </summary>
        public static string[] ChooseFilePaths(string overrideDefaultLastPath = null)
        {
            return ChoosePath(overrideDefaultLastPath, true, true);
        }

        /// <summary>
        /// Folder mode of ChoosePath. Returns the chosen folder, or null when the dialog is
        /// cancelled.
        /// </summary>
        public static string ChooseFolderPath(string overrideDefaultLastPath = null, bool saveEvenIfOverride = false)
        {
            return ChoosePath(overrideDefaultLastPath, false, false, true)?[0];
        }

        /// <summary>
        /// Opens in overrideBrowsePath when one is given, otherwise in the remembered
        /// ContextEnvironment.DefaultOpenSaveItemsLastPath, but only if that folder exists. The
        /// chosen file's folder is written back as the last path only when no override was given.
        /// Returns null on cancel or on any error.
        /// </summary>
        public static string ShowSaveFileDialog(string title, string suggestedNameWithoutExt, string defaultExt,
            string filter = "All Files (*.*)|*.*", string overrideBrowsePath = null)
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog()
                {
                    Title = title,
                    FileName = suggestedNameWithoutExt,
                    DefaultExt = defaultExt,
                    OverwritePrompt = true,
                    Filter = filter
                };

                try
                {
                    string lastDetectedDirectory = overrideBrowsePath ?? ContextEnvironment.DefaultOpenSaveItemsLastPath;
                    if (lastDetectedDirectory != null && Directory.Exists(lastDetectedDirectory))
                    {
                        saveFileDialog.InitialDirectory = lastDetectedDirectory;
                    }
                }
                catch (Exception e)
                {
                    App.Current.Logger.LogErrorAsync("Detected directory load failed.", e);
                }

                string path = null;
                if (saveFileDialog.ShowDialog() == true)
                {
                    path = saveFileDialog.FileName;

                    try
                    {
                        string containingDirectory = MyPath.GetContainingDirectoryName(path, true);
                        if (overrideBrowsePath == null && containingDirectory != null)
                        {
                            ContextEnvironment.DefaultOpenSaveItemsLastPath = containingDirectory;
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                }

                return path;
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogErrorAsync("Failed to choose save file path!", ex);
                return null;
            }
        }

        /// <summary>
        /// Shared by the file and folder pickers. It shows WPFFolderBrowserDialog over the main
        /// window, starting at the override path or at the remembered last path. The folder of the
        /// first selection becomes the new last path, unless an override was given and
        /// saveEvenIfOverride is false. Returns null when the dialog is cancelled.
        /// </summary>
        static string[] ChoosePath(string overrideDefaultLastPath, bool chooseFile, bool allowMultiSelect, bool saveEvenIfOverride = false)
        {
            Window windowParent = App.Current.MainWindow;

            string initialPath = ContextEnvironment.DefaultOpenSaveItemsLastPath;
            if (overrideDefaultLastPath != null)
                initialPath = overrideDefaultLastPath;

            // BackFixPath runs before the Exists and CreateDirectory calls, so those calls and the
            // dialog all see the form it returns.
            initialPath = MyPath.BackFixPath(initialPath);

            WPFFolderBrowserDialog folderBrowserDialog = new WPFFolderBrowserDialog();
            if (chooseFile)
            {
                folderBrowserDialog.FileBrowse = true;
            }

            folderBrowserDialog.AllowMultiSelect = allowMultiSelect;

            // A missing start folder is created so the dialog can open inside it; if creating it
            // fails, the original default tresor path is used instead. exists records whether the
            // folder was there beforehand, which later tells whether this method created it.
            bool exists = Directory.Exists(initialPath);

            bool createdDir = false;
            try
            {
                if (!exists)
                {
                    Directory.CreateDirectory(initialPath);
                    createdDir = true;
                }
            }
            catch (Exception)
            {
                createdDir = false;
            }

            if (!exists && !createdDir)
            {
                initialPath = ContextEnvironment.OriginalDefaultTresorPath;
            }

            folderBrowserDialog.InitialDirectory = initialPath;

            if (folderBrowserDialog.ShowDialog(windowParent) == true)
            {
                if (allowMultiSelect == true)
                {
                    var fileNames = folderBrowserDialog.FileNames;

                    #region SetLastPath

                    try
                    {
                        string containingDirectory = MyPath.GetContainingDirectoryName(fileNames.FirstOrDefault(), true);
                        if (saveEvenIfOverride || overrideDefaultLastPath == null)
                        {
                            if (containingDirectory != null)
                            {
                                ContextEnvironment.DefaultOpenSaveItemsLastPath = containingDirectory;
                            }
                        }
                    }
                    catch
                    {
                        // ignored
                    }

                    #endregion

                    return fileNames.ToArray();
                }
                else
                {
                    var fileName = folderBrowserDialog.FileName;

                    #region SetLastPath

                    try
                    {
                        string containingDirectory = MyPath.GetContainingDirectoryName(fileName, true);
                        if (saveEvenIfOverride || overrideDefaultLastPath == null)
                        {
                            if (containingDirectory != null)
                            {
                                ContextEnvironment.DefaultOpenSaveItemsLastPath = containingDirectory;
                            }
                        }
                    }
                    catch
                    {
                        // ignored
                    }

                    #endregion

                    // FolderBrowser problem fix.
                    // Normaly FolderBrowser.ChooseFolder's promt filename doesn't end with "\".
                    // In wrong situations, it is.
                    if (!chooseFile)
                    {
                        // In folder mode, when the user picked something other than the start
                        // folder, a start folder this method created is deleted. The delete is
                        // non-recursive, so the folder survives if anything was put into it. The
                        // chosen folder is then created if it is missing, and errors here are
                        // ignored.
                        try
                        {
                            if (fileName != initialPath)
                            {
                                // We must not modify the last selected path,
                                // since if we select "My Computer", the last path was And\
                                // So, after the selection, we must go back to where we were.

                                // If we created the path, it means, that we are naming the folder.
                                // It must be renamed.

                                if (!exists)
                                {
                                    Directory.Delete(initialPath, false);
                                }

                                if (!Directory.Exists(fileName))
                                    Directory.CreateDirectory(fileName);
                            }
                        }
                        catch
                        {
                            // ignored
                        }
                    }

                    return new[] { fileName };
                }
            }

            return null;
        }

        #endregion

        #region Directory Stuff

        /// <summary>
        /// Climbs from subDir through MyPath.GetContainingDirectoryName until an ancestor equals
        /// isHostDir by the core's comparison. For "a" and "a\b\c" it checks "a\b", then "a", and
        /// returns true. Equal inputs return equalsShouldReturnTrue. The climb ends when the parent
        /// comes back null or empty, and each level costs one core call.
        /// </summary>
        public static async Task<bool> IsHostDirForRelPathsAsync(string isHostDir, string subDir,
            bool equalsShouldReturnTrue = false)
        {
            if (await RelPathEqualsAsync(isHostDir, subDir))
            {
                return equalsShouldReturnTrue;
            }

            string fileInDir = subDir;
            while (!string.IsNullOrEmpty(fileInDir))
            {
                string parent = MyPath.GetContainingDirectoryName(fileInDir, false);
                if (await RelPathEqualsAsync(parent, isHostDir))
                {
                    return true;
                }

                fileInDir = parent;
            }

            return false;
        }

        /// <summary>
        /// Same climb, but with the local RelPathEquals, which compares case-insensitively after
        /// removing a leading slash.
        /// </summary>
        public static bool IsHostDirForRelPaths(string isHostDir, string subDir,
            bool equalsShouldReturnTrue = false)
        {
            if (RelPathEquals(isHostDir, subDir))
            {
                return equalsShouldReturnTrue;
            }

            string fileInDir = subDir;
            while (!string.IsNullOrEmpty(fileInDir))
            {
                string parent = MyPath.GetContainingDirectoryName(fileInDir, false);
                if (RelPathEquals(parent, isHostDir))
                {
                    return true;
                }

                fileInDir = parent;
            }

            return false;
        }

        /// <summary>
        /// fix path1 dir --> path2 file
        /// subFile and parentDir will be equal (if true comes out), except the remained path
        ///
        /// parentDir c:\tresor\asdf
        /// subDir    c:\tresor\asdf\gtr\file.txt
        /// remaining relpath gtr\file.txt
        ///
        /// </summary>
        /// <param name="isHostDir"></param>
        /// <param name="subDir"></param>
        /// <param name="remainingRelPath"></param>
        /// <param name="equalsShouldReturnTrue"></param>
        /// <returns></returns>
        public static bool IsHostDirForFullPaths(string isHostDir, string subDir,
            out string remainingRelPath, bool equalsShouldReturnTrue = false)
        {
            // Both inputs become DirectoryInfo objects, so relative inputs are resolved against
            // the current directory; invalid paths return false. remainingRelPath is rebuilt
            // during the climb and may hold a partial path when the result is false.
            DirectoryInfo parentDir = null;
            DirectoryInfo subFile = null;
            remainingRelPath = "";

            try
            {
                parentDir = new DirectoryInfo(isHostDir);
                subFile = new DirectoryInfo(subDir);
            }
            catch
            {
                return false;
            }

            // Equal paths count as a match only with equalsShouldReturnTrue, and then
            // remainingRelPath stays "". Without the flag, an equal pair climbs past itself and
            // ends false.
            if (equalsShouldReturnTrue &&
                MyPath.BackFixPath(subFile.FullName, ratherFullPath: true).ToLower().Equals(
                    MyPath.BackFixPath(parentDir.FullName, ratherFullPath: true).ToLower()))
            {
                return true;
            }

            // Each step prepends the current name, comparing case-insensitively on the BackFixPath
            // form. For the example in the summary, remainingRelPath is "file.txt" after the first
            // step, then "gtr\file.txt" when the parent of "gtr" matches.
            while (subFile.Parent != null)
            {
                string fileName = subFile.Name;
                remainingRelPath = MyPath.Combine(true, fileName, remainingRelPath);

                if (MyPath.BackFixPath(subFile.Parent.FullName, ratherFullPath: true).ToLower().Equals(
                    MyPath.BackFixPath(parentDir.FullName, ratherFullPath: true).ToLower()))
                {
                    return true;
                }

                subFile = subFile.Parent;
            }


            return false;
        }

        /// <summary>
        /// Returns "" when child and parent are the same folder, and null when the child is not
        /// under the parent.
        /// </summary>
        public static string GetRelPath(string fullChildPath, string fullParentPath)
        {
            string relPath;
            if (!IsHostDirForFullPaths(fullParentPath, fullChildPath, out relPath, true))
                return null;

            return relPath;
        }

        /// <summary>
        /// charLimit >= 5
        /// </summary>
        /// <param name="s"></param>
        /// <param name="inTheMiddle"></param>
        /// <param name="charLimit"></param>
        /// <param name="withCaret"></param>
        /// <returns></returns>
        public static string ShortenString(string s, int charLimit, bool inTheMiddle = false, bool withCaret = true)
        {
            // Strings within charLimit are returned unchanged. Trimming from the start keeps the
            // tail: "... " plus the last charLimit - 4 characters, exactly charLimit long, so
            // "abcdefghij" with limit 6 gives "... ij". Limit 4 gives "..." plus the last
            // character, and 3 or less gives "...". In the middle, charLimit / 2 - 2 characters
            // stay on each side, so limit 20 gives 8 + 5 + 8 = 21 characters with "(...)" and 19
            // with "...".
            if (string.IsNullOrEmpty(s))
                return s;

            try
            {
                string middle = withCaret ? "(...)" : "...";
                if (s.Length > charLimit)
                {
                    if (charLimit <= 3)
                        return "...";

                    if (!inTheMiddle)
                    {
                        if (charLimit == 4)
                            return $"...{s.Last()}";
                        else
                            s = "... " + s.Substring(s.Length - charLimit + Math.Min(4, charLimit - 1));
                    }
                    else
                    {
                        if (charLimit == 4)
                            return "...";

                        int twoFifth = charLimit / 2 - 2; // (30 - 3) / 2 - 2
                        s = s.Substring(0, twoFifth) + middle
                            + s.Substring(s.Length - twoFifth);
                    }
                }

                return s;
            }
            catch (ArgumentOutOfRangeException ex)
            {
            }

            // If a Substring throws, the assignment never happened, so s still holds the original
            // string.
            return s;
        }

        /// <summary>
        /// Removes trailing segments until Directory.Exists is true. "C:\data\x\y.txt", where only
        /// "C:\data" exists, gives "C:\data". Forward slashes become backslashes first. Returns ""
        /// when no prefix of the path exists.
        /// </summary>
        public static string ShortestAvailableExistingPath(string fixFullPath)
        {
            if (fixFullPath.Contains('/'))
                fixFullPath = fixFullPath.Replace('/', '\\');

            while (!Directory.Exists(fixFullPath))
            {
                if (fixFullPath.Contains(@"\"))
                    fixFullPath =
                        fixFullPath.Substring(0, fixFullPath.LastIndexOf(@"\", StringComparison.Ordinal));
                else
                    return "";
            }

            return fixFullPath;
        }

        /// <summary>
        /// Opens Explorer with "/select," on the file. When the file is missing and
        /// shortestExistingIfNotExists is set, it uses the deepest existing folder of the path
        /// instead; with the flag off, a path that is neither file nor folder does nothing.
        /// Long-path prefixes are removed by FromUnc, slashes become backslashes, and quotes are
        /// stripped, so the value can sit inside the argument's own quotes.
        /// </summary>
        public static void OpenExplorerAndSelectFile(string fullPath, bool shortestExistingIfNotExists = true)
        {
            if (fullPath == null)
                return;

            fullPath = FromUnc(fullPath);

            string param = "";
            if (shortestExistingIfNotExists)
            {
                if (!File.Exists(fullPath))
                    param = ShortestAvailableExistingPath(fullPath);
                else
                    param = fullPath;
            }
            else
            {
                param = fullPath;
                if (!File.Exists(fullPath) && !Directory.Exists(fullPath))
                    return;
            }

            if (param.Contains('/'))
                param = param.Replace('/', '\\');

            if (param.Contains("\""))
                param = param.Replace("\"", "");

            string p = @"/select, """ + param + @"""";
            // The character check runs on the whole argument string, including the "/select,"
            // prefix.
            FilePathSecCheck(p);
            Process.Start("explorer.exe", p);
        }

        /// <summary>
        /// Opens an existing file or folder in Explorer, passing the cleaned path unquoted as the
        /// only argument. A path that does not exist does nothing.
        /// </summary>
        public static void OpenExplorerInDir(string fullPath)
        {
            if (fullPath == null)
                return;

            fullPath = FromUnc(fullPath);

            string param = fullPath;
            if (!File.Exists(fullPath) && !Directory.Exists(fullPath))
                return;

            if (param.Contains('/'))
                param = param.Replace('/', '\\');

            if (param.Contains("\""))
                param = param.Replace("\"", "");

            string p = param;
            FilePathSecCheck(p);
            Process.Start("explorer.exe", p);
        }

        public static bool HasExtension(string fileRelPath)
        {
            return RelPathUtils.HasExtension(fileRelPath);
        }

        /// <summary>
        /// The "Downloads" folder under the user profile. It is created on every read if missing,
        /// so reading the property can throw when creation fails.
        /// </summary>
        public static string DownloadsPath
        {
            get
            {
                string path = MyPath.Combine(true,
                                        Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads")
                                    .Replace("/",
                                        "\\");
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                return path;
            }
        }

        #region Thumbnail Image functions

        #region Get Image

        /// <summary>
        /// One shared System.Drawing converter, used to turn encoded image bytes into a Bitmap.
        /// </summary>
        private static readonly System.Drawing.ImageConverter ImageConverter =
            new System.Drawing.ImageConverter();

        /// <summary>
        /// Turns encoded thumbnail bytes into a WPF image ready for display. The steps are: decode,
        /// round fractional DPI, crop from the center to the requested width:height ratio, apply
        /// the orientation value, scale into a box whose long side is 192 pixels at 100% DPI, and
        /// convert on the GUI thread. Returns null for undecodable or empty images, and on any
        /// error.
        /// </summary>
        internal static ImageSource GetImageFromByteArray(byte[] thumbByte, Orientation orientation,
            uint width, uint height)
        {
            try
            {
                var bitmap = (System.Drawing.Bitmap)ImageConverter.ConvertFrom(thumbByte);

                if (bitmap != null)
                {
                    // Fractional resolutions such as 71.99 DPI are rounded to the nearest whole
                    // value (72). Resolutions that are already whole are left alone.
                    if (Math.Abs(bitmap.HorizontalResolution - (int)bitmap.HorizontalResolution) > 0.000001 ||
                        Math.Abs(bitmap.VerticalResolution - (int)bitmap.VerticalResolution) > 0.000001)
                        bitmap.SetResolution((int)(bitmap.HorizontalResolution + 0.5f),
                            (int)(bitmap.VerticalResolution + 0.5f));
                }

                if (bitmap == null || bitmap.Width == 0 || bitmap.Height == 0)
                    return null;

                // --------------
                // CROP IMAGE
                // --------------

                double imageAspectRatio = (double)bitmap.Width / bitmap.Height;
                double sizeAspectRatio = (double)width / height;

                // Ratios within 0.01 of each other count as equal, so tiny differences do not lead
                // to one-pixel crops.
                bool needsCrop = !(Math.Abs(imageAspectRatio - sizeAspectRatio) < 0.01);

                try
                {
                    // now we need to crop the image somewhat
                    if (needsCrop)
                    {
                        int cropWidth = 0;
                        int cropHeight = 0;
                        int cropStartX = 0;
                        int cropStartY = 0;
                        System.Drawing.Rectangle cropSource;

                        // A 400x200 image for a 100x100 slot has ratio 2 against 1. The width is
                        // cut to 200 * 1 = 200, and the crop starts at x = (400 - 200) / 2 = 100,
                        // keeping the middle square. A taller image is cut in height the same way.
                        if (imageAspectRatio > sizeAspectRatio)
                        {
                            cropWidth = (int)(bitmap.Height * sizeAspectRatio);
                            cropHeight = bitmap.Height;
                            cropStartX = (bitmap.Width - cropWidth) / 2;
                            cropSource = new System.Drawing.Rectangle(cropStartX, 0, cropWidth, cropHeight);
                        }
                        else
                        {
                            cropWidth = bitmap.Width;
                            cropHeight = (int)(bitmap.Width / sizeAspectRatio);
                            cropStartY = (bitmap.Height - cropHeight) / 2;
                            cropSource = new System.Drawing.Rectangle(0, cropStartY, cropWidth, cropHeight);
                        }

                        System.Drawing.Bitmap cropImg = new System.Drawing.Bitmap(cropWidth, cropHeight);
                        using (var cropGraphics = System.Drawing.Graphics.FromImage(cropImg))
                        {
                            cropGraphics.DrawImage(bitmap,
                                new System.Drawing.Rectangle(0, 0, cropWidth, cropHeight),
                                cropSource, System.Drawing.GraphicsUnit.Pixel);
                        }

                        // The original bitmap is released and replaced by the cropped one. If
                        // cropping throws, the error is logged and processing continues with the
                        // uncropped bitmap.
                        bitmap.Dispose();
                        bitmap = null;
                        bitmap = cropImg;
                    }
                }
                catch (Exception e)
                {
                    App.Current.Logger.LogErrorAsync(
                        "Failed to crop image, or count the needed crop... Load the image without crop!", e);
                }

                // --------------
                // ROTATE IMAGE
                // --------------

                int standardMul = (int)(64 * 3 * (ContextEnvironment.GetDpiPercent() / 100d));
                int standardDiv = (int)(64 * 3 * (ContextEnvironment.GetDpiPercent() / 100d));

                // standardMul and standardDiv are both 64 * 3 = 192 scaled by the DPI percent (288
                // at 150%). tmp is the short side divided by the long side of the requested size.
                // Landscape or square sizes get width 192 and height 192 * tmp, so 200x100 gives
                // 192x96; portrait sizes get height 192 instead.
                double tmp = width < height ? (double)width / height : (double)height / width;

                int dw;
                int dh;

                if (width < height)
                {
                    dh = standardDiv;
                    dw = (int)(dh * tmp);
                }
                else
                {
                    dw = standardMul;
                    dh = (int)(dw * tmp);
                }

                bool changeSiWithMa = false;

                // Four orientations rotate by 90 or 270 degrees and set changeSiWithMa. That swaps
                // the output to dh x dw, so the rotated picture keeps its proportions. Flips and
                // the 180-degree turn keep the size.
                switch (orientation)
                {
                    case Orientation.FlipHorizontally:
                        bitmap.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipX);
                        break;
                    case Orientation.R180:
                        bitmap.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
                        break;
                    case Orientation.FlipVertically:
                        bitmap.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
                        break;
                    case Orientation.R270FlipHorizontally:
                        bitmap.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipX);
                        changeSiWithMa = true;
                        break;
                    case Orientation.R90:
                        bitmap.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                        changeSiWithMa = true;
                        break;
                    case Orientation.R270FlipVertically:
                        bitmap.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipX);
                        changeSiWithMa = true;
                        break;
                    case Orientation.R270:
                        bitmap.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
                        changeSiWithMa = true;
                        break;
                    case Orientation.Unknown: default:
                        break;
                    case Orientation.Normal:
                        break;
                }

                System.Drawing.Bitmap bitmapResult;
                if (changeSiWithMa)
                    bitmapResult = new System.Drawing.Bitmap(dh, dw);
                else
                    bitmapResult = new System.Drawing.Bitmap(dw, dh);

                using (var g = System.Drawing.Graphics.FromImage(bitmapResult))
                {
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    if (changeSiWithMa == true)
                        g.DrawImage(bitmap, 0, 0, dh, dw);
                    else
                        g.DrawImage(bitmap, 0, 0, dw, dh);
                }
                bitmap.Dispose();

                // The using disposes the scaled bitmap after CreateBitmapSourceFromGdiBitmap has
                // built the WPF image from its locked pixels.
                using (bitmapResult)
                {
                    return CreateBitmapSourceFromGdiBitmap(bitmapResult);
                }
            }
            catch (Exception e)
            {
                App.Current.Logger.LogErrorAsync("Failed to get image from byte array.", e);
                return null;
            }
        }

        #endregion

        /// <summary>
        /// WPF window position and size are in device-independent units. Multiplying by the DPI
        /// factor gives device pixels for WinForms Screen: at 150%, a window at Left 100 sits at
        /// pixel 150. Values are truncated to int.
        /// </summary>
        public static System.Drawing.Rectangle GetDpiAdjustedMainWindowRect()
        {
            double dpiPerc = ContextEnvironment.GetDpiPercent() / 100d;

            double top = App.Current.MainWindow.Top * dpiPerc;
            double left = App.Current.MainWindow.Left * dpiPerc;
            double width = App.Current.MainWindow.ActualWidth * dpiPerc;
            double height = App.Current.MainWindow.ActualHeight * dpiPerc;

            return new System.Drawing.Rectangle((int)left, (int)top, (int)width, (int)height);
        }

        /// <summary>
        /// The screen that holds the largest part of the main window, as chosen by
        /// Screen.FromRectangle.
        /// </summary>
        public static System.Windows.Forms.Screen GetCurrentScreen()
        {
            return System.Windows.Forms.Screen.FromRectangle(GetDpiAdjustedMainWindowRect());
        }

        /// <summary>
        /// Locks the pixels as 32bpp ARGB, whose in-memory byte order is B, G, R, A and matches
        /// Bgra32. The BitmapSource is then built from that buffer on the GUI thread, and the bits
        /// are unlocked in finally. A null bitmap returns null.
        /// </summary>
        public static BitmapSource CreateBitmapSourceFromGdiBitmap(System.Drawing.Bitmap bitmap)
        {
            if (bitmap == null)
                return null;

            var rect = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);

            var bitmapData = bitmap.LockBits(
                rect,
                System.Drawing.Imaging.ImageLockMode.ReadWrite,
                System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            try
            {
                // A 32bpp row holds 4 bytes per pixel, so a 192x96 bitmap needs 192 * 96 * 4 =
                // 73,728 bytes.
                var size = rect.Width * rect.Height * 4;
                // do not await, creates deadlock..
                return DispatcherExtensions.RunOnGui(() =>
                    BitmapSource.Create(
                        bitmap.Width,
                        bitmap.Height,
                        bitmap.HorizontalResolution,
                        bitmap.VerticalResolution,
                        PixelFormats.Bgra32,
                        null,
                        bitmapData.Scan0,
                        size,
                        bitmapData.Stride));
            }
            finally
            {
                bitmap.UnlockBits(bitmapData);
            }
        }

        /// <summary>
        /// Depth-first collection of descendants of type T in the visual tree. The children of a
        /// match are not searched, so a T nested inside another T is not returned. The parent is
        /// passed on through an as-cast to DependencyObject.
        /// </summary>
        public static List<T> GetVisualChildCollection<T>(object parent) where T : System.Windows.Media.Visual
        {
            List<T> visualCollection = new List<T>();
            GetVisualChildCollection<T>(parent as System.Windows.DependencyObject, visualCollection);
            return visualCollection;
        }

        #region Helper

        private static void GetVisualChildCollection<T>(System.Windows.DependencyObject parent, List<T> visualCollection)
            where T : System.Windows.Media.Visual
        {
            int count = System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                System.Windows.DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);

                if (child is T)
                {
                    visualCollection.Add(child as T);
                }
                else if (child != null)
                {
                    GetVisualChildCollection<T>(child, visualCollection);
                }
            }
        }

        #endregion

        #endregion

        #region TresorDir/FileStructures

        /// <summary>
        /// The core does the comparison, one call per invocation. RelPathEquals below is the local,
        /// synchronous counterpart, used by IsHostDirForRelPaths.
        /// </summary>
        public static async Task<bool> RelPathEqualsAsync(string left, string right)
        {
            return (await CoreBase.CheckRelPathsEqualAsync(left, right)).Result.IsEqual;
        }

        /// <summary>
        /// Both null or both "" count as equal, and exactly one null counts as different.
        /// Comparison is case-insensitive through ToLower. One leading "/" is removed, or a leading
        /// "\" when ratherFullPath is set, and then BackFixPath is applied, so "/Docs/A" matches
        /// "docs/a".
        /// </summary>
        public static bool RelPathEquals(string left, string right, bool ratherFullPath = false)
        {
            if (left == null && right == null)
                return true;

            if (left == null || right == null)
                return false;

            if (left == "" && right == "")
                return true;

            left = left.ToLower();
            right = right.ToLower();

            if (left.Length > 0 && (left[0] == '/' || (ratherFullPath && left[0] == '\\')))
                left = left.Substring(1);

            if (right.Length > 0 && (right[0] == '/' || (ratherFullPath && right[0] == '\\')))
                right = right.Substring(1);

            left = MyPath.BackFixPath(left, ratherFullPath);
            right = MyPath.BackFixPath(right, ratherFullPath);


            if (left == right)
                return true;

            return false;
        }

        #endregion

        /// <summary>
        /// Strips Windows long-path prefixes: "\\?\UNC\srv\share" becomes "\\srv\share", and
        /// "\\?\C:\data" becomes "C:\data". The UNC form is tested first because it also starts
        /// with "\\?". Other paths come back unchanged.
        /// </summary>
        public static string FromUnc(string path)
        {
            if (string.IsNullOrEmpty(path))
                return path;

            try
            {
                if (path.StartsWith(@"\\?\UNC\"))
                    return @"\\" + path.Substring(8);
                if (path.StartsWith(@"\\?"))
                    return path.Substring(4);
                return path;
            }
            catch
            {
                return path;
            }
        }

        /// <summary>
        /// Packs the error code, native error code, message and full ToString into one log line.
        /// Null gives "".
        /// </summary>
        public static string Win32ExceptionToString(Win32Exception ex)
        {
            if (ex == null)
                return "";

            string s = "Win32 exception occured. Error code: " + ex.ErrorCode + " Native error code: " +
                       ex.NativeErrorCode + " Message: " + ex.Message + " ToString: " + ex.ToString();
            return s;
        }

        /// <summary>
        /// Prefers the core's temporary directory and strips a leading "\\?\" from it. It falls
        /// back to Path.GetTempPath when the core returns nothing or throws CoreException; other
        /// exceptions reach the caller.
        /// </summary>
        public static async Task<string> GetTempPathAsync()
        {
            string ret = string.Empty;
            try
            {
                GetTemporaryDirectoryResult tempDirRes =
                    await CoreBase.GetTemporaryDirectoryAsync();
                ret = tempDirRes?.Result?.Path;
                if (!string.IsNullOrEmpty(ret) && ret.StartsWith(@"\\?\"))
                {
                    ret = ret.Substring(4);
                }
            }
            catch (CoreException coex)
            {
                await App.Current.Logger.LogErrorAsync(
                    "Failed to get temp path from core", coex);
            }

            return string.IsNullOrEmpty(ret) ? Path.GetTempPath() : ret;
        }

        /// <summary>
        /// Cheap filters come first: the thread must be STA, foreground, not a pool thread, and
        /// alive. The stack is then walked from its outermost frame, looking for the entry
        /// assembly's EntryPoint, so true means the current call chain started in the program's
        /// entry method. Any exception gives false unless throwException is set.
        /// </summary>
        public static bool CheckIsOnMainThread(bool throwException = false)
        {
            try
            {
                if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA
                    && !Thread.CurrentThread.IsBackground
                    && !Thread.CurrentThread.IsThreadPoolThread
                    && Thread.CurrentThread.IsAlive)
                {
                    var entryPoint = Assembly.GetEntryAssembly()?.EntryPoint;
                    var frames = new StackTrace().GetFrames();
                    if (frames == null)
                        return false;

                    for (int i = frames.Length - 1; i >= 0; i--)
                    {
                        var method = frames[i].GetMethod();
                        if (entryPoint == method)
                            return true;
                    }
                }
            }
            catch (Exception)
            {
                if (throwException)
                    throw;
            }

            return false;
        }

        #region Millis

        /// <summary>
        /// Unix epoch in UTC, the base for both timestamp methods below.
        /// </summary>
        static DateTime Jan1st1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Current Unix timestamp
        /// </summary>
        /// <returns></returns>
        public static long CurrentTimeMillis()
        {
            // Whole milliseconds since the Unix epoch, truncated toward zero.
            return (long)(DateTime.UtcNow - Jan1st1970).TotalMilliseconds;
        }
        public static long CurrentTimeSeconds()
        {
            // Whole seconds since the Unix epoch, truncated toward zero.
            return (long)(DateTime.UtcNow - Jan1st1970).TotalSeconds;
        }

        #endregion

        /// <summary>
        /// Width in device-independent units of text in a new TextBlock with the given font size
        /// and the default font family. It is measured with unlimited space, so the text never
        /// wraps. It must run on a thread that can create WPF elements.
        /// </summary>
        public static double MeasureString(string text, int fontSize = 14)
        {
            System.Windows.Controls.TextBlock t = new System.Windows.Controls.TextBlock();
            t.FontSize = fontSize;
            t.Text = text;
            t.Measure(InifinitySize);
            return t.DesiredSize.Width;
        }

        /// <summary>
        /// Unlimited measuring size shared by MeasureString. It is set by the static initializer
        /// before any method runs, so its position after MeasureString in the source does not
        /// matter.
        /// </summary>
        private static readonly Size InifinitySize =
            new Size(Double.PositiveInfinity, Double.PositiveInfinity);

        /// <summary>
        /// Finds the parent of the subdir that is lowest - if existing.
        ///
        /// Example: parent = C:\ , subdir = C:\a\b\c\d
        ///
        /// This function will return C:\a
        ///
        /// </summary>
        /// <returns></returns>
        public static async Task<string> GetShortestParentAsync(string subdir, string parent)
        {
            // Returns null when either input is null, when the two are equal, when subdir contains
            // parent, or on any error. Trace for "C:\a\b\c\d" and "C:\": the loop moves up through
            // "C:\a\b\c", "C:\a\b" and "C:\a" to "C:\". It returns the step just before, "C:\a".
            try
            {
                if (subdir == null || parent == null)
                    return null;

                if (await RelPathEqualsAsync(subdir, parent))
                    return null;

                // The arguments are in reverse order here: this asks whether subdir is above
                // parent, and that case returns null.
                if (await IsHostDirForRelPathsAsync(subdir, parent))
                    return null;

                // localOlder always holds the path one level below the current subdir, so it is
                // the child of parent once the loop ends.
                string localOlder = subdir;
                while (!await RelPathEqualsAsync(subdir,
                           parent)) // not needed to check IsHostDir, cause we already checked
                {
                    localOlder = subdir;
                    subdir = MyPath.GetContainingDirectoryName(subdir, false);
                }

                return localOlder;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Totals up to 500, or totals that are exact multiples of 500, are shown as they are.
        /// Otherwise the total is rounded down to a multiple of 500 with a "+" until finishedCount
        /// reaches that multiple. A total of 1234 shows "1000+" while fewer than 1000 items are
        /// done, then "1234".
        /// </summary>
        public static string TransferProgressTotalCount(uint finishedCount, uint totalCount)
        {
            uint mod = totalCount - totalCount % RushingSyncLimit;
            if (totalCount <= RushingSyncLimit || finishedCount >= mod || mod == totalCount)
                return $"{totalCount}";
            else
                return $"{mod}+";
        }

        #endregion
    }
}

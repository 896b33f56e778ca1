/*
 * Static helpers for a WPF desktop client: path and folder handling, size and percentage text,
 * process launching, probing the system proxy, XML (de)serialization, download file naming,
 * profile folder cleanup, mount path validation, file dialogs, avatar initials and colors, and
 * turning thumbnail bytes into WPF bitmaps. No mutable state is shared; the class holds only a
 * readonly color palette, a readonly infinite measuring size and one ImageConverter. ProcessStart,
 * ProcessStartArg, ProcessStartCmd and OpenExplorerAndSelectFile pass their path or argument
 * through FilePathSecCheck before Process.Start. AutodetectProxyData tries no credentials, then
 * default network credentials, then checkKerberos, and stops at the first probe that succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Resources;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Win32;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Properties;
using WinGuiV5.Utilities.Timed;
using WinGuiV5.ViewModel;
using SmartFormat;
using WPFFolderBrowser;
using System.Text;
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.Utilities
{
    public static class CommonUtils
    {
        /// <summary>
        /// Palette read by GetColorFromEmail: index 0 for a null email, index 3 for the fixed
        /// special accounts, and otherwise the character sum modulo the array length. Reordering,
        /// adding or removing entries changes the color of every existing user.
        /// </summary>
        private static readonly string[] colors = new string[] {
            "#FFBD3C3C", "#FFBD703C", "#FFBDA33C", "#FFA3BD3C", "#FF78BD3C", "#FF3CBD3C", "#FF3C9ABD", "#FF3CBDAC", "#FF3A93B1", "#FF3C67BD", "#FF453CBD", "#FF783CBD", "#FFC345D6", "#FFD645AF", "#FFD64575"
        };

        #region Path functions

        /// <summary>
        /// The characters FilterFileOrFolderNameElement replaces with '-'. The set holds only these
        /// nine characters, so every other character passes through that method unchanged.
        /// </summary>
        private const string IllegalPathCharacters = "<>:\"/\\|?*";

        /// <summary>
        /// Ensures a single trailing backslash. "C:\a" becomes "C:\a\" and "C:\a\" comes back
        /// unchanged. Null gives "", but an empty string gives "\" because it does not end with a
        /// backslash.
        /// </summary>
        public static string FixPath(string path)
        {
            return path != null ? (!path.EndsWith("\\") ? path + "\\" : path) : "";
        }

        /// <summary>
        /// Returns the text after the last dot of the final path segment, without the dot.
        /// "a\b.txt" gives "txt" and "x.tar.gz" gives "gz". "dir.x\file" gives "" because the
        /// backward scan reaches the separator before any dot. Null, empty and one-character input
        /// give "".
        /// </summary>
        public static string GetTrueExtension(string anything)
        {
            if (string.IsNullOrEmpty(anything) || anything.Length == 1)
                return "";
            var str = new System.Text.StringBuilder();
            // A string with no dot anywhere cannot have an extension, so the scan is skipped.
            if (!anything.Contains('.'))
            {
                return "";
            }

            // The scan stops at index 1 and never looks at index 0. A name whose only dot is its
            // first character, such as ".bashrc", therefore has no extension. "file." gives ""
            // because the dot is met while the builder is still empty.
            for (var i = anything.Length - 1; i >= 1; i--)
            {
                if (anything[i] == '.')
                {
                    return str.ToString();
                }
                if (anything[i] == '/' || anything[i] == '\\')
                {
                    return "";
                }
                // Inserting at the front undoes the backward walk, so the collected characters
                // come out in their original order.
                str = str.Insert(0, anything[i]);
            }
            return "";
        }

        public static bool IsNetworkPath(string path)
        {
            if (path == null)
                return false;
            // UNC paths that start with two backslashes count as network paths without touching
            // the file system. Only mapped drive letters need the DriveInfo lookup below.
            if (path.Length >= 2 && path.StartsWith(@"\\"))
            {
                return true;
            }
            try
            {
                // DriveInfo throws for names it cannot resolve to a drive. The catch below turns
                // that into false, so a malformed path reports "not network" rather than failing.
                var di = new DriveInfo(path);
                if (di.DriveType == DriveType.Network)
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
        /// Recursively copies files, then subfolders, into targetDir. Per-file failures, including
        /// an existing target when overwrite is false, go to logOnError and the copy goes on.
        /// Exceptions from listing sourceDir or any of its subfolders are not caught and end the
        /// whole copy.
        /// </summary>
        public static void CopyDirectory(string sourceDir, string targetDir, Action<Exception> logOnError = null, bool overwrite = false)
        {
            try
            {
                // If creating the target fails, the error is only logged. Each File.Copy below
                // then fails on its own and is logged separately.
                if (!Directory.Exists(targetDir))
                    Directory.CreateDirectory(targetDir);
            }
            catch (Exception x)
            {
                logOnError?.Invoke(x);
            }
            foreach (var fileName in Directory.GetFiles(sourceDir))
            {
                try
                {
                    string file = MyPath.GetFileName(fileName);
                    // Entries for which MyPath.GetFileName yields null are skipped rather than
                    // copied.
                    if (file != null)
                    {
                        string destFile = MyPath.Combine(true, new string[] { targetDir, file });
                        File.Copy(fileName, destFile, overwrite);
                    }
                }
                catch (Exception x)
                {
                    logOnError?.Invoke(x);
                }
            }
            foreach (var directoryName in Directory.GetDirectories(sourceDir))
            {
                string dir = MyPath.GetFileName(directoryName);
                if (dir != null)
                {
                    string destDir = MyPath.Combine(true, new string[] { targetDir, dir });
                    // The recursive call uses the same callback and overwrite flag, so the rules
                    // above hold at every depth.
                    CopyDirectory(directoryName, destDir, logOnError, overwrite);
                }
            }
        }

        /// <summary>
        /// Reports true for null, empty or nonexistent paths, and for folders with no files and no
        /// subfolders. A folder that disappears between the existence check and the listing also
        /// counts as empty.
        /// </summary>
        public static bool IsZenlavoEmptyFolder(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return true;
            }
            if (!Directory.Exists(path))
            {
                return true;
            }
            try
            {
                var d = new DirectoryInfo(path);
                if (d.GetDirectories().Length == 0 && d.GetFiles().Length == 0)
                    return true;
                return false;

            }
            catch (ArgumentException)
            {
            }
            catch (DirectoryNotFoundException)
            {
                return true;
            }
            catch (PathTooLongException)
            {
            }
            catch (SecurityException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            return false;
        }

        public static string FilterFileOrFolderNameElement(string path)
        {
            // Each of the nine illegal characters is replaced with '-', one character at a time.
            // "a:b/c?" becomes "a-b-c-". A null argument throws, because the seed's Replace is
            // called on null.
            return IllegalPathCharacters.Aggregate(path, (string s, char c) => s.Replace(c, '-'));
        }


        /// <summary>
        /// Returns the full name of the parent folder only when path names an existing directory.
        /// Missing folders and roots, whose Parent is null, give null. The three caught exception
        /// types also give null; other exceptions propagate.
        /// </summary>
        public static string GetDirectoryParentOrNull(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            DirectoryInfo parent = null;
            // The path is run through MyPath.BackFixPath before the existence check, so the
            // Directory.Exists call and the DirectoryInfo both see the adjusted form.
            path = MyPath.BackFixPath(path);
            try
            {
                if (Directory.Exists(path))
                {
                    parent = new DirectoryInfo(path).Parent;
                }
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
            return parent?.FullName;
        }

        #endregion

        #region Other functions

        /// <summary>
        /// Retries action up to tryCount times, doubling the wait after each failure. With the
        /// defaults (5, 50) the waits are 50, 100, 200 and 400 ms, so about 750 ms pass before the
        /// fifth attempt. The calling thread is blocked during the waits.
        /// </summary>
        public static void Backoff(Action action, int tryCount = 5, int startTimeMs = 50)
        {
            if (tryCount < 1)
            {
                throw new ArgumentException("Argument tryCount must be at least 1.", nameof(tryCount));
            }
            var currentWaitTimeMs = startTimeMs;
            Exception ex = null;
            for (int tc = 0; tc < tryCount; tc++)
            {
                // There is no wait before the first attempt. Each later attempt sleeps for the
                // current value and then doubles it for the next one.
                if (tc != 0)
                {
                    Thread.Sleep(currentWaitTimeMs);
                    currentWaitTimeMs *= 2;
                }
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    ex = e;
                    continue;
                }
                // Reached only when action returns without throwing; the first success ends the
                // retries.
                return;
            }
            // Reaching this point means every attempt threw, so ex holds the last exception and is
            // rethrown to the caller.
            if (ex != null)
                throw ex;
        }
        /// <summary>
        /// Turns a byte count into text, with minSuffix as the smallest unit shown. The loop
        /// divides by 1024 until the value is below one unit and at least minOrder divisions have
        /// run. 5 GB gives "5 GB", 1.5 GB gives "1.5 GB", 300 MB gives "300 MB". Values at or above
        /// 1024 TB give "".
        /// </summary>
        public static string FormatBytes(ulong bytes, string minSuffix = "MB", bool useSmallerThan1Mb = true)
        {
            var sizes = new[] { " B", " KB", " MB", " GB", " TB" };
            var order = 0;
            double len = bytes;
            // minOrder counts the units before the one ending in minSuffix: "B" gives 0, "KB"
            // gives 1, "MB" gives 2. A suffix matching none of the units gives 5, which forces
            // five divisions.
            var minOrder = sizes.TakeWhile(ms => !ms.EndsWith(minSuffix)).Count();
            // bytes is divided as an integer on each step, and len is computed from the
            // already-truncated value. For 1536 bytes with "MB": step 1 gives len 1.5, order 1,
            // bytes 1; step 2 gives len 1/1024, order 2. That leads to "<1 MB".
            for (order = 0; bytes / 1024 > 0 || minOrder > 0; bytes = bytes / 1024, minOrder--)
            {
                len = ((double)bytes) / 1024;
                order++;
            }

            // With the default "MB" unit, anything below one megabyte, including zero bytes, is
            // shown as "<1 MB". It is shown as "0 MB" when useSmallerThan1Mb is false.
            if (minSuffix == "MB" && len < 1)
            {
                if (useSmallerThan1Mb)
                    return $"<{1} MB";
                return "0 MB";
            }
            if (order >= sizes.Length)
            {
                return "";
            }
            // GB and TB keep one optional decimal ("1.5 GB"). Smaller units are shown as whole
            // numbers.
            if (order >= 3)
            {
                return string.Format(CultureInfo.InvariantCulture, "{0:0.#}{1}", len, sizes[order]);
            }
            // A fraction of a unit is rounded up, so 100 bytes with minSuffix "KB" gives len 0.098
            // and then "1 KB" instead of "0 KB".
            if (len > 0 && len < 1)
            {
                return string.Format(CultureInfo.InvariantCulture, "{0:0}{1}", Math.Ceiling(len), sizes[order]);
            }
            return string.Format(CultureInfo.InvariantCulture, "{0:0}{1}", len, sizes[order]);
        }

        /// <summary>
        /// Fills the Misc_PercentageText resource through SmartFormat with two values: the
        /// percentage text and the maximum formatted by FormatBytes in MB. Zero used bytes always
        /// give "0". A zero maximum with nonzero usage gives "100". The maximum text still goes
        /// through FormatBytes, so a zero maximum appears as "&lt;1 MB".
        /// </summary>
        public static string GetPercentageTextFromBytes(ulong usedBytes, ulong maximumBytes, int digits = 0)
        {
            if (usedBytes == 0 && maximumBytes == 0)
                return Smart.Format(Resources.Misc_PercentageText, "0", FormatBytes(maximumBytes));
            if (usedBytes == 0)
                return Smart.Format(Resources.Misc_PercentageText, "0", FormatBytes(maximumBytes));
            if (maximumBytes == 0)
                return Smart.Format(Resources.Misc_PercentageText, "100", FormatBytes(maximumBytes));
            return Smart.Format(Resources.Misc_PercentageText, Percentage(usedBytes, maximumBytes, digits), FormatBytes(maximumBytes));
        }

        /// <summary>
        /// Clamps smaller/maximum*100 into 0..100. Results below 1 keep one decimal when digits is
        /// positive: 5 of 1000 gives "0.5". Otherwise the value is rounded to a whole number with
        /// Math.Round's default banker's rounding, so the same 0.5 gives "0" and 250 of 1000 gives
        /// "25". digits is only tested for being positive. A zero maximum gives "100".
        /// </summary>
        public static string Percentage(ulong smaller, ulong maximum, int digits)
        {
            if (maximum != 0)
            {
                var fromResult = Math.Max(0, Math.Min((((double)smaller) / maximum) * 100, 100));
                if (fromResult < 1 && digits > 0)
                {
                    return string.Format(CultureInfo.InvariantCulture, "{0:0.#}", fromResult);
                }
                return Math.Round(fromResult, 0).ToString(CultureInfo.InvariantCulture);
            }
            return "100";
        }

        /// <summary>
        /// Truncates the text of the percentage rather than rounding it: 0.123456 gives "12.3456",
        /// cut to four characters is "12.3", so the result is "12.3%". A cut that ends on the
        /// separator drops it: 1.2345 gives "123." and then "123%".
        /// </summary>
        public static string Percentage(double progressfrom0to1, int digits = 4)
        {
            var roundValue = (progressfrom0to1 * 100).ToString(CultureInfo.InvariantCulture);
            roundValue = roundValue.Substring(0, Math.Min(roundValue.Length, digits));
            roundValue = roundValue.EndsWith(".") ? roundValue.Substring(0, roundValue.Length - 1) : roundValue.EndsWith(",") ? roundValue.Substring(0, roundValue.Length - 1) : roundValue;
            return roundValue + "%";
        }

        private static void FilePathSecCheck(string path)
        {
            // Any control character below code 32, such as a newline or tab, rejects the whole
            // path with a SecurityException.
            if (path.Any(c => c < 32))
            {
                throw new System.Security.SecurityException("Path cannot contain character with charcode < 32!");
            }
            // Forward slashes are normalised first, so "a/../b" is caught the same way as
            // "a\..\b".
            if (path.Replace("/", "\\").Contains("\\..\\"))
            {
                throw new System.Security.SecurityException("Path cannot contain \\..\\ !");
            }
        }

        public static void ProcessStart(string path)
        {
            // The check throws before anything is started. The SecurityException is not caught
            // here and reaches the caller.
            FilePathSecCheck(path);
            System.Diagnostics.Process.Start(path);
        }

        /// <summary>
        /// Starts path with arguments. With a callback, the start, the wait and the callback run on
        /// a new task, and the method returns at once. Exceptions thrown by the callback are
        /// swallowed. If Process.Start returns null, the callback is never called. Without a
        /// callback, the start is synchronous and its exceptions reach the caller.
        /// </summary>
        public static void ProcessStartArg(string path, string arguments, Action<int> afterExited = null)
        {
            FilePathSecCheck(path);
            if (afterExited != null)
            {
                new Task(() =>
                {
                    var p = Process.Start(path, arguments);
                    if (p != null)
                    {
                        p.WaitForExit();
                        try
                        {
                            afterExited(p.ExitCode);
                        }
                        catch
                        {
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
        /// Runs the path through cmd.exe /C. The characters cmd treats as operators or variable
        /// expansion are refused before the path is put inside quotes on the command line.
        /// </summary>
        public static void ProcessStartCmd(string path, string arguments = null, Action<int> afterExited = null)
        {
            // Any of these six characters rejects the path before FilePathSecCheck runs.
            if (path.Contains("&") || path.Contains("|") || path.Contains("%") || path.Contains("\"") || path.Contains("<") || path.Contains(">"))
                throw new System.Security.SecurityException("Path cannot contain any of '&|%\"<>' characters if it is used as cmd argument!");

            FilePathSecCheck(path);
            string args = "";
            if (arguments != null)
            {
                // Arguments go after the quoted path with one separating space. Path
                // "C:\x\run.bat" with arguments "-a" gives the command line /C "C:\x\run.bat" -a.
                args = " " + arguments;
            }
            // cmd.exe is taken from the System32 folder reported by ContextEnvironment rather than
            // found by name. UseShellExecute false together with CreateNoWindow keeps the console
            // window hidden.
            var psi = new ProcessStartInfo
            {
                FileName = MyPath.Combine(true, new string[] { ContextEnvironment.GetSystem32DirectoryPath(), "cmd.exe" }),
                CreateNoWindow = true,
                UseShellExecute = false,
                Arguments = "/C \"" + path + "\"" + args,
            };
            if (afterExited != null)
            {
                // Same pattern as ProcessStartArg: the wait runs on a separate task, and a failing
                // callback is ignored.
                new Task(() =>
                {
                    var p = Process.Start(psi);
                    if (p != null)
                    {
                        p.WaitForExit();
                        try
                        {
                            afterExited(p.ExitCode);
                        }
                        catch
                        {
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
        /// Roots a relative path at drive C through MyPath.Combine, giving the shortest full-path
        /// form of that relative path.
        /// </summary>
        internal static string ShortestFullPathFromRelPath(string newRelPath)
        {
            return MyPath.Combine(true, new string[] { "C:\\", newRelPath });
        }

        /// <summary>
        /// Opens site only when it parses as an absolute https URI whose host is the fixed host or
        /// one of its subdomains. Anything else is ignored without any message. The leading dot in
        /// the suffix test means a host that merely ends in the same letters does not match.
        /// </summary>
        public static void NavigateToWebsite(string site)
        {
            try
            {
                var uri = new Uri(site);
                if (uri.Scheme == Uri.UriSchemeHttps)
                {
                    if (uri.Host.EndsWith(".vendor.example") || uri.Host == "vendor.example")
                        ProcessStart(site);
                }
            }
            catch (Win32Exception e)
            {
                // This one Win32Exception code is reported to the user as the
                // missing-default-browser dialog. Every other code, and any other exception
                // including a UriFormatException from a malformed site, is only logged.
                if (e.ErrorCode == -2147467259)
                {
                    // The dialog is queued to the UI dispatcher, because the caller may be on a
                    // background thread. If there is no App.Current, nothing is shown.
                    App.Current?.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MessageBoxShows.ShowUnknownErrorDialog(Resources.Misc_NoDefaultBrowser, Resources.MessageBox_OK, MessageBoxIconTypes.Error);
                    }));
                }
                else
                {
                    App.Current.Logger.LogError("Failed to start process to show website!", e);
                }
            }
            catch (Exception e)
            {
                App.Current.Logger.LogError("Failed to start process to show website!", e);
            }
        }

        internal static async Task NavigateToUpgradeSite(WinGuiV5.ZenlavoModel.GlobalObjects globalObjects, UpgradeMetricsType upgradeReason = UpgradeMetricsType.UpgradeMetrics_General)
        {
            // The metric is logged inside its own try block, so a logging failure never stops or
            // changes the navigation.
            Action logEvent = () =>
            {
                try
                {
                    UserSessionLogger.Instance.LogMetricAlways(upgradeReason);
                }
                catch
                { }
            };
            // Without global objects the core cannot be asked, so the fixed pricing page opens
            // directly.
            if (globalObjects == null)
            {
                NavigateToWebsite(@"https://vendor.example/pricing");
                logEvent();
                return;
            }
            try
            {
                // The core is asked for the account portal upgrade page. A null result or a null
                // Url_ falls back to the fixed pricing page. A thrown exception is logged and
                // nothing opens.
                var res = await globalObjects.TheCore.GetAccountPortalUrlAsync(GetAccountPortalUrl.Types.Subpage.UpgradeBusiness);
                NavigateToWebsite(res.Result?.Url_ ?? @"https://vendor.example/pricing");
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogError("Falide to get Account portal url", e);
            }
        }

        /// <summary>
        /// Asks the system proxy which proxy serves the test URI. Returns null when GetProxy hands
        /// back the URI itself, which means no proxy applies. Otherwise probes in order: no
        /// credentials, then default network credentials, then checkKerberos. The last three
        /// constructor flags record which probe succeeded.
        /// </summary>
        public static ProxySettingsData AutodetectProxyData(ProxySettingTypes initialMode)
        {
            IWebProxy p = WebRequest.GetSystemWebProxy();
            Uri testURI = new Uri("https://vendor.example");
            Uri proxyURI = p.GetProxy(testURI);
            if (proxyURI != testURI)
            {
                string proxyHost = proxyURI.Host;
                // A port outside the ushort range does not survive the round trip and is stored as
                // 0. For example, a Port of -1 casts to 65535, which differs from -1.
                ushort proxyPort = (ushort)proxyURI.Port;
                if (proxyPort != proxyURI.Port) proxyPort = 0; //if out of range
                if (CheckAuthenticationForProxy(testURI, null) != ProxyResultType.AuthenticationSuccessful)
                {
                    if (CheckAuthenticationForProxy(testURI, System.Net.CredentialCache.DefaultNetworkCredentials)
                        != ProxyResultType.AuthenticationSuccessful)
                    {
                        // Reached only when both plain probes failed. Success with the per-scheme
                        // credential caches sets the last flag. Failure sets the middle flag,
                        // which the inline comment marks as custom credentials.
                        if (checkKerberos(testURI) == ProxyResultType.AuthenticationSuccessful)
                        {
                            return new ProxySettingsData(proxyHost, proxyPort, ProxyType.Http, initialMode, false, false, true);
                        }
                        else
                        {
                            return new ProxySettingsData(proxyHost, proxyPort, ProxyType.Http, initialMode, false, true, false); //custom credentials
                        }
                    }
                    return new ProxySettingsData(proxyHost, proxyPort, ProxyType.Http, initialMode, true, false, false); //default
                }
                else
                {
                    return new ProxySettingsData(proxyHost, proxyPort, ProxyType.Http, initialMode, false, false, false); //none needed
                }
            }
            return null;
        }

        public enum ProxyResultType
        {
            AuthenticationSuccessful,
            AuthenticationFailed,
            UnknownError
        };

        /// <summary>
        /// Passing a null proxy leaves the request on its default proxy, so AutodetectProxyData
        /// probes through whatever proxy the system settings give.
        /// </summary>
        private static ProxyResultType CheckAuthenticationForProxy(Uri probedAddress, ICredentials credentials)
        {
            return CheckAuthenticationForProxy(probedAddress, credentials, null);
        }

        /// <summary>
        /// Maps one HEAD request to a result. 407 gives AuthenticationFailed, 200 gives
        /// AuthenticationSuccessful, and any other status in a normal response gives UnknownError.
        /// Request creation errors and failures without an HTTP response also give UnknownError.
        /// </summary>
        private static ProxyResultType CheckAuthenticationForProxy(Uri probedAddress, ICredentials credentials, IWebProxy proxy)
        {

            HttpWebRequest httpRequest;

            try
            {
                httpRequest = (HttpWebRequest)WebRequest.Create(probedAddress);
            }
            catch (NotSupportedException)
            {
                return ProxyResultType.UnknownError;
            }
            catch (ArgumentNullException)
            {
                return ProxyResultType.UnknownError;
            }
            catch (SecurityException)
            {
                return ProxyResultType.UnknownError;
            }

            // Only the credentials passed in are sent. A null argument therefore means the request
            // carries no credentials at all.
            httpRequest.UseDefaultCredentials = false;
            httpRequest.Credentials = credentials;
            if (proxy != null)
                httpRequest.Proxy = proxy;
            httpRequest.Method = "HEAD"; //Calling 'HEAD' instead of 'GET' because all you really care about is the return code, you don't need to actually receive the entire web page that 'GET' returns.

            try
            {
                using (WebResponse httpResp = httpRequest.GetResponse())
                {
                    HttpWebResponse castedResponse = httpResp as HttpWebResponse;

                    // The response stream is opened and disposed at once, so no body is read
                    // before the status is examined.
                    using (httpResp.GetResponseStream())
                    {
                    }


                    if (castedResponse != null && castedResponse.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                    {
                        return ProxyResultType.AuthenticationFailed;
                    }
                    if (castedResponse != null && castedResponse.StatusCode == HttpStatusCode.OK)
                    {
                        return ProxyResultType.AuthenticationSuccessful;
                    }
                    else
                    {
                        return ProxyResultType.UnknownError;
                    }
                }
            }
            catch (WebException exX)
            {
                // GetResponse reports error statuses as a WebException. Here 407 gives
                // AuthenticationFailed, and any other status, such as 403 or 500, gives
                // AuthenticationSuccessful. An OK status gives UnknownError.
                if (exX.Response is HttpWebResponse)
                {
                    if ((exX.Response as HttpWebResponse).StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                    {
                        return ProxyResultType.AuthenticationFailed;
                    }
                    else if ((exX.Response as HttpWebResponse).StatusCode != HttpStatusCode.OK)
                    {
                        return ProxyResultType.AuthenticationSuccessful;
                    }
                    else
                    {
                        return ProxyResultType.UnknownError;
                    }
                }
                else
                {
                    return ProxyResultType.UnknownError;
                }
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogError("Proxy testing threw an unknown exception.", ex);
                return ProxyResultType.UnknownError;
            }
        }

        /// <summary>
        /// Tries the schemes in the fixed order Negotiate, Kerberos, NTLM, Basic. Each gets a fresh
        /// request whose proxy holds default network credentials registered for that scheme alone.
        /// A 407 moves on to the next scheme, and the first non-407 answer decides the result. If
        /// all four get 407, the result is AuthenticationFailed.
        /// </summary>
        private static ProxyResultType checkKerberos(Uri probedAddress)
        {
            try
            {
                foreach (string negotiateType in new string[] { "Negotiate", "Kerberos", "NTLM", "Basic" })
                {
                    HttpWebRequest httpRequest;

                    try
                    {
                        httpRequest = (HttpWebRequest)WebRequest.Create(probedAddress);
                    }
                    catch (NotSupportedException)
                    {
                        return ProxyResultType.UnknownError;
                    }
                    catch (ArgumentNullException)
                    {
                        return ProxyResultType.UnknownError;
                    }
                    catch (SecurityException)
                    {
                        return ProxyResultType.UnknownError;
                    }


                    // The proxy address is taken from the request's default proxy for the target.
                    // The explicit WebProxy below then uses that same address, with bypass for
                    // local addresses switched off.
                    var proxyURI = httpRequest.Proxy.GetProxy(httpRequest.RequestUri).ToString();
                    var cache = new CredentialCache();
                    // The credential cache is keyed by proxy URI and scheme. Default network
                    // credentials are therefore offered only when the proxy asks for the scheme
                    // under test.
                    cache.Add(new Uri(proxyURI), negotiateType, CredentialCache.DefaultNetworkCredentials);
                    httpRequest.UseDefaultCredentials = true;
                    httpRequest.Proxy = new WebProxy(proxyURI, false);
                    httpRequest.Proxy.Credentials = cache;


                    httpRequest.Method = "HEAD"; //Calling 'HEAD' instead of 'GET' because all you really care about is the return code, you don't need to actually receive the entire web page that 'GET' returns.

                    try
                    {
                        using (WebResponse httpResp = httpRequest.GetResponse())
                        {
                            HttpWebResponse castedResponse = httpResp as HttpWebResponse;

                            using (httpResp.GetResponseStream())
                            {
                            }


                            if (castedResponse != null && castedResponse.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                            {
                                // A 407 answer means this scheme did not satisfy the proxy, so the
                                // loop goes on with the next one.
                                continue;
                            }
                            if (castedResponse != null && castedResponse.StatusCode == HttpStatusCode.OK)
                            {
                                return ProxyResultType.AuthenticationSuccessful;
                            }
                            else
                            {
                                return ProxyResultType.UnknownError;

                            }
                        }
                    }
                    catch (WebException exX)
                    {
                        if (exX.Response is HttpWebResponse)
                        {
                            if ((exX.Response as HttpWebResponse).StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                            {
                                continue;
                            }
                            else if ((exX.Response as HttpWebResponse).StatusCode != HttpStatusCode.OK)
                            {
                                return ProxyResultType.AuthenticationSuccessful;
                            }
                            else
                            {
                                return ProxyResultType.UnknownError;
                            }
                        }
                        else
                        {
                            return ProxyResultType.UnknownError;
                        }
                    }
                    catch (Exception ex)
                    {
                        App.Current.Logger.LogError("Proxy testing threw an unknown exception.", ex);
                        return ProxyResultType.UnknownError;
                    }
                }
                return ProxyResultType.AuthenticationFailed;
            }
            catch
            {
                return ProxyResultType.UnknownError;
            }
        }

        /// <summary>
        /// Tests the given proxy host, port, user and SecureString password with one HEAD probe.
        /// Only AuthenticationFailed, a 407 from the proxy, gives false. UnknownError, which
        /// includes network failures with no HTTP response, also gives true.
        /// </summary>
        public static bool CheckProxyWithAuthentication(ProxySettingsData data, string user, SecureString pass)
        {
            var proxy = new WebProxy(data.ProxyHost, data.ProxyPort) { Credentials = new NetworkCredential(user, pass) };
            ProxyResultType res = CheckAuthenticationForProxy(new Uri("https://vendor.example"), null, proxy);
            switch (res)
            {
                case ProxyResultType.AuthenticationSuccessful:
                    return true;
                case ProxyResultType.AuthenticationFailed:
                    return false;
                case ProxyResultType.UnknownError:
                default:
                    return true;
            }
        }


        public static T Deserialize<T>(Stream stream) where T : new()
        {
            var deserializer = new XmlSerializer(typeof(T));
            // DTD processing is prohibited and no resolver is set, so a document type declaration
            // makes reading throw and no external resource is fetched. The caller's stream is not
            // closed, because CloseInput keeps its default. Parse errors propagate.
            using (var reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                return (T)deserializer.Deserialize(reader);
            }
        }

        public static T Deserialize<T>(byte[] data) where T : new()
        {
            // The byte array is wrapped in a MemoryStream. Parse errors propagate as in the stream
            // overload.
            return Deserialize<T>(new MemoryStream(data));
        }

        /// <summary>
        /// Never throws. A missing file, an I/O error or a parse error all give a new T() with
        /// deserialized set to false.
        /// </summary>
        public static T Deserialize<T>(string filename, out bool deserialized) where T : new()
        {
            try
            {
                if (File.Exists(filename))
                {
                    using (var f = File.OpenRead(filename))
                    {
                        // The flag is set before parsing, but the catch resets it to false, so
                        // true is reported only when Deserialize returns normally.
                        deserialized = true;
                        return Deserialize<T>(f);
                    }
                }
                deserialized = false;
                return new T();
            }
            catch
            {
                deserialized = false;
                return new T();
            }
        }

        public static void Serialize<T>(string filename, T obj)
        {
            try
            {
                // File.Create replaces any existing file. Every exception is swallowed, so the
                // caller cannot tell whether the object was written.
                using (FileStream f = File.Create(filename))
                {
                    var ser = new XmlSerializer(typeof(T));
                    ser.Serialize(f, obj);
                }
            }
            catch (Exception)
            {
            }
        }

        public static byte[] Serialize<T>(T obj)
        {
            try
            {
                using (var f = new MemoryStream())
                {
                    var ser = new XmlSerializer(typeof(T));
                    ser.Serialize(f, obj);
                    return f.ToArray();
                }
            }
            catch (Exception)
            {
                // Null, not an empty array, is what callers must test for to detect a failed
                // serialization.
                return null;
            }
        }

        /// <summary>
        /// Opens the mail handler when any of three registry keys shows a registered mailto
        /// command. Otherwise, or when any step throws, it opens alternativeLink through
        /// NavigateToWebsite if shouldUseAlternative is set and returns true, and returns false
        /// when it is not set.
        /// </summary>
        public static bool MailtoEmailAddress(string emailAddress, string subject = "", string body = "", bool shouldUseAlternative = false, string alternativeLink = "https://support.vendor.example/requests/anonymous/new")
        {
            try
            {
                bool runSucc = false;
                // This lookup is not in its own try block. A registry exception here goes straight
                // to the outer catch and the fallback.
                using (var rkApp = Registry.CurrentUser.OpenSubKey(@"Software\Classes\mailto\shell\open\command", false))
                {
                    if (rkApp != null)
                        runSucc = true;
                }
                try
                {
                    using (var rkApp = Registry.ClassesRoot.OpenSubKey(@"mailto\shell\open\command", false))
                    {
                        if (rkApp != null)
                            runSucc = true;
                    }
                }
                catch { }
                try
                {
                    using (var rkApp = Registry.LocalMachine.OpenSubKey(@"mailto\shell\open\command", false))
                    {
                        if (rkApp != null)
                            runSucc = true;
                    }
                }
                catch { }
                if (runSucc)
                {
                    // The query always starts with "?". With neither subject nor body the URI ends
                    // in a bare "?". Subject "Hi there" with body "x" gives
                    // ?subject=Hi%20there&body=x.
                    var s = "?";
                    if (!String.IsNullOrEmpty(subject))
                        s += "subject=" + Uri.EscapeDataString(subject);
                    if (!String.IsNullOrEmpty(body))
                    {
                        if (!String.IsNullOrEmpty(subject))
                            s += "&body=" + Uri.EscapeDataString(body);
                        else
                            s += "body=" + Uri.EscapeDataString(body);
                    }
                    // The address is escaped as a data string too, so '@' becomes %40. A null
                    // address becomes an empty one.
                    Process.Start("mailto:" + Uri.EscapeDataString(emailAddress ?? "") + s);
                    return true;
                }
                else
                    throw new InvalidOperationException("Mailto not registered! Falling back to website...");
            }
            catch
            {
                if (shouldUseAlternative)
                {
                    CommonUtils.NavigateToWebsite(alternativeLink);
                    return true;
                }
                else return false;
            }
        }

        /// <summary>
        /// Builds a path in the Downloads folder that does not yet exist. If "report.pdf" is taken,
        /// it tries "report (0).pdf", "report (1).pdf" and so on, up to 99999. If every candidate
        /// exists, the original occupied path is returned.
        /// </summary>
        public static string GetDownloadFullName(string fileName)
        {
            var save = fileName;
            save = MyPath.Combine(true, new string[] { DownloadsPath, save });
            if (File.Exists(save))
            {
                for (int i = 0; i < 100000; i++)
                {
                    // The extension comes from GetTrueExtension and the base name from
                    // MyPath.GetFileNameWithoutExtension, joined by " (i).".
                    var newpath = MyPath.Combine(true, new string[] { MyPath.GetDirectoryName(save), MyPath.GetFileNameWithoutExtension(save) }) + " (" + i + ")." + CommonUtils.GetTrueExtension(save);
                    if (!File.Exists(newpath))
                    {
                        return newpath;
                    }
                }
            }
            return save;
        }

        /// <summary>
        /// Builds the Downloads path for a versioned copy. The name is the file name without its
        /// last extension, " - v", the version, year.month.day, hour.minute, the email, the
        /// Misc_DownloadedFileVersion text, then "." and the extension of fileRelPath. Colons
        /// anywhere become dots. Returns null when no file name can be found.
        /// </summary>
        public static string GetDownloadFullName(string fileRelPath, DateTime timestamp, string version, string userEmail)
        {
            var file = MyPath.GetFileName(fileRelPath, false);
            if (file == null)
            {
                if (fileRelPath.Contains('\\'))
                {
                    // This fallback keeps the separator itself at the start of file. When both
                    // kinds of separator occur, the '/' result below replaces this one.
                    file = fileRelPath.Substring(fileRelPath.LastIndexOf("\\", StringComparison.Ordinal));
                }
                if (fileRelPath.Contains('/'))
                {
                    file = fileRelPath.Substring(fileRelPath.LastIndexOf("/", StringComparison.Ordinal));
                }
            }
            // Reading DownloadsPath creates the Downloads folder, even when the method then
            // returns null.
            string downloadPath = DownloadsPath;
            if (file == null)
                return null;
            if (file.Contains('.'))
            {
                // Only the last extension is removed, so "a.tar.gz" keeps "a.tar" here while
                // GetTrueExtension supplies "gz".
                file = file.Substring(0, file.LastIndexOf('.'));
            }
            var suffix = file + " - v" + version + " " + timestamp.Year + @"." + timestamp.Month.ToString().ZeroesUp(2) + @"." + timestamp.Day.ToString().ZeroesUp(2) + " " + timestamp.Hour.ToString().ZeroesUp(2) + @"." + timestamp.Minute.ToString().ZeroesUp(2) + " " + userEmail + Resources.Misc_DownloadedFileVersion + "." + GetTrueExtension(fileRelPath);
            suffix = suffix.Replace(':', '.');
            return MyPath.Combine(true, new string[] { downloadPath, suffix });
        }

        /// <summary>
        /// When a profile, settings, login or cache file is missing, deletes only the known profile
        /// and cache files of that user's profile folder. The folder is removed only once it is
        /// empty; every error is ignored.
        /// </summary>
        public static void CheckProfileAndDeleteIfNeeded(string userEmail)
        {
            try
            {
                string infoPath = MyPath.Combine(true, new string[] { ContextEnvironment.ProfilesDirectory, userEmail });
                if (Directory.Exists(infoPath))
                {
                    var names = Directory.GetFiles(infoPath).Select(x => MyPath.GetFileName(x)).ToArray();
                    // Returns early, deleting nothing, when the folder has a *.profile file, files
                    // whose base names are settings and login, and a *.cache file. The names were
                    // listed once at the start and are matched case-sensitively.
                    if (names.Any(x => GetTrueExtension(x) == "profile") && names.Any(x => MyPath.GetFileNameWithoutExtension(x) == "settings")
                        && names.Any(x => MyPath.GetFileNameWithoutExtension(x) == "login") && names.Any(x => GetTrueExtension(x) == "cache"))
                        return;
                    foreach (var file in Directory.GetFiles(infoPath))
                    {
                        var re = MyPath.GetFileName(file);
                        var ext = GetTrueExtension(re);
                        var filnm = MyPath.GetFileNameWithoutExtension(re);
                        // Matching uses the extension from GetTrueExtension or the base name from
                        // MyPath.GetFileNameWithoutExtension. "login.profile.bak" therefore
                        // matches through its base name "login.profile".
                        if (ext == "cache" || ext == "backup" || ext == "db-wal" || ext == "db" || ext == "profile" || filnm == "login"
                            || filnm == "login.profile" || filnm == "settings" || filnm == "settings.profile" || filnm == "tresors"
                            || filnm == "tresors.cache" || filnm == "account" || filnm == "account.cache" || filnm == "roaming"
                            || filnm == "roaming.profile" || filnm == "token" || filnm == "token.profile" || filnm == "contacts"
                             || filnm == "contacts.cache" || filnm == "sync" || filnm == "sync.profile" || filnm == "credentials"
                              || filnm == "credentials.cache" || filnm == "cache" || filnm == "local")
                        {
                            File.Delete(file);
                        }
                    }
                    // GetFileSystemEntries also counts subfolders, so the profile folder is
                    // removed only when no file and no folder is left in it. The delete is not
                    // recursive.
                    if (Directory.GetFileSystemEntries(infoPath).Length == 0)
                        Directory.Delete(infoPath);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Deletes every character that Path.GetInvalidFileNameChars reports, unlike
        /// FilterFileOrFolderNameElement, which replaces them. "a:b?.txt" becomes "ab.txt". Null
        /// stays null.
        /// </summary>
        public static string RemoveIllegalCharsFromFilename(string filename)
        {
            if (filename == null)
                return null;
            if (filename == "")
                return "";
            return Path.GetInvalidFileNameChars()
                    .Aggregate(filename,
                        (current, character) =>
                            current.Replace(character.ToString(CultureInfo.InvariantCulture), string.Empty));
        }

        /// <summary>
        /// Path.GetInvalidPathChars does not contain separators or ':', so "C:\dir\file" keeps its
        /// structure and only the disallowed characters are removed.
        /// </summary>
        public static string RemoveIllegalCharsFromLocalFullPath(string fullPath)
        {
            if (fullPath == null)
                return null;
            if (fullPath == "")
                return "";
            return Path.GetInvalidPathChars()
                .Aggregate(fullPath,
                    (current, character) => current.Replace(character.ToString(CultureInfo.InvariantCulture), string.Empty));
        }

        public static string Base64Encode(string plainText)
        {
            try
            {
                // A null argument makes GetBytes throw, and the catch turns that into a null
                // result.
                return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(plainText));
            }
            catch
            {
                return null;
            }
        }

        public static string Base64Decode(string base64EncodedData)
        {
            try
            {
                // Input that is not valid Base64 gives null. Valid Base64 whose bytes are not
                // valid UTF-8 still decodes, with replacement characters.
                byte[] bytes = Convert.FromBase64String(base64EncodedData);
                return System.Text.Encoding.UTF8.GetString(bytes);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Maps each local proxy type to the message enum member of the same meaning. Socks4a maps
        /// to Socks4A and Socks5h to Socks5H. Values outside the cases map to None.
        /// </summary>
        public static ProxySettings.Types.ProxyType ConvertProxyType(ProxyType proxyType)
        {
            switch (proxyType)
            {
                case ProxyType.None:
                    return ProxySettings.Types.ProxyType.None;
                case ProxyType.Http:
                    return ProxySettings.Types.ProxyType.Http;
                case ProxyType.Socks4:
                    return ProxySettings.Types.ProxyType.Socks4;
                case ProxyType.Socks4a:
                    return ProxySettings.Types.ProxyType.Socks4A;
                case ProxyType.Socks5:
                    return ProxySettings.Types.ProxyType.Socks5;
                case ProxyType.Socks5h:
                    return ProxySettings.Types.ProxyType.Socks5H;
                default:
                    return ProxySettings.Types.ProxyType.None;
            }
        }

        /// <summary>
        /// Inverse of ConvertProxyType, and unknown values again map to None, so a round trip keeps
        /// each of the six named types.
        /// </summary>
        public static ProxyType ConvertProxyTypeBack(ProxySettings.Types.ProxyType proxyType)
        {
            switch (proxyType)
            {
                case ProxySettings.Types.ProxyType.None:
                    return ProxyType.None;
                case ProxySettings.Types.ProxyType.Http:
                    return ProxyType.Http;
                case ProxySettings.Types.ProxyType.Socks4:
                    return ProxyType.Socks4;
                case ProxySettings.Types.ProxyType.Socks4A:
                    return ProxyType.Socks4a;
                case ProxySettings.Types.ProxyType.Socks5:
                    return ProxyType.Socks5;
                case ProxySettings.Types.ProxyType.Socks5H:
                    return ProxyType.Socks5h;
                default:
                    return ProxyType.None;
            }
        }

        /// <summary>
        /// Treats path as a file path and makes sure its parent folder exists. It always returns
        /// the argument unchanged, even when creating the folder fails, so callers must still check
        /// that the folder exists.
        /// </summary>
        public static string CreatePathIfNeeded(string path)
        {
            if (path == null)
                return null;
            if (Directory.Exists(MyPath.GetDirectoryName(path)))
                return path;
            try
            {
                Directory.CreateDirectory(MyPath.GetDirectoryName(path));
                return path;
            }
            catch
            {
                return path;
            }
        }

        public static bool CheckIfInTempDirectory(string FolderPath)
        {
            // A case-insensitive substring test rather than a prefix test: any path that contains
            // the user's temp folder path anywhere counts. A null FolderPath throws.
            if (FolderPath.ToLower().Contains(ContextEnvironment.GetUserProfileTempPath().ToLower()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs local checks only. It rejects null or empty paths, WebDAV files while that handler
        /// is available, paths Path.GetFullPath rejects, paths with invalid characters, and paths
        /// whose last segment is only dots, such as "C:\a\..".
        /// </summary>
        public static bool IsPathValid(string path)
        {
            if (string.IsNullOrEmpty(path))
                return false;
            if (WebDavUiHandler.DfoAvailable && WebDavUiHandler.IsWebDavFile(path))
            {
                return false;
            }
            try
            {
                Path.GetFullPath(path);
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
            catch (Exception ex)
            {
                App.Current.Logger.LogError("Failed to create path from given path in new tresor dialog.", ex);
            }
            char[] thinv = System.IO.Path.GetInvalidPathChars();
            if (path.Any(x => thinv.Contains(x)))
            {
                return false;
            }
            try
            {
                var nd = Math.Max(path.LastIndexOf('/'), path.LastIndexOf('\\'));
                // With a trailing separator nd + 1 equals the length, so "C:\a\" skips the dots
                // test and stays valid.
                if (nd + 1 < path.Length)
                {
                    if (path.Substring(nd + 1).All(x => x == '.'))
                    {
                        return false;
                    }
                }
            }
            catch { }
            return true;
        }


        /// <summary>
        /// Returns whether the path can be used together with a hint text for the dialog. The retu
        /// lambda reads hintText when it is called, so each branch sets the hint first and then
        /// calls retu. It makes the local checks of IsPathValid, then asks the core:
        /// ValidateSyncPathForNewTresorAsync for new entries, ValidateSyncPathAsync for existing
        /// ones.
        /// </summary>
        public async static Task<Tuple<bool, string>> IsMountPathValid(string tresorNewPath, bool isForNewTresor, TresorId theIdIfExisting)
        {
            string hintText = "";
            Func<bool, Tuple<bool, string>> retu = (res) =>
            {
                return new Tuple<bool, string>(res, hintText);
            };
            if (string.IsNullOrEmpty(tresorNewPath))
                return retu(false);
            if (WebDavUiHandler.DfoAvailable && WebDavUiHandler.IsWebDavFile(tresorNewPath))
            {
                hintText = Resources.NewTresor_TryingToMountZenlavoDriveFolders;
                return retu(false);
            }
            try
            {
                Path.GetFullPath(tresorNewPath);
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
            catch (Exception ex)
            {
                App.Current.Logger.LogError("Failed to create path from given path in new tresor dialog.", ex);
            }
            char[] thinv = System.IO.Path.GetInvalidPathChars();
            if (tresorNewPath.Any(x => thinv.Contains(x)))
            {
                hintText = Resources.NewTresor_PathcontainsInvalidChars;
                return retu(false);
            }
            if (isForNewTresor)
            {
                ValidateSyncPathForNewTresorResult isOkay = null;
                try
                {
                    isOkay = await App.Current.Global.TheCore.ValidateSyncPathForNewTresorAsync(tresorNewPath) ?? null;
                }
                catch (CoreException) { }
                catch (Exception) { }
                // A core exception leaves isOkay null, which falls to the default case and reports
                // invalid characters. Every case returns, so the dots test at the end runs only
                // for existing entries.
                switch (isOkay?.Result?.Result)
                {
                    case ValidateSyncPathResultInner.Types.SyncPathResult.Ok:
                        return retu(true);
                    case ValidateSyncPathResultInner.Types.SyncPathResult.ParentOfTresor:
                        hintText = Resources.NewTresor_ParentOfTresor;
                        return retu(false);
                    case ValidateSyncPathResultInner.Types.SyncPathResult.ChildOfTresor:
                        hintText = Resources.NewTresor_ChildOfTresor;
                        return retu(false);
                    case ValidateSyncPathResultInner.Types.SyncPathResult.AlreadyTresor:
                        hintText = Resources.NewTresor_AlreadyTresor;
                        return retu(false);
                    case ValidateSyncPathResultInner.Types.SyncPathResult.CloudFolder:
                    case ValidateSyncPathResultInner.Types.SyncPathResult.MailDriveFolder:
                    case ValidateSyncPathResultInner.Types.SyncPathResult.WebDavFile:
                        hintText = Resources.NewTresor_TryingToMountZenlavoDriveFolders;
                        return retu(false);
                    case ValidateSyncPathResultInner.Types.SyncPathResult.InvalidPath:
                        hintText = Resources.NewTresor_PathcontainsInvalidChars;
                        return retu(false);
                    default:
                        hintText = Resources.NewTresor_PathcontainsInvalidChars;
                        return retu(false);
                }
            }
            else
            {
                try
                {
                    // For an existing entry only an error result rejects the path. Exceptions from
                    // the core are ignored and the dots test decides.
                    var isOkay = (await App.Current.Global.TheCore.ValidateSyncPathAsync(theIdIfExisting, tresorNewPath));
                    if (isOkay.Error.IsError())
                    {
                        hintText = Resources.NewTresor_PathcontainsInvalidChars;
                        return retu(false);
                    }
                }
                catch
                { }
            }
            try
            {
                var nd = Math.Max(tresorNewPath.LastIndexOf('/'), tresorNewPath.LastIndexOf('\\'));
                if (nd + 1 < tresorNewPath.Length)
                {
                    if (tresorNewPath.Substring(nd + 1).All(x => x == '.'))
                    {
                        hintText = Resources.NewTresor_PathcontainsInvalidChars;
                        return retu(false);
                    }
                }
            }
            catch { }
            return retu(true);
        }

        #endregion

        #region UI functions

        public static string TrimHttps(string uri)
        {
            try
            {
                if (!string.IsNullOrEmpty(uri) && uri.StartsWith("https://"))
                {
                    return uri.Substring("https://".Length);
                }
            }
            catch
            {
            }
            return uri;
        }

        /// <summary>
        /// Strips one leading dot and lowercases, so ".DOCX" gives Word. Unlisted extensions give
        /// Unknown. A null argument throws.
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
        /// Decomposes to FormD, drops the combining marks and recomposes, so "é" becomes "e" and
        /// "Ü" becomes "U". Letters without a decomposition, such as "ø", stay as they are.
        /// </summary>
        public static string RemoveDiacritics(string text)
        {
            return String.Concat(
                text.Normalize(NormalizationForm.FormD)
                .Where(ch => CharUnicodeInfo.GetUnicodeCategory(ch) !=
                                                  UnicodeCategory.NonSpacingMark)
              ).Normalize(NormalizationForm.FormC);
        }

        /// <summary>
        /// The fixed special accounts get the constant "wB", returned without uppercasing.
        /// Otherwise both names give the first letter of each, uppercased. From the email alone,
        /// "first.last@host" gives "FL", "ab.@host" gives the first two letters "AB", and an email
        /// without a dot gives its first two characters.
        /// </summary>
        public static string GetLettersFromNameAndEmail(string firstname, string lastname, string email)
        {
            if (email != null)
            {
                if (email.StartsWith("demouser") || email == "demo.user@vendor.example")
                {
                    return "wB";
                }
            }
            if (!string.IsNullOrEmpty(firstname) && !string.IsNullOrEmpty(lastname))
            {
                return ((firstname.Substring(0, 1)) + (lastname.Substring(0, 1))).ToUpper();
            }
            if (email != null)
            {
                if (email.Contains('.'))
                {
                    var ind = email.IndexOf('.');
                    if (email[ind + 1] == '@')
                        return email.Substring(0, 2).ToUpper();
                    return (email.Substring(0, 1) + email.Substring(ind + 1, 1)).ToUpper();
                }
                else
                {
                    return (email.Substring(0, Math.Min(2, email.Length))).ToUpper();
                }
            }
            return "";
        }

        public static string GetLettersFromNameAndEmail(Garrimex.Asyncapi.Messages.User user)
        {
            // When all three fields are empty, "" comes back without calling the overload. A null
            // user throws.
            if (string.IsNullOrEmpty(user.Email) && string.IsNullOrEmpty(user.FirstName) && string.IsNullOrEmpty(user.LastName))
            {
                return "";
            }
            return GetLettersFromNameAndEmail(user.FirstName, user.LastName, user.Email);
        }

        /// <summary>
        /// Maps an email to a palette color. Null uses entry 0, the special accounts use entry 3,
        /// and every other email uses the sum of its UTF-16 code units modulo the palette size.
        /// "ab" sums to 97 + 98 = 195, and 195 % 15 = 0. Anagrams share a color. Any failure gives
        /// Transparent.
        /// </summary>
        public static Color GetColorFromEmail(string email)
        {
            try
            {
                if (email == null)
                {
                    return (Color)ColorConverter.ConvertFromString(colors[0]);
                }
                if (email.StartsWith("demouser") || email == "demo.user@vendor.example")
                {
                    var tmp = ColorConverter.ConvertFromString(colors[0 + 3]);
                    if (tmp is Color) return (Color)tmp;
                    else return Colors.Transparent;
                }
                int sum = 0;
                foreach (char c in email)
                {
                    sum += c;
                }
                var tmp2 = ColorConverter.ConvertFromString(colors[sum % colors.Length]);
                if (tmp2 is Color) return (Color)tmp2;
                else return Colors.Transparent;
            }
            catch
            {
                return Colors.Transparent;
            }
        }

        public static bool ClipboardSetText(string text)
        {
            try
            {
                // Another process holding the clipboard makes this call throw. That is logged as
                // critical and reported as false instead of being raised.
                Clipboard.SetDataObject(text);
                return true;
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogCritical("Failed to set text to clipboard!", ex);
                return false;
            }
        }

        /// <summary>
        /// Shows the folder dialog, owned by the active window when none is given. The default
        /// folder is created first so the dialog can open inside it. After a confirmed choice of a
        /// different folder, a default folder created here is deleted again, non-recursively, and
        /// the chosen folder is created when missing. Cancelling returns null and leaves the
        /// created default folder in place.
        /// </summary>
        public static string ChooseFolderPath(string defaultLocation, Window wnd = null, bool chooseFile = false)
        {
            if (wnd == null)
                wnd = Application.Current.Windows.Cast<Window>().SingleOrDefault(x => x.IsActive);
            defaultLocation = MyPath.BackFixPath(defaultLocation, true, false);
            var dialog = new WPFFolderBrowserDialog();
            if (chooseFile)
            {
                dialog.FileBrowse = true;
            }
            var existed = Directory.Exists(defaultLocation);
            try
            {
                if (!existed)
                    Directory.CreateDirectory(defaultLocation);
            }
            catch (Exception)
            {
            }
            dialog.InitialDirectory = defaultLocation;
            var ret = dialog.ShowDialog(wnd);
            if (ret.HasValue && ret.Value)
            {
                var path = dialog.FileName;
                if (!chooseFile)
                {
                    try
                    {
                        if (path != defaultLocation)
                        {
                            // The delete is not recursive, so a default folder that has received
                            // content meanwhile stays, and the catch below hides that failure.
                            if (!existed)
                                Directory.Delete(defaultLocation, false);
                            if (!Directory.Exists(path))
                                Directory.CreateDirectory(path);
                        }
                    }
                    catch { }
                }
                return path;
            }
            return null;
        }

        /// <summary>
        /// Returns the confirmed selection only when File.Exists confirms a file there. A folder, a
        /// missing path or a cancelled dialog gives null.
        /// </summary>
        public static string ChooseFilePath(string defaultLocation, Window wnd = null)
        {
            if (wnd == null)
                wnd = Application.Current.Windows.Cast<Window>().SingleOrDefault(x => x.IsActive);
            defaultLocation = MyPath.BackFixPath(defaultLocation, true, false);
            var dialog = new WPFFolderBrowserDialog();
            dialog.InitialDirectory = defaultLocation;
            var ret = dialog.ShowDialog(wnd);
            if (ret.HasValue && ret.Value)
            {
                var path = dialog.FileName;
                if (System.IO.File.Exists(path))
                {
                    return path;
                }
                return null;
            }
            return null;
        }


        /// <summary>
        /// Multi-select in file mode. The chosen names are copied into a new array, and a cancelled
        /// dialog gives null.
        /// </summary>
        public static string[] ChooseFilePaths(string defaultLocation, Window wnd = null)
        {
            if (wnd == null)
                wnd = Application.Current.Windows.Cast<Window>().SingleOrDefault(x => x.IsActive);
            defaultLocation = MyPath.BackFixPath(defaultLocation, true, false);
            var dialog = new WPFFolderBrowserDialog();
            dialog.InitialDirectory = defaultLocation;
            dialog.FileBrowse = true;
            dialog.AllowMultiSelect = true;
            var ret = dialog.ShowDialog(wnd);
            if (ret.HasValue && ret.Value)
            {
                return dialog.FileNames.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Works on relative path strings. Equal paths return equalsShouldReturnTrue. Otherwise it
        /// steps up from subDir with MyPath.GetDirectoryName and returns true when any ancestor
        /// equals isHostDir by RelPathEquals.
        /// </summary>
        public static bool IsHostDirForRelPaths(string isHostDir, string subDir, bool equalsShouldReturnTrue = false)
        {
            if (RelPathEquals(isHostDir, subDir))
            {
                return equalsShouldReturnTrue;
            }
            for (var x = subDir; !string.IsNullOrEmpty(x); x = MyPath.GetDirectoryName(x, false))
            {
                if (RelPathEquals(MyPath.GetDirectoryName(x, false), isHostDir))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// DirectoryInfo works on the path strings here, so neither folder has to exist. Paths
        /// DirectoryInfo rejects give false. Ancestors of subDir are compared to isHostDir after
        /// BackFixPath and lowercasing: "C:\a\b" with host "C:\a" is true on the first parent.
        /// </summary>
        public static bool IsHostDirForFullPaths(string isHostDir, string subDir, bool equalsShouldReturnTrue = false)
        {
            DirectoryInfo hostIsDi;
            DirectoryInfo dir;
            try
            {
                hostIsDi = new DirectoryInfo(isHostDir);
                dir = new DirectoryInfo(subDir);
            }
            catch
            {
                return false;
            }
            // Without this flag, equal paths fall into the loop, which compares only strict
            // ancestors, and so give false.
            if (equalsShouldReturnTrue)
            {
                if (MyPath.BackFixPath(dir.FullName).ToLower().Equals(MyPath.BackFixPath(hostIsDi.FullName).ToLower()))
                {
                    return true;
                }
            }
            for (; dir.Parent != null; dir = dir.Parent)
            {
                if (MyPath.BackFixPath(dir.Parent.FullName).ToLower().Equals(MyPath.BackFixPath(hostIsDi.FullName).ToLower()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Shortens s to charLimit characters. Limits up to 3 give "...". At the end, "... " is
        /// followed by the last charLimit - 4 characters: "abcdefghij" at 7 gives "... hij". In the
        /// middle, half = charLimit / 2 - 2 characters are kept on each side: "abcdefghijklmnop" at
        /// 11 gives "abc(...)nop".
        /// </summary>
        public static string ShortenString(string s, int charLimit, bool inTheMiddle = false, bool withCaret = true)
        {
            if (string.IsNullOrEmpty(s))
                return s;
            try
            {
                string mid = withCaret ? "(...)" : "...";
                if (s.Length > charLimit)
                {
                    if (charLimit <= 3)
                        return "...";
                    if (!inTheMiddle)
                    {
                        // A limit of exactly 4 keeps only the last character after "..." in end
                        // mode, and gives plain "..." in middle mode.
                        if (charLimit == 4)
                            return "..." + s.Last();
                        s = @"... " + s.Substring(s.Length - charLimit + Math.Min(4, charLimit - 1));
                    }
                    else
                    {
                        if (charLimit == 4)
                            return "...";
                        var half = charLimit / 2 - 2;
                        s = s.Substring(0, half) + mid + s.Substring(s.Length - half);
                    }
                }

                return s;
            }
            catch (ArgumentOutOfRangeException)
            {
            }
            return s;
        }

        /// <summary>
        /// Strips trailing segments until what is left is an existing folder. "C:\a\b\file.txt"
        /// with only "C:\a" present gives "C:\a". A path with no existing ancestor gives "". A null
        /// argument throws.
        /// </summary>
        public static string ShortestAvailableExistingPath(string fixFullPath)
        {
            fixFullPath = fixFullPath.Replace('/', '\\');
            while (!Directory.Exists(fixFullPath))
            {
                if (fixFullPath.Contains("\\"))
                {
                    fixFullPath = fixFullPath.Substring(0, fixFullPath.LastIndexOf("\\", StringComparison.Ordinal));
                }
                else
                {
                    return "";
                }
            }
            return fixFullPath;
        }

        public static void OpenExplorerAndSelectFile(string fullPath, bool shortestExistingIfNotExists = true)
        {
            if (fullPath == null)
            {
                return;
            }
            // FromUnc removes the long-path prefix first, since the select argument is passed to
            // explorer as an ordinary path.
            fullPath = FromUnc(fullPath);
            string openPath = "";
            if (shortestExistingIfNotExists)
            {
                // An existing folder path is not a file, so it also goes through
                // ShortestAvailableExistingPath, which returns it unchanged because it exists.
                if (!File.Exists(fullPath))
                {
                    openPath = ShortestAvailableExistingPath(fullPath);
                }
                else
                {
                    openPath = fullPath;
                }
            }
            else
            {
                openPath = fullPath;
                if (!File.Exists(fullPath) && !Directory.Exists(fullPath))
                {
                    return;
                }
            }
            openPath = openPath.Replace('/', '\\');
            // Quotes are removed so the path cannot end the quoted argument early.
            // FilePathSecCheck is then applied to the whole argument.
            openPath = openPath.Replace("\"", "");
            var arg = "/select, " + "\"" + openPath + "\"";
            FilePathSecCheck(arg);
            Process.Start("explorer.exe", arg);
        }

        /// <summary>
        /// Scans backward from the second-to-last character down to index 1, so a trailing dot
        /// ("file.") and a leading dot (".bashrc") do not count. A separator stops the scan, so
        /// "dir.x/f" has no extension, while "a.b" does.
        /// </summary>
        public static bool HasExtension(string fileRelPath)
        {
            if (string.IsNullOrEmpty(fileRelPath) || fileRelPath.Length == 1)
                return false;

            for (var i = fileRelPath.Length - 2; i >= 1; i--)
            {
                if (fileRelPath[i] == '.')
                {
                    return true;
                }
                if (fileRelPath[i] == '/' || fileRelPath[i] == '\\')
                {
                    return false;
                }
            }
            return false;
        }

        public static string DownloadsPath
        {
            get
            {
                // The folder is always the profile path plus "Downloads". It is created on every
                // read when missing, and errors from CreateDirectory reach the caller.
                var downloadPath = MyPath.Combine(true, new string[]{Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
                    "Downloads"}).Replace(@"/", @"\");
                if (!Directory.Exists(downloadPath))
                {
                    Directory.CreateDirectory(downloadPath);
                }
                return downloadPath;
            }
        }
        #region Measuring

        /// <summary>
        /// An unbounded size lets MeasureString get the natural width of the text with no wrapping.
        /// </summary>
        private static readonly System.Windows.Size inifinitySize = new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity);

        /// <summary>
        /// Decodes thumbnail bytes, center-crops them to the width/height aspect ratio, rotates or
        /// flips them by orientation and scales them so the longer side is 96 pixels times
        /// GetDpiPercent / 100. Returns a WPF BitmapSource, or null on any failure.
        /// </summary>
        internal static ImageSource GetImageFromByteArray(byte[] thumbByte, Garrimex.Asyncapi.Messages.Thumbnail.Types.Orientation orientation, uint width, uint height)
        {
            try
            {
                var source = (System.Drawing.Bitmap)imageConverter.ConvertFrom(thumbByte);
                if (source != null)
                {
                    // Fractional resolutions are rounded to the nearest whole DPI: 71.99 becomes
                    // 72, because adding 0.5 before the int cast rounds rather than truncates.
                    if (Math.Abs(source.HorizontalResolution - (int)source.HorizontalResolution) > 1e-9
                        || Math.Abs(source.VerticalResolution - (int)source.VerticalResolution) > 1e-9)
                    {
                        source.SetResolution((int)(source.HorizontalResolution + 0.5f), (int)(source.VerticalResolution + 0.5f));
                    }
                }
                if (source == null || source.Width == 0 || source.Height == 0)
                    return null;
                double srcsize = source.Width == 0 || source.Height == 0 ? source.Width : source.Width / ((double)source.Height);
                double destsize = width == 0 || height == 0 ? width : ((double)width) / height;
                // A crop is made only when the aspect ratios differ by at least 0.01.
                bool cropIsNeeded = System.Math.Abs(srcsize - destsize) >= 0.01;
                try
                {
                    if (cropIsNeeded)
                    {
                        int sizeHorizontal = 0;
                        int sizeVertical = 0;
                        int reducingSide = 0;
                        System.Drawing.Rectangle srcRect;
                        // Example: a 400x300 source (ratio 1.33) for a square target (1.0) keeps
                        // the full height, takes 300 of the width and cuts (400 - 300) / 2 = 50
                        // from each side, so the source rectangle is (50, 0, 300, 300).
                        if (srcsize > destsize)
                        {
                            sizeHorizontal = (int)(source.Height * destsize);
                            sizeVertical = source.Height;
                            reducingSide = (source.Width - sizeHorizontal) / 2;
                            srcRect = new System.Drawing.Rectangle(reducingSide, 0, sizeHorizontal, sizeVertical);
                        }
                        else
                        {
                            sizeHorizontal = source.Width;
                            sizeVertical = (int)(source.Width / destsize);
                            reducingSide = (source.Height - sizeVertical) / 2;
                            srcRect = new System.Drawing.Rectangle(0, reducingSide, sizeHorizontal, sizeVertical);
                        }
                        var result = new System.Drawing.Bitmap(sizeHorizontal, sizeVertical);
                        using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(result)) //cropping
                        {
                            g.DrawImage(source, new System.Drawing.Rectangle(0, 0, sizeHorizontal, sizeVertical), srcRect,
                                System.Drawing.GraphicsUnit.Pixel);
                        }
                        // The original bitmap is disposed and replaced by the crop. If cropping
                        // throws, the catch keeps the uncropped source and loading goes on.
                        source.Dispose();
                        source = null;
                        source = result;
                    }
                }
                catch (Exception e)
                {
                    App.Current.Logger.LogError("Failed to crop image, or count the needed crop... Load the image without crop!", e);
                }
                // At a GetDpiPercent of 150 this gives 144 pixels. For width 200 and height 100
                // the output is 144x72, since the longer side takes the full length and the
                // shorter side gets the ratio of the two.
                int height_s = (int)(96 * (ContextEnvironment.GetDpiPercent() / 100.0));
                int width_s = (int)(96 * (ContextEnvironment.GetDpiPercent() / 100.0));
                double arartmp = width < height ? ((double)width) / height : ((double)height) / width;
                int real_height, real_width;
                if (width < height)
                {
                    real_height = width_s;
                    real_width = (int)(real_height * arartmp);
                }
                else
                {
                    real_width = height_s;
                    real_height = (int)(real_width * arartmp);
                }
                bool plusone = false;

                // Every case that rotates by 90 or 270 degrees sets plusone, because those
                // rotations swap the bitmap's width and height and the output size must be swapped
                // to match.
                switch (orientation)
                {
                    case Garrimex.Asyncapi.Messages.Thumbnail.Types.Orientation.UpsideDown:
                        source.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipX);
                        plusone = true;
                        break;
                    case Garrimex.Asyncapi.Messages.Thumbnail.Types.Orientation.LeftCounter:
                        source.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipX);
                        break;
                    case Garrimex.Asyncapi.Messages.Thumbnail.Types.Orientation.RightCounter:
                        source.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipX);
                        plusone = true;
                        break;
                    case Garrimex.Asyncapi.Messages.Thumbnail.Types.Orientation.UpLeft:
                        source.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                        plusone = true;
                        break;
                    case Garrimex.Asyncapi.Messages.Thumbnail.Types.Orientation.UpRight:
                        source.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
                        break;
                    case Garrimex.Asyncapi.Messages.Thumbnail.Types.Orientation.DownRight:
                        source.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
                        break;
                    case Garrimex.Asyncapi.Messages.Thumbnail.Types.Orientation.DownLeft:
                        source.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
                        plusone = true;
                        break;
                    case Garrimex.Asyncapi.Messages.Thumbnail.Types.Orientation.Default:
                    case Garrimex.Asyncapi.Messages.Thumbnail.Types.Orientation.Unknown:
                        break;
                }

                var resultImg = plusone ? new System.Drawing.Bitmap(real_height, real_width) : new System.Drawing.Bitmap(real_width, real_height);
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(resultImg))
                {
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    if (plusone)
                        g.DrawImage(source, 0, 0, real_height, real_width);
                    else
                        g.DrawImage(source, 0, 0, real_width, real_height);
                }
                source.Dispose();
                // The GDI bitmap is disposed once CreateBitmapSourceFromGdiBitmap has returned, so
                // only the WPF image leaves this method.
                using (resultImg)
                {
                    return CreateBitmapSourceFromGdiBitmap(resultImg);
                }
            }
            catch (Exception e)
            {
                App.Current.Logger.LogError("Failed to get image from byte array.", e);
                return null;
            }
        }

        /// <summary>
        /// WPF window coordinates are in device-independent units. Multiplying by the DPI ratio
        /// converts them to pixels for the Windows Forms screen APIs, and the results are truncated
        /// to ints.
        /// </summary>
        public static System.Drawing.Rectangle GetDpiAdjustedMainWindowRect()
        {
            double ratio = ContextEnvironment.GetDpiPercent() / 100.0;
            double top1 = (((double)App.Current.MainWindow.Top)) * ratio; //DPI
            double left1 = (((double)App.Current.MainWindow.Left)) * ratio; //DPI
            double width1 = (((double)App.Current.MainWindow.ActualWidth)) * ratio; //DPI
            double height1 = (((double)App.Current.MainWindow.ActualHeight)) * ratio; //DPI
            return new System.Drawing.Rectangle((int)left1, (int)top1, (int)width1, (int)height1);
        }

        public static System.Windows.Forms.Screen GetCurrentScreen()
        {
            // Screen.FromRectangle picks the screen that holds the largest part of the main
            // window's rectangle.
            return System.Windows.Forms.Screen.FromRectangle(GetDpiAdjustedMainWindowRect());
        }

        /// <summary>
        /// One converter instance is shared by every call to GetImageFromByteArray.
        /// </summary>
        private static readonly System.Drawing.ImageConverter imageConverter = new System.Drawing.ImageConverter();

        public static BitmapSource CreateBitmapSourceFromGdiBitmap(System.Drawing.Bitmap bitmap)
        {
            if (bitmap == null)
                return null;
            var rect = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
            // Locking as 32-bit ARGB gives a memory layout that matches WPF's Bgra32 on
            // little-endian machines, whatever the bitmap's own format is.
            var bitmapdata = bitmap.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            try
            {
                // At 4 bytes per pixel the stride equals width * 4, so width * height * 4 covers
                // the locked buffer. For example, 10x5 pixels is 200 bytes.
                var size = (rect.Width * rect.Height) * 4;
                return System.Windows.Media.Imaging.BitmapSource.Create(
                    bitmap.Width, bitmap.Height, bitmap.HorizontalResolution, bitmap.VerticalResolution,
                    System.Windows.Media.PixelFormats.Bgra32, null,
                    bitmapdata.Scan0, size, bitmapdata.Stride);
            }
            finally
            {
                // The bits are unlocked after BitmapSource.Create in every case. The caller still
                // owns the bitmap and disposes it.
                bitmap.UnlockBits(bitmapdata);
            }
        }
        #endregion
        #endregion


        #region Other

        /// <summary>
        /// Builds a share link from the fixed base, '#', containerId as given, '/', and the escaped
        /// name. When fragments are present, each one is escaped and they are joined with '/':
        /// fragments "a b" and "c" add "/a%20b/c". Empty ids or names, and any exception such as a
        /// null fragment, are logged and give "".
        /// </summary>
        public static string CreateTresorPathLink(string containerId, string tresorName, string[] relPathFragments = null)
        {
            if (string.IsNullOrEmpty(containerId))
            {
                App.Current.Logger.LogError("ContainerID empty or null when creating path link.");
                return "";
            }
            if (string.IsNullOrEmpty(tresorName))
            {
                App.Current.Logger.LogError("Tresor name empty or null when creating path link.");
                return "";
            }
            try
            {
                string uri = "https://share.example/p#" + containerId + @"/" + Uri.EscapeDataString(tresorName);
                if (relPathFragments == null || relPathFragments.Length == 0) {
                    return uri;
                }
                string relpath = "";
                relpath = relPathFragments.Aggregate(relpath, (current, fragment) => current + (Uri.EscapeDataString(fragment) + "/"));
                // Each fragment was added with a trailing '/', so removing the last character
                // drops the final separator.
                relpath = relpath.Remove(relpath.Length - 1);
                uri = uri + @"/" + relpath;
                return uri;
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogError("Unknown exception, shouldn't happen", ex);
                return "";
            }
        }

        public static List<T> GetVisualChildCollection<T>(object parent) where T : Visual
        {
            var tmp = new List<T>();
            // A parent that is not a DependencyObject is passed on as null.
            GetVisualChildCollection(parent as DependencyObject, tmp);
            return tmp;
        }

        /// <summary>
        /// Depth-first search. Matching children are collected and not searched further, so a T
        /// nested inside another T is not returned.
        /// </summary>
        private static void GetVisualChildCollection<T>(DependencyObject parent, List<T> visualCollection) where T : Visual
        {
            var count = VisualTreeHelper.GetChildrenCount(parent);
            for (var i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T)
                {
                    visualCollection.Add(child as T);
                }
                else if (child != null)
                {
                    GetVisualChildCollection(child, visualCollection);
                }
            }
        }

        public static bool FullPathEquals(string left, string right)
        {
            return RelPathEquals(left, right, true);
        }

        /// <summary>
        /// Equality test for paths. Both null or both empty are equal, and exactly one null is
        /// unequal. Both sides are lowercased, one leading '/' is dropped (or '\' when
        /// ratherFullPath is set), and the results are compared after MyPath.BackFixPath. "/Docs/A"
        /// and "docs/a" are equal.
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

            if (left.Length > 0)
            {
                if (left[0] == '/' || (ratherFullPath && left[0] == '\\'))
                {
                    left = left.Substring(1);
                }
            }
            if (right.Length > 0)
            {
                if (right[0] == '/' || (ratherFullPath && right[0] == '\\'))
                {
                    right = right.Substring(1);
                }
            }
            left = MyPath.BackFixPath(left, ratherFullPath);
            right = MyPath.BackFixPath(right, ratherFullPath);
            if (left == right)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes long-path prefixes. "\\?\UNC\server\share" becomes "\\server\share" and
        /// "\\?\C:\x" becomes "C:\x". Input too short for the cut, such as "\\?", makes Substring
        /// throw, and the original is returned.
        /// </summary>
        public static string FromUnc(string path)
        {
            if (string.IsNullOrEmpty(path))
                return path;
            try
            {
                if (path.StartsWith(@"\\?\UNC\"))
                {
                    return @"\\" + path.Substring(8);
                }
                if (path.StartsWith(@"\\?"))
                {
                    return path.Substring(4);
                }
                return path;
            }
            catch
            {
                return path;
            }
        }

        public static string Win32ExceptionToString(Win32Exception ex)
        {
            if (ex == null)
                return "";
            // Exception.ToString is appended last, so the text also contains the exception type
            // and stack trace after the codes and message.
            return @"Win32 exception occured. Error code: " + ex.ErrorCode + @" Native error code: " + ex.NativeErrorCode + @" Message: " + ex.Message + @" ToString: " + ex;
        }

        /// <summary>
        /// Asks the core for its temporary folder and strips a "\\?\" prefix. Only CoreException is
        /// caught and logged. A null or empty answer falls back to System.IO.Path.GetTempPath.
        /// </summary>
        public static async Task<string> GetTempPath()
        {
            string ret = string.Empty;
            try
            {
                var res = await CoreBase.GetTemporaryDirectoryAsync();
                ret = res?.Result?.Path;
                if (!string.IsNullOrEmpty(ret) && ret.StartsWith(@"\\?\"))
                    ret = ret.Substring(4);
            }
            catch (CoreException ce)
            {
                await App.Current.Logger.LogError("Failed to get temp path from core", ce);
            }
            return string.IsNullOrEmpty(ret) ? System.IO.Path.GetTempPath() : ret;
        }

        /// <summary>
        /// Returns true only on a live foreground STA thread that is not from the pool, and only
        /// when the entry assembly's entry method appears somewhere on the current call stack.
        /// </summary>
        public static bool CheckIsOnMainThread()
        {
            var t = Thread.CurrentThread;
            if (t.GetApartmentState() == ApartmentState.STA &&
                               !t.IsBackground &&
                               !t.IsThreadPoolThread &&
                               t.IsAlive)
            {
                var entryMethod = Assembly.GetEntryAssembly().EntryPoint;

                var stackTrace = new System.Diagnostics.StackTrace();
                var stackFrames = stackTrace.GetFrames();
                if (stackFrames == null)
                    return false;

                // The walk starts at the outermost frame, where the entry method of a thread
                // started from it sits.
                for (int i = stackFrames.Length - 1; i >= 0; i--)
                {
                    MethodBase mi = stackFrames[i].GetMethod();
                    if (entryMethod == mi)
                        return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Returns the unwrapped width of the text in device-independent units, measured by a
        /// temporary TextBlock with the default font family at the given size. The TextBlock is a
        /// WPF element, so the caller must be on an STA thread.
        /// </summary>
        public static double MeasureString(string text, int fontSize = 14)
        {
            var tb = new TextBlock { FontSize = fontSize, Text = text };
            tb.Measure(inifinitySize);
            return tb.DesiredSize.Width;
        }

        #endregion
    }
}

/*
 * Sets up and removes a user's rights-management configuration for the installed Office versions,
 * and reports whether that setup is still present. It does this by writing registry values,
 * Windows credentials and certificate files. Init gets credentials from Core or takes them
 * directly, then runs in a fixed order: a time check, the Office 2013 credential and registry, the
 * Office 2010 branch (hotfix, registry and XrML bootstrapping), and finally Office 2016.
 * CheckUserInited and CheckOffice2010Prepared read back the same registry values, DRM folder files
 * and last Office 2010 init time, and return a DrmInitMode or Office2010Status that callers can
 * feed back into Init. Every step writes to the shared static logItems list through log, and the
 * LogAction wrappers clear that list, run a step, then flush it to Log as one entry. Log and
 * CurrentUser are never assigned in this class, so they must be set before these methods run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Management;
using WinGuiV5.DRM.Entities;
using WinGuiV5.DRM.Helpers;
using WinGuiV5.Model;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.DRM.ZenlavoRmsLibrary.Bootstrapping;
using WinGuiV5.Properties;

namespace WinGuiV5.DRM
{
    public static class DrmIniter
    {
        #region Constants
        /// <summary>
        /// Host used by the Core-based Init and CheckUserInited overloads. It is also substituted
        /// for every {host} placeholder in office2010RegValues.
        /// </summary>
        public static string RmsHost = "00000000-0000-0000-0000-000000000000.rms.eu.aadrm.com";
        public static string BaseUrl = "https://installers.example/public/rms/";
        /// <summary>
        /// Concatenated directly in front of the hotfix log file name, so it needs a trailing
        /// directory separator for the log to land inside the folder.
        /// </summary>
        public static string LogDir = ContextEnvironment.LogsDirectory;
        #endregion

        #region Fields
        internal static ILogger Log;
        /// <summary>
        /// Assigned by both Init(Core) and GetDrmCredentials, and read later by the Office 2016
        /// step of Init.
        /// </summary>
        private static Core core;
        /// <summary>
        /// Assigned only by Init(Core), so the parameterless Uninit does nothing until that
        /// overload has run once.
        /// </summary>
        private static DrmUserCredentials credentials;
        /// <summary>
        /// Buffer shared by every logging wrapper. It is cleared at the start and end of each
        /// LogAction or LogActionAsync call, so one wrapped step's lines never mix with another's.
        /// </summary>
        private static List<string> logItems = new List<string>();
        internal static UserSpecificObjects CurrentUser;
        /// <summary>
        /// Only appends to logItems. Nothing reaches Log until the surrounding LogAction flushes
        /// the buffer in its finally block.
        /// </summary>
        private static Action<string> log = line => { logItems.Add(line); };
        #endregion

        /// <summary>
        /// The parameter order differs from the string-based overload: force comes before progress
        /// here, and the call passes them in the other order.
        /// </summary>
        public static async Task<DrmInitErrorCode> Init(Core theCore, DrmInitMode initMode = DrmInitMode.ReinitNeeded, Action<double> progressEvent = null, bool forceO2010TotallyFullInit = false)
        {
            core = theCore;

            // Credentials arrive as SecureStrings. The password is turned back into a plain string
            // only to hand it to the string-based Init.
            var driCreds = await GetDrmCredentials(core);
            credentials = driCreds;

            return await Init(driCreds.DrmEmailAddress, driCreds.DrmPassword.ToStringFromSecureString(), RmsHost, initMode, forceO2010TotallyFullInit, progressEvent);
        }

        private static async Task<DrmUserCredentials> GetDrmCredentials(Core theCore)
        {
            core = theCore;

            var drmCredentials = await core.GetDrmCredentialsAsync();
            // Reads Result directly, so whatever GetDrmCredentialsAsync does with a failed result
            // is not handled here.
            return new DrmUserCredentials(drmCredentials.Result.Email.ToSecureString(), drmCredentials.Result.Password.ToSecureString());
        }

        private static T LogAction<T>(string name, Func<T> action)
        {
            // The result is captured through the closure, so if action throws, the exception
            // propagates and this default value is never returned.
            T result = default(T);
            LogAction(name, () =>
            {
                result = action();
            });
            return result;
        }

        private static async Task<T> LogActionAsync<T>(string name, Func<Task<T>> action)
        {
            T result = default(T);
            await LogActionAsync(name, async () =>
            {
                result = await action();
            });
            return result;
        }

        /// <summary>
        /// The finally block writes the buffered lines even when the step succeeds, and it always
        /// uses LogError. A thrown exception is logged once on its own, then the buffer is flushed
        /// and the exception is rethrown unchanged.
        /// </summary>
        private static void LogAction(string name, Action action)
        {
            logItems.Clear();
            try
            {
                action();
            }
            catch (Exception e)
            {
                Log.LogError("Exception while " + name + ":", e);
                throw;
            }
            finally
            {
                Log?.LogError("Log for " + name + ":" + Environment.NewLine + string.Join(Environment.NewLine, logItems));
                logItems.Clear();
            }
        }

        private static async Task LogActionAsync(string name, Func<Task> action)
        {
            logItems.Clear();
            try
            {
                await action();
            }
            catch (Exception e)
            {
                Log.LogError("Exception while " + name + ":", e);
                throw;
            }
            finally
            {
                Log?.LogError("Log for " + name + ":" + Environment.NewLine + string.Join(Environment.NewLine, logItems));
                logItems.Clear();
            }
        }

        /// <summary>
        /// Returns NoError whenever it finishes. Every failure that is not swallowed surfaces as an
        /// exception, such as a DrmInitException carrying TimeDifferenceError or GeneralError.
        /// </summary>
        public static async Task<DrmInitErrorCode> Init(string email, string password, string rmsHost, DrmInitMode initMode = DrmInitMode.ReinitNeeded, bool forceO2010TotallyFullInit = false, Action<double> progressEvent = null)
        {
            // The async lambda resolves to the Func<Task> overload of LogActionAsync, and that
            // Task is awaited here.
            await LogActionAsync("DRM initialization", async () =>
            {
                // Lets RmsAuthHelper.TemplateFormat look up request templates like rms_gicReq and
                // rms_clcReq from the resource file. It is set first so the Office 2010
                // bootstrapping below can use it.
                RmsAuthHelper.TemplateContentResolver = templateName => FileResources.ResourceManager.GetString(templateName);

                log($"Started DRM initialization for user: {email} at RMS host: {rmsHost} (initMode: {initMode}, forceO2010Init: {forceO2010TotallyFullInit})");

                // Checked before anything is written, so a clock problem leaves registry and
                // credentials untouched.
                if (CoreBase.GlobalState.LocalTimeIsOff)
                {
                    throw new DrmInitException(DrmInitErrorCode.TimeDifferenceError, "Time difference is more, than AsyncApi knows how many minutes.");
                }

                try
                {
                    log("Windows version: " + Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", "<unknown>"));
                    log("Windows build version: " + Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "BuildLabEx", "<unknown>"));
                }
                catch (Exception e)
                {
                    log("Exception while getting Windows version: " + e);
                }

                if (progressEvent == null) { progressEvent = _ => { }; }

                double currentProgress = 0;
                // Progress values are increments added to a running total. For example, the calls
                // below go 0, 0.05, 0.10, then 0.10 and 0.05, giving 0.30, or 0.70 when the 0.40
                // hotfix step also runs.
                Action<double> progress = incP =>
                {
                    currentProgress += incP;
                    progressEvent(currentProgress);
                };
                progress(0);

                log("Adding Office 2013 credentials...");
                // Failures in the Office 2013 credential and registry steps are only logged, so
                // initialization always goes on to the Office 2010 and 2016 steps.
                try
                {
                    CredentialManager.AddOfficeCredential(email, password, OfficeType.Office2013);
                }
                catch (Exception e)
                {
                    log("Exception while setting up Office 2013 credentials: " + e);
                }

                var officeVersions = OfficeHelper.GetOfficeVersions();
                bool office2010Installed = officeVersions.Office2010X86 || officeVersions.Office2010X64;
                bool office2013Installed = officeVersions.Office2013X86 || officeVersions.Office2013X64;
                bool office2016Installed = officeVersions.Office2016X86 || officeVersions.Office2016X64;
                log($"Installed Office versions: 2010x86: {officeVersions.Office2010X86}, 2010x64: {officeVersions.Office2010X64}, 2013x86: {officeVersions.Office2013X86}, 2013x64: {officeVersions.Office2013X64}");

                try
                {
                    SetOffice2013Registry(rmsHost, email);
                }
                catch (Exception e)
                {
                    log("Exception while setting up Office 2013 registry: " + e);
                }
                progress(0.05);

                // The Office 2010 branch runs when Office 2010 is detected, when it is forced, or
                // when the mode asks for it. Any exception inside is logged and swallowed, so Init
                // can still report NoError.
                if (office2010Installed || forceO2010TotallyFullInit || initMode == DrmInitMode.Office2010InitNeeded)
                {
                    try
                    {
                        progress(0.10);

                        // The hotfix step, and its large 0.40 progress share, runs only in
                        // FullInitNeeded mode.
                        if (initMode == DrmInitMode.FullInitNeeded)
                        {
                            log("Installing Office 2010 hotfix...");
                            InstallOffice2010Hotfix();
                            progress(0.40);
                        }

                        // In other words, rmactivate is skipped in the Office2010InitNeeded and
                        // ReinitNeeded modes.
                        if (initMode != DrmInitMode.Office2010InitNeeded && initMode != DrmInitMode.ReinitNeeded)
                        {
                            log("Starting rmactivate...");
                            Start(new uint[] { 0 }, DownloadAndCheckFile("rmactivate.exe"));
                        }

                        progress(0.10);
                        
                        log("Setting Office registry keys...");
                        SetOffice2010Registry(rmsHost);
                        progress(0.05);

                        try
                        {
                            log("Bootstrapping Office 2010...");
                            // Maps the bootstrap's own 0..1 progress onto whatever is left of the
                            // total. For example, with currentProgress at 0.30, an inner value of
                            // 0.5 reports 0.30 + 0.5 × 0.70 = 0.65.
                            BootstrapOffice2010RmsUserXrmls(email, password, rmsHost, p => { progressEvent(currentProgress + (p * (1-currentProgress))); });
                        }
                        catch (FileNotFoundException)
                        {
                            log("Starting rmactivate forced...");
                            Start(new uint[] { 0 }, DownloadAndCheckFile("rmactivate.exe"));

                            log("Bootstrapping again with sleep...");
                            Thread.Sleep(5000);
                            BootstrapOffice2010RmsUserXrmls(email, password, rmsHost, p => { progressEvent(currentProgress + (p * (1 - currentProgress))); });
                        }

                        // Reached only when every Office 2010 step succeeded. CheckUserInited and
                        // CheckOffice2010Prepared compare against this timestamp.
                        CurrentUser.Global.GlobalSpecificData.LastOffice2010FullInitTime = DateTime.Now;
                    }
                    catch (Exception e)
                    {
                        log("Exception while installing Office 2010 at all: " + e);
                    }
                }

                // Unlike the Office 2010 branch, a failure here is logged and rethrown as a
                // GeneralError DrmInitException, which ends Init.
                if (office2016Installed || initMode == DrmInitMode.FullInitNeeded)
                {
                    try
                    {
                        await OfficeStCreds.Office2016Init(core, email, password);
                    }
                    catch (Exception e)
                    {
                        log("Exception while initing DRM for Office 2016 at all: " + e);
                        throw new DrmInitException(DrmInitErrorCode.GeneralError, "Failed to init office 2016!");
                    }
                }

                progressEvent(1);
            });
            return DrmInitErrorCode.NoError;
        }

        private static string DownloadAndCheckFile(string filenameWithoutOsPrefix)
        {
            throw new DrmInitException(DrmInitErrorCode.AssertError, "Programmer error: this code path should never run!");
        }

        /// <summary>
        /// Uses the email remembered by Init(Core). Until that has run, it does nothing.
        /// </summary>
        public static void Uninit()
        {
            if (credentials != null)
            {
                Uninit(credentials.DrmEmailAddress);
            }
        }

        public static void Uninit(string email)
        {
            // Office versions are detected before the logging wrapper starts, so a detection
            // failure is not captured in the uninit log.
            var officeVersions = OfficeHelper.GetOfficeVersions();
            var office2010Installed = officeVersions.Office2010X86 || officeVersions.Office2010X64;
            var office2013Installed = officeVersions.Office2013X86 || officeVersions.Office2013X64;
            var office2016Installed = officeVersions.Office2016X86 || officeVersions.Office2016X64;

            LogAction("DRM uninitialization", () =>
            {
                // Not wrapped in its own try block, so a failure here ends uninitialization before
                // any files are deleted. A failure in the Office 2016 step, by contrast, is only
                // logged.
                CredentialManager.DeleteOfficeCredential(email, OfficeType.Office2013);

                if (office2016Installed)
                {
                    try
                    {
                        OfficeStCreds.Office2016Uninit(email);
                    }
                    catch (Exception e)
                    {
                        log("Exception while uniniting Office 2016: " + e);
                    }
                }

                // MSIPC files are removed before the DRM folder files, and both use the same email
                // pattern.
                DeleteMsIpcFiles(email);
                DeleteDrmFiles(email);
            });
        }

        private static bool IsOffice2010Installed()
        {
            var officeVersions = OfficeHelper.GetOfficeVersions();
            return officeVersions.Office2010X86 || officeVersions.Office2010X64;
        }

        /// <summary>
        /// Returns Office2010InitNeeded as soon as Office 2010 is installed and more than a day has
        /// passed since the last full Office 2010 init. Otherwise it returns Inited only when all
        /// three checks hold, and FullInitNeeded when any fails.
        /// </summary>
        public static DrmInitMode CheckUserInited(string email, string rmsHost)
        {
            return LogAction("checking user initialization", () =>
            {
                var office2016Check = OfficeStCreds.Office2016CheckInited();

                // These are nullable so the finally block can tell which checks never ran. After
                // the early Office 2010 return, drmFilesOk, office2010RegValueSet and result are
                // logged as empty.
                bool? office2013Credentials = null, office2010Installed = null, drmFilesOk = null, office2010RegValueSet = null, result = null;
                try
                {
                    office2013Credentials = CredentialManager.CheckOfficeCredential(email, OfficeType.Office2013);

                    office2010Installed = IsOffice2010Installed();
                    if (office2010Installed == true)
                    {
                        if ((DateTime.Now - CurrentUser.Global.GlobalSpecificData.LastOffice2010FullInitTime).TotalDays > 1)
                        {
                            return DrmInitMode.Office2010InitNeeded;
                        }
                    }


                    drmFilesOk = CheckDrmFiles(email);
                    office2010RegValueSet = CheckOffice2010Registry(rmsHost);
                    // Files and registry only count when Office 2010 is installed. For example,
                    // with Office 2010 absent, valid Office 2013 credentials plus a passing Office
                    // 2016 check give Inited.
                    result = (office2013Credentials == true)
                             && (office2010Installed == false || (drmFilesOk == true && office2010RegValueSet == true))
                             && office2016Check;
                    return result == false ? DrmInitMode.FullInitNeeded : DrmInitMode.Inited;
                }
                finally
                {
                    log($"User init check -> O2013Creds={office2013Credentials}, O2010Installed={office2010Installed}, DRMFiles={drmFilesOk}, O2010Reg={office2010RegValueSet}, office2016Check={office2016Check}, result={result}");
                }
            });
        }

        /// <summary>
        /// Uses the class-level RmsHost. Only CoreException is logged before being rethrown; other
        /// exceptions propagate without that log entry.
        /// </summary>
        public static async Task<DrmInitMode> CheckUserInited(Core theCore)
        {
            var ret = DrmInitMode.Inited;
            try
            {
                var creds = await GetDrmCredentials(theCore);
                ret = CheckUserInited(creds.DrmEmailAddress, RmsHost);
            }
            catch (CoreException e)
            {
                await App.Current.Logger.LogError("CheckUserInited error in DrmIniter", e);
                throw;
            }
            return ret;
        }

        /// <summary>
        /// The second tuple item tells the caller whether a FullInitNeeded result comes from a
        /// failed WMI query rather than a real check. Passing installAlreadyFaked as true on the
        /// next call turns that case into NoInitNeeded.
        /// </summary>
        public static async Task<Tuple<Office2010Status, bool>> CheckOffice2010Prepared(bool installAlreadyFaked)
        {
            bool shouldFake = false;
            try
            {
                // The await completes before shouldFake is read, so a successful check always
                // pairs its status with false.
                return new Tuple<Office2010Status, bool>(await LogActionAsync("checking Office 2010 initialization", async () =>
            {
                string winOsId = GetWinOsIdForOffice();
                log($"Windows 10 version: {OSVersionHelper.Windows10VersionNumber}");
                log("WinOsId = " + winOsId);

                if (IsOffice2010Installed() == false)
                {
                    log("Office 2010 hotfix check: skipping as Office 2010 is not detected.");
                    return Office2010Status.NoInitNeeded;
                }

                // A null id means the hotfix does not apply to this Windows version. Only the
                // one-hour re-init interval is then checked.
                if (winOsId == null)
                {
                    log("Office 2010 hotfix check: hotfix is not applicable for this Windows version.");
                    if ((DateTime.Now - CurrentUser.Global.GlobalSpecificData.LastOffice2010FullInitTime).TotalHours > 1)
                    {
                        return Office2010Status.TimeInitNeeded;
                    }
                    return Office2010Status.NoInitNeeded;
                }

                // Runs the WMI query on a worker thread. A ManagementException from it passes
                // through LogActionAsync's rethrow to the catch below.
                bool hotfixInstalled = await Task.Run(() => new ManagementObjectSearcher("SELECT HotFixID FROM Win32_QuickFixEngineering WHERE HotFixID = 'KB2843630'").Get().OfType<ManagementObject>().Any());
                log("Office 2010 hotfix check: " + (hotfixInstalled ? "" : "NOT ") + "installed");
                if (hotfixInstalled)
                {
                    if ((DateTime.Now - CurrentUser.Global.GlobalSpecificData.LastOffice2010FullInitTime).TotalHours > 1)
                    {
                        return Office2010Status.TimeInitNeeded;
                    }
                }
                // When the hotfix is missing, the result is FullInitNeeded regardless of the last
                // init time.
                return (!hotfixInstalled) ? Office2010Status.FullInitNeeded : Office2010Status.NoInitNeeded;
                }), shouldFake);
            }
            catch (ManagementException)
            {
                // The first WMI failure reports FullInitNeeded with the flag set. A later failure,
                // once the caller passes true, reports NoInitNeeded.
                if (!installAlreadyFaked)
                {
                    shouldFake = true;
                    return new Tuple<Office2010Status, bool>(Office2010Status.FullInitNeeded, shouldFake);
                }
                return new Tuple<Office2010Status, bool>(Office2010Status.NoInitNeeded, shouldFake);
            }
        }

        /// <summary>
        /// Reads the 64-bit registry view. The method returns true only for the values 0 or 5, so a
        /// missing or non-integer value gives false.
        /// </summary>
        private static bool IsWusaRunWithoutAdmin()
        {
            var consentPromptBehaviorAdmin = RegistryHelper.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System", "ConsentPromptBehaviorAdmin", RegistryView.Registry64) as int?;
            return consentPromptBehaviorAdmin == 0 || consentPromptBehaviorAdmin == 5;
        }

        /// <summary>
        /// Visits each entry of office2010RegValues once in the 32-bit view, then again in the
        /// 64-bit view. Set and check therefore cover the same ten values.
        /// </summary>
        private static void Office2010RegistryAction(string host, Action<RegistryView, string, string, object> action)
        {
            const string drmPrefix = @"HKEY_CURRENT_USER\Software\Microsoft\Office\14.0\Common\DRM\";
            foreach (var registryView in new[] { RegistryView.Registry32, RegistryView.Registry64 })
            {
                foreach (var regValue in office2010RegValues)
                {
                    var split = (drmPrefix + regValue.Key).Replace("{host}", host).Split('\\');
                    var key = string.Join(@"\", split.Take(split.Length - 1));
                    var valueName = split.Last();
                    // Only string values get the host substituted. Integer values such as 1 and 2
                    // pass through unchanged, so they are written as integers.
                    var value = regValue.Value is string ? ((string)regValue.Value).Replace("{host}", host) : regValue.Value;
                    action(registryView, key, valueName, value);
                }
            }
        }

        private static void SetOffice2010Registry(string host)
        {
            Office2010RegistryAction(host, (regView, key, valueName, value) =>
            {
                RegistryHelper.KeyWriteAction(key, k =>
                {
                    k.SetValue(valueName, value);
                }, regView);
            });
        }

        private static bool CheckOffice2010Registry(string host)
        {
            // Starts true and is ANDed with each value, so one missing or different value in
            // either view makes the whole check false.
            bool result = true;
            Office2010RegistryAction(host, (regView, key, valueName, value) =>
            {
                // Stays false if KeyAction never invokes its callback. Equals compares the boxed
                // registry value with the expected one, so a missing value (null) never matches.
                bool valueOk = false;
                RegistryHelper.KeyAction(key, k =>
                {
                    valueOk = Equals(k.GetValue(valueName), value);
                }, regView);
                result &= valueOk;
            });
            return result;
        }

        /// <summary>
        /// Returns the Windows id used in the hotfix package name. Windows 10 and later, and
        /// anything older than Windows 7, give null, which callers treat as not applicable.
        /// </summary>
        private static string GetWinOsIdForOffice()
        {
            // Checks run from newest to oldest, because each IsWindowsXOrGreater is also true on
            // every later version.
            if (OSVersionHelper.IsWindows10OrGreater)
            {
                return null;
            }
            if (OSVersionHelper.IsWindows8Point1OrGreater)
            {
                return "8.1";
            }
            if (OSVersionHelper.IsWindows8OrGreater) // Windows 8
            {
                return "8-RT";
            }
            if (OSVersionHelper.IsWindows7OrGreater)
            {
                return "6.1";
            }
            return null;
        }

        private static void InstallOffice2010Hotfix()
        {
            var winOsIdForOffice = GetWinOsIdForOffice();

            if (winOsIdForOffice == null)
            {
                return;
            }
            // 3010 = ERROR_SUCCESS_REBOOT_REQUIRED -> evaluates as success so we don't need to catch this exception.
            Start(new uint[] { 0, 0x240006, 3010, 0x80240017 }, Environment.SystemDirectory + "\\wusa.exe", DownloadAndCheckFile("Windows" + winOsIdForOffice + "-KB2843630-v3.msu"), "/quiet", "/norestart", "/log:" + LogDir + "Windows" + winOsIdForOffice + "-KB2843630-v3_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".log");
        }

        private static void SetOffice2013Registry(string rmsHost, string email)
        {
            // Both keys are written in the 64-bit registry view. Init catches and logs any failure
            // from this method.
            RegistryHelper.KeyWriteAction(@"HKEY_CURRENT_USER\Software\Classes\Local Settings\Software\Microsoft\MSIPC\" + rmsHost, key =>
            {
                key.SetValue("UserConsent", 1, RegistryValueKind.DWord);
            }, RegistryView.Registry64);
            RegistryHelper.KeyWriteAction(@"HKEY_CURRENT_USER\Software\Microsoft\Office\15.0\Common\Identity\Identities\0000000000000000_OrgId", key =>
            {
                key.SetValue("IdP", 2, RegistryValueKind.DWord);
                key.SetValue("ProviderId", "0000000000000000", RegistryValueKind.String);
                key.SetValue("SigninName", email, RegistryValueKind.String);
                key.SetValue("Persisted", 1, RegistryValueKind.DWord);
            }, RegistryView.Registry64);
        }

        private static void Start(uint[] successExitCodes, string fn, params string[] args)
        {
            // Arguments containing a space or a quote are wrapped in quotes, with inner quotes
            // escaped by a backslash. For example, C:\Program Files\a.msu becomes "C:\Program
            // Files\a.msu".
            string argsString = String.Join(" ", args.Select(x => x.Contains("\"") || x.Contains(" ") ? "\"" + x.Replace("\"", "\\\"") + "\"" : x).ToArray());
            log("Starting '" + fn + " " + argsString + "'...");
            var proc = Process.Start(new ProcessStartInfo(fn, argsString) { CreateNoWindow = true, WindowStyle = ProcessWindowStyle.Hidden });
            if (proc == null)
            {
                throw new DrmInitException(DrmInitErrorCode.ProcessStartError, "Process object is null after starting: " + fn + " with args: " + argsString);
            }
            // Blocks the calling thread until the process exits, even when Start is reached from
            // the async Init.
            proc.WaitForExit();
            log($"Stopped: '{fn} {argsString}' with ExitCode: {proc.ExitCode}.");
            // The cast to uint, in the default unchecked context, turns negative HRESULT-style
            // exit codes into values that can match large constants like 0x80240017 in
            // successExitCodes.
            uint exitCode = (uint)proc.ExitCode;
            string successCodeInfo = " (success codes: " + String.Join(", ", successExitCodes) + ")";
            if (!successExitCodes.Contains(exitCode))
            {
                throw new DrmInitException(DrmInitErrorCode.ProcessInstallFailed, "Installation fail" + successCodeInfo);
            }
            log("Installation success" + successCodeInfo);
        }

        private static string ReadXrMlFile(string path)
        {
            // Reads UTF-16 little-endian without expecting a byte-order mark, then strips trailing
            // NUL characters.
            return File.ReadAllText(path, new UnicodeEncoding(false, false)).TrimEnd('\0');
        }

        private static string GetDrmFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Microsoft\DRM\";
        }

        private static string GetMsIpcFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Microsoft\MSIPC\";
        }

        private static void DeleteDrmFiles(string email)
        {
            string drmFolder = GetDrmFolder();
            if (!Directory.Exists(drmFolder))
            {
                return;
            }
            // Deletes every .drm file whose name contains the email, with no prefix or content
            // check, unlike DeleteMsIpcFiles.
            string[] drmFiles = Directory.GetFiles(drmFolder, "*" + email + "*.drm");
            log("DeleteDrmFiles: " + drmFiles.Length + " file(s) to delete.");
            foreach (var drmFile in drmFiles)
            {
                File.Delete(drmFile);
            }
        }

        private static void DeleteMsIpcFiles(string email)
        {
            string msIpcFolder = GetMsIpcFolder();
            if (!Directory.Exists(msIpcFolder))
            {
                return;
            }
            string[] drmFiles = Directory.GetFiles(msIpcFolder, "*" + email + "*.drm");
            var filesToDel = new List<string>();
            foreach (var drmFile in drmFiles)
            {
                // A file is deleted only if its name starts with gic- or clc- (case-insensitive)
                // and its UTF-16 content, with trailing NULs removed, contains the email.
                if (new[] { "gic-", "clc-" }.Any(prefix => Path.GetFileName(drmFile).ToLower().StartsWith(prefix)) && File.ReadAllText(drmFile, new UnicodeEncoding(false, false)).TrimEnd('\0').Contains(email))
                {
                    filesToDel.Add(drmFile);
                }
            }
            log("DeleteMsIpcFiles: " + filesToDel.Count + " file(s) to delete.");
            foreach (var file in filesToDel)
            {
                File.Delete(file);
            }
        }

        private static bool CheckDrmFiles(string email)
        {
            string drmFolder = GetDrmFolder();
            if (!Directory.Exists(drmFolder))
            {
                return false;
            }
            string[] drmFiles = Directory.GetFiles(drmFolder, "*" + email + "*.drm").Select(x => MyPath.GetFileName(x, true)).ToArray();
            // Needs at least one file starting with gic and one starting with clc for this email.
            // A missing DRM folder returns false.
            return new[] { "gic", "clc" }.All(prefix => drmFiles.Any(x => x.StartsWith(prefix, StringComparison.InvariantCultureIgnoreCase)));
        }

        private static string GetDrmMachineCertFilePath()
        {
            return GetDrmFolder() + "CERT-Machine-2048.drm";
        }
        
        /// <summary>
        /// Issues requests in a fixed order: discovery, user token, RMS auth, then the gic request,
        /// whose response is embedded in the clc request. The same loginData instance is passed to
        /// each call. Existing gic and clc files for the email are deleted before any request is
        /// made.
        /// </summary>
        private static void BootstrapOffice2010RmsUserXrmls(string email, string password, string rmsHost, Action<double> progressEvent = null)
        {
            Action<string> log = data =>
            {
                DrmIniter.log("[O2010Bootstrap] " + data);
            };
            if (progressEvent == null) { progressEvent = _ => { }; }
            progressEvent(0);

            DeleteDrmFiles(email);
            progressEvent(0.1);

            var loginData = new RmsLoginData();
            loginData.FedAuthCookies = null;

            log("Discovering...");
            var authUri = RmsAuthHelper.DiscoverRmsAuthUri();
            loginData.AuthUrl = authUri.AbsoluteUri;
            loginData.AuthUrl = loginData.AuthUrl.Replace("eus.na", "weu.eu").Replace("ncu.na", "weu.eu"); // workaround 1: hardcoded AEA (aadext.ncu.na) // workaround 2: hardcoded rms.na (rms.eu)
            log("Auth url: " + authUri);
            progressEvent(0.2);
            var result = RmsAuthHelper.MicrosoftOnlineProvideUserToken(loginData, authUri.Host, email, password);
            log("Result: " + result);
            progressEvent(0.4);

            RmsAuthHelper.AuthRmsService(loginData, rmsHost);
            log("Done.");
            progressEvent(0.55);

            string certFilename = GetDrmMachineCertFilePath();
            if (!File.Exists(certFilename))
            {
                // Init catches this exception type to run rmactivate and retry once.
                throw new FileNotFoundException("Cert file not found!", certFilename);
            }
            var certContentPre = File.ReadAllText(certFilename, Encoding.Unicode);
            // Wraps every XrML element in a Certificate element and trims NUL, CR and LF
            // characters from both ends, building the certs field of the gic request.
            var certContentPost = certContentPre.Replace("<XrML", "<Certificate>\r\n<XrML").Replace("</XrML>", "</XrML>\r\n</Certificate>").Trim('\0', '\n', '\r');

            // Counts occurrences of "<XrML". For example, two certificates split into three
            // pieces, giving 2.
            int certCount = certContentPre.Split(new[] { "<XrML" }, StringSplitOptions.None).Length - 1;
            log("Cert count: " + certCount);
            progressEvent(0.6);
            string gicReqContent = RmsAuthHelper.TemplateFormat("rms_gicReq", new Dictionary<string, object> {
                { "certs", certContentPost },
                { "certCount", certCount }
            });

            string gicResp = RmsAuthHelper.RmsXrMlRequest(loginData, "certificationexternal/certification.asmx?Whr=urn:HostedRmsOnlineService:Certification", "CertificationService/Certify", gicReqContent, rmsHost);
            log("Done.");
            progressEvent(0.75);

            string clcReqContent = RmsAuthHelper.TemplateFormat("rms_clcReq", new Dictionary<string, object>
            {
                { "gic", gicResp }
            });
            string clcResp = RmsAuthHelper.RmsXrMlRequest(loginData, "licensing/publish.asmx", "PublishingService/GetClientLicensorCert", clcReqContent, rmsHost);

            log("Done.");
            progressEvent(0.9);

            // Takes the first MS-GUID ID element in each response; the dots match any character,
            // including quotes. If there is no match, the id is empty and the file name ends in a
            // bare dash.
            string gicReqId = Regex.Match(gicResp, @"<ID type=.MS-GUID.>([^<]+)</ID>").Groups[1].Value;
            string clcReqId = Regex.Match(clcResp, @"<ID type=.MS-GUID.>([^<]+)</ID>").Groups[1].Value;

            // File names put every dash of the id back as ";j". For example, id ab-cd gives
            // gic-<email>-ab;jcd.drm. The gic prefix is what CheckDrmFiles and DeleteDrmFiles look
            // for.
            string gicFilename = $"gic-{email}-{gicReqId.Replace("-", ";j")}.drm";
            string clcFilename = $"clc-{email}-{clcReqId.Replace("-", ";j")}.drm";

            log("Writing files to DRM folder...");
            string drmFolder = GetDrmFolder();
            if (!Directory.Exists(drmFolder))
            {
                new DirectoryInfo(drmFolder).Create();
            }
            log(" - " + gicFilename);
            RmsAuthHelper.WriteXrMlFile(drmFolder + gicFilename, gicResp);
            log(" - " + clcFilename);
            RmsAuthHelper.WriteXrMlFile(drmFolder + clcFilename, clcResp);
            log("Office 2010 RMS bootstrapping done.");
            progressEvent(1);
        }
        /// <summary>
        /// Keys are paths relative to the Office 14.0 DRM key, and the last backslash segment is
        /// the value name. The {host} placeholder is replaced in both key paths and string values
        /// by Office2010RegistryAction.
        /// </summary>
        private static Dictionary<string, object> office2010RegValues = new Dictionary<string, object>
        {
            { @"ServiceLocations\8|1|",                      "https://licensing.drm.microsoft.com/licensing" },
            { @"ServiceLocations\2|2|https://{host}/_wmcs/licensing",  @"https://{host}/_wmcs/certification" },
            { @"ServiceLocations\8|2|https://{host}/_wmcs/licensing",  @"https://{host}/_wmcs/licensing" },
            { @"LicenseServers\https://{host}/_wmcs/licensing",        1 },
            { @"Alerts", 2 }
        };
    }
}

/*
 * Persists proxy configuration and reconciles it with what autodetection finds. ProxySettingsData
 * is the JSON form stored in proxysetting.config under the default Zenlavo directory, and each
 * explicit save also copies it to oldproxysetting.config. ProxyDetector reads the saved mode and
 * lets a check start only when that mode matches, no check is running and none started in the last
 * two minutes. It then runs CommonUtils.AutodetectProxyData under a 45-second limit. Autodetect
 * mode applies the detected proxy through IProxyHandler, while Manual mode compares it with the
 * saved entry, warns with balloon tips or updates credentials. Credential prompts run on the
 * dispatcher while the worker thread blocks on a semaphore.
 */
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;
using Newtonsoft.Json;
using System;
using System.Net;
using System.IO;
using System.Threading.Tasks;
using System.Threading;
using System.Security;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Utilities.Timed
{
    public class ProxySettingsData
    {
        [JsonProperty("ProxyEnabled")]
        public bool ProxyEnabled;
        [JsonProperty("ProxyHost")]
        public string ProxyHost;
        [JsonProperty("ProxySetting")]
        public ProxySettingTypes ProxySetting;
        [JsonProperty("ProxyType")]
        public ProxyType ProxyType;
        [JsonProperty("ProxyUseNetworkCredentials")]
        public bool ProxyUseNetworkCredentials;
        [JsonProperty("ProxyAuthRequired")]
        public bool ProxyAuthRequired;
        [JsonProperty("ProxyPort")]
        public int ProxyPort;

        /// <summary>
        /// True only when auth is required without network credentials; the constructor's Kerberos
        /// path produces exactly that combination, so Kerberos settings built there also read as
        /// custom password protected.
        /// </summary>
        public bool IsCustomPasswordProtected { get { return ProxyAuthRequired && !ProxyUseNetworkCredentials;}}

        /// <summary>
        /// Has no JsonProperty attribute, but as a public property Json.NET still writes and reads
        /// it under its own name.
        /// </summary>
        public bool IsKerberos { get; set; }


        /// <summary>
        /// A disabled proxy with mode None, which is what SetNoneProxy stores; Json.NET also starts
        /// from these values for any field missing from the file.
        /// </summary>
        public ProxySettingsData()
        {
            ProxyEnabled = false;
            ProxyHost = "";
            ProxySetting = ProxySettingTypes.None;
            ProxyType = WinGuiV5.Utilities.Timed.ProxyType.None;
            ProxyUseNetworkCredentials = false;
            ProxyAuthRequired = false;
            ProxyPort = 0;
        }

        /// <summary>
        /// Always marks the proxy enabled; auth is required when either network credentials or a
        /// custom password is requested, e.g. useNetworkCredentials true gives ProxyAuthRequired
        /// and ProxyUseNetworkCredentials both true.
        /// </summary>
        public ProxySettingsData(string host, ushort port, ProxyType proxyType, ProxySettingTypes initialMode, bool useNetworkCredentials = false, bool isCustomPasswordProtected = false, bool isKerberos = false)
        {
            ProxyHost = host;
            ProxyPort = port;
            ProxyType = proxyType;
            ProxySetting = initialMode;
            ProxyAuthRequired = (useNetworkCredentials || isCustomPasswordProtected);
            ProxyUseNetworkCredentials = useNetworkCredentials;
            ProxyEnabled = true;

            // Kerberos overrides both credential flags: auth required, network credentials off.
            if(isKerberos)
            {
                this.ProxyAuthRequired = true;
                this.ProxyUseNetworkCredentials = false;
                this.IsKerberos = true;
            }
        }
    }

    public class ProxyDetector
    {
        private IProxyHandler proxyHandler;

        private const string proxyFilePath= "proxysetting.config";
        private const string proxyFilePathOld = "oldproxysetting.config";
        /// <summary>
        /// Static, so file access is serialized across every ProxyDetector; lockObj only guards
        /// this instance's throttle timestamp.
        /// </summary>
        private static readonly object fileLock = new object();

        private int LastProxyDetectionTime { get; set; }
        private readonly object lockObj = new object();
        /// <summary>
        /// Set true by the public check methods before work starts and cleared in the finally of
        /// each internal check, so canCheck refuses overlapping runs.
        /// </summary>
        private volatile bool detecting = false;

        public ProxyDetector(IProxyHandler handler)
        {
            // With unchecked arithmetic, Time.GetTime() - int.MinValue wraps to a negative value
            // for any non-negative tick (1000 gives -2147482648), so the two-minute throttle does
            // not block the first check.
            LastProxyDetectionTime = int.MinValue;
            this.proxyHandler = handler;
        }

        /// <summary>
        /// getOldIfPossible lets callers fall back to the copy kept by SetProxySettings when the
        /// main file is gone.
        /// </summary>
        internal ProxySettingsData GetProxyFromSavedSettings(bool getOldIfPossible = false)
        {
            return this.getSettingsFromFile(getOldIfPossible);
        }

        /// <summary>
        /// The main file wins; the old copy is read only when asked for and the main file is
        /// absent, otherwise null is returned.
        /// </summary>
        private ProxySettingsData getSettingsFromFile(bool getOldIfPossible=false)
        {
            lock(fileLock)
            {
                try
                {
                    var path = MyPath.Combine(true, ContextEnvironment.DefaultZenlavoDirectory, ProxyDetector.proxyFilePath);
                    var pathOld = MyPath.Combine(true, ContextEnvironment.DefaultZenlavoDirectory, ProxyDetector.proxyFilePathOld);
                    if (File.Exists(path))
                    {
                        var result = JsonConvert.DeserializeObject<ProxySettingsData>(File.ReadAllText(path));
                        return result;
                    }
                    else if (getOldIfPossible && File.Exists(pathOld))
                    {
                        var result = JsonConvert.DeserializeObject<ProxySettingsData>(File.ReadAllText(pathOld));
                        return result;
                    }
                }
                catch (Exception ex)
                {
                    // Any read or parse failure deletes the main file, so the next read falls back
                    // or finds nothing; the lock is re-entrant, so ResetSettingsToZero taking
                    // fileLock again on this thread does not block.
                    Logger.LogException("Proxy get config error (deleting config. invalid format?):", ex);
                    ResetSettingsToZero();
                }
            }
            return null;
        }

        internal void SetProxySettings(ProxySettingsData proxy)
        {
            lock (fileLock)
            {
                try
                {
                    // needs updating, if we need a new one.
                    string serializedSettings = JsonConvert.SerializeObject(proxy);
                    var path = MyPath.Combine(true, ContextEnvironment.DefaultZenlavoDirectory, ProxyDetector.proxyFilePath);
                    // Written first, then copied over the old file, so after both steps the old
                    // copy matches the new settings; a failure at either step is only logged.
                    File.WriteAllText(path, serializedSettings);
                    var pathOld = MyPath.Combine(true, ContextEnvironment.DefaultZenlavoDirectory, ProxyDetector.proxyFilePathOld);
                    File.Copy(path, pathOld, true);
                }
                catch (Exception ex)
                {
                    Logger.LogException("Proxy set error:", ex);
                }
            }
        }

        internal void ResetSettingsToZero()
        {
            lock (fileLock)
            {
                try
                {
                    CommonUtils.Backoff(() =>
                    {
                        // Removes only the main file; the old copy survives so
                        // GetProxyFromSavedSettings(true) can still return it.
                        File.Delete(MyPath.Combine(true, ContextEnvironment.DefaultZenlavoDirectory, ProxyDetector.proxyFilePath));
                    }, 5, 50);
                }
                catch (Exception ex)
                {
                    Logger.LogException("Proxy reset to ZERO error:", ex);
                }
            }
        }

        internal void SetNoneProxy()
        {
            lock (fileLock)
            {
                try
                {
                    // Unlike SetProxySettings this leaves the old copy untouched. The saved mode
                    // None makes canCheck refuse both Autodetect and Manual, so no check runs
                    // until the file changes.
                    var path = MyPath.Combine(true, ContextEnvironment.DefaultZenlavoDirectory, ProxyDetector.proxyFilePath);
                    string serializedSettings = JsonConvert.SerializeObject(new ProxySettingsData());
                    File.WriteAllText(path, serializedSettings);
                }
                catch (Exception ex)
                {
                    Logger.LogException("Proxy set to None error:", ex);
                }
            }
        }

        /// <summary>
        /// Synchronous check. A saved mode other than Autodetect fails the first canCheck before
        /// the throttle is touched; if it is Manual and not throttled, the saved settings are
        /// verified and null is returned. Otherwise, when allowed, the detected proxy is applied
        /// and returned, null meaning nothing was found.
        /// </summary>
        internal ProxySettingsData CheckProxyAccessibility()
        {
            var settings = GetProxyFromSavedSettings();
            if(!this.canCheck(ProxySettingTypes.Autodetect))
            {
                if (this.canManualCheck())
                {
                    this.detecting = true;
                    this.CheckProxyCorrectnessInternal(settings);
                }
                return null;
            }

            this.detecting = true;
            // settings is null only when no file could be read, which canCheck also treats as
            // Autodetect.
            return CheckProxyAccessibilityInternal(settings == null ? ProxySettingTypes.Autodetect : settings.ProxySetting);
        }

        /// <summary>
        /// Same gating as CheckProxyAccessibility, but the check runs on a new Task and nothing is
        /// returned; detecting is set before the task starts so a second call made meanwhile is
        /// refused.
        /// </summary>
        internal void CheckProxyAccessibilityAsync()
        {
            ProxySettingsData settings;

            try
            {
                settings = GetProxyFromSavedSettings();
                if (!this.canCheck(ProxySettingTypes.Autodetect))
                {
                    if (this.canManualCheck())
                    {
                        this.detecting = true;
                        new Task(() =>
                        {
                            this.CheckProxyCorrectnessInternal(settings);
                        }).Start();
                    }
                        return;
                }
                this.detecting = true;
            }
            catch(Exception ex)
            {
                Logger.LogException("Failed to prepare for check proxy:", ex);
                return;
            }

            new Task(() =>
                {
                    this.CheckProxyAccessibilityInternal(settings == null ? ProxySettingTypes.Autodetect : settings.ProxySetting);
                }).Start();
        }

        /// <summary>
        /// A missing or unreadable file counts as Autodetect.
        /// </summary>
        public ProxySettingTypes GetSpecificModeSettingFromFile()
        {
            var settingsFromIs = this.getSettingsFromFile();
            if (settingsFromIs == null)
            {
                return ProxySettingTypes.Autodetect;
            }
            else
            {
                return settingsFromIs.ProxySetting;
            }
        }

        /// <summary>
        /// The mode test comes first and does not stamp the time, so probing a non-matching mode
        /// leaves the throttle unchanged.
        /// </summary>
        private bool canCheck(ProxySettingTypes proxyMode)
        {
            if (this.GetSpecificModeSettingFromFile() != proxyMode)
            {
                return false;
            }

            lock (this.lockObj)
            {
                // no double automatic detection
                int now = Time.GetTime() - this.LastProxyDetectionTime;
                // Refuses while a check runs or within 120000 ms of the last allowed start.
                // Example: stamp 10000 and now 70000 give 60000, refused; at 131000 the gap is
                // 121000, so the check proceeds and restamps. A gap of zero or less is not
                // refused.
                if (this.detecting || (now <= 120000 && now > 0))
                {
                    return false;
                }
                else
                {
                    this.LastProxyDetectionTime = Time.GetTime();
                    return true;
                }
            }
        }

        private bool canManualCheck()
        {
            return this.canCheck(ProxySettingTypes.Manual);
        }

        private void CheckProxyCorrectnessInternal(ProxySettingsData proxyData)
        {
            try
            {
                // Reached after canManualCheck, so proxyData normally holds the saved Manual
                // entry. A failed detection warns only for non-Manual saved modes, no data on
                // either side does nothing, and a detection with nothing saved just announces the
                // proxy.
                var detectedProxy = this.checkProxy(proxyData == null ? ProxySettingTypes.Autodetect : proxyData.ProxySetting);

                // special cases
                if (detectedProxy == null && proxyData != null)
                {
                    if (proxyData.ProxySetting != ProxySettingTypes.Manual)
                        NotifyIconManager.Instance.ShowBalloonTip(Resources.Proxy_InvalidSettingsBubbleHeader, Resources.Proxy_InvalidSettingsBubbleBody);
                    return;
                }
                if (detectedProxy == null && proxyData == null)
                {
                    return;
                }
                if (proxyData == null)
                {
                    NotifyIconManager.Instance.ShowBalloonTip(Resources.Proxy_DetectedProxyBubbleHeader, Resources.Proxy_DetectedProxyBubbleBody);
                    return;
                }

                // normal cases
                // basic settings of proxy wether changed
                if (detectedProxy.ProxyHost == proxyData.ProxyHost
                    && detectedProxy.ProxyPort == proxyData.ProxyPort
                    && detectedProxy.ProxyType == proxyData.ProxyType)
                {
                    // if we previsouly were not using user credentials for proxy auth
                    if (detectedProxy.ProxyUseNetworkCredentials && !proxyData.ProxyUseNetworkCredentials)
                    {
                        // Same endpoint, and detection now sees network credentials: the saved
                        // entry switches to them and is reapplied.
                        proxyData.ProxyUseNetworkCredentials = true;
                        proxyData.ProxyAuthRequired = true;
                        this.proxyHandler.SetProxy(proxyData, proxyData.ProxyAuthRequired, false);
                        return;
                    }

                    // if we were using kerberos last time.
                    if (proxyData.IsKerberos)
                    {
                        // A saved Kerberos entry is reapplied with an empty user name and an empty
                        // SecureString.
                        proxyData.ProxyAuthRequired = true;
                        this.proxyHandler.SetProxy(proxyData, proxyData.ProxyAuthRequired, true, "", new SecureString());
                        return;
                    }
                    // if we previously were not using CUSTOM PASSWORD PROTECTED proxy or kerberos authentication for proxy authentication
                    if (detectedProxy.IsCustomPasswordProtected && !proxyData.IsCustomPasswordProtected)
                    {
                        // Dispatcher.Invoke returns once the async lambda reaches its first await,
                        // so this semaphore, created empty with a maximum of one, is what holds
                        // the thread until the dialog closes; this must run off the UI thread,
                        // which has to stay free to show the dialog.
                        SemaphoreSlim authOkay = new SemaphoreSlim(0, 1);
                        bool authSet = false;
                        string username = null;
                        SecureString password = null;
                        App.Current.Dispatcher.Invoke(async () =>
                        {
                            var pAVm = new ProxyAuthViewModel();
                            pAVm.InitializeProxyAuthViewModel(proxyData.ProxyHost, proxyData.ProxyPort);
                            ProxyAuthWindow pAW = new ProxyAuthWindow
                            {
                                DataContext = pAVm,
                                HostWindow = App.Current.ModalHost
                            };

                            App.Current.MainWindow.ShowWindow();
                            App.Current.MainWindow.Activate();

                            if (await App.Current.ModalHost.ShowModalDialogQuestionAsync(pAW).IsTrue())
                            {
                                username = pAVm.Username;
                                password = pAVm.Password;
                                authSet = true;
                            }

                            authOkay.Release();
                        });
                        authOkay.Wait();

                        if (authSet)
                        {
                            // Only an accepted dialog applies credentials; on cancel the saved
                            // settings stay as they were.
                            this.proxyHandler.SetProxy(proxyData, true, true, username, password);
                        }
                    }
                    // any other cases related to auth
                    else if (!detectedProxy.ProxyAuthRequired && proxyData.ProxyAuthRequired)
                    {
                        // Detection needs no auth but the saved entry does: the stored credentials
                        // are reported as invalid and nothing is changed.
                        NotifyIconManager.Instance.ShowBalloonTip(Resources.Proxy_InvalidSettingsBubbleHeader, Resources.Proxy_InvalidCredentialsBubbleBody);
                        return;
                    }
                }
                else
                {
                    // Host, port or type differ from the saved entry; the user is warned and the
                    // saved entry is left as it is.
                    NotifyIconManager.Instance.ShowBalloonTip(Resources.Proxy_InvalidSettingsBubbleHeader, Resources.Proxy_InvalidSettingsBubbleBody);
                }
            }
            finally
            {
                // Cleared even when an exception escapes, so later checks are not refused forever.
                this.detecting = false;
            }
        }

        /// <summary>
        /// Applies a fresh detection: nothing found resets the saved proxy through the handler;
        /// otherwise credentials are chosen by kind, passed to SetProxy, and the detected settings
        /// are returned.
        /// </summary>
        private ProxySettingsData CheckProxyAccessibilityInternal(ProxySettingTypes initialMode)
        {
            try
            {
                var detectedProxy = this.checkProxy(initialMode);

                if (detectedProxy == null)
                {
                    this.proxyHandler.ResetSavedAndSetProxy(false);
                    return null;
                }

                // for sure
                bool useAuth = false;
                bool authFromWindow = false;
                string username = null;
                SecureString password = null;

                // Network credentials come from the process's default credentials without a test.
                // Kerberos is tested before the custom-password case because constructor-built
                // Kerberos data also satisfies IsCustomPasswordProtected and would otherwise lead
                // to a password prompt.
                if (detectedProxy.ProxyUseNetworkCredentials)
                {
                    // assuming that we have a valid login
                    useAuth = true;
                    username = CredentialCache.DefaultNetworkCredentials.UserName;
                    password = CredentialCache.DefaultNetworkCredentials.SecurePassword;
                }
                else if (detectedProxy.IsKerberos)
                {
                    useAuth = true;
                    username = "";
                    password = new SecureString();
                    authFromWindow = true;
                }
                else if (detectedProxy.IsCustomPasswordProtected)
                {
                    // try to connect with old data
                    var data = ContextEnvironment.GetProxyCredentialsData();
                    
                    // Saved credentials are tried against the proxy first; when they are missing
                    // or rejected they are removed, except in Manual mode, and the user is asked
                    // instead.
                    bool hasWorkableData = true;
                    if (data != null)
                    {
                        useAuth = true;
                        username = data.UserEmail;
                        password = SecureStringer.ToSecureString(data.LoginSecret);
                        if(!CommonUtils.CheckProxyWithAuthentication(detectedProxy, username, password))
                        {
                            hasWorkableData = false;
                            if (initialMode != ProxySettingTypes.Manual)
                                ContextEnvironment.RemoveProxyCredentialsData();
                        }
                    }
                    else
                    {
                        if (initialMode != ProxySettingTypes.Manual)
                            ContextEnvironment.RemoveProxyCredentialsData();
                        hasWorkableData = false;
                    }

                    // if we have unauthorized access using saved password, we don't try. We just ask the user
                    if (!hasWorkableData)
                    {
                        // Same dispatcher and semaphore hand-off as in
                        // CheckProxyCorrectnessInternal.
                        SemaphoreSlim authOkay = new SemaphoreSlim(0, 1);
                        App.Current.Dispatcher.Invoke(async () =>
                        {
                            var pAVm = new ProxyAuthViewModel();
                            pAVm.InitializeProxyAuthViewModel(detectedProxy.ProxyHost, detectedProxy.ProxyPort);
                            ProxyAuthWindow pAW = new ProxyAuthWindow
                            {
                                DataContext = pAVm,
                                HostWindow = App.Current.ModalHost
                            };

                            App.Current.MainWindow.ShowWindow();
                            App.Current.MainWindow.Activate();

                            if (await App.Current.ModalHost.ShowModalDialogQuestionAsync(pAW).IsTrue())
                            {
                                // On acceptance the typed login replaces any saved one and
                                // authFromWindow is set.
                                useAuth = true;
                                username = pAVm.Username;
                                password = pAVm.Password;
                                authFromWindow = true;
                            }

                            authOkay.Release();
                        });
                        authOkay.Wait();
                    }
                }
                else
                {
                    useAuth = false;
                }

                // set tresorAppState correctly, too.
                this.proxyHandler.SetProxy(detectedProxy, useAuth, authFromWindow, username, password);
                return detectedProxy;
            }
            finally
            {
                this.detecting = false;
            }
        }

        /// <summary>
        /// Runs CommonUtils.AutodetectProxyData for initialMode under a 45-second limit; a timeout
        /// or any other exception is logged and returns null, which callers handle the same as
        /// finding no proxy.
        /// </summary>
        private ProxySettingsData checkProxy(ProxySettingTypes initialMode)
        {
            ProxySettingsData proxyDetected = null;
            try
            {
                TimeLimitedAction.RunTimeLimitedAction(() =>
                    {
                        proxyDetected = CommonUtils.AutodetectProxyData(initialMode);
                    }, TimeSpan.FromSeconds(45));
            }
            catch (TimeoutException ex)
            {
                App.Current.Logger.LogError("Timeout exceeded autodetecting proxy!", ex);
                return null;
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogError("Failed to autodetect proxy!", ex);
                return null;
            }

            return proxyDetected;
        }



    }
}

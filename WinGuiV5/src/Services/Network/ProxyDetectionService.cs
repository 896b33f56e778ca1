/*
 * Finds out whether the system routes a probe address through a proxy and which kind of
 * authentication that proxy accepts. The result goes both to the core, through
 * CoreBase.SetProxySettingsAsync, and to a JSON settings file in the default Zenlavo directory.
 * CheckProxyAccessibilityAsync is the entry point: CanCheck throttles runs and chooses between
 * full detection for Autodetect mode and a lighter verification for Manual mode. Both background
 * routines clear _isDetecting in a finally block. Detection goes through CheckProxy,
 * AutodetectProxyData and HEAD probes, and it may open the proxy credential dialog on the GUI
 * thread.
 */
using System;
using System.Net;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Ioc;
using Newtonsoft.Json;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Timed;
using WinGuiV5.Utilities.WpfExtensions;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services.Network
{
    public class ProxyDetectionService : IProxyDetectionService
    {
        /// <summary>
        /// Outcome of one HEAD probe; only AuthenticationSuccessful stops the probe chain in
        /// AutodetectProxyData.
        /// </summary>
        private enum ProxyResultType
        {
            AuthenticationSuccessful,
            AuthenticationFailed,
            UnknownError
        }

        /// <summary>
        /// Time of the last permitted detection, in the units of Time.GetTime. Starting at
        /// int.MinValue makes the first offset wrap negative under C#'s default unchecked
        /// arithmetic, so it never blocks: 1000 - int.MinValue gives -2147482648.
        /// </summary>
        private int _lastProxyDetectionTime = int.MinValue;
        /// <summary>
        /// Set before a background check starts and cleared in the finally of both internal check
        /// methods; while it is true, CanCheck refuses new runs. It is volatile because pool
        /// threads write it and callers read it.
        /// </summary>
        private volatile bool _isDetecting = false;

        /// <summary>
        /// Both locks are static, so every instance shares them: FileLock guards the two config
        /// files and LockObj guards the throttle check.
        /// </summary>
        private static readonly object FileLock = new object();
        private static readonly object LockObj = new object();

        /// <summary>
        /// Current settings file. The second name holds a copy of the last settings written by
        /// SetProxySettings and is read only on request.
        /// </summary>
        private const string ProxyFilePath = "proxysetting.config";
        private const string ProxyFilePathOld = "oldproxysetting.config";

        public ProxySettingsData GetProxyFromSavedSettings(bool getOldIfPossible = false)
        {
            return GetSettingsFromFile(getOldIfPossible);
        }

        /// <summary>
        /// Deletes proxy settings.
        /// </summary>
        public void ResetSettingsToZero()
        {
            // Only the current file is removed, so GetProxyFromSavedSettings(true) can still fall
            // back to the old copy.
            lock (FileLock)
            {
                try
                {
                    CommonUtils.Backoff(() => System.IO.File.Delete(MyPath.Combine(true, ContextEnvironment.DefaultZenlavoDirectory, ProxyFilePath)));
                }
                catch (Exception e)
                {
                    Logger.LogException("Proxy reset to ZERO error:", e);
                }
            }
        }

        public async Task<ProxySettingsData> CheckProxyAccessibilityAsync()
        {
            ProxySettingsData settings;
            try
            {
                settings = GetProxyFromSavedSettings();
                // CanCheck returns false both when the saved mode is not Autodetect and when a run
                // is throttled or already active. Manual mode then gets the lighter verification,
                // and every other case returns null without checking.
                if (!CanCheck(ProxySettingTypes.Autodetect))
                {
                    if (!CanManualCheck())
                    {
                        return null;
                    }

                    // Raised on the calling thread before the background run so that a second
                    // caller sees it at once; CheckProxyCorrectnessInternalAsync clears it.
                    _isDetecting = true;

                    await Task.Run(async () => { await CheckProxyCorrectnessInternalAsync(settings); });
                    // Manual mode never returns detected data, because the verification only
                    // notifies the user or updates the saved settings itself.
                    return null;
                }
            }
            catch (Exception e)
            {
                Logger.LogException("Failed to prepare for check proxy:", e);
                return null;
            }

            _isDetecting = true;
                
            // Reached only when the saved mode is Autodetect, which includes a missing file, so
            // falling back to Autodetect matches it.
            return await Task.Run(async () => await CheckProxyAccessibilityInternalAsync(settings?.ProxySetting ?? ProxySettingTypes.Autodetect));
        }

        public ProxySettingTypes GetSpecificModeSettingFromFile() //none, manual, autodetect
        {
            // A missing, unreadable or JSON-null file counts as Autodetect.
            return GetSettingsFromFile()?.ProxySetting ?? ProxySettingTypes.Autodetect;
        }

        public async Task SetProxyAsync(ProxySettingsData proxy, bool useAuth = false, bool saveAuth = false, string username = null, SecureString password = null)
        {
            // A null proxy clears the core and deletes the file, then still runs through the rest.
            // The core gets another empty ProxySettings, and saved credentials are removed unless
            // useAuth and saveAuth are both set. SetProxySettings then writes a JSON null, which
            // reads back as Autodetect.
            if (proxy == null)
            {
                await ResetSavedAndSetProxyAsync();
            }
            else if (useAuth)
            {
                proxy.ProxyAuthRequired = true;
            }
            
            await CoreBase.SetProxySettingsAsync(GetCoreProxySettingsFromGuiProxySettings(proxy, saveAuth, useAuth, username, password));
            // Credentials are stored only when they are both used and meant to be saved. They are
            // cleared when there is no proxy or it needs no auth, and left as they are when auth
            // is used but not saved.
            if (useAuth & saveAuth)
            {
                try
                {
                    CommonUtils.Backoff(() => ContextEnvironment.SetProxyCredentialsData(new SecureStoreData { UserEmail = username, LoginSecret = password.ToByteArray() }));
                }
                catch (Exception e)
                {
                    try
                    {
                        // Logging failures are swallowed, so a credential store error never fails
                        // the proxy change.
                        await App.Current.Logger.LogErrorAsync("Failed to save proxy credentials!", e);
                    }
                    catch
                    {
                    }
                }
            }
            else if(proxy is null || proxy.ProxyAuthRequired == false)
            {
                CommonUtils.Backoff(ContextEnvironment.RemoveProxyCredentialsData);
            }

            // The file is written after the core call completes, and its copy refreshes the old
            // file; if the core call throws, the file keeps its previous content.
            SetProxySettings(proxy);
        }

        public async Task ResetSavedAndSetProxyAsync(bool setNone = false)
        {
            // The core always gets an empty ProxySettings. setNone then writes a
            // default-constructed settings object to the file, while the default path deletes the
            // file so the mode reads back as Autodetect.
            await CoreBase.SetProxySettingsAsync(new ProxySettings());
            if (setNone)
            {
                SetNoneProxy();
            }
            else
            {
                ResetSettingsToZero();
            }
        }

        private ProxySettingsData GetSettingsFromFile(bool getOldIfPossible = false)
        {
            lock (FileLock)
            {
                try
                {
                    string proxySettingsFullPath = MyPath.Combine(true, ContextEnvironment.DefaultZenlavoDirectory, ProxyFilePath);
                    string oldProxySettingsFullPath = MyPath.Combine(true, ContextEnvironment.DefaultZenlavoDirectory, ProxyFilePathOld);

                    // The current file wins; the old file is read only on request and only when
                    // the current one is absent.
                    if (System.IO.File.Exists(proxySettingsFullPath))
                    {
                        return JsonConvert.DeserializeObject<ProxySettingsData>(System.IO.File.ReadAllText(proxySettingsFullPath));
                    }

                    if (getOldIfPossible && System.IO.File.Exists(oldProxySettingsFullPath))
                    {
                        return JsonConvert.DeserializeObject<ProxySettingsData>(System.IO.File.ReadAllText(oldProxySettingsFullPath));
                    }
                }
                catch (Exception e)
                {
                    // Any read or parse error deletes the current file. The nested lock in
                    // ResetSettingsToZero cannot deadlock, because C# locks are reentrant on the
                    // same thread.
                    Logger.LogException("Proxy get config error (deleting config. invalid format?):", e);
                    ResetSettingsToZero();
                }
            }

            return null;
        }

        private static void SetProxySettings(ProxySettingsData proxy)
        {
            lock (FileLock)
            {
                try
                {
                    string jsonObj = JsonConvert.SerializeObject(proxy);

                    string proxyFilePath = MyPath.Combine(true, ContextEnvironment.DefaultZenlavoDirectory, ProxyFilePath);
                    System.IO.File.WriteAllText(proxyFilePath, jsonObj);

                    string oldProxyFilePath = MyPath.Combine(true, ContextEnvironment.DefaultZenlavoDirectory, ProxyFilePathOld);
                    // Overwriting the old file on every explicit set keeps it equal to the last
                    // settings written here.
                    System.IO.File.Copy(proxyFilePath, oldProxyFilePath, true);
                }
                catch (Exception e)
                {
                    Logger.LogException("Proxy set error:", e);
                }
            }
        }

        private static void SetNoneProxy()
        {
            lock (FileLock)
            {
                try
                {
                    string proxyFilePath = MyPath.Combine(true, ContextEnvironment.DefaultZenlavoDirectory, ProxyFilePath);
                    // Only the current file changes, so the old copy keeps the last settings
                    // written by SetProxySettings.
                    string jsonObj = JsonConvert.SerializeObject(new ProxySettingsData());
                    System.IO.File.WriteAllText(proxyFilePath, jsonObj);
                }
                catch (Exception e)
                {
                    Logger.LogException("Proxy set to None error:", e);
                }
            }
        }

        private bool CanCheck(ProxySettingTypes proxyMode)
        {
            // The mode check runs outside LockObj and reads the file under FileLock.
            if (GetSpecificModeSettingFromFile() != proxyMode)
            {
                return false;
            }

            lock (LockObj)
            {
                int currentTime = Time.GetTime();

                int timeOffset = currentTime - _lastProxyDetectionTime;

                // An offset from 1 to ProxyDetectionIntervalMs, inclusive, blocks the run; an
                // offset of zero or below, as with the initial value, lets it through.
                if (_isDetecting || (timeOffset <= Consts.ProxyDetectionIntervalMs && timeOffset > 0))
                {
                    return false;
                }

                // Only a permitted check stamps the time, so refused calls do not extend the wait.
                _lastProxyDetectionTime = Time.GetTime();

                return true;
            }
        }

        private bool CanManualCheck()
        {
            return CanCheck(ProxySettingTypes.Manual);
        }

        private async Task CheckProxyCorrectnessInternalAsync(ProxySettingsData proxyData)
        {
            try
            {

                // The probes do not depend on the saved mode; it only ends up as the mode recorded
                // in the returned data.
                ProxySettingsData proxyDetected = CheckProxy(proxyData?.ProxySetting ?? ProxySettingTypes.Autodetect);

                // No proxy was detected: a saved non-Manual setting gets an invalid-settings
                // balloon, and a Manual one is left silently as configured.
                if (proxyDetected == null && proxyData != null)
                {
                    if (proxyData.ProxySetting != ProxySettingTypes.Manual)
                    {
                        SimpleIoc.Default.GetInstance<ISystrayService>().ShowBalloonTip(Resources.Proxy_InvalidSettingsBubbleHeader, Resources.Proxy_InvalidSettingsBubbleBody);
                        return;
                    }
                    return;
                }

                if (proxyDetected == null)
                {
                    return;
                }

                // No saved data, but a proxy was found: the user is only told about it, and
                // nothing is saved here.
                if (proxyData == null)
                {
                    SimpleIoc.Default.GetInstance<ISystrayService>().ShowBalloonTip(Resources.Proxy_DetectedProxyBubbleHeader, Resources.Proxy_DetectedProxyBubbleBody);
                    return;
                }

                // Detected and saved proxies count as the same only when host, port and type all
                // match; any difference shows the invalid-settings balloon at the end.
                if (proxyDetected.ProxyHost == proxyData.ProxyHost && proxyDetected.ProxyPort == proxyData.ProxyPort && proxyDetected.ProxyType == proxyData.ProxyType)
                {
                    if (proxyDetected.ProxyUseNetworkCredentials && !proxyData.ProxyUseNetworkCredentials)
                    {
                        // SetProxyAsync gets useAuth true with no username, so the core settings
                        // fall back to stored credentials, or to UseAuth with no name.
                        proxyData.ProxyUseNetworkCredentials = true;
                        proxyData.ProxyAuthRequired = true;
                        await SetProxyAsync(proxyData, proxyData.ProxyAuthRequired, false);
                    }
                    else
                    {
                        if (proxyData.IsKerberos)
                        {
                            // Kerberos is saved as forced auth with an empty username and an empty
                            // password. These are stored, and
                            // GetCoreProxySettingsFromGuiProxySettings passes them through because
                            // setAuthForced is true.
                            proxyData.ProxyAuthRequired = true;
                            await SetProxyAsync(proxyData, proxyData.ProxyAuthRequired, true, "", new SecureString());
                        }
                        else if (proxyDetected.IsCustomPasswordProtected && !proxyData.IsCustomPasswordProtected)
                        {
                            // Starts at zero with a maximum of one, so WaitAsync below blocks
                            // until the single Release in the GUI lambda.
                            var authOkay = new SemaphoreSlim(0, 1);

                            bool authSet = false;
                            string username = null;
                            SecureString password = null;

                            await DispatcherExtensions.RunOnGuiAsync(async () =>
                            {
                                ProxyAuthViewModelNavigationParameter param = new ProxyAuthViewModelNavigationParameter { Host = proxyData.ProxyHost, Port = proxyData.ProxyPort };
                                ProxyAuthViewModel proxyAuthVm = SimpleIoc.Default.GetNewInstance<ProxyAuthViewModel>();
                                App.Current.MainWindow.ShowAndActivate();
                                bool? result = await SimpleIoc.Default.GetInstance<IDialogService>().ShowDialogAsync(proxyAuthVm, new DialogParameters(), param);
                                if (result == true)
                                {
                                    username = proxyAuthVm.Username;
                                    password = proxyAuthVm.Password;
                                    authSet = true;
                                }

                                authOkay.Release();
                            }, DispatcherPriority.ApplicationIdle);

                            // RunOnGuiAsync gets an async lambda, so this wait holds the
                            // background task until the dialog has closed and username, password
                            // and authSet are written.
                            await authOkay.WaitAsync();

                            // A cancelled dialog leaves the saved settings as they were.
                            if (authSet)
                            {
                                await SetProxyAsync(proxyData, true, true, username, password);
                            }
                        }
                        else if (proxyDetected.ProxyAuthRequired == false && proxyData.ProxyAuthRequired)
                        {
                            // The saved data asks for auth that the proxy did not require, so the
                            // user is warned about the credentials and nothing is changed.
                            SimpleIoc.Default.GetInstance<ISystrayService>().ShowBalloonTip(Resources.Proxy_InvalidSettingsBubbleHeader, Resources.Proxy_InvalidCredentialsBubbleBody);
                        }
                    }
                }
                else
                {
                    SimpleIoc.Default.GetInstance<ISystrayService>().ShowBalloonTip(Resources.Proxy_InvalidSettingsBubbleHeader, Resources.Proxy_InvalidSettingsBubbleBody);
                }
            }
            finally
            {
                // Cleared on every exit, including early returns and exceptions, so the throttle
                // cannot stay locked.
                _isDetecting = false;
            }
        }

        private async Task<ProxySettingsData> CheckProxyAccessibilityInternalAsync(ProxySettingTypes initialMode)
        {
            try {
                ProxySettingsData proxyData = CheckProxy(initialMode);
                // Null stands equally for no proxy, a timeout or a detection failure, and in each
                // case the saved file is deleted and the core gets empty settings.
                if (proxyData == null)
                {
                    await ResetSavedAndSetProxyAsync();
                    return null;
                }

                bool useAuth = false;

                bool authFromWindow = false;
                string username = null;
                SecureString password = null;

                if (proxyData.ProxyUseNetworkCredentials)
                {
                    // The current logon credentials are used, but with authFromWindow false they
                    // are not written to the credential store.
                    useAuth = true;
                    username = CredentialCache.DefaultNetworkCredentials.UserName;
                    password = CredentialCache.DefaultNetworkCredentials.SecurePassword;
                }
                else if (proxyData.IsKerberos)
                {
                    useAuth = true;
                    username = "";
                    password = new SecureString();
                    // authFromWindow doubles as the save flag, so the empty Kerberos credentials
                    // are stored.
                    authFromWindow = true;
                }
                else if (proxyData.IsCustomPasswordProtected)
                {
                    bool matchesSavedData = true;

                    SecureStoreData storedData = ContextEnvironment.GetProxyCredentialsData();
                    if (storedData != null)
                    {
                        useAuth = true;
                        username = storedData.UserEmail;
                        password = storedData.LoginSecret.ToSecureString();

                        // Stored credentials are tested against the detected host and port; only
                        // an explicit 407 counts as a mismatch.
                        if (!CheckProxyWithAuthentication(proxyData, username, password))
                        {
                            matchesSavedData = false;

                            //csak olyankor töröljük, ha default a proxymode, ha van mentett valami, az épp nem jó, próbáljuk felülírni
                            if (initialMode.Equals(ProxySettingTypes.Manual) == false)
                            {
                                ContextEnvironment.RemoveProxyCredentialsData();
                            }
                        }
                    }
                    else
                    {
                        // With no stored credentials the dialog is always shown; in Manual mode
                        // the store is left alone.
                        if (initialMode.Equals(ProxySettingTypes.Manual) == false)
                        {
                            ContextEnvironment.RemoveProxyCredentialsData();
                        }

                        matchesSavedData = false;
                    }

                    if (!matchesSavedData)
                    {
                        var authOkay = new SemaphoreSlim(0, 1);

                        // Same dialog handshake as in CheckProxyCorrectnessInternalAsync: the
                        // semaphore holds this task until the user answers.
                        await DispatcherExtensions.RunOnGuiAsync(async () =>
                        {
                            var param = new ProxyAuthViewModelNavigationParameter { Host = proxyData.ProxyHost, Port = proxyData.ProxyPort };
                            ProxyAuthViewModel proxyAuthVm = SimpleIoc.Default.GetNewInstance<ProxyAuthViewModel>();
                            App.Current.MainWindow.ShowAndActivate();
                            bool? result = await SimpleIoc.Default.GetInstance<IDialogService>().ShowDialogAsync(proxyAuthVm, new DialogParameters(), param);
                            // If the dialog is cancelled after stored credentials failed, useAuth,
                            // username and password still hold the stored values, and these go to
                            // the core without being saved again.
                            if (result == true)
                            {
                                useAuth = true;
                                username = proxyAuthVm.Username;
                                password = proxyAuthVm.Password;
                                authFromWindow = true;
                            }

                            authOkay.Release();
                        }, DispatcherPriority.ApplicationIdle);

                        await authOkay.WaitAsync();
                    }
                }

                if (useAuth)
                {
                    // authFromWindow becomes saveAuth, so credentials from the dialog or for
                    // Kerberos are persisted and credentials that are stored or from the network
                    // are not saved again.
                    await SetProxyAsync(proxyData, true, authFromWindow, username, password);
                }
                else
                {
                    await SetProxyAsync(proxyData);
                }

                // Returned after the settings have been applied to the core and written to the
                // file.
                return proxyData;
            }
            finally
            {
                _isDetecting = false;
            }
        }

        private static ProxySettingsData CheckProxy(ProxySettingTypes initialMode)
        {
            ProxySettingsData proxyDetected = null;

            try
            {
                // Detection runs under a 45-second limit. A timeout or any other error is logged
                // without awaiting and becomes null, which callers cannot tell apart from finding
                // no proxy.
                TimeLimitedAction.RunTimeLimitedAction(() => proxyDetected = AutodetectProxyData(initialMode), TimeSpan.FromSeconds(45));
            }
            catch (TimeoutException timeout)
            {
                App.Current.Logger.LogErrorAsync("Timeout exceeded autodetecting proxy!", timeout);
                return null;
            }
            catch (Exception exception)
            {
                App.Current.Logger.LogErrorAsync("Failed to autodetect proxy!", exception);
                return null;
            }

            // The text comes from the result's own ToString, and the log call is fire-and-forget.
            string message = $"Proxy detection result: {proxyDetected}";
            TaskUtilities.FireAndForgetUnsafeAsync(App.Current.Logger.LogAsync(message));
            return proxyDetected;
        }

        private static ProxySettings GetCoreProxySettingsFromGuiProxySettings(ProxySettingsData proxy, bool setAuthForced, bool useAuth = false, string username = null, SecureString password = null)
        {
            // No proxy maps to a default ProxySettings, which is what clears the core.
            if (proxy == null)
            {
                return new ProxySettings();
            }

            ProxySettings coreProxySettings = new ProxySettings
            {
                Host = proxy.ProxyHost,
                Port = (UInt16)proxy.ProxyPort,
                Type = CommonUtils.ConvertProxyType(proxy.ProxyType)
            };

            // && binds tighter than ||, so the given credentials are used when auth is forced, or
            // when useAuth comes with a non-empty username and a password. Example: Kerberos
            // passes "" with setAuthForced true and takes this branch, while network credentials
            // with an empty username fall through to the stored-credential branch.
            if (setAuthForced && useAuth || (useAuth && !string.IsNullOrEmpty(username) && password != null))
            {
                coreProxySettings.UseAuth = true;
                coreProxySettings.UserName = username;
                coreProxySettings.Password = password.ToStringFromSecureString();
            }
            else if(useAuth)
            {
                // Auth without usable credentials reads the secure store; if the store is empty,
                // UseAuth is still set, but no name or password is given.
                SecureStoreData secureStoreData = ContextEnvironment.GetProxyCredentialsData();
                if (secureStoreData != null)
                {
                    coreProxySettings.UseAuth = true;
                    coreProxySettings.UserName = secureStoreData.UserEmail;
                    coreProxySettings.Password = secureStoreData.LoginSecret.ToStringFromBytesDeprecated();
                }
                else
                {
                    ContextEnvironment.RemoveProxyCredentialsData();
                    coreProxySettings.UseAuth = true;
                }
            }
            else
            {
                coreProxySettings.UseAuth = false;
            }

            return coreProxySettings;
        }

        private static ProxySettingsData AutodetectProxyData(ProxySettingTypes initialMode)
        {
            // GetProxy returns the probe URI itself when the system sends traffic direct, so an
            // unchanged address means no proxy and a null result.
            IWebProxy myProxy = WebRequest.GetSystemWebProxy();
            Uri probedAddress = new Uri("https://cloudvault.example");
            Uri systemProxy = myProxy.GetProxy(probedAddress);

            if (systemProxy != probedAddress)
            {
                string systemProxyHost = systemProxy.Host;
                ushort systemProxyPort = (ushort)systemProxy.Port;
                // Example: a Uri.Port of -1 casts to 65535, which differs from -1, so the port is
                // stored as 0.
                if (systemProxyPort != systemProxy.Port)
                {
                    systemProxyPort = 0;
                }

                // Probes run in a fixed order: plain request, then logon credentials, then
                // Kerberos. Any result other than 200, network errors included, moves on to the
                // next, and the last constructor call covers the case where none succeeded.
                ProxyResultType resultWithoutAuthenticationInfo = CheckAuthenticationForProxy(probedAddress);
                if (resultWithoutAuthenticationInfo != ProxyResultType.AuthenticationSuccessful)
                {
                    ProxyResultType resultWithCurrentNetworkCredentials = CheckAuthenticationForProxy(probedAddress, CredentialCache.DefaultNetworkCredentials);
                    if (resultWithCurrentNetworkCredentials != ProxyResultType.AuthenticationSuccessful)
                    {
                        if (CheckKerberos(probedAddress) == ProxyResultType.AuthenticationSuccessful)
                        {
                            return new ProxySettingsData(systemProxyHost, systemProxyPort, ProxyType.WebProxy, initialMode, false, false, true);
                        }

                        return new ProxySettingsData(systemProxyHost, systemProxyPort, ProxyType.WebProxy, initialMode, false, true);
                    }
                    return new ProxySettingsData(systemProxyHost, systemProxyPort, ProxyType.WebProxy, initialMode, true);
                }
                return new ProxySettingsData(systemProxyHost, systemProxyPort, ProxyType.WebProxy, initialMode);
            }

            return null;
        }

        /// <summary>
        /// Sends a HEAD request to the probe URI through the given proxy, or the default one. Only
        /// 200 counts as success and only 407 as failure. Everything else, including an exception
        /// without an HTTP response, is UnknownError.
        /// </summary>
        private static ProxyResultType CheckAuthenticationForProxy(Uri probedAddress, ICredentials credentials = null, IWebProxy proxy = null)
        {
            HttpWebRequest testRequest;
            try
            {
                testRequest = (HttpWebRequest)WebRequest.Create(probedAddress);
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

            // Default credentials are turned off so that only the credentials passed in are sent;
            // with a null proxy the request keeps its default proxy.
            testRequest.UseDefaultCredentials = false;
            testRequest.Credentials = credentials;
            if (proxy != null)
                testRequest.Proxy = proxy;
            testRequest.Method = "HEAD";
            try
            {
                // Both the response and its stream are disposed; a response that is not HTTP
                // counts as UnknownError.
                using (WebResponse response = testRequest.GetResponse())
                using (response.GetResponseStream())
                    return !(response is HttpWebResponse httpWebResponse) ? ProxyResultType.UnknownError : HttpStatusCodeToProxyResultType(httpWebResponse.StatusCode);

            }
            catch (WebException exc)
            {
                // An HTTP error status arrives as a WebException that carries the response: 407
                // becomes AuthenticationFailed and 404 becomes UnknownError.
                if (!(exc.Response is HttpWebResponse httpWebResponse))
                {
                    return ProxyResultType.UnknownError;
                }
                return HttpStatusCodeToProxyResultType(httpWebResponse.StatusCode);
            }
            catch (Exception exc)
            {
                App.Current.Logger.LogErrorAsync("Proxy testing threw an unknown exception.", exc);
                return ProxyResultType.UnknownError;
            }
        }

        private static ProxyResultType HttpStatusCodeToProxyResultType(HttpStatusCode statusCode)
        {
            switch (statusCode)
            {
                case HttpStatusCode.OK:
                    return ProxyResultType.AuthenticationSuccessful;
                case HttpStatusCode.ProxyAuthenticationRequired:
                    return ProxyResultType.AuthenticationFailed;
                default:
                    return ProxyResultType.UnknownError;
            }
        }

        private static ProxyResultType CheckKerberos(Uri probedAddress)
        {
            try
            {
                string[] authProviders = { "Negotiate", "Kerberos", "NTLM", "Basic" };

                foreach (string authProvider in authProviders)
                {
                    HttpWebRequest testRequest = null;
                    try
                    {
                        testRequest = (HttpWebRequest)WebRequest.Create(probedAddress);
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

                    // Resolves which proxy the default settings pick for the probe, so the
                    // credential cache and the new WebProxy are both bound to that address.
                    string proxyAddress = testRequest.Proxy.GetProxy(testRequest.RequestUri).ToString();

                    CredentialCache proxyCache = new CredentialCache();

                    proxyCache.Add(new Uri(proxyAddress), authProvider, CredentialCache.DefaultNetworkCredentials);

                    // Unlike the plain probe, this one enables default credentials and gives the
                    // proxy a cache keyed by its address and the scheme name.
                    testRequest.UseDefaultCredentials = true;

                    testRequest.Proxy = new WebProxy(proxyAddress, false);
                    testRequest.Proxy.Credentials = proxyCache;
                    testRequest.Method = "HEAD";

                    try
                    {
                        using (WebResponse response = testRequest.GetResponse())
                        using (response.GetResponseStream())
                            return !(response is HttpWebResponse httpWebResponse) ? ProxyResultType.UnknownError : HttpStatusCodeToProxyResultType(httpWebResponse.StatusCode);
                    }
                    catch (WebException exc)
                    {
                        if (!(exc.Response is HttpWebResponse httpWebResponse))
                        {
                            return ProxyResultType.UnknownError;
                        }

                        return HttpStatusCodeToProxyResultType(httpWebResponse.StatusCode);
                    }
                    catch (Exception exc)
                    {
                        App.Current.Logger.LogErrorAsync("Proxy testing threw an unknown exception.", exc);
                        return ProxyResultType.UnknownError;
                    }
                }

                return ProxyResultType.AuthenticationFailed;
            }
            catch
            {
                // Any failure outside the per-request handlers, such as building the proxy Uri,
                // counts as UnknownError.
                return ProxyResultType.UnknownError;
            }
        }

        /// <summary>
        /// Probes the usual address through the proxy with the given credentials. UnknownError
        /// counts as success, so saved credentials are dropped only on an explicit 407.
        /// </summary>
        private static bool CheckProxyWithAuthentication(ProxySettingsData data, string user, SecureString pass)
        {
            // Builds the proxy from the saved host and port with the given credentials attached to
            // the proxy, and passes no request credentials.
            var proxy = new WebProxy(data.ProxyHost, data.ProxyPort) { Credentials = new NetworkCredential(user, pass) };
            ProxyResultType result = CheckAuthenticationForProxy(new Uri("https://cloudvault.example"), null, proxy);

            switch (result)
            {
                case ProxyResultType.AuthenticationSuccessful:
                    return true;
                case ProxyResultType.AuthenticationFailed:
                    return false;
                case ProxyResultType.UnknownError:
                    return true;
            }

            return true;
        }
    }
}

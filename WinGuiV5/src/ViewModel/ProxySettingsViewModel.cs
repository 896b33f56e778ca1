/*
 * Backs a proxy settings dialog: navigation hands it saved proxy settings, and it exposes bindable
 * state for the proxy mode (none, autodetect, manual), server type, host, port and credentials.
 * Each setter returns early on an unchanged value, then raises change notifications for itself and
 * for the computed properties that read it, such as SetProxyButtonEnabled,
 * ProxyServerAddressEnabled and AuthenticationDisabled. Saved values appear only after
 * OnNavigatedToAsync receives a ProxySettingsViewModelNavigationParameter; until then the
 * constructor defaults hold.
 */
using System;
using System.Globalization;
using System.Security;
using System.Threading.Tasks;
using WinGuiV5.Utilities.Timed;
using ProxyServerType = WinGuiV5.Utilities.Timed.ProxyType;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public class ProxySettingsViewModel : ViewModelBase
    {
        IDialogService dialogService;
        /// <summary>
        /// When true, this blocks SetProxyButtonEnabled, but only through the manual branch of that
        /// check; Initialize resets it to false.
        /// </summary>
        bool settingProxy;
        bool isModeSettable;
        bool autodetectingProxy;
        ProxyServerType proxyType;
        bool authenticationRequired;
        string proxyUserName;
        string proxyHost;
        ushort proxyPort;
        bool noProxySelected;
        bool autodetectProxySelected;
        SecureString proxyPassword;

        /// <summary>
        /// The user name starts as an empty string and the password as an empty SecureString, so
        /// bindings never read null for them; ProxyHost stays null until Initialize, and
        /// SetProxyButtonEnabled treats that as empty.
        /// </summary>
        public ProxySettingsViewModel(IDialogService dialogService)
        {
            DialogService = dialogService;
            proxyUserName = "";
            ProxyPassword = new SecureString();
        }

        public override Task OnNavigatedToAsync(object parameter)
        {
            // Any other parameter, null included, leaves the state untouched and completes at
            // once.
            if (!(parameter is ProxySettingsViewModelNavigationParameter navParam))
            {
                return ViewModelBase.CompletedTask;
            }
            Initialize(navParam.Settings, navParam.IsFromSettings);
            return ViewModelBase.CompletedTask;
        }

        #region Properties

        public IDialogService DialogService
        {
            get => dialogService;
            set
            {
                if (Equals(dialogService, value))
                {
                    return;
                }
                dialogService = value;
                NotifyPropertyChanged();
            }
        }


        public bool SetProxyButtonEnabled
        {
            get
            {
                // Because && binds tighter than ||, the type, host, port and SettingProxy checks
                // only guard the manual case. For example, NoProxySelected enables the button even
                // while SettingProxy is true. With neither flag set, a non-None type, host "proxy"
                // and port 8080 give true, while port 0 gives false.
                return NoProxySelected ||
                    AutodetectProxySelected ||
                    ProxyType != ProxyServerType.None &&
                    !string.IsNullOrEmpty(ProxyHost) &&
                    ProxyPort > 0 &&
                    !SettingProxy;
            }
        }

        public bool ProxyServerAddressEnabled => ProxyType != ProxyServerType.None;

        public bool SettingProxy
        {
            get => settingProxy;
            set
            {
                if (settingProxy == value)
                {
                    return;
                }
                settingProxy = value;
                // The computed property is notified together with this one because its getter
                // reads SettingProxy.
                NotifyPropertyChanged(nameof(SetProxyButtonEnabled));
                NotifyPropertyChanged();
            }
        }

        public bool IsModeSettable
        {
            get => isModeSettable;
            set
            {
                if (isModeSettable == value)
                {
                    return;
                }
                isModeSettable = value;
                NotifyPropertyChanged();
            }
        }

        public bool AutodetectingProxy
        {
            get => autodetectingProxy;
            set
            {
                if (autodetectingProxy == value)
                {
                    return;
                }
                autodetectingProxy = value;
                NotifyPropertyChanged();
            }
        }

        public ProxyServerType ProxyType
        {
            get => proxyType;
            set
            {
                if (proxyType == value)
                {
                    return;
                }
                proxyType = value;
                NotifyPropertyChanged(nameof(SetProxyButtonEnabled));
                NotifyPropertyChanged(nameof(ProxyServerAddressEnabled));
                NotifyPropertyChanged(nameof(AuthenticationDisabled));
                NotifyPropertyChanged();
                // This writes the field instead of the property, so AuthenticationRequired raises
                // no notification here and ProxyUserName is not cleared.
                if (AuthenticationDisabled)
                {
                    authenticationRequired = false;
                }
            }
        }

        public bool AuthenticationRequired
        {
            get => authenticationRequired;
            set
            {
                if (authenticationRequired == value)
                {
                    return;
                }
                authenticationRequired = value;
                NotifyPropertyChanged();
                // Turning authentication off clears the user name; ProxyPassword is left as it is.
                if (!value)
                {
                    ProxyUserName = "";
                }
            }
        }

        public string ProxyUserName
        {
            get => proxyUserName;
            set
            {
                if (string.Equals(proxyUserName, value, StringComparison.Ordinal))
                {
                    return;
                }
                proxyUserName = value;
                NotifyPropertyChanged();
            }
        }

        public string ProxyHost
        {
            get => proxyHost;
            set
            {
                if (string.Equals(proxyHost, value, StringComparison.Ordinal))
                {
                    return;
                }
                proxyHost = value;
                NotifyPropertyChanged(nameof(SetProxyButtonEnabled));
                NotifyPropertyChanged();
            }
        }

        public ushort ProxyPort
        {
            get => proxyPort;
            set
            {
                if (proxyPort == value)
                {
                    return;
                }
                proxyPort = value;
                NotifyPropertyChanged(nameof(SetProxyButtonEnabled));
                NotifyPropertyChanged(nameof(ProxyPortString));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Along with None, the two SOCKS4 variants count as types without authentication.
        /// </summary>
        public bool AuthenticationDisabled => ProxyType == ProxyServerType.None || ProxyType == ProxyServerType.Socks4 || ProxyType == ProxyServerType.Socks4a;

        public bool NoProxySelected
        {
            get => noProxySelected;
            set
            {
                if (noProxySelected == value)
                {
                    return;
                }
                noProxySelected = value;
                NotifyPropertyChanged(nameof(SetProxyButtonEnabled));
                NotifyPropertyChanged();
            }
        }

        public bool AutodetectProxySelected
        {
            get => autodetectProxySelected;
            set
            {
                if (autodetectProxySelected == value)
                {
                    return;
                }
                autodetectProxySelected = value;
                NotifyPropertyChanged(nameof(SetProxyButtonEnabled));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// No SetProxyButtonEnabled notification is needed here because that getter never reads
        /// this flag; the manual case is whatever remains when the other two flags are false.
        /// </summary>
        public bool ManualProxySelected
        {
            get => manualProxySelected;
            set
            {
                if (manualProxySelected == value)
                {
                    return;
                }
                manualProxySelected = value;
                NotifyPropertyChanged();
            }
        }

        public SecureString ProxyPassword
        {
            get => proxyPassword;
            set
            {
                if (Equals(proxyPassword, value))
                {
                    return;
                }
                proxyPassword = value;
                NotifyPropertyChanged();
            }
        }

        public string ProxyPortString
        {
            get
            {
                // Port 0 stands for "unset" and shows as an empty box.
                return ProxyPort != 0 ? ProxyPort.ToString(CultureInfo.InvariantCulture) : "";
            }
            set
            {
                if (string.Equals(ProxyPortString, value, StringComparison.Ordinal))
                {
                    return;
                }
                // Empty, non-numeric, negative or over-65535 text becomes 0; for example "8080"
                // gives 8080 and "70000" gives 0, which then displays as "".
                ProxyPort = ushort.TryParse(value, out ushort port) ? port : (ushort)0;
                // This is needed when ProxyPort does not change. Typing "abc" while the port is
                // already 0 makes the ProxyPort setter return early without notifying, so only
                // this line makes the box re-read and show "".
                NotifyPropertyChanged(nameof(ProxyPortString));
            }
        }

        #endregion

        /// <summary>
        /// Resets the busy flags, derives the mode flags, then copies the saved server details.
        /// When isFromSettings is true, the mode is forced to manual and cannot be changed.
        /// </summary>
        void Initialize(ProxySettingsData conf, bool isFromSettings = false)
        {
            SettingProxy = false;
            AutodetectingProxy = false;
            IsModeSettable = !isFromSettings;
            // Opened from the login or the tray, the saved mode is shown (no saved settings read as
            // autodetection); from the settings the dialog is for the manual proxy.
            var mode = isFromSettings ? ProxySettingTypes.Manual : conf?.ProxySetting ?? ProxySettingTypes.Autodetect;
            NoProxySelected = mode == ProxySettingTypes.None;
            AutodetectProxySelected = mode == ProxySettingTypes.Autodetect;
            ManualProxySelected = mode == ProxySettingTypes.Manual;
            // With null settings only the flags change; type, host, port and user name keep their
            // previous values.
            if (conf != null)
            {
                // ProxyType is applied before AuthenticationRequired because the ProxyType setter
                // may clear the authentication field; the saved flag is therefore written last and
                // wins.
                ProxyType = conf.ProxyType;
                AuthenticationRequired = conf.IsCustomPasswordProtected;
                ProxyHost = conf.ProxyHost;
                ProxyPort = (ushort)conf.ProxyPort;
                // Any exception while reading stored credentials is swallowed, so the dialog still
                // shows the saved host and port, and ProxyUserName keeps whatever value it had.
                try
                {
                    if (conf.IsCustomPasswordProtected)
                    {
                        SecureStoreData proxyCredsData = ContextEnvironment.GetProxyCredentialsData();
                        if (proxyCredsData != null)
                        {
                            // The stored UserEmail becomes the displayed user name; the stored
                            // password is not loaded into ProxyPassword here.
                            ProxyUserName = proxyCredsData.UserEmail;
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Starts true; Initialize sets it from the saved mode.
        /// </summary>
        bool manualProxySelected = true;
    }
}

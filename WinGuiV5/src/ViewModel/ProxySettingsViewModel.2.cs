/*
 * Holds the state of a proxy settings form for data binding: the chosen mode (none, autodetect or
 * manual), the proxy type, host, port, and an optional user name and password. Each setter returns
 * early when the value is unchanged. Otherwise it stores the value and raises change notifications
 * for itself and for derived properties such as SetProxyButtonEnabled, so bound controls
 * re-evaluate. Setters for the connection details also call ReportProxySettingsChange. Initialize
 * loads a saved ProxySettingsData and, when it is password protected, reads the stored user name
 * through ContextEnvironment.
 */
using System;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Security;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Timed;

namespace WinGuiV5.ViewModel
{
    public class ProxySettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// Manual mode starts selected, and the other two mode flags start false.
        /// </summary>
        private bool _manualProxySelected = true;
        private bool _noProxySelected;
        private bool _autodetectProxySelected;

        public bool SetProxyButtonEnabled
        {
            get
            {
                // Enabled at once when no proxy or autodetect is chosen. Otherwise it needs a type
                // other than NoProxy, a non-empty host, a non-zero port and no set in progress.
                // For example, a manual entry with a host and port 8080 enables it, while port 0
                // or an empty host disables it.
                return NoProxySelected || AutodetectProxySelected || (ProxyType != ProxyType.NoProxy && !string.IsNullOrEmpty(ProxyHost) && ProxyPort > 0 && !SettingProxy);
            }
        }

        public bool ProxyServerAddressEnabled
        {
            get { return ProxyType != ProxyType.NoProxy; }
        }


        private bool _settingProxy;
        public bool SettingProxy
        {
            get { return _settingProxy; }
            // SetProxyButtonEnabled is notified too, because the manual branch of that property
            // reads this flag.
            set { if (_settingProxy == value) return; _settingProxy = value; NotifyPropertyChanged(() => SetProxyButtonEnabled); NotifyPropertyChanged(() => SettingProxy); }
        }

        private bool _autodetectingProxy;
        public bool AutodetectingProxy
        {
            get { return _autodetectingProxy; }
            set { if (_autodetectingProxy == value) return; _autodetectingProxy = value; NotifyPropertyChanged(() => AutodetectingProxy); }
        }

        private ProxyType _proxyType;

        public ProxyType ProxyType
        {
            get { return _proxyType; }
            set
            {
                if (_proxyType == value) return;
                _proxyType = value;
                NotifyPropertyChanged(() => SetProxyButtonEnabled);
                NotifyPropertyChanged(() => ProxyServerAddressEnabled);
                NotifyPropertyChanged(() => AuthenticationDisabled);
                NotifyPropertyChanged(() => ProxyType);
                // After the notifications, a type without authentication (NoProxy, Socks4,
                // Socks4a) writes the backing field directly. The AuthenticationRequired setter
                // and its user name clearing are therefore not run from here.
                if(AuthenticationDisabled)
                    _authenticationRequired = false;
                ReportProxySettingsChange();

            }
        }

        private bool _authenticationRequired;
        public bool AuthenticationRequired
        {
            get
            {

                return _authenticationRequired;
            }
            set
            {
                if (_authenticationRequired == value) return;
                _authenticationRequired = value;
                NotifyPropertyChanged(() => AuthenticationRequired);
                // Turning authentication off empties the user name through ProxyUserName, which
                // raises that property's own notification.
                if (!value)
                {
                    ProxyUserName = "";
                }
                ReportProxySettingsChange();
            }
        }

        private string _proxyUserName;
        public string ProxyUserName
        {
            get { return _proxyUserName; }
            set { if (string.Equals(_proxyUserName, value, StringComparison.Ordinal)) return; _proxyUserName = value; NotifyPropertyChanged(() => ProxyUserName); ReportProxySettingsChange(); }
        }

        private string _proxyHost;
        public string ProxyHost
        {
            get
            {

                return _proxyHost;
            }
            set
            {
                if (string.Equals(_proxyHost, value, StringComparison.Ordinal)) return;
                _proxyHost = value;
                NotifyPropertyChanged(() => SetProxyButtonEnabled);
                NotifyPropertyChanged(() => ProxyHost);
                ReportProxySettingsChange();
            }
        }

        private ushort _proxyPort;
        public ushort ProxyPort
        {
            get
            {

                return _proxyPort;
            }
            set
            {
                if (_proxyPort == value) return;
                _proxyPort = value;
                NotifyPropertyChanged(() => SetProxyButtonEnabled);
                // The text form is notified as well, since ProxyPort_string is computed from this
                // value.
                NotifyPropertyChanged(()=> ProxyPort_string);
                NotifyPropertyChanged(()=> ProxyPort);
                ReportProxySettingsChange();
            }
        }
 
        public bool AuthenticationDisabled
        {
            get
            {
                return (ProxyType == ProxyType.NoProxy || ProxyType == ProxyType.Socks4 || ProxyType == ProxyType.Socks4a);
            }
        }

        public bool NoProxySelected
        {
            get { return _noProxySelected; }
            set
            {
                if (_noProxySelected == value) return;
                _noProxySelected = value;
                NotifyPropertyChanged(() => SetProxyButtonEnabled);
                NotifyPropertyChanged(() => NoProxySelected);
            }
        }

        public bool AutodetectProxySelected
        {
            get { return _autodetectProxySelected; }
            set
            {
                if (_autodetectProxySelected == value) return;
                _autodetectProxySelected = value;
                NotifyPropertyChanged(() => SetProxyButtonEnabled);
                NotifyPropertyChanged(() => AutodetectProxySelected);
            }
        }


        public bool ManualProxySelected
        {
            get { return _manualProxySelected; }
            set
            {
                if (_manualProxySelected == value) return;
                _manualProxySelected = value;
                NotifyPropertyChanged(() => ManualProxySelected);
            }
        }

        public ProxySettingsViewModel()
        {
            _proxyUserName = "";
            // The password starts as an empty SecureString rather than null.
            ProxyPassword = new SecureString();
        }

        private SecureString _proxyPassword;
        public SecureString ProxyPassword
        {
            get { return _proxyPassword; }
            set
            {
                // Equals here is the object comparison, so assigning the current instance again
                // raises no notification.
                if (Equals(_proxyPassword, value)) return;
                _proxyPassword = value;
                NotifyPropertyChanged(() => ProxyPassword);
            }
        }

        internal void ReportProxySettingsChange()
        {
            
        }

        public string ProxyPort_string
        {
            // Zero maps to an empty string, so an unset port shows as a blank box. Other values
            // use invariant-culture digits, so 8080 gives "8080".
            get { return ProxyPort != 0 ? ProxyPort.ToString(CultureInfo.InvariantCulture) : ""; }
            set
            { 
                if (string.Equals(ProxyPort_string,value,StringComparison.Ordinal))
                        return;
                ushort p;
                // Text that is not a valid ushort, such as "abc" or "70000", stores 0. The getter
                // then returns "", and the notification below makes the view replace the typed
                // text with a blank.
                ProxyPort = ushort.TryParse(value, out p) ? p : (ushort)0;
                NotifyPropertyChanged(()=>ProxyPort_string);
            }
        }

        internal void Initialize(ProxySettingsData conf)
        {
            // Both progress flags are reset before loading, so the form starts idle.
            SettingProxy = false;
            AutodetectingProxy = false;
            if (conf != null)
            {
                // ProxyType is assigned before AuthenticationRequired because its setter can clear
                // the authentication flag. With a Socks4 type in the reverse order, a loaded true
                // flag would be reset to false.
                ProxyType = conf.ProxyType;
                AuthenticationRequired = conf.IsCustomPasswordProtected;
                ProxyHost = conf.ProxyHost;
                ProxyPort = (ushort) conf.ProxyPort;
                if (conf.IsCustomPasswordProtected)
                {
                    try
                    {
                        // The user name comes from the stored credentials, not from conf, and a
                        // null result leaves the current name in place.
                        SecureStoreData data = ContextEnvironment.GetProxyCredentialsData();
                        if(data != null)
                        {
                            ProxyUserName = data.UserEmail;
                        }
                    }
                    catch { }
                }
            }
        }
    }
}

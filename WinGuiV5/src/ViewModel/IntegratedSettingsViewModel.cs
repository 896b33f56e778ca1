/*
 * Holds the state of the settings page: account, language, start with Windows, proxy, bandwidth
 * limits, updates and log sending, mostly as notifying properties the page binds to.
 * InitializeSettingsViewModel stores the language callback and the refresh action, reads the
 * autostart state from the current user's Run registry key and builds the language list. Picking
 * another language in that list then runs SetLanguageAsync through the property-change hook set up
 * in the constructor. Bandwidth values are checked against their minimums before
 * SaveBandwidthAsync hands them to SetBandwidthCommand. ClearAll releases the user objects,
 * callbacks and event subscribers when the page goes away.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Google.Protobuf.Collections;
using Microsoft.Win32;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.Error.Types;
using WinGuiV5.Model.Commands;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Timed;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// View model of the settings page (IntegratedSettingsWindow, EdxTabView). IntegratedSettingsModel
    /// creates it, assigns its commands and fills proxy, bandwidth and update state.
    /// </summary>
    public class IntegratedSettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// Registry path of the programs the current user starts at sign-in; RunValueName is the
        /// value this class writes, reads and deletes there.
        /// </summary>
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private const string RunValueName = "Zenlavo";

        /// <summary>
        /// Null until InitializeSettingsViewModel runs and again after ClearAll; while it is null,
        /// SetLanguageAsync treats a language change as successful.
        /// </summary>
        private Func<SelectableLanguage, Task<ErrorCode>> _setLanguage;
        private Action _updateEverything;
        /// <summary>
        /// True while InitLanguages sets SelectedLanguage itself, so that filling the list does not
        /// count as the user's choice.
        /// </summary>
        private bool _blockLanguageChange;

        private string _userName;
        private string _userEmail;
        private bool _autologinEnabled;
        private bool _isAutoStartEnabled;
        private ObservableCollection<ZenlavoLanguage> _availableLanguages;
        private ZenlavoLanguage _selectedLanguage;

        private bool _noProxySelected;
        private bool _autodetectProxySelected;
        private bool _manualProxySelected;
        private string _proxyHost;
        private ushort _proxyPort;
        private ProxyType _proxyType;
        private bool _authenticationRequired;

        private bool _bandwidthSettingsLoaded;
        private int _downloadLimit;
        private int _uploadLimit;
        private bool _downloadLimitSet;
        private bool _uploadLimitSet;
        private bool _noDownloadLimit;
        private bool _noUploadLimit;
        private bool _isLimitScheduler;
        private int[,] _limitSettings;
        private int _minimumDownloadLimit;
        private int _minimumUploadLimit;
        private ulong _previousOrDefaultDownloadLimit;
        private ulong _previousOrDefaultUploadLimit;

        private bool _hasNewUpdate;
        private bool _updateCheckingInProgress;
        private bool _updateInProgress;
        private string _versionStatus;
        private bool _sendingLogs;
        private bool _sendAnonymousLogsEnabled;
        private bool _isCollectingLogsInProgress;
        private bool _isTracing;
        private bool _enableZenlavoDriveThumbnails;

        public IntegratedSettingsViewModel(bool isZenlavoZenlavoUser)
        {
            IsZenlavoZenlavoUser = isZenlavoZenlavoUser;

            // A language picked in the list is applied through the callback the model handed to
            // InitializeSettingsViewModel and saved as the UI language.
            this.OnDangerousPropertyChanged(x => x.SelectedLanguage, () =>
            {
                // A null selection, or one made by InitLanguages, returns here; any other change
                // starts SetLanguageAsync without waiting for it.
                if (_blockLanguageChange || SelectedLanguage == null)
                {
                    return;
                }

                TaskUtilities.FireAndForgetQuietAsync(SetLanguageAsync(SelectedLanguage.Language));
            });
        }

        /// <summary>
        /// Raised with the core's scheduler intervals, so the window's table can show them.
        /// </summary>
        public event Action<RepeatedField<BandwidthSettings.Types.LimitedInterval>> BandwidthSchedulerLimitsUpdated;

        public bool IsZenlavoZenlavoUser { get; }

        /// <summary>
        /// Set by the window; moves its language box to FindSelectedLanguageIndex.
        /// </summary>
        public Action DrotSetLanguage { get; set; }

        public GlobalData GlobalSpecificData { get; private set; }

        public UserSpecificObjects CurrentUser { get; private set; }

        public ZenlavoOsManager OsManager { get; private set; }

        public ICommand ChangePasswordCommand { get; set; }
        public ICommand CheckForUpdatesCommand { get; set; }
        public ICommand CollectLogsForSupportCommand { get; set; }
        public ICommand EmptyAllTrashesCommand { get; set; }
        public ICommand InstallOutlookPluginCommand { get; set; }
        public ICommand RemoveOutlookPluginCommand { get; set; }
        public ICommand LogoutCommand { get; set; }
        public ICommand OpenEulaCommand { get; set; }
        public ICommand OpenPrivacyPolicyCommand { get; set; }
        public ICommand ReportIssueCommand { get; set; }
        public ICommand SendLogsCommand { get; set; }
        public ICommand SetBandwidthCommand { get; set; }
        public ICommand TracingCommand { get; set; }
        public ICommand UpdateNowCommand { get; set; }

        public string UserName { get => _userName; set => SetField(ref _userName, value); }
        public string UserEmail { get => _userEmail; set => SetField(ref _userEmail, value); }
        public bool AutologinEnabled { get => _autologinEnabled; set => SetField(ref _autologinEnabled, value); }

        /// <summary>
        /// Start with Windows: writes or removes the Run entry of this user.
        /// </summary>
        public bool IsAutoStartEnabled
        {
            get => _isAutoStartEnabled;
            set
            {
                // SetField returns false when the value is unchanged, so the registry is written
                // or cleared only on a real change.
                if (!SetField(ref _isAutoStartEnabled, value)) return;
                if (value)
                {
                    // Location is the file path of the running assembly, which becomes the quoted
                    // command of the Run entry.
                    SetAutoStart(System.Reflection.Assembly.GetExecutingAssembly().Location);
                }
                else
                {
                    RemoveAutoStart();
                }
            }
        }

        public ObservableCollection<ZenlavoLanguage> AvailableLanguages { get => _availableLanguages; set => SetField(ref _availableLanguages, value); }
        public ZenlavoLanguage SelectedLanguage { get => _selectedLanguage; set => SetField(ref _selectedLanguage, value); }

        public bool NoProxySelected { get => _noProxySelected; set => SetField(ref _noProxySelected, value); }
        public bool AutodetectProxySelected { get => _autodetectProxySelected; set => SetField(ref _autodetectProxySelected, value); }
        public bool ManualProxySelected { get => _manualProxySelected; set => SetField(ref _manualProxySelected, value); }
        public string ProxyHost { get => _proxyHost; set => SetField(ref _proxyHost, value); }
        public ushort ProxyPort { get => _proxyPort; set => SetField(ref _proxyPort, value); }
        public ProxyType ProxyType { get => _proxyType; set => SetField(ref _proxyType, value); }
        public bool AuthenticationRequired { get => _authenticationRequired; set => SetField(ref _authenticationRequired, value); }

        public bool BandwidthSettingsLoaded { get => _bandwidthSettingsLoaded; set => SetField(ref _bandwidthSettingsLoaded, value); }

        public int DownloadLimit
        {
            get => _downloadLimit;
            // Validity depends on both the limit and its minimum, so a change of either one
            // announces IsDownloadLimitValid.
            set { if (SetField(ref _downloadLimit, value)) NotifyPropertyChanged(nameof(IsDownloadLimitValid)); }
        }

        public int UploadLimit
        {
            get => _uploadLimit;
            set { if (SetField(ref _uploadLimit, value)) NotifyPropertyChanged(nameof(IsUploadLimitValid)); }
        }

        public bool DownloadLimitSet
        {
            get => _downloadLimitSet;
            // LimitSet is computed from both flags and has no setter, so each flag announces it
            // when it changes.
            set { if (SetField(ref _downloadLimitSet, value)) NotifyPropertyChanged(nameof(LimitSet)); }
        }

        public bool UploadLimitSet
        {
            get => _uploadLimitSet;
            set { if (SetField(ref _uploadLimitSet, value)) NotifyPropertyChanged(nameof(LimitSet)); }
        }

        public bool NoDownloadLimit { get => _noDownloadLimit; set => SetField(ref _noDownloadLimit, value); }
        public bool NoUploadLimit { get => _noUploadLimit; set => SetField(ref _noUploadLimit, value); }

        /// <summary>
        /// True while either direction is limited.
        /// </summary>
        public bool LimitSet => DownloadLimitSet || UploadLimitSet;

        public bool IsLimitScheduler { get => _isLimitScheduler; set => SetField(ref _isLimitScheduler, value); }

        /// <summary>
        /// Scheduler grid from the window's table: 7 day rows by 24 hour columns, 1 = limited.
        /// </summary>
        public int[,] LimitSettings { get => _limitSettings; set => SetField(ref _limitSettings, value); }

        public int MinimumDownloadLimit
        {
            get => _minimumDownloadLimit;
            // A new minimum can make an unchanged limit valid or invalid, hence the extra
            // notification.
            set { if (SetField(ref _minimumDownloadLimit, value)) NotifyPropertyChanged(nameof(IsDownloadLimitValid)); }
        }

        public int MinimumUploadLimit
        {
            get => _minimumUploadLimit;
            set { if (SetField(ref _minimumUploadLimit, value)) NotifyPropertyChanged(nameof(IsUploadLimitValid)); }
        }

        public ulong PreviousOrDefaultDownloadLimit { get => _previousOrDefaultDownloadLimit; set => SetField(ref _previousOrDefaultDownloadLimit, value); }
        public ulong PreviousOrDefaultUploadLimit { get => _previousOrDefaultUploadLimit; set => SetField(ref _previousOrDefaultUploadLimit, value); }

        /// <summary>
        /// A limit is valid when it is positive and not below the core's minimum.
        /// </summary>
        public bool IsDownloadLimitValid => DownloadLimit > 0 && DownloadLimit >= MinimumDownloadLimit;

        public bool IsUploadLimitValid => UploadLimit > 0 && UploadLimit >= MinimumUploadLimit;

        public bool HasNewUpdate { get => _hasNewUpdate; set => SetField(ref _hasNewUpdate, value); }
        public bool UpdateCheckingInProgress { get => _updateCheckingInProgress; set => SetField(ref _updateCheckingInProgress, value); }
        public bool UpdateInProgress { get => _updateInProgress; set => SetField(ref _updateInProgress, value); }
        public string VersionStatus { get => _versionStatus; set => SetField(ref _versionStatus, value); }
        public bool SendingLogs { get => _sendingLogs; set => SetField(ref _sendingLogs, value); }
        public bool SendAnonymousLogsEnabled { get => _sendAnonymousLogsEnabled; set => SetField(ref _sendAnonymousLogsEnabled, value); }
        public bool IsCollectingLogsInProgress { get => _isCollectingLogsInProgress; set => SetField(ref _isCollectingLogsInProgress, value); }
        public bool IsTracing { get => _isTracing; set => SetField(ref _isTracing, value); }
        public bool EnableZenlavoDriveThumbnails { get => _enableZenlavoDriveThumbnails; set => SetField(ref _enableZenlavoDriveThumbnails, value); }

        /// <summary>
        /// Fills the page from the signed-in user. setLanguage applies a picked language and
        /// returns the core's answer; updateEverything refreshes the main window after a language
        /// switch. option1 and option2 are passed false by the settings model and not read.
        /// </summary>
        public void InitializeSettingsViewModel(GlobalData globalSpecificData, UserSpecificObjects currentUser, string name, string email,
                                                bool autologinEnabled, ZenlavoOsManager osManager, UserspaceState userspaceState,
                                                Func<SelectableLanguage, Task<ErrorCode>> setLanguage, bool option1, bool option2, Action updateEverything)
        {
            GlobalSpecificData = globalSpecificData;
            CurrentUser = currentUser;
            UserName = name;
            UserEmail = email;
            AutologinEnabled = autologinEnabled;
            OsManager = osManager;
            _setLanguage = setLanguage;
            _updateEverything = updateEverything;

            // The field is set directly instead of through IsAutoStartEnabled, whose setter would
            // write the registry again; the page still gets a change notification.
            _isAutoStartEnabled = IsAutoStartSet();
            NotifyPropertyChanged(nameof(IsAutoStartEnabled));
            // The page shows the inverse of the stored DisableLogSending setting.
            SendAnonymousLogsEnabled = !Properties.Settings.Default.DisableLogSending;

            // The list is built after the callbacks are stored, but its own initial selection is
            // blocked from reaching them.
            InitLanguages();
            UpdateInformation(userspaceState);
        }

        /// <summary>
        /// Takes over the user's name and e-mail from a new userspace state.
        /// </summary>
        public void UpdateInformation(UserspaceState userspaceState)
        {
            // A null state leaves the fields as they are.
            if (userspaceState == null)
            {
                return;
            }

            // The e-mail is assigned through the GUI dispatcher, so a state delivered off the UI
            // thread still updates the bound field there.
            DispatcherExtensions.RunOnGui(() =>
            {
                UserEmail = userspaceState.Email;
            });
        }

        public void SetBandwidthLimitSchedulerValues(RepeatedField<BandwidthSettings.Types.LimitedInterval> intervals)
        {
            // The event is raised through the GUI dispatcher, so handlers that fill the window's
            // table run on the UI thread.
            DispatcherExtensions.RunOnGui(() => BandwidthSchedulerLimitsUpdated?.Invoke(intervals));
        }

        /// <summary>
        /// Saves the bandwidth settings through SetBandwidthCommand. Unless force is set, nothing
        /// is saved while a set limit is below its minimum.
        /// </summary>
        public async Task SaveBandwidthAsync(bool force)
        {
            // Example: with DownloadLimitSet true, DownloadLimit 50 and MinimumDownloadLimit 100,
            // IsDownloadLimitValid is false and nothing is saved. A limit of 0 is invalid even
            // with a minimum of 0, and a direction whose limit is not set is not checked.
            if (!force && ((DownloadLimitSet && !IsDownloadLimitValid) || (UploadLimitSet && !IsUploadLimitValid)))
            {
                return;
            }

            // An async command is awaited, so the caller resumes after the save; any other command
            // runs synchronously, and a null command does nothing.
            if (SetBandwidthCommand is IAsyncCommand asyncCommand)
            {
                await asyncCommand.ExecuteAsync(null);
            }
            else
            {
                SetBandwidthCommand?.Execute(null);
            }
        }

        /// <summary>
        /// The proxy fields go back to no proxy; selectAutodetect also selects autodetection.
        /// </summary>
        public void ResetProxyOnViewModel(bool selectAutodetect)
        {
            ProxyHost = string.Empty;
            ProxyPort = 0;
            // default(ProxyType) is the enum's zero value.
            ProxyType = default(ProxyType);
            AuthenticationRequired = false;
            // Without selectAutodetect, the three radio flags keep their values and only the
            // fields are emptied.
            if (selectAutodetect)
            {
                NoProxySelected = false;
                AutodetectProxySelected = true;
                ManualProxySelected = false;
            }
        }

        /// <summary>
        /// Click on the drive's "issues detected" line of the page: opens the drive troubleshooting guide.
        /// </summary>
        public void IssuesDetectedClick()
        {
            CommonUtils.NavigateToWebsite(Consts.ZenlavoDriveIssuesDetectedLink);
        }

        /// <summary>
        /// Click on the "resolve now" link of the same line: runs the drive's admin tools, which mend what the checks found.
        /// </summary>
        public void IssuesDetectedResolveNowClick()
        {
            WebDavUiHandler.TryToResolveIssues();
        }

        public int FindSelectedLanguageIndex()
        {
            // IndexOf also gives -1 when the selection is not an element of the list.
            return AvailableLanguages == null || SelectedLanguage == null ? -1 : AvailableLanguages.IndexOf(SelectedLanguage);
        }

        /// <summary>
        /// Drops the user's objects and callbacks when the page goes away.
        /// </summary>
        public void ClearAll()
        {
            // Assigning null to the event inside its class drops every subscriber. With the
            // callbacks gone, a later language change counts as successful without calling the
            // model or refreshing the window.
            GlobalSpecificData = null;
            CurrentUser = null;
            OsManager = null;
            _setLanguage = null;
            _updateEverything = null;
            DrotSetLanguage = null;
            BandwidthSchedulerLimitsUpdated = null;
        }

        /// <summary>
        /// Starts the program at sign-in: the Run entry of this user points at the given exe.
        /// </summary>
        public static void SetAutoStart(string exePath)
        {
            // CreateSubKey opens the Run key or creates it when missing. The quotes keep a path
            // containing spaces, such as one under Program Files, together as a single command.
            using (var key = Registry.CurrentUser.CreateSubKey(RunKey))
            {
                key?.SetValue(RunValueName, "\"" + exePath + "\"");
            }

            // After the registry value is written, StartupEnabledSettings is called with the same
            // value name.
            StartupEnabledSettings.QuickStartupSet(RunValueName);
        }

        private static void RemoveAutoStart()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(RunKey, true))
            {
                // A missing Run key gives null and skips the deletion; the false argument makes
                // DeleteValue ignore a missing value instead of throwing.
                key?.DeleteValue(RunValueName, false);
            }
        }

        private static bool IsAutoStartSet()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(RunKey))
            {
                // The key is opened read-only, and a missing key or a missing value both read as
                // not set.
                return key?.GetValue(RunValueName) != null;
            }
        }

        private void InitLanguages()
        {
            _blockLanguageChange = true;
            // English is kept in a variable because it is also the fallback selection.
            var english = new ZenlavoLanguage { Language = SelectableLanguage.English, LanguageName = "English", NiceLanguageCode = "EN", UglyLanguageCode = "en-US", CountrySpecificLanguageName = "English" };
            AvailableLanguages = new ObservableCollection<ZenlavoLanguage>
            {
                english,
                new ZenlavoLanguage { Language = SelectableLanguage.German, LanguageName = "German", NiceLanguageCode = "DE", CountrySpecificLanguageName = "Deutsch", UglyLanguageCode = "de" },
                new ZenlavoLanguage { Language = SelectableLanguage.Spanish, LanguageName = "Spanish", NiceLanguageCode = "ES", CountrySpecificLanguageName = "Español", UglyLanguageCode = "es-ES" },
                new ZenlavoLanguage { Language = SelectableLanguage.French, LanguageName = "French", NiceLanguageCode = "FR", CountrySpecificLanguageName = "Français", UglyLanguageCode = "fr-FR" },
                new ZenlavoLanguage { Language = SelectableLanguage.Hungarian, LanguageName = "Hungarian", NiceLanguageCode = "HU", CountrySpecificLanguageName = "Magyar", UglyLanguageCode = "hu" }
            };
            // A saved language that is not among the five entries falls back to English.
            SelectedLanguage = AvailableLanguages.FirstOrDefault(x => x.Language == Properties.Settings.Default.Language) ?? english;
            // The block is lifted before DrotSetLanguage runs, so the window moves its box only
            // after the selection is final.
            _blockLanguageChange = false;
            // Null until the window assigns it; then only the bound SelectedLanguage changes.
            DrotSetLanguage?.Invoke();
        }

        /// <summary>
        /// The core's answer decides: on success the language is saved, switched and the main
        /// window refreshed; otherwise the list goes back to the saved language.
        /// </summary>
        private async Task SetLanguageAsync(SelectableLanguage language)
        {
            // With no callback, the change counts as a success.
            var result = _setLanguage == null ? ErrorCode.Success : await _setLanguage(language);
            if (result != ErrorCode.Success)
            {
                // Rebuilding the list resets the selection to the saved language, and the block in
                // InitLanguages keeps this reset from starting another SetLanguageAsync.
                DispatcherExtensions.RunOnGui(() => InitLanguages());
                return;
            }

            // The setting is written before the switch, so a later InitLanguages selects the new
            // language.
            Properties.Settings.Default.Language = language;
            CommonUtils.Backoff(() => Properties.Settings.Default.Save(), 5, 50);
            DispatcherExtensions.RunOnGui(() =>
            {
                App.Current.Global.LanguageHandler.SetLanguage(language);
                _updateEverything?.Invoke();
                // An empty property name tells WPF that every property changed, so all bindings of
                // the page reread their values after the language switch.
                NotifyPropertyChanged(string.Empty);
            });
        }
    }
}

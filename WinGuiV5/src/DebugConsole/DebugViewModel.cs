using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncCore.ManagedWrapper.Native;
using Zenlavo.AsyncCore.ManagedWrapper.Console;
using WinGuiV5.Enums;
using WinGuiV5.Exceptions;
using WinGuiV5.Model.Commands;
using WinGuiV5.Outlook;
using WinGuiV5.Services;
using WinGuiV5.Services.Communication;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CSharpExtensions;
using WinGuiV5.Utilities.WpfExtensions;
using WinGuiV5.ViewModel;
using MessageBox = System.Windows.MessageBox;
using ErrorCode = Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode;


namespace WinGuiV5.DebugConsole {
    public class DebugViewModel: ViewModelBase,
                                 IDebugViewModel {
        const string sideBarWidth = "400";

        /// <summary>
        /// Cap of 2000 used in two places. While the console is hidden, incoming engine messages
        /// trim _messages back to this count, oldest first. When IsAutoclearEnabled is on and
        /// MessageItems grows past this count, every list is cleared.
        /// </summary>
        const int Messagelimit = 2000;

        /// <summary>
        /// Position in _sendMessageHistory while browsing earlier commands; -1 means not browsing,
        /// and each send resets it to -1. Index 0 is the newest entry, because sends insert at the
        /// front.
        /// </summary>
        int _historyIndex = -1;
        /// <summary>
        /// Backing fields of the Show...Enabled filter properties. These start true, while
        /// showDebug and showSetRefreshRate start false. ModifyDisplaySelection writes them
        /// directly, and their setters rebuild the list through SetAndRedraw.
        /// </summary>
        bool showMetrics = true;
        bool showMemoryStats = true;
        bool showInfo = true;
        bool showNamedPipe = true;
        bool showCommon = true;
        bool showConsole = true;
        bool showErrors = true;
        TransferVisibility transferVisibilityState = TransferVisibility.OnlyFinished;

        private readonly ICoreService _coreService;
        private readonly IDialogService _dialogService;
        private readonly ILoginService _loginService;
        private readonly IDebugService _debugService;
        private readonly IOutlookService _outlookService;

        private readonly IOutlookInteropService _outlookInteropService;

        /// <summary>
        /// While false, engine messages go to _writeBuffer instead of _messages; the IsWriteEnabled
        /// setter flushes the buffer when writing is turned back on.
        /// </summary>
        bool isWriteEnabled = true;
        /// <summary>
        /// Engine messages received while writing is paused, in arrival order. Pipe messages and
        /// console echoes bypass it. ClearLogCommand and autoclear empty it as well.
        /// </summary>
        readonly List<DebugMessageViewModelBase> _writeBuffer = new List<DebugMessageViewModelBase>();
        string grep;
        bool showDebug;
        bool showSetRefreshRate;
        bool isTopMost;
        bool _isHideDetailsEnabled = true;

        /// <summary>
        /// Master log of every kept message in arrival order; MessageItems holds only the part of
        /// it that passes CanBeDisplayed. Writers go through TouchMessages, and RedrawList and
        /// ExportToFile lock _messagelock while they read it. The Task.Run path in SendMessageAsync
        /// adds to this list from a pool thread.
        /// </summary>
        readonly List<DebugMessageViewModelBase> _messages = new List<DebugMessageViewModelBase>();
        readonly object _messagelock = new object();
        /// <summary>
        /// Distinct, non-empty texts sent from the console, newest first. A repeated command is not
        /// moved to the front, so it keeps its old position.
        /// </summary>
        readonly List<string> _sendMessageHistory = new List<string>();

        /// <summary>
        /// Held in a field so that Dispose can remove the same delegate instance from the static
        /// CoreBase.MessageReceivedEvent; a freshly written lambda would not match it.
        /// </summary>
        MessageReceivedDelegate messageReceivedDelegate;

        ColorTheme _theme;
        /// <summary>
        /// Window driven by this view model. Theme, IsTopMost, the skins menu methods and
        /// SetCaretIndexToEnd dereference it, so View must be set before any of them runs.
        /// </summary>
        DebugView _view;
        ObservableCollection<DebugMessageViewModelBase> _messageItems;
        private readonly IAddinAvailabilityCheckService _addinAvailabilityCheckService;

        /// <summary>
        /// Collection bound to the message list. Subscribe attaches MessageItems_CollectionChanged
        /// to the collection present at that moment, so assigning a new collection here leaves
        /// autoclear and auto-scroll attached to the old one.
        /// </summary>
        public ObservableCollection<DebugMessageViewModelBase> MessageItems {
            get { return _messageItems; }
            set
            {
                if(object.Equals(_messageItems, value))
                {
                    return;
                }

                _messageItems = value;
                NotifyPropertyChanged(nameof(MessageItems));
            }
        }

        public ICommand BeforeClosingCommand {
            get { return _beforeClosingCommand; }
            set
            {
                if(object.Equals(_beforeClosingCommand, value))
                {
                    return;
                }

                _beforeClosingCommand = value;
                NotifyPropertyChanged(nameof(BeforeClosingCommand));
            }
        }

        public ICommand GetGlobalStateCommand {
            get { return _getGlobalStateCommand; }
            set
            {
                if(object.Equals(_getGlobalStateCommand, value))
                {
                    return;
                }

                _getGlobalStateCommand = value;
                NotifyPropertyChanged(nameof(GetGlobalStateCommand));
            }
        }

        public ICommand GetUserspaceStateCommand {
            get { return _getUserspaceStateCommand; }
            set
            {
                if(object.Equals(_getUserspaceStateCommand, value))
                {
                    return;
                }

                _getUserspaceStateCommand = value;
                NotifyPropertyChanged(nameof(GetUserspaceStateCommand));
            }
        }

        public ICommand GetTresorStatesCommand {
            get { return _getTresorStatesCommand; }
            set
            {
                if(object.Equals(_getTresorStatesCommand, value))
                {
                    return;
                }

                _getTresorStatesCommand = value;
                NotifyPropertyChanged(nameof(GetTresorStatesCommand));
            }
        }

        public ICommand GetLinkStatesCommand {
            get { return _getLinkStatesCommand; }
            set
            {
                if(object.Equals(_getLinkStatesCommand, value))
                {
                    return;
                }

                _getLinkStatesCommand = value;
                NotifyPropertyChanged(nameof(GetLinkStatesCommand));
            }
        }

        public ICommand ForceRefreshTestUserCommand {
            get { return _forceRefreshTestUserCommand; }
            set
            {
                if(object.Equals(_forceRefreshTestUserCommand, value))
                {
                    return;
                }

                _forceRefreshTestUserCommand = value;
                NotifyPropertyChanged(nameof(ForceRefreshTestUserCommand));
            }
        }

        public ICommand ForceRefreshNotificationCommand {
            get { return _forceRefreshNotificationCommand; }
            set
            {
                if(object.Equals(_forceRefreshNotificationCommand, value))
                {
                    return;
                }

                _forceRefreshNotificationCommand = value;
                NotifyPropertyChanged(nameof(ForceRefreshNotificationCommand));
            }
        }

        public ICommand CopySecurityCodeCommand {
            get { return _copySecurityCodeCommand; }
            set
            {
                if(Equals(_copySecurityCodeCommand, value))
                {
                    return;
                }

                _copySecurityCodeCommand = value;
                NotifyPropertyChanged(nameof(CopySecurityCodeCommand));
            }
        }

        public ICommand ClearLogCommand {
            get { return _clearLogCommand; }
            set
            {
                if(object.Equals(_clearLogCommand, value))
                {
                    return;
                }

                _clearLogCommand = value;
                NotifyPropertyChanged(nameof(ClearLogCommand));
            }
        }

        public ICommand StartTracingCommand {
            get { return _startTracingCommand; }
            set
            {
                if(object.Equals(_startTracingCommand, value))
                {
                    return;
                }

                _startTracingCommand = value;
                NotifyPropertyChanged(nameof(StartTracingCommand));
            }
        }

        public ICommand StopTracingCommand {
            get { return _stopTracingCommand; }
            set
            {
                if(object.Equals(_stopTracingCommand, value))
                {
                    return;
                }

                _stopTracingCommand = value;
                NotifyPropertyChanged(nameof(StopTracingCommand));
            }
        }

        public ICommand ValidateTestUserCommand {
            get { return _validateTestUserCommand; }
            private set
            {
                if(object.Equals(_validateTestUserCommand, value))
                {
                    return;
                }

                _validateTestUserCommand = value;
                NotifyPropertyChanged(nameof(ValidateTestUserCommand));
            }
        }

        public ICommand SetFeatureFlagCommand {
            get { return _setFeatureFlagCommand; }
            private set
            {
                if(object.Equals(_setFeatureFlagCommand, value))
                {
                    return;
                }

                _setFeatureFlagCommand = value;
                NotifyPropertyChanged(nameof(SetFeatureFlagCommand));
            }
        }

        public ICommand SendMessageCommand {
            get { return _sendMessageCommand; }
            set
            {
                if(object.Equals(_sendMessageCommand, value))
                {
                    return;
                }

                _sendMessageCommand = value;
                NotifyPropertyChanged(nameof(SendMessageCommand));
            }
        }

        public ICommand HistoryNavigateDownCommand {
            get { return _historyNavigateDownCommand; }
            set
            {
                if(object.Equals(_historyNavigateDownCommand, value))
                {
                    return;
                }

                _historyNavigateDownCommand = value;
                NotifyPropertyChanged(nameof(HistoryNavigateDownCommand));
            }
        }

        public ICommand HistoryNavigateUpCommand {
            get { return _historyNavigateUpCommand; }
            set
            {
                if(object.Equals(_historyNavigateUpCommand, value))
                {
                    return;
                }

                _historyNavigateUpCommand = value;
                NotifyPropertyChanged(nameof(HistoryNavigateUpCommand));
            }
        }

        public ICommand TroubleshootCommand {
            get { return _troubleshootCommand; }
            set
            {
                if(object.Equals(_troubleshootCommand, value))
                {
                    return;
                }

                _troubleshootCommand = value;
                NotifyPropertyChanged(nameof(TroubleshootCommand));
            }
        }

        public ICommand SendViaOutlookCommand {
            get { return _sendViaOutlookCommand; }
            set
            {
                if(object.Equals(_sendViaOutlookCommand, value))
                {
                    return;
                }

                _sendViaOutlookCommand = value;
                NotifyPropertyChanged(nameof(SendViaOutlookCommand));
            }
        }

        public ICommand CollectLogsCommand {
            get { return _collectLogsCommand; }
            set
            {
                if(object.Equals(_collectLogsCommand, value))
                {
                    return;
                }

                _collectLogsCommand = value;
                NotifyPropertyChanged(nameof(CollectLogsCommand));
            }
        }

        public ICommand ExportCommand {
            get { return _exportCommand; }
            set
            {
                if(object.Equals(_exportCommand, value))
                {
                    return;
                }

                _exportCommand = value;
                NotifyPropertyChanged(nameof(ExportCommand));
            }
        }

        public ICommand ResetWhatsNewCommand {
            get { return _resetWhatsNewCommand; }
            set
            {
                if (object.Equals(_resetWhatsNewCommand, value))
                {
                    return;
                }

                _resetWhatsNewCommand = value;
                NotifyPropertyChanged(nameof(ResetWhatsNewCommand));
            }
        }

        public ICommand CloseCommand {
            get { return _closeCommand; }
            set
            {
                if(object.Equals(_closeCommand, value))
                {
                    return;
                }

                _closeCommand = value;
                NotifyPropertyChanged(nameof(CloseCommand));
            }
        }

        public ICommand ImportSyncSettings {
            get { return _importSyncSettings; }
            set
            {
                if(object.Equals(_importSyncSettings, value))
                {
                    return;
                }

                _importSyncSettings = value;
                NotifyPropertyChanged(nameof(ImportSyncSettings));
            }
        }

        public ICommand ExportSyncSettings {
            get { return _exportSyncSettings; }
            set
            {
                if(object.Equals(_exportSyncSettings, value))
                {
                    return;
                }

                _exportSyncSettings = value;
                NotifyPropertyChanged(nameof(ExportSyncSettings));
            }
        }

        public ICommand TurnOnLadCommand {
            get { return _turnOnLadCommand; }
            set
            {
                if(object.Equals(_turnOnLadCommand, value))
                {
                    return;
                }

                _turnOnLadCommand = value;
                NotifyPropertyChanged(nameof(TurnOnLadCommand));
            }
        }

        public ICommand ResetSubfolderSettingsCommand {
            get { return _resetSubfolderSettingsCommand; }
            set
            {
                if(object.Equals(_resetSubfolderSettingsCommand, value))
                {
                    return;
                }

                _resetSubfolderSettingsCommand = value;
                NotifyPropertyChanged(nameof(ResetSubfolderSettingsCommand));
            }
        }

        public ICommand ToggleFilterMenuVisibilityCommand {
            get { return _toggleFilterMenuVisibilityCommand; }
            set
            {
                if(object.Equals(_toggleFilterMenuVisibilityCommand, value))
                {
                    return;
                }

                _toggleFilterMenuVisibilityCommand = value;
                NotifyPropertyChanged(nameof(ToggleFilterMenuVisibilityCommand));
            }
        }

        public ICommand ForceReadOnlyServerModeForUserCommand {
            get { return _forceReadOnlyServerModeForUserCommand; }
            set
            {
                if(object.Equals(_forceReadOnlyServerModeForUserCommand, value))
                {
                    return;
                }

                _forceReadOnlyServerModeForUserCommand = value;
                NotifyPropertyChanged(nameof(ForceReadOnlyServerModeForUserCommand));
            }
        }

        public ICommand ModifyDisplaySelectionCommand {
            get { return __modifyDisplaySelectionCommand; }
            set
            {
                if(object.Equals(__modifyDisplaySelectionCommand, value))
                {
                    return;
                }

                __modifyDisplaySelectionCommand = value;
                NotifyPropertyChanged(nameof(ModifyDisplaySelectionCommand));
            }
        }

        public ICommand CreateSurveyCommand {
            get { return _createSurveyCommand; }
            set
            {
                if(object.Equals(_createSurveyCommand, value))
                {
                    return;
                }

                _createSurveyCommand = value;
                NotifyPropertyChanged(nameof(CreateSurveyCommand));
            }
        }

        public ICommand EnableGamificationDismissCommand {
            get { return _enableGamificationDismissCommand; }
            set
            {
                if(object.Equals(_enableGamificationDismissCommand, value))
                {
                    return;
                }

                _enableGamificationDismissCommand = value;
                NotifyPropertyChanged(nameof(EnableGamificationDismissCommand));
            }
        }

        public ICommand OpenLottiePreviewCommand {
            get { return _openLottiePreviewCommand; }
            set
            {
                if(object.Equals(_openLottiePreviewCommand, value))
                {
                    return;
                }

                _openLottiePreviewCommand = value;
                NotifyPropertyChanged(nameof(OpenLottiePreviewCommand));
            }
        }

        public ColorTheme Theme {
            get { return _theme; }
            set
            {
                var theme = value;

                const string ThemesDir = "pack://application:,,,/DebugConsole/Styles";

                // Clears every merged dictionary of the view, then adds the theme file named by
                // GetDescription on the value, followed by DebugStyles.xaml. WPF searches merged
                // dictionaries starting from the last one added, so debug styles win over theme
                // keys with the same name.
                _view.Resources.MergedDictionaries.Clear();
                var template = new Uri(ThemesDir + "/" + theme.GetDescription());
                var debugSpecific = new Uri(ThemesDir + "/DebugStyles.xaml");
                _view.Resources.MergedDictionaries.Add(new ResourceDictionary {
                    Source = template
                });
                _view.Resources.MergedDictionaries.Add(new ResourceDictionary {
                    Source = debugSpecific
                });

                // Stores the value, rebuilds the message list and re-checks the matching skins
                // menu item. This setter has no equality guard, so assigning the current value
                // reloads the dictionaries; the View setter depends on that.
                SetAndRedraw(ref _theme, value);

                UpdateSkinsMenuItemIsCheckedStates();

                NotifyPropertyChanged(nameof(Theme));
            }
        }

        public DebugView View {
            get { return _view; }
            set
            {
                if(object.Equals(_view, value))
                {
                    return;
                }

                _view = value;
                NotifyPropertyChanged(nameof(View));

                // Because the Theme setter has no early return, assigning Theme to itself loads
                // the current theme's dictionaries into the newly set view.
                Theme = Theme;

                // Builds one menu item per ColorTheme name, then marks the current theme's item as
                // checked.
                SetupSkinsMenu();
                UpdateSkinsMenuItemIsCheckedStates();
            }
        }

        public bool IsHideDetailsEnabled {
            get { return _isHideDetailsEnabled; }
            set
            {
                if(_isHideDetailsEnabled == value)
                {
                    return;
                }

                _isHideDetailsEnabled = value;
                NotifyPropertyChanged(nameof(IsHideDetailsEnabled));
            }
        }

        public bool IsWriteEnabled {
            get { return isWriteEnabled; }
            set
            {
                if(isWriteEnabled == value)
                {
                    return;
                }

                isWriteEnabled = value;
                NotifyPropertyChanged(nameof(IsWriteEnabled));

                // Resuming writing appends everything buffered during the pause to _messages after
                // the existing entries, rebuilds MessageItems from it and empties the buffer.
                // Pausing only flips the flag, and rows already shown stay.
                if(isWriteEnabled)
                {
                    if(_writeBuffer.Count != 0)
                    {
                        TouchMessages(x => x.AddRange(_writeBuffer));

                        RedrawList();
                        _writeBuffer.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// The state lives on _debugService, not here, and the getter reads it back on every call.
        /// A change made elsewhere therefore appears on the next read, although this class raises
        /// no PropertyChanged for it.
        /// </summary>
        public bool IsTresorGenChooserAvailable {
            get { return _debugService.IsTresorGenChooserAvailable; }
            set
            {
                if(IsTresorGenChooserAvailable == value)
                {
                    return;
                }

                _debugService.IsTresorGenChooserAvailable = value;
                NotifyPropertyChanged(nameof(IsTresorGenChooserAvailable));
            }
        }
        bool _isAutoclearEnabled = false;

        public bool IsAutoclearEnabled {
            get { return _isAutoclearEnabled; }
            set
            {
                if(_isAutoclearEnabled == value)
                {
                    return;
                }

                _isAutoclearEnabled = value;
                NotifyPropertyChanged(nameof(IsAutoclearEnabled));
            }
        }

        bool _isTracingFilesystemEnabled = true;

        public bool IsTracingFilesystemEnabled {
            get { return _isTracingFilesystemEnabled; }
            set
            {
                if(_isTracingFilesystemEnabled == value)
                {
                    return;
                }

                _isTracingFilesystemEnabled = value;
                NotifyPropertyChanged(nameof(IsTracingFilesystemEnabled));
            }
        }

        bool _isTracingNetworkEnabled = true;

        public bool IsTracingNetworkEnabled {
            get { return _isTracingNetworkEnabled; }
            set
            {
                if(_isTracingNetworkEnabled == value)
                {
                    return;
                }

                _isTracingNetworkEnabled = value;
                NotifyPropertyChanged(nameof(IsTracingNetworkEnabled));
            }
        }

        bool _isTracingSqlEnabled = true;

        public bool IsTracingSqlEnabled {
            get { return _isTracingSqlEnabled; }
            set
            {
                if(_isTracingSqlEnabled == value)
                {
                    return;
                }

                _isTracingSqlEnabled = value;
                NotifyPropertyChanged(nameof(IsTracingSqlEnabled));
            }
        }

        bool _isTracingTaskEnabled = true;

        public bool IsTracingTaskEnabled {
            get { return _isTracingTaskEnabled; }
            set
            {
                if(_isTracingTaskEnabled == value)
                {
                    return;
                }

                _isTracingTaskEnabled = value;
                NotifyPropertyChanged(nameof(IsTracingTaskEnabled));
            }
        }

        bool _filterMenuVisibility = false;

        public bool FilterMenuVisibility {
            get { return _filterMenuVisibility; }
            set
            {
                if(_filterMenuVisibility == value)
                {
                    return;
                }

                _filterMenuVisibility = value;
                NotifyPropertyChanged(nameof(FilterMenuVisibility));
            }
        }

        bool _isLocalizationKeys = false;

        public bool IsTopMost {
            get { return isTopMost; }
            set
            {
                if(isTopMost == value)
                {
                    return;
                }

                isTopMost = value;
                NotifyPropertyChanged(nameof(IsTopMost));
                // Pushes the value onto the window after notifying, so View must already be set.
                // NotifyConsoleOpened sets this from the testing command-line flag.
                _view.Topmost = isTopMost;
            }
        }

        public bool IsLocalizationKeys {
            get { return _isLocalizationKeys; }
            set
            {
                if(_isLocalizationKeys == value)
                {
                    return;
                }

                _isLocalizationKeys = value;
                NotifyPropertyChanged(nameof(IsLocalizationKeys));
            }
        }
        bool _showTopicSidebar = true;

        public bool ShowTopicSidebar {
            get { return _showTopicSidebar; }
            set
            {
                if(_showTopicSidebar == value)
                {
                    return;
                }

                _showTopicSidebar = value;
                NotifyPropertyChanged(nameof(ShowTopicSidebar));
            }
        }

        public string GrepText {
            get { return grep; }
            set
            {
                // Comparison is ordinal, so a change of case alone counts as a new value and
                // triggers a rebuild of the list.
                if(string.Equals(grep, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetAndRedraw(ref grep, value);
                NotifyPropertyChanged(nameof(GrepText));
            }
        }

        public bool ShowMetricsEnabled {
            get { return showMetrics; }
            set
            {
                if(showMetrics == value)
                {
                    return;
                }

                // As in every Show...Enabled setter, the value is stored and MessageItems is
                // rebuilt from _messages before PropertyChanged is raised. A single toggle
                // therefore re-filters the whole log under the lock.
                SetAndRedraw(ref showMetrics, value);
                NotifyPropertyChanged(nameof(ShowMetricsEnabled));
            }
        }

        public bool ShowMermoryStatsEnabled {
            get { return showMemoryStats; }
            set
            {
                if(showMemoryStats == value)
                {
                    return;
                }

                SetAndRedraw(ref showMemoryStats, value);
                NotifyPropertyChanged(nameof(ShowMermoryStatsEnabled));
            }
        }

        public bool ShowDebugMessagesEnabled {
            get { return showDebug; }
            set
            {
                if(showDebug == value)
                {
                    return;
                }

                SetAndRedraw(ref showDebug, value);
                NotifyPropertyChanged(nameof(ShowDebugMessagesEnabled));
            }
        }

        public bool ShowInfoLogsEnabled {
            get { return showInfo; }
            set
            {
                if(showInfo == value)
                {
                    return;
                }

                SetAndRedraw(ref showInfo, value);
                NotifyPropertyChanged(nameof(ShowInfoLogsEnabled));
            }
        }

        public bool ShowNamedPipeTrafficEnabled {
            get { return showNamedPipe; }
            set
            {
                if(showNamedPipe == value)
                {
                    return;
                }

                SetAndRedraw(ref showNamedPipe, value);
                NotifyPropertyChanged(nameof(ShowNamedPipeTrafficEnabled));
            }
        }

        public bool ShowSetRefreshRateEnabled {
            get { return showSetRefreshRate; }
            set
            {
                if(showSetRefreshRate == value)
                {
                    return;
                }

                SetAndRedraw(ref showSetRefreshRate, value);
                NotifyPropertyChanged(nameof(ShowSetRefreshRateEnabled));
            }
        }

        public bool ShowCommonMessagesEnabled {
            get { return showCommon; }
            set
            {
                if(showCommon == value)
                {
                    return;
                }

                SetAndRedraw(ref showCommon, value);
                NotifyPropertyChanged(nameof(ShowCommonMessagesEnabled));
            }
        }

        public bool ShowConsoleMessagesEnabled {
            get { return showConsole; }
            set
            {
                if(showConsole == value)
                {
                    return;
                }

                SetAndRedraw(ref showConsole, value);
                NotifyPropertyChanged(nameof(ShowConsoleMessagesEnabled));
            }
        }

        public bool ShowErrorsEnabled {
            get { return showErrors; }
            set
            {
                if(showErrors == value)
                {
                    return;
                }

                SetAndRedraw(ref showErrors, value);
                NotifyPropertyChanged(nameof(ShowErrorsEnabled));
            }
        }

        /// <summary>
        /// Starts at OnlyFinished. Setting it rebuilds the list in the same way as the
        /// Show...Enabled filters, and ModifyDisplaySelection leaves it unchanged.
        /// </summary>
        public TransferVisibility TransferVisibilityState {
            get { return transferVisibilityState; }
            set
            {
                if(transferVisibilityState == value)
                {
                    return;
                }

                SetAndRedraw(ref transferVisibilityState, value);
                NotifyPropertyChanged(nameof(TransferVisibilityState));
            }
        }

        private void ModifyDisplaySelection(bool param)
        {
            // Turns all nine Show...Enabled filters on or off at once. Writing the fields directly
            // skips nine separate redraws. A single PropertyChanged with an empty name then tells
            // WPF bindings that every property changed, and one RedrawList follows.
            showMetrics = param;
            showMemoryStats = param;
            showDebug = param;
            showInfo = param;
            showNamedPipe = param;
            showSetRefreshRate = param;
            showCommon = param;
            showConsole = param;
            showErrors = param;

            NotifyPropertyChanged(string.Empty);
            RedrawList();
        }

        /// <summary>
        /// Shared by the filter, grep and theme setters: assigns through the ref and rebuilds the
        /// visible list from _messages. It raises no PropertyChanged, so each caller does that
        /// itself.
        /// </summary>
        private void SetAndRedraw<T>(ref T backingObj, T value)
        {
            backingObj = value;
            RedrawList();
        }

        string _sendMessageText;

        public string SendMessageText {
            get { return _sendMessageText; }
            set
            {
                if(string.Equals(_sendMessageText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _sendMessageText = value;
                NotifyPropertyChanged(nameof(SendMessageText));
            }
        }

        string _searchBarText;

        public string SearchBarText {
            get { return _searchBarText; }
            set
            {
                if(string.Equals(_searchBarText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _searchBarText = value;
                NotifyPropertyChanged(nameof(SearchBarText));
            }
        }

        string _searchResultCounterText;

        public string SearchResultCounterText {
            get { return _searchResultCounterText; }
            set
            {
                if(string.Equals(_searchResultCounterText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _searchResultCounterText = value;
                NotifyPropertyChanged(nameof(SearchResultCounterText));
            }
        }

        string _sideBarWidth = "400";

        public string SideBarWidth {
            get { return _sideBarWidth; }
            set
            {
                if(string.Equals(_sideBarWidth, value, StringComparison.Ordinal))
                {
                    return;
                }

                _sideBarWidth = value;
                NotifyPropertyChanged(nameof(SideBarWidth));
            }
        }

        string _sideBarText = "";

        public string SideBarText {
            get { return _sideBarText; }
            set
            {
                if(string.Equals(_sideBarText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _sideBarText = value;
                NotifyPropertyChanged(nameof(SideBarText));
            }
        }

        DebugMessageViewModelBase _mySelected;
        private ICommand _beforeClosingCommand;
        private ICommand _getGlobalStateCommand;
        private ICommand _getUserspaceStateCommand;
        private ICommand _getTresorStatesCommand;
        private ICommand _getLinkStatesCommand;
        private ICommand _forceRefreshTestUserCommand;
        private ICommand _forceRefreshNotificationCommand;
        private ICommand _copySecurityCodeCommand;
        private ICommand _clearLogCommand;
        private ICommand _startTracingCommand;
        private ICommand _stopTracingCommand;
        private ICommand _validateTestUserCommand;
        private ICommand _setFeatureFlagCommand;
        private ICommand _sendMessageCommand;
        private ICommand _historyNavigateDownCommand;
        private ICommand _historyNavigateUpCommand;
        private ICommand _troubleshootCommand;
        private ICommand _sendViaOutlookCommand;
        private ICommand _collectLogsCommand;
        private ICommand _exportCommand;
        private ICommand _resetWhatsNewCommand;
        private ICommand _closeCommand;
        private ICommand _importSyncSettings;
        private ICommand _exportSyncSettings;
        private ICommand _turnOnLadCommand;
        private ICommand _resetSubfolderSettingsCommand;
        private ICommand _toggleFilterMenuVisibilityCommand;
        private ICommand _forceReadOnlyServerModeForUserCommand;
        private ICommand __modifyDisplaySelectionCommand;
        private ICommand _createSurveyCommand;
        private ICommand _enableGamificationDismissCommand;
        private ICommand _openLottiePreviewCommand;

        /// <summary>
        /// Selected row. RedrawList saves its Id before clearing and reassigns the rebuilt message
        /// with the same Id, so the selection survives re-filtering as long as that message still
        /// passes.
        /// </summary>
        public DebugMessageViewModelBase MySelected {
            get { return _mySelected; }
            set
            {
                if(object.Equals(_mySelected, value))
                {
                    return;
                }

                _mySelected = value;
                NotifyPropertyChanged(nameof(MySelected));
            }
        }

        public bool IsTestUserLoggedIn {
            get
            {
                // Reads the cached userspace state on every call. The result is false while no
                // state is cached; otherwise the test-user extension on the state decides.
                var userspaceState = _coreService.Cache.UserspaceState;
                if(userspaceState == null)
                {
                    return false;
                }

                return userspaceState.IsZenlavoTestUser();
            }
        }

        public bool IsForceGlobalServerInReadOnlyMode {
            // Resolves IMainService from SimpleIoc on every access instead of holding a reference.
            // The getter yields false if the service or any step of the chain to MainWindowVm is
            // null.
            get { return SimpleIoc.Default.GetInstance<IMainService>()?.MainModel?.MainWindowVm?.IsForceGlobalServerInReadOnlyMode ?? false; }
            set
            {
                if(IsForceGlobalServerInReadOnlyMode == value)
                {
                    return;
                }

                // The flag is applied, and UpdateServerInReadOnlyMode re-run, only when MainModel
                // exists. PropertyChanged is raised in either case, so the bound control rereads
                // the getter, which then reports the unchanged value.
                var mainService = SimpleIoc.Default.GetInstance<IMainService>();
                if(mainService?.MainModel != null)
                {
                    mainService.MainModel.MainWindowVm.IsForceGlobalServerInReadOnlyMode = value;
                    mainService.MainModel.MainWindowVm.UpdateServerInReadOnlyMode(null, null);
                }

                NotifyPropertyChanged(nameof(IsForceGlobalServerInReadOnlyMode));
            }
        }

        public bool IsForceUserServerInReadOnlyMode {
            // Uses the same resolution and update path as IsForceGlobalServerInReadOnlyMode, here
            // for the per-user flag.
            get { return SimpleIoc.Default.GetInstance<IMainService>()?.MainModel?.MainWindowVm?.IsForceUserServerInReadOnlyMode ?? false; }
            set
            {
                if(IsForceUserServerInReadOnlyMode == value)
                {
                    return;
                }

                var mainService = SimpleIoc.Default.GetInstance<IMainService>();
                if(mainService?.MainModel != null)
                {
                    mainService.MainModel.MainWindowVm.IsForceUserServerInReadOnlyMode = value;
                    mainService.MainModel.MainWindowVm.UpdateServerInReadOnlyMode(null, null);
                }

                NotifyPropertyChanged(nameof(IsForceUserServerInReadOnlyMode));
            }
        }

        public bool IsPopupTimeoutToastEnabled {
            get { return _debugService.IsPopupTimeoutToastEnabled; }
            set
            {
                if(IsPopupTimeoutToastEnabled == value)
                {
                    return;
                }

                _debugService.IsPopupTimeoutToastEnabled = value;
                NotifyPropertyChanged(nameof(IsPopupTimeoutToastEnabled));
            }
        }

        public bool IsBypassPopupTimeoutEnabled {
            // Stored on _debugService. The console's whatsnew and addin-avail show commands switch
            // it on before forcing a popup, and nothing in this class switches it back off.
            get { return _debugService.IsBypassPopupTimeoutEnabled; }
            set
            {
                if(IsBypassPopupTimeoutEnabled == value)
                {
                    return;
                }

                _debugService.IsBypassPopupTimeoutEnabled = value;
                NotifyPropertyChanged(nameof(IsBypassPopupTimeoutEnabled));
            }
        }

        /// <summary>
        /// Creates an instance with no services and fills only MessageItems, with two
        /// SimpleMessageViewModel rows. Commands stay null and nothing is subscribed, so any member
        /// that uses a service or View would fail on this instance.
        /// </summary>
        public DebugViewModel() {
            MessageItems = new ObservableCollection<DebugMessageViewModelBase>()
            {
                new SimpleMessageViewModel("alma",  this),
                new SimpleMessageViewModel("körte", this)
            };
        }

        /// <summary>
        /// SimpleIoc selects this constructor because of PreferredConstructor. MessageItems must
        /// exist before Subscribe runs, because Subscribe hooks its CollectionChanged event.
        /// </summary>
        [PreferredConstructor]
        public DebugViewModel(IDebugService debugService, ICoreService coreService, IDialogService dialogService, IOutlookService outlookService, ILoginService loginService, IAddinAvailabilityCheckService addinAvailabilityCheckService, IOutlookInteropService outlookInteropService) {
            _debugService = debugService;
            _coreService = coreService;
            _dialogService = dialogService;
            _outlookService = outlookService;
            _loginService = loginService;
            _addinAvailabilityCheckService = addinAvailabilityCheckService;
            _outlookInteropService = outlookInteropService;
            MessageItems = new ObservableCollection<DebugMessageViewModelBase>();

            InitCommands();
            Subscribe();
        }

        private void Subscribe()
        {
            // Engine messages take one of three routes. With the console hidden, a message goes
            // only into _messages, which is trimmed to Messagelimit, and MessageItems is rebuilt
            // later by NotifyConsoleOpened. With the console shown and writing on, it is added to
            // _messages and, if CanBeDisplayed, appended to MessageItems on the GUI thread. With
            // the console shown but writing paused, it waits in _writeBuffer.
            messageReceivedDelegate = async (msg) =>
            {
                var message = new CoreMessageViewModel(msg, this);

                if (_debugService.IsHidden)
                {
                    TouchMessages(x => x.Add(message));

                    // Removes the oldest entry until 2000 remain. For example, at 2000 entries one
                    // arrival makes 2001 and a single removal brings it back to 2000. Each removal
                    // takes the lock separately.
                    while (_messages.Count > Messagelimit)
                    {
                        TouchMessages(x => x.Remove(_messages.First()));
                    }
                }
                else
                {
                    if(IsWriteEnabled)
                    {
                        TouchMessages(x => x.Add(message));

                        // CanBeDisplayed is tested here using the filters as they stand when the
                        // message arrives; a later RedrawList re-evaluates it for every message.
                        if(message.CanBeDisplayed)
                        {
                            await Utilities.DispatcherExtensions.RunOnGuiAsync(() => MessageItems.Add(message), DispatcherPriority.ApplicationIdle);
                        }
                    }
                    else
                    {
                        _writeBuffer.Add(message);
                    }
                }
            };

            // Auto-scroll and autoclear react to every change of the visible collection, including
            // each Add and the Clear inside RedrawList.
            MessageItems.CollectionChanged += MessageItems_CollectionChanged;

            // Both sources are static events, so they keep a reference to this instance until
            // Dispose removes the handlers.
            CoreBase.MessageReceivedEvent += messageReceivedDelegate;
            ShellCommunicator.ShellCommunicator.MessageArrived += ShellCommunicator_MessageArrived;
            ShellCommunicator.ShellCommunicator.MessageSent += ShellCommunicator_MessageSent;

        }

        /// <summary>
        /// Pipe messages skip the hidden, paused and CanBeDisplayed checks. They go into
        /// _messages on the raising thread and into MessageItems through the dispatcher.
        /// </summary>
        private void ShellCommunicator_MessageArrived(object sender, string message)
        {
            var listItem = new NamedPipeMessageViewModel(message, MessageType.NamedPipeIn, this, true);
            TouchMessages(x => x.Add(listItem));
            TaskUtilities.FireAndForgetQuietAsync(Utilities.DispatcherExtensions.RunOnGuiAsync(() => MessageItems.Add(listItem), DispatcherPriority.ApplicationIdle));
        }

        /// <summary>
        /// Works like the incoming pipe handler, except that the sent flag reported by the pipe is
        /// passed through instead of true.
        /// </summary>
        private void ShellCommunicator_MessageSent(bool sent, string message) {
            var listItem = new NamedPipeMessageViewModel(message, MessageType.NamedPipeOut, this, sent);
            TouchMessages(x => x.Add(listItem));
            TaskUtilities.FireAndForgetQuietAsync(Utilities.DispatcherExtensions.RunOnGuiAsync(() => MessageItems.Add(listItem), DispatcherPriority.ApplicationIdle));
        }

        /// <summary>
        /// Runs after every change to MessageItems. Above Messagelimit with autoclear on, it posts
        /// a clear of _messages, _writeBuffer and MessageItems at ApplicationIdle. That Clear
        /// raises this handler again with zero items, which takes the scroll branch. Otherwise it
        /// scrolls the view to the last row, and does nothing while View is null.
        /// </summary>
        private void MessageItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (IsAutoclearEnabled && MessageItems.Count > Messagelimit) {
                TaskUtilities.FireAndForgetQuietAsync(Utilities.DispatcherExtensions.RunOnGuiAsync(() => {
                    TouchMessages(x => x.Clear());
                    _writeBuffer.Clear();
                    MessageItems.Clear();
                }, DispatcherPriority.ApplicationIdle));
            } else {
                View?.ScrollToEnd();
            }
        }

        /// <summary>
        /// Creates every ICommand once. The lambdas capture this and read service and cache state
        /// when they execute, not here. Several wrap their work in a try/catch that discards
        /// exceptions.
        /// </summary>
        private void InitCommands()
        {
            // Available to test users only, and does nothing beyond a message when live-link
            // auto-deletion is already enabled. The three calls run in order: set the policy,
            // submit the test-user policies, then force a test-user refresh.
            TurnOnLadCommand = new AsyncDelegateCommand(async _ => {
                if(!_coreService.Cache.UserspaceState.IsZenlavoTestUser()) {
                    await _dialogService.ShowMessageAsync("Error", "Only for test users!");
                    return;
                }
                if(_coreService.Cache.UserspaceState.IsLiveLinkAutoDeletionEnabled) {
                    await _dialogService.ShowMessageAsync("Error", "LAD is already on!");
                    return;
                }
                await _coreService.Core.SetPolicyLiveLinkAutoDeletionAsync(true, CancellationToken.None);
                await _coreService.Core.SubmitTestUserPoliciesAsync(false, null);
                await _coreService.Core.ForceRefreshTestUserAsync();
            });

            ExportSyncSettings = new AsyncDelegateCommand(async _ => {
                // Requires a logged-in userspace and throws UnexpectedException otherwise. The
                // suggested file name is a fixed prefix plus the account email with illegal
                // file-name characters removed. A null path means the save dialog was cancelled
                // and nothing is exported; a success toast follows the awaited export.
                if(_coreService.Cache.UserspaceState.State != UserspaceState.Types.State.LoggedIn) {
                    throw new UnexpectedException("User is not logged in", "InitCommands");
                }
                var downloadsPath = CommonUtils.DownloadsPath;
                var filename = "zenlavo_sync_export_for_" + _coreService.Cache.UserspaceState.Email;
                filename = CommonUtils.RemoveIllegalCharsFromFilename(filename);
                var path = CommonUtils.ShowSaveFileDialog("Export sync settings", filename, ".json", "All Files (*.*)|*.*", downloadsPath);
                if (path == null) { return; }
                await _coreService.Core.ExportSyncSettingsAsync(path);
                SimpleIoc.Default.GetInstance<IToastManager>().ShowToastNotification("Export sync settings completed", MessageBoxIconTypes.Success);
            });

            ImportSyncSettings = new AsyncDelegateCommand(async _ => {
                if(_coreService.Cache.UserspaceState.State != UserspaceState.Types.State.LoggedIn) {
                    throw new UnexpectedException("User is not logged in", "InitCommands");
                }
                var download = new OpenFileDialog() {
                    CheckFileExists = true,
                    CheckPathExists = true,
                    InitialDirectory = CommonUtils.DownloadsPath,
                    Multiselect = false,
                    Title = "Import sync settings",
                };
                // ShowDialog returns a nullable bool, so comparing with true treats both false and
                // null as a cancel.
                if(download.ShowDialog() != true) {
                    return;
                }
                await _coreService.Core.ImportSyncSettingsAsync(download.FileName);
                SimpleIoc.Default.GetInstance<IToastManager>().ShowToastNotification("Import sync settings completed", MessageBoxIconTypes.Success);
            });

            GetLinkStatesCommand = new AsyncDelegateCommand(async _ => {
                // Passes freshly constructed TresorId and Id objects rather than a chosen tresor
                // or link.
                await _coreService.Core.GetLiveLinkStatesAsync(new TresorId(), new Id());
            });

            ResetSubfolderSettingsCommand = new DelegateCommand(_ =>
            {
                // Resets the folder-type info flags and the subfolder what's-new flag in the
                // global settings, empties the set of hidden infos and returns sorting to name
                // order. It then brings the main window forward and navigates it to the Tresors
                // page.
                var user = App.Current.Global.GlobalSpecificData;
                user.IsNewFolderTypeInfoClosed = false;
                user.IsOldFolderTypeInfoClosed = false;
                user.IsSubfolderWhatsNewAppeared_1 = false;
                user.HiddenFolderTypeInfos = new HashSet<string>();
                user.IsFolderTypeInfoForAllHidden = false;
                user.SortMode = SortType.name;
                App.Current.MainWindow.ShowAndActivate();
                SimpleIoc.Default.GetInstance<INavigationService>().NavigateAsync("Tresors", null);
            });

            ResetWhatsNewCommand = new DelegateCommand(_ =>
            {
                var whatsNewService = SimpleIoc.Default.GetInstance<WinGuiV5.Services.WhatsNew.IWhatsNewService>();
                whatsNewService.ResetWhatsNew();
            });

            ForceReadOnlyServerModeForUserCommand = new AsyncDelegateCommand(async _ => {
                await _coreService.Core.ForceReadOnlyServerModeForUserAsync(CancellationToken.None);
            });

            ToggleFilterMenuVisibilityCommand = new DelegateCommand(param =>
            {
                FilterMenuVisibility = !FilterMenuVisibility;
            });

            ModifyDisplaySelectionCommand = new DelegateCommand(param =>
            {
                // The parameter is unboxed to bool, so the binding must supply a bool value;
                // anything else throws on the cast.
                ModifyDisplaySelection((bool) param);
            });

            // Appends a closing marker to _messages only, not to MessageItems, then calls
            // CloseDebugConsole with false. CloseCommand and the close console command pass true
            // instead.
            BeforeClosingCommand = new DelegateCommand(arg => {
                var msg = new SimpleMessageViewModel("----Console closed----", this);
                TouchMessages(x => x.Add(msg));
                _debugService.CloseDebugConsole(false);
            });

            TroubleshootCommand = new DelegateCommand(a => {
                MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.Error_OperationNotSupported, 
                                                       Properties.Resources.MessageBox_OK,
                                                       MessageBoxIconTypes.Error, ErrorCode._OperationNotSupported, 
                                                       true, Properties.Resources.UnsupportedWindow_SupportText);
            });

            // Exceptions are swallowed. On success, ShowCommonMessagesEnabled is switched on,
            // which rebuilds the list if it was off. The userspace-state, tresor-states and both
            // force-refresh commands follow the same pattern.
            GetGlobalStateCommand = new AsyncDelegateCommand(async a => {
                try {
                    await CoreBase.GetGlobalStateAsync();
                    ShowCommonMessagesEnabled = true;
                } catch {
                }
            });

            // Moves toward older entries and stops at the last one. With history [c, b, a] and
            // index -1, the first press shows c (index 0), the second b and the third a. A fourth
            // press reaches 3, which equals Count and is stepped back to 2. With an empty history
            // the index ends at -1, the indexer throws, the catch swallows it and the text stays
            // as it was.
            HistoryNavigateDownCommand = new DelegateCommand(a => {
                try {
                    _historyIndex++;
                    if(_historyIndex == _sendMessageHistory.Count) {
                        _historyIndex--;
                    }

                    SendMessageText = _sendMessageHistory[_historyIndex];
                    SetCaretIndexToEnd();
                } catch {
                }
            });

            // Moves toward newer entries and stops at index 0. From -1, as right after a send, the
            // index stays -1, the indexer throws and the catch leaves the text unchanged.
            HistoryNavigateUpCommand = new DelegateCommand(a => {
                try {
                    if(_historyIndex > 0) {
                        _historyIndex--;
                    }
                    SendMessageText = _sendMessageHistory[_historyIndex];
                    SetCaretIndexToEnd();
                } catch {
                }
            });

            // Prepares the log package first, then passes its returned path as the only attachment
            // of a new mail through _outlookInteropService. Recipient, subject and body are fixed.
            SendViaOutlookCommand = new AsyncDelegateCommand(async a => {
                await _outlookInteropService.SendNewEmailWithAttachmentsAsync(new[] { await _debugService.PrepareLogsAsync(false, true) }, "support@vendor.example", "Zenlavo Windows Desktop client logs", "Logs attached.");
            });

            // Runs the same log preparation with the first argument set to true, and sends
            // nothing.
            CollectLogsCommand = new AsyncDelegateCommand(async a => {
                await _debugService.PrepareLogsAsync(true, true);
            });

            // Uses the Windows Forms save dialog. Only an OK result writes the file, through
            // ExportToFile.
            ExportCommand = new DelegateCommand(a => {
                var saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                if(saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    ExportToFile(saveFileDialog.FileName);
                }
            });

            CloseCommand = new DelegateCommand(a => {
                _debugService.CloseDebugConsole(true);
            });

            SendMessageCommand = new AsyncDelegateCommand(async a => {
                await SendMessageAsync();
            });

            GetUserspaceStateCommand = new AsyncDelegateCommand(async a => {
                try {
                    await _coreService.Core.GetUserspaceStateAsync();
                    ShowCommonMessagesEnabled = true;
                } catch {
                }
            });

            GetTresorStatesCommand = new AsyncDelegateCommand(async a => {
                try {
                    await _coreService.Core.GetTresorStatesAsync();
                    ShowCommonMessagesEnabled = true;
                } catch {
                }
            });

            ForceRefreshTestUserCommand = new AsyncDelegateCommand(async a => {
                try {
                    await _coreService.Core.ForceRefreshTestUserAsync();
                    ShowCommonMessagesEnabled = true;
                } catch {
                }
            });

            ForceRefreshNotificationCommand = new AsyncDelegateCommand(async a => {
                try {
                    await _coreService.Core.GetActiveNotificationStateAsync();
                    ShowCommonMessagesEnabled = true;
                } catch {
                }
            });

            CopySecurityCodeCommand = new AsyncDelegateCommand(async a => {
                try {
                    var result = await _coreService.Core.GetTestUserPasswordChangeCodeAsync();
                    CommonUtils.ClipboardSetText(result.Result.Code);
                } catch {
                }
            });

            // Empties all three stores: _messages under the lock, the pause buffer and the visible
            // collection.
            ClearLogCommand = new DelegateCommand(a => {
                TouchMessages(x => x.Clear());
                _writeBuffer.Clear();
                MessageItems.Clear();
            });

            StartTracingCommand = new AsyncDelegateCommand(async a => {
                // The four tracing switches are read when the command runs, so toggles made before
                // pressing start take effect. The first argument is passed as null.
                await _debugService.StartTracingAsync(null, IsTracingFilesystemEnabled, IsTracingNetworkEnabled, IsTracingSqlEnabled, IsTracingTaskEnabled);
            });

            StopTracingCommand = new AsyncDelegateCommand(async a => {
                await _debugService.StopTracingAsync();
            });

            ValidateTestUserCommand = new AsyncDelegateCommand(async a => {
                await _coreService.Core.ValidateTestUserAsync();
            });

            // Acts only on a non-empty string argument, enabling that experimental feature for the
            // user rather than the subscription. Null or non-string arguments are ignored without
            // a message.
            SetFeatureFlagCommand = new AsyncDelegateCommand(async arg => {
                if(arg is string str && !str.IsNullOrEmpty()) {
                    var sec = new SetTestExperimental() {
                        Enable = true,
                        Feature = str,
                        ForSubscription = false,
                    };
                    await _coreService.Core.SetTestExperimentalAsync(sec);
                }
            });

            // Builds a survey request for the cached account email. A non-empty string argument
            // becomes the single survey variant; otherwise the fixed default variant is used. The
            // console's createsurvey command reaches here through Execute.
            CreateSurveyCommand = new AsyncDelegateCommand(async arg => {
                var param = new SetTestUserSurvey
                {
                    Email = _coreService.Cache.UserspaceState.Email
                };
                if(arg is string str && !str.IsNullOrEmpty()) {
                    param.SurveyVariant.Add(str);
                } else {
                    param.SurveyVariant.Add("SegmentationSurvey2025NewProfessional");
                }

                await CoreBase.SetTestUserSurveyAsync(param);
            });

            EnableGamificationDismissCommand = new DelegateCommand(_ => {
                var mainService = SimpleIoc.Default.GetInstance<IMainService>();
                // Only a chain that resolves fully and reports false flips the flag to true. A
                // null anywhere in the chain does not compare equal to false, so nothing happens.
                if (mainService?.MainModel?.MainWindowVm?.IsMasteringZenlavoDismissVisible == false)
                {
                    mainService.MainModel.MainWindowVm.IsMasteringZenlavoDismissVisible = true;
                }
            });

            OpenLottiePreviewCommand = new DelegateCommand(_ =>
            {
                // Opens a new non-modal preview window on each execution, and earlier windows stay
                // open.
                var window = new LottiePreviewWindow();
                window.Show();
            });
        }

        /// <summary>
        /// Called after a history step sets SendMessageText, so typing continues at the end of the
        /// recalled text. Requires View and its SendMessageBox.
        /// </summary>
        public void SetCaretIndexToEnd() {
            View.SendMessageBox.CaretIndex = View.SendMessageBox.Text.Length;
        }

        /// <summary>
        /// Echoes the typed line and records it in history. It then tests the line against the
        /// built-in commands in the order written, and the first match runs and returns. Text that
        /// matches none goes to ConsoleManager. An exception in any branch becomes an
        /// UnexpectedError row, and the finally block always empties the input.
        /// </summary>
        private async Task SendMessageAsync() {
            try {
                var msg = new SimpleMessageViewModel("### Console ###: " + SendMessageText, this);
                TouchMessages(x => x.Add(msg));
                // Resetting to -1 makes the next Down press start from the newest entry.
                _historyIndex = -1;

                if(!_sendMessageHistory.Contains(SendMessageText) && !string.IsNullOrEmpty(SendMessageText)) {
                    _sendMessageHistory.Insert(0, SendMessageText); 
                }

                // The echo is already in _messages. This call adds it to MessageItems and turns
                // the console filter on.
                HandleReceiveMessage(msg);

                // Matching uses this lowercased copy, but several branches take their argument
                // from SendMessageText, which keeps the original case.
                var cmd = SendMessageText.ToLower();

                // Matched by prefix, as are outlook restart, outlook rereq and outlook
                // resetonboarding, so trailing text is accepted. The two onboard commands require
                // the exact text.
                if (cmd.StartsWith("outlook start")) {
                    await OutlookHelpers.OpenOutlookAsync();
                    return;
                }

                if (cmd.StartsWith("outlook restart")) {
                    await OutlookHelpers.RestartOutlookAsync();
                    _outlookService.SendStartEmailEncryptionOnboarding(true);
                    return;
                }

                if (cmd.StartsWith("outlook rereq")) {
                    _outlookService.SendRestartRequired();
                    return;
                }

                if (cmd.Equals("outlook onboard")) {
                    App.Current.Global.GlobalSpecificData.EmailEncryptionOnboardingStartStatus = EmailEncryptionOnboardingStartStatus.Sent;
                    _outlookService.SendStartEmailEncryptionOnboarding(false);
                    return;
                }

                if (cmd.Equals("outlook onboard forced")) {
                    App.Current.Global.GlobalSpecificData.EmailEncryptionOnboardingStartStatus = EmailEncryptionOnboardingStartStatus.Sent;
                    _outlookService.SendStartEmailEncryptionOnboarding(true);
                    return;
                }

                // Marks onboarding as not needed, then deletes the first cached tresor whose
                // special type is EmailEncryption, if there is one.
                if (cmd.StartsWith("outlook resetonboarding")) {
                    App.Current.Global.GlobalSpecificData.EmailEncryptionOnboardingStartStatus = EmailEncryptionOnboardingStartStatus.NotNeeded;
                    var tresor = _coreService.Cache.Tresors.Values.FirstOrDefault(x => x.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.EmailEncryption);
                    if (tresor != null) {
                        await _coreService.Core.DeleteTresorAsync(tresor.TresorId, null, default(DeleteTresor.Types.DeletionCritera));
                    }
                    return;
                }

                // Checked after the outlook branches, so outlook restart never reaches it. The
                // engine core is destroyed first. The client then restarts with the original text
                // minus every occurrence of "restart " as its argument, so restart -x passes -x,
                // while a bare restart passes restart itself.
                if (cmd.StartsWith("restart")) {
                    await Zenlavo.AsyncCore.ManagedWrapper.Core.DestroyAsync();
                    await App.Current.KillAndHardRestartClientNowAsync(SendMessageText.Replace("restart ", ""));
                    return;
                }

                if (cmd == "kill" || cmd == "exit") {
                    await App.Current.Global.ExitFromApplicationAsync();
                    return;
                }

                if (cmd == "unlink") {
                    // Logs out in the mode that removes tresor files and clears data, then returns
                    // to the login window.
                    await _coreService.Core.LogoutAsync(Logout.Types.Mode.RemoveTresorFilesAndClearData);
                    await _loginService.GoToLoginWindowAsync(true);
                    return;
                }

                if (cmd == "refresh") {
                    await _coreService.Core.ForceRefreshTestUserAsync();
                    return;
                }

                if (cmd.StartsWith("export ")) {
                    // The path is the text between the first two double quotes of the original
                    // line, so export "a b.json" gives a b.json. Without a quote, the index 1
                    // access throws and the catch below reports it as an UnexpectedError row.
                    var path = SendMessageText.Split('"')[1];
                    ExportToFile(path);
                    return;
                }

                // Exact match, checked before the validate prefix branch further down. Both end in
                // ValidateTestUserAsync: this one awaits it directly, the other goes through
                // ValidateTestUserCommand.
                if (cmd == "validatetestuser") {
                    await _coreService.Core.ValidateTestUserAsync();
                    return;
                }

                if (cmd == "close") {
                    _debugService.CloseDebugConsole(true);
                    return;
                }

                if (cmd.StartsWith("addin-avail")) {
                    // Sub-commands are told apart by suffix or substring, in this order. For
                    // set-check and set-timeout, the last space-separated token is read as
                    // seconds, so addin-avail set-check 30 sets 30 seconds. If that token is not
                    // an integer, nothing returns here and the text continues through the
                    // remaining checks.
                    if (cmd.EndsWith("enforce-check")) {
                        await _addinAvailabilityCheckService.EnforceCheck();
                        return;
                    }else if (cmd.EndsWith("reset")) {
                        await _addinAvailabilityCheckService.ResetAsync();
                        return;
                    }else if (cmd.EndsWith("restart")) {
                        _addinAvailabilityCheckService.StopService();
                        await _addinAvailabilityCheckService.StartServiceAsync();
                        return;
                    }else if (cmd.EndsWith("show")) {
                        // The popup timeout bypass is turned on before the forced show and stays
                        // on afterwards.
                        IsBypassPopupTimeoutEnabled = true;
                        await _addinAvailabilityCheckService.ShowForcedAsync();
                        return;
                    }else if (cmd.Contains("set-check")) {
                        if (int.TryParse(cmd.Split(' ').Last(), out var parameterValue)) {
                            _addinAvailabilityCheckService.SetCheckFrequency(TimeSpan.FromSeconds(parameterValue));
                            return;
                        }
                    }
                    else if (cmd.Contains("set-timeout")) {
                        if (int.TryParse(cmd.Split(' ').Last(), out var parameterValue)) {
                            _addinAvailabilityCheckService.SetDialogShowFrequencyInterval(TimeSpan.FromSeconds(parameterValue));
                            return;
                        }
                    }
                }

                if (cmd.StartsWith("createv2")) {
                    // The tresor name is everything after createv2 in the lowercased text,
                    // trimmed, so the name is always lowercase. createdataroom below works the
                    // same way, with the data-room flag set.
                    var tresorName = cmd.Replace("createv2", string.Empty).Trim();
                    await _coreService.Core.CreateTresorAsync(tresorName, dataCenterId: null, isV3: false);
                    return;
                }

                if (cmd.StartsWith("createdataroom")) {
                    var tresorName = cmd.Replace("createdataroom", string.Empty).Trim();
                    await _coreService.Core.CreateTresorAsync(tresorName, dataCenterId: null, isV3: true, isDataRoom: true);
                    return;
                }

                if (cmd.StartsWith("createsurvey")) {
                    // Here the variant comes from the original text: the first 12 characters, the
                    // length of createSurvey, are cut off, so the variant keeps its case. Execute
                    // does not await the async command.
                    var variantName = SendMessageText.Substring("createSurvey".Length).Trim();
                    CreateSurveyCommand.Execute(variantName);
                    return;
                }

                if (cmd.StartsWith("validate")) {
                    ValidateTestUserCommand.Execute(null);
                    return;
                }

                if (cmd.StartsWith("setff")) {
                    // Replace works on the original text and is case-sensitive, so setff is
                    // removed from the feature name only when it was typed in lowercase.
                    var feature = SendMessageText.Replace("setff", string.Empty).Trim();
                    SetFeatureFlagCommand.Execute(feature);
                    return;
                }

                if (cmd.StartsWith("dpi-info")) {
                    // Shows a message box combining DpiHelper's report with the DPI scale and
                    // PixelsPerDip that WPF reports for the main window.
                    var info = string.Empty;
                    info += WinGuiV5.DebugConsole.Utils.DpiHelper.GetDpiInfo();
                    var dpiscale = VisualTreeHelper.GetDpi(System.Windows.Application.Current.MainWindow);
                    var text = $"WPF reports: DPI scale = {dpiscale.DpiScaleX}, PixelsPerDip = {dpiscale.PixelsPerDip}";
                    MessageBox.Show(info + Environment.NewLine + text + Environment.NewLine);
                    return;
                }

                if(cmd.StartsWith("toast")) {
                    // The icon type follows the suffix: warning, success or error, and None
                    // otherwise. Its enum name also appears in the toast text.
                    var title = cmd.EndsWith("warning") ? MessageBoxIconTypes.Warning : SendMessageText.ToLower().EndsWith("success") ? MessageBoxIconTypes.Success : SendMessageText.ToLower().EndsWith("error") ? MessageBoxIconTypes.Error : MessageBoxIconTypes.None;
                    ToastManager.Instance.ShowToastNotification($" {title} toast message test", title);
                    return;
                }

                if (cmd.StartsWith("whatsnew")) {
                    // Turns on the popup timeout bypass, then shows the what's-new popup: with a
                    // qes suffix through ShowWhatsNewIfNeededAsync(true), otherwise through
                    // ShowWhatsNewIfNeededAsync(false, true).
                    IsBypassPopupTimeoutEnabled = true;
                    if (cmd.EndsWith("qes")) {
                        await SimpleIoc.Default.GetInstance<WinGuiV5.Services.WhatsNew.IWhatsNewService>().ShowWhatsNewIfNeededAsync(true);
                        return;
                    } else {
                        await SimpleIoc.Default.GetInstance<WinGuiV5.Services.WhatsNew.IWhatsNewService>().ShowWhatsNewIfNeededAsync(false, true);
                        return;
                    }
                }

                if (cmd.StartsWith("lottie"))
                {
                    OpenLottiePreviewCommand.Execute(null);
                    return;
                }

                // Anything else is an engine console command (send, listen ...) for ConsoleManager;
                // as in the older console (Model/DebugModel.cs), only a result whose first range is
                // red is echoed back, the replies themselves arrive as engine messages. The first
                // line waits for the engine (a send's reply, a listen's next message), so it is read
                // off the GUI thread, and the result is disposed after it, which ends a listen.
                var commandText = SendMessageText;
                // commandText is copied first because the finally block clears SendMessageText as
                // soon as this method returns, before the background task reads it. The task is
                // not awaited, so its exceptions go to FireAndForgetQuietAsync rather than to the
                // catch below.
                TaskUtilities.FireAndForgetQuietAsync(Task.Run(() => {
                    using (IConsoleResult result = ConsoleManager.Send(commandText)) {
                        // A first range whose red channel is above 200 counts as an error. The
                        // whole result is then flattened into one ConsoleError row: each line's
                        // ranges are concatenated and the lines are joined with newlines.
                        if (result.FirstOrDefault()?.FirstOrDefault()?.Color?.R > 200) {
                            var sb = "### ConsoleError ###: " + string.Join(Environment.NewLine, result.Select(line => string.Concat(line.Select(range => range.Data))));
                            var errorMsg = new SimpleMessageViewModel(sb, this);
                            TouchMessages(x => x.Add(errorMsg));
                            HandleReceiveMessage(errorMsg);
                        }
                    }
                }));
            } catch(Exception ex) {
                // Exceptions from any branch, awaited calls included, become an UnexpectedError
                // row added to both lists in the same way as the echo.
                var msg = new SimpleMessageViewModel("### UnexpectedError ###: " + ex.Message, this);
                TouchMessages(x => x.Add(msg));
                HandleReceiveMessage(msg);
            } finally {
                SendMessageText = "";
            }
        }

        public void UpdateState() {
            // Raises PropertyChanged with an empty name, which WPF treats as a change to all
            // properties, so bindings reread pass-through properties such as the read-only mode
            // flags.
            NotifyPropertyChanged(string.Empty);
        }

        public void RedrawList()
        {
            // The selected Id is saved because Clear drops the selection, and 0 means nothing is
            // selected. The clear and each add raise CollectionChanged, so auto-scroll runs during
            // the rebuild. _messagelock is held for the whole copy, blocking writers until it
            // ends.
            var n = 0;
            if(MySelected != null)
            {
                n = MySelected.Id;
            }

            MessageItems.Clear();

            lock(_messagelock)
            {
                foreach(var message in _messages)
                {
                    if(message.CanBeDisplayed)
                    {
                        MessageItems.Add(message);

                        if(n != 0 && message.Id == n)
                        {
                            MySelected = message;
                        }
                    }
                }
            }
        }

        public void ExportToFile(string path) {
            // Writes all of _messages as one JSON array, not just the visible rows. Each item's
            // JsonFormat is followed by a comma unless it is the list's last element. An empty log
            // yields [  ], which parses as an empty array. JToken.Parse rejects text that is not
            // valid JSON, and writing the token writes Json.NET's indented form.
            var logs = "[ ";
            lock(_messagelock) {
                foreach (var item in _messages) {
                    logs += item.JsonFormat;
                    if (_messages.Last() != item) {
                        logs += ", ";
                    }
                }
            }
            logs += " ]";

            using (var sw = new StreamWriter(path)) {
                sw.Write(JToken.Parse(logs));
            }
        }

        public void NotifyConsoleOpened() {
            // Called when the console is shown. It sets TopMost from the testing command-line
            // flag, appends an opening marker and rebuilds the visible list, which brings in the
            // messages collected while the console was hidden.
            IsTopMost = CommandLineArgumentHandler.IsTesting();
            TouchMessages(x => x.Add(new SimpleMessageViewModel("----Console opened----", this)));
            RedrawList();
        }

        public void SetupSkinsMenu() {
            // Clears and refills SkinsMenu with one checkable item per ColorTheme name, used both
            // as header and as command parameter. The command scans the enum values for the one
            // whose name equals the parameter and assigns Theme, whose setter then updates the
            // check marks.
            View.SkinsMenu.Items.Clear();
            var val = Enum.GetValues(typeof(ColorTheme));
            var names = Enum.GetNames(typeof(ColorTheme));
            foreach (var n in names) {
                var desc = n.ToString();
                var check = Theme.ToString() == n;
                var commandParameter = n;
                var cmd = new DelegateCommand(param => {
                    foreach (var i in val) {
                        if ((string)param == i.ToString()) {
                            Theme = (ColorTheme)i;
                            break;
                        }
                    }
                });
                var item = new MenuItem{ Header = desc, IsChecked = check, Command = cmd, CommandParameter = commandParameter };
                View.SkinsMenu.Items.Add(item);
            }
        }

        public void UpdateSkinsMenuItemIsCheckedStates() {
            // Checks exactly the item whose command parameter equals the current theme's name and
            // unchecks all others. Each entry is cast with as and then used, so the menu must hold
            // only MenuItem entries.
            foreach (var item in View.SkinsMenu.Items) {
                var menuItem = item as MenuItem;
                if (menuItem.CommandParameter is string str) {
                    if(Theme.ToString() == str ) {
                        menuItem.IsChecked = true;
                        continue;
                    }
                }
                menuItem.IsChecked = false;
            }
        }

        public void TouchMessages(Action<List<DebugMessageViewModelBase>> action) {
            // Runs the action on _messages while holding _messagelock. An action that blocks or
            // waits on another thread holding this lock would stall every writer.
            lock(_messagelock) {
                action(_messages);
            }
        }

        public void Dispose() {
            // Undoes each subscription made in Subscribe, using the stored delegate for the engine
            // event.
            MessageItems.CollectionChanged -= MessageItems_CollectionChanged;

            CoreBase.MessageReceivedEvent -= messageReceivedDelegate;
            ShellCommunicator.ShellCommunicator.MessageArrived -= ShellCommunicator_MessageArrived;
            ShellCommunicator.ShellCommunicator.MessageSent -= ShellCommunicator_MessageSent;
        }

        /// <summary>
        /// async void, so callers continue without waiting and exceptions are not returned to them.
        /// Adds the message to MessageItems without a CanBeDisplayed check, then turns the console
        /// filter on. If the filter was off, that setter rebuilds the list from _messages, where
        /// the caller has already placed the message.
        /// </summary>
        private async void HandleReceiveMessage(DebugMessageViewModelBase message)
        {
            await Utilities.DispatcherExtensions.RunOnGuiAsync(() =>
            {
                MessageItems.Add(message);
                ShowConsoleMessagesEnabled = true;
            }, DispatcherPriority.ApplicationIdle);
        }
    }
}

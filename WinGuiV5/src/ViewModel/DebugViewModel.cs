/*
 * Holds the bindable state of a debug window: eleven commands, a message list, a selected message,
 * twelve on/off switches, and text, width and color strings. Every property follows one pattern.
 * The setter compares the new value with the stored one and returns early when they match;
 * otherwise it stores the value and calls NotifyPropertyChanged with the property's own name, so
 * bound views refresh only on real changes. The class runs no command logic itself: the commands
 * are assigned from outside through their public setters and stay null until then. Only the
 * constructor fills anything in, giving MessageItems an empty collection.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
namespace WinGuiV5.ViewModel
{
	// Debug window viewmodel, which stores attributes about UI components.
    internal class DebugViewModel : ViewModelBase
    {
        /// <summary>
        /// Command backing fields start as null, because the constructor does not set them; a
        /// binding to an unassigned command sees null.
        /// </summary>
        private ICommand _beforeClosingCommand;
        private ICommand _getGlobalStateCommand;
        private ICommand _getUserspaceStateCommand;
        private ICommand _getTresorStatesCommand;
        private ICommand _forceRefreshTestUserCommand;
        private ICommand _clearLogCommand;
        private ICommand _startTracingCommand;
        private ICommand _stopTracingCommand;
        private ICommand _sendMessageCommand;
        private ICommand _historyNavigateDownCommand;
        private ICommand _historyNavigateUpCommand;
        /// <summary>
        /// Backing store for MessageItems; the constructor replaces the initial null with an empty
        /// collection, so the window always starts with a list it can bind to.
        /// </summary>
        private ObservableCollection<DebugMessageViewModel> _messageItems;

        /// <summary>
        /// Defaults: details are hidden, writing is on, all four tracing categories are on, the
        /// set-refresh-rate filter is on and the topic sidebar is shown, while autoclear, hiding
        /// info logs and hiding transfer states are off (bool fields default to false).
        /// </summary>
        private bool _isHideDetailsEnabled = true;
        private bool _isWriteEnabled = true;
        private bool _isAutoclearEnabled;
        private bool _isHideInfoLogsEnabled;
        private bool _isHideTransferStatesEnabled;
        /// <summary>
        /// The four tracing switches all start as true, so every category is selected until a user
        /// or caller clears one.
        /// </summary>
        private bool _isTracingFilesystemEnabled = true;
        private bool _isTracingNetworkEnabled = true;
        private bool _isTracingSQLEnabled = true;
        private bool _isTracingTaskEnabled = true;
        private bool _isHideSetRefreshRateEnabled = true;
        private bool _showTopicSidebar = true;

        /// <summary>
        /// These four texts start as null, unlike _sideBarText, which starts as an empty string.
        /// That difference matters to the string.Equals checks in the setters, because null and ""
        /// are not equal there.
        /// </summary>
        private string _grepText;
        private string _sendMessageText;
        private string _searchBarText;
        private string _searchResultCounterText;
        /// <summary>
        /// The sidebar width is stored as text rather than a number, so any conversion to a size
        /// has to happen in whatever consumes SideBarWidth.
        /// </summary>
        private string _sideBarWidth = "400";
        private string _sideBarText = "";
        /// <summary>
        /// Colors are kept as strings: the window default is a named color and the button default
        /// is a six-digit hex RGB value, so consumers must accept both forms.
        /// </summary>
        private string _windowBackgroundColor = "AliceBlue";
        private string _buttonBackgroundColor = "#bde7f9";
        /// <summary>
        /// No message is selected at start; MySelected returns null until something assigns it.
        /// </summary>
        private DebugMessageViewModel _mySelected;

        public ICommand BeforeClosingCommand
        {
            get { return _beforeClosingCommand; }
            set
            {
                // The static object.Equals returns true when both values are null or are the same
                // reference; otherwise it defers to the first value's own Equals. Assigning the
                // same command twice therefore raises no notification, while a new command
                // replacing null does.
                if (Equals(_beforeClosingCommand, value)) return;
                _beforeClosingCommand = value;
                NotifyPropertyChanged(nameof(BeforeClosingCommand));
            }
        }

        public ICommand GetGlobalStateCommand
        {
            get { return _getGlobalStateCommand; }
            set
            {
                if (Equals(_getGlobalStateCommand, value)) return;
                _getGlobalStateCommand = value;
                NotifyPropertyChanged(nameof(GetGlobalStateCommand));
            }
        }

        public ICommand GetUserspaceStateCommand
        {
            get { return _getUserspaceStateCommand; }
            set
            {
                if (Equals(_getUserspaceStateCommand, value)) return;
                _getUserspaceStateCommand = value;
                NotifyPropertyChanged(nameof(GetUserspaceStateCommand));
            }
        }

        public ICommand GetTresorStatesCommand
        {
            get { return _getTresorStatesCommand; }
            set
            {
                if (Equals(_getTresorStatesCommand, value)) return;
                _getTresorStatesCommand = value;
                NotifyPropertyChanged(nameof(GetTresorStatesCommand));
            }
        }

        public ICommand ForceRefreshTestUserCommand
        {
            get { return _forceRefreshTestUserCommand; }
            set
            {
                if (Equals(_forceRefreshTestUserCommand, value)) return;
                _forceRefreshTestUserCommand = value;
                NotifyPropertyChanged(nameof(ForceRefreshTestUserCommand));
            }
        }

        public ICommand ClearLogCommand
        {
            get { return _clearLogCommand; }
            set
            {
                if (Equals(_clearLogCommand, value)) return;
                _clearLogCommand = value;
                NotifyPropertyChanged(nameof(ClearLogCommand));
            }
        }

        public ICommand StartTracingCommand
        {
            get { return _startTracingCommand; }
            set
            {
                if (Equals(_startTracingCommand, value)) return;
                _startTracingCommand = value;
                NotifyPropertyChanged(nameof(StartTracingCommand));
            }
        }

        public ICommand StopTracingCommand
        {
            get { return _stopTracingCommand; }
            set
            {
                if (Equals(_stopTracingCommand, value)) return;
                _stopTracingCommand = value;
                NotifyPropertyChanged(nameof(StopTracingCommand));
            }
        }

        public ICommand SendMessageCommand
        {
            get { return _sendMessageCommand; }
            set
            {
                if (Equals(_sendMessageCommand, value)) return;
                _sendMessageCommand = value;
                NotifyPropertyChanged(nameof(SendMessageCommand));
            }
        }

        public ICommand HistoryNavigateDownCommand
        {
            get { return _historyNavigateDownCommand; }
            set
            {
                if (Equals(_historyNavigateDownCommand, value)) return;
                _historyNavigateDownCommand = value;
                NotifyPropertyChanged(nameof(HistoryNavigateDownCommand));
            }
        }

        public ICommand HistoryNavigateUpCommand
        {
            get { return _historyNavigateUpCommand; }
            set
            {
                if (Equals(_historyNavigateUpCommand, value)) return;
                _historyNavigateUpCommand = value;
                NotifyPropertyChanged(nameof(HistoryNavigateUpCommand));
            }
        }

        public ObservableCollection<DebugMessageViewModel> MessageItems
        {
            get { return _messageItems; }
            set
            {
                // ObservableCollection does not override Equals, so this is a reference check. A
                // new collection with identical items still counts as a change and notifies,
                // whereas setting the same instance again does nothing.
                if (Equals(_messageItems, value)) return;
                _messageItems = value;
                NotifyPropertyChanged(nameof(MessageItems));
            }
        }

        /// <summary>
        /// From here on, the bool switches use a value comparison: toggling false to true notifies
        /// once, and writing true again returns before the field is touched.
        /// </summary>
        public bool IsHideDetailsEnabled
        {
            get { return _isHideDetailsEnabled; }
            set
            {
                // Returning early keeps repeated two-way binding writes of the same value from
                // firing extra property-changed events.
                if (_isHideDetailsEnabled == value)
                {
                    return;
                }
                _isHideDetailsEnabled = value;
                NotifyPropertyChanged(nameof(IsHideDetailsEnabled));
            }
        }


        public bool IsWriteEnabled
        {
            get { return _isWriteEnabled; }
            set
            {
                if (_isWriteEnabled == value)
                {
                    return;
                }
                _isWriteEnabled = value;
                NotifyPropertyChanged(nameof(IsWriteEnabled));
            }
        }


        public bool IsAutoclearEnabled
        {
            get { return _isAutoclearEnabled; }
            set
            {
                if (_isAutoclearEnabled == value)
                {
                    return;
                }
                _isAutoclearEnabled = value;
                NotifyPropertyChanged(nameof(IsAutoclearEnabled));
            }
        }


        public bool IsTracingFilesystemEnabled
        {
            get { return _isTracingFilesystemEnabled; }
            set
            {
                if (_isTracingFilesystemEnabled == value)
                {
                    return;
                }
                _isTracingFilesystemEnabled = value;
                NotifyPropertyChanged(nameof(IsTracingFilesystemEnabled));
            }
        }


        public bool IsTracingNetworkEnabled
        {
            get { return _isTracingNetworkEnabled; }
            set
            {
                if (_isTracingNetworkEnabled == value)
                {
                    return;
                }
                _isTracingNetworkEnabled = value;
                NotifyPropertyChanged(nameof(IsTracingNetworkEnabled));
            }
        }


        public bool IsTracingSQLEnabled
        {
            get { return _isTracingSQLEnabled; }
            set
            {
                if (_isTracingSQLEnabled == value)
                {
                    return;
                }
                _isTracingSQLEnabled = value;
                NotifyPropertyChanged(nameof(IsTracingSQLEnabled));
            }
        }


        public bool IsTracingTaskEnabled
        {
            get { return _isTracingTaskEnabled; }
            set
            {
                if (_isTracingTaskEnabled == value)
                {
                    return;
                }
                _isTracingTaskEnabled = value;
                NotifyPropertyChanged(nameof(IsTracingTaskEnabled));
            }
        }


        public bool IsHideInfoLogsEnabled
        {
            get { return _isHideInfoLogsEnabled; }
            set
            {
                if (_isHideInfoLogsEnabled == value)
                {
                    return;
                }
                _isHideInfoLogsEnabled = value;
                NotifyPropertyChanged(nameof(IsHideInfoLogsEnabled));
            }
        }

        public bool IsHideTransferStatesEnabled
        {
            get { return _isHideTransferStatesEnabled; }
            set
            {
                if (_isHideTransferStatesEnabled == value)
                {
                    return;
                }
                _isHideTransferStatesEnabled = value;
                NotifyPropertyChanged(nameof(IsHideTransferStatesEnabled));
            }
        }


        public bool IsHideSetRefreshRateEnabled
        {
            get { return _isHideSetRefreshRateEnabled; }
            set
            {
                if (_isHideSetRefreshRateEnabled == value)
                {
                    return;
                }
                _isHideSetRefreshRateEnabled = value;
                NotifyPropertyChanged(nameof(IsHideSetRefreshRateEnabled));
            }
        }


        public bool ShowTopicSidebar
        {
            get { return _showTopicSidebar; }
            set
            {
                if (_showTopicSidebar == value)
                {
                    return;
                }
                _showTopicSidebar = value;
                NotifyPropertyChanged(nameof(ShowTopicSidebar));
            }
        }


        public string GrepText
        {
            get { return _grepText; }
            set
            {
                // string.Equals here compares text ordinally and treats two nulls as equal.
                // Setting null over null is a no-op, but null to "" counts as a change and
                // notifies.
                if (string.Equals(_grepText, value)) return;
                _grepText = value;
                NotifyPropertyChanged(nameof(GrepText));
            }
        }

        public string SendMessageText
        {
            get { return _sendMessageText; }
            set
            {
                if (string.Equals(_sendMessageText, value)) return;
                _sendMessageText = value;
                NotifyPropertyChanged(nameof(SendMessageText));
            }
        }

        public string SearchBarText
        {
            get { return _searchBarText; }
            set
            {
                if (string.Equals(_searchBarText, value)) return;
                _searchBarText = value;
                NotifyPropertyChanged(nameof(SearchBarText));
            }
        }

        /// <summary>
        /// The counter is plain text, so whatever computes search results must format the count
        /// itself before assigning it here.
        /// </summary>
        public string SearchResultCounterText
        {
            get { return _searchResultCounterText; }
            set
            {
                if (string.Equals(_searchResultCounterText, value)) return;
                _searchResultCounterText = value;
                NotifyPropertyChanged(nameof(SearchResultCounterText));
            }
        }

        public string SideBarWidth
        {
            get { return _sideBarWidth; }
            set
            {
                // Because the width is a string, "400" and "400.0" count as different values, and
                // both trigger a notification.
                if (string.Equals(_sideBarWidth, value)) return;
                _sideBarWidth = value;
                NotifyPropertyChanged(nameof(SideBarWidth));
            }
        }

        /// <summary>
        /// Starts as "", so assigning "" again does nothing, while assigning null notifies.
        /// </summary>
        public string SideBarText
        {
            get { return _sideBarText; }
            set
            {
                if (string.Equals(_sideBarText, value)) return;
                _sideBarText = value;
                NotifyPropertyChanged(nameof(SideBarText));
            }
        }

        /// <summary>
        /// Changing the color string only notifies listeners; this class does not check that the
        /// text is a valid color.
        /// </summary>
        public string WindowBackgroundColor
        {
            get { return _windowBackgroundColor; }
            set
            {
                if (string.Equals(_windowBackgroundColor, value)) return;
                _windowBackgroundColor = value;
                NotifyPropertyChanged(nameof(WindowBackgroundColor));
            }
        }

        public string ButtonBackgroundColor
        {
            get { return _buttonBackgroundColor; }
            set
            {
                if (string.Equals(_buttonBackgroundColor, value)) return;
                _buttonBackgroundColor = value;
                NotifyPropertyChanged(nameof(ButtonBackgroundColor));
            }
        }

        /// <summary>
        /// The constructor, which makes a new DebugViewModel and sets *MessageItems* to a new collection of objects of the class 
        /// DebugMessageViewModel.
        /// </summary>
        public DebugViewModel()
        {
            // The collection is assigned through the property rather than the field, so the change
            // goes through the same equality check and notification as any later assignment. Since
            // the field is null at this point, the check fails and the notification is raised.
            MessageItems = new ObservableCollection<DebugMessageViewModel>();
        }

        /// <summary>
        /// The selected message. Setting it to a different DebugMessageViewModel than the one already saved
        /// stores it and notifies listeners.
        /// </summary>
        public DebugMessageViewModel MySelected
        {
            get { return _mySelected; }
            set
            {
                // Comparison uses object.Equals, so the result depends on whether
                // DebugMessageViewModel overrides Equals; setting null when nothing is selected
                // returns here without notifying.
                if (Equals(_mySelected, value)) return;
                _mySelected = value;
                NotifyPropertyChanged(nameof(MySelected));
            }
        }
        
    }
}

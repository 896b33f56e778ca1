/*
 * Holds the shared state of an access-log row and fills it from protocol log entries. Each
 * property setter ignores an equal value and otherwise raises a change notification. Initialize
 * rejects an empty list and stores TrackingState. SetMemberViewModel reads TrackingState to decide
 * whether the email is shown, and SetPlatformImage reads it to decide whether an unknown OS gets a
 * web-client icon. Derived types then call the platform and name helpers with the entry they
 * choose. The member lookup reads the core service's contact cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Client = WinGuiV5.Utilities.AsyncApiExtensions.LiveLinkAccessLogItemExtensions;
using Os = WinGuiV5.Utilities.AsyncApiExtensions.LiveLinkAccessLogItemExtensions;
using Resources = WinGuiV5.Properties.Resources;

namespace WinGuiV5.ViewModel.AccessLogs
{
    public abstract class AccessLogsItemViewModelBase : ViewModelBase, IAccessLogsItemViewModel
    {
        /// <summary>
        /// Used only to look up contacts in the cache by email.
        /// </summary>
        private readonly Services.ICoreService _coreService;
        private string _name;
        private DateTime _accessDateTime;
        private LiveLinkState.Types.TrackingState _trackingState;
        private string _correlationId;
        private MemberViewModel _memberViewModel;
        private ImageSource _platformImage;
        private string _browser;
        private string _location;
        private string _ipAddress;
        /// <summary>
        /// Set by Initialize only for single-entry lists; otherwise it keeps its previous value.
        /// </summary>
        private bool _isFailedOpen;
        private string _platformToolTip;
        private string _nameToolTip;

        public string Name
        {
            get { return _name; }
            set
            {
                if (string.Equals(_name, value))
                    return;

                _name = value;
                NotifyPropertyChanged(nameof (Name));
            }
        }

        public DateTime AccessDateTime
        {
            get { return _accessDateTime; }
            set
            {
                if (DateTime.Equals(_accessDateTime, value))
                    return;

                _accessDateTime = value;
                NotifyPropertyChanged(nameof (AccessDateTime));
            }
        }

        public LiveLinkState.Types.TrackingState TrackingState
        {
            get { return _trackingState; }
            set
            {
                if (_trackingState == value)
                    return;

                _trackingState = value;
                NotifyPropertyChanged(nameof (TrackingState));
            }
        }

        public string CorrelationId
        {
            get { return _correlationId; }
            set
            {
                if (string.Equals(_correlationId, value))
                    return;

                _correlationId = value;
                NotifyPropertyChanged(nameof (CorrelationId));
            }
        }

        public MemberViewModel MemberViewModel
        {
            get { return _memberViewModel; }
            set
            {
                if (Equals(_memberViewModel, value))
                    return;

                _memberViewModel = value;
                NotifyPropertyChanged(nameof (MemberViewModel));
            }
        }

        public ImageSource PlatformImage
        {
            get { return _platformImage; }
            set
            {
                if (Equals(_platformImage, value))
                    return;

                _platformImage = value;
                NotifyPropertyChanged(nameof (PlatformImage));
            }
        }

        public string Browser
        {
            get { return _browser; }
            set
            {
                if (string.Equals(_browser, value))
                    return;

                _browser = value;
                NotifyPropertyChanged(nameof (Browser));
            }
        }

        public string Location
        {
            get { return _location; }
            set
            {
                if (string.Equals(_location, value))
                    return;

                _location = value;
                NotifyPropertyChanged(nameof (Location));
            }
        }

        public string IpAddress
        {
            get { return _ipAddress; }
            set
            {
                if (string.Equals(_ipAddress, value))
                    return;

                _ipAddress = value;
                NotifyPropertyChanged(nameof (IpAddress));
            }
        }

        public bool IsFailedOpen
        {
            get { return _isFailedOpen; }
            set
            {
                if (_isFailedOpen == value)
                    return;

                _isFailedOpen = value;
                NotifyPropertyChanged(nameof (IsFailedOpen));
            }
        }

        public string PlatformToolTip
        {
            get { return _platformToolTip; }
            set
            {
                if (string.Equals(_platformToolTip, value))
                    return;

                _platformToolTip = value;
                NotifyPropertyChanged(nameof (PlatformToolTip));
            }
        }

        public string NameToolTip
        {
            get { return _nameToolTip; }
            set
            {
                if (string.Equals(_nameToolTip, value))
                    return;

                _nameToolTip = value;
                NotifyPropertyChanged(nameof (NameToolTip));
            }
        }

        protected AccessLogsItemViewModelBase(Services.ICoreService coreService)
        {
            _coreService = coreService;
        }

        /// <summary> Constructor for the designer only </summary>
        protected AccessLogsItemViewModelBase()
        {
        }

        /// <summary>
        /// Logic which unknown ViewModel could execute after initialization
        /// </summary>
        public virtual void Initialize(List<LiveLinkAccessLogItem> accessLogItems, LiveLinkState.Types.TrackingState state, LiveLinkState liveLinkState)
        {
            // An empty list throws ArgumentException, because the first entry is read
            // unconditionally below.
            if (accessLogItems.Count == 0)
                throw new ArgumentException("Empty access logs items list", nameof (accessLogItems));

            // TrackingState must be stored before SetMemberViewModel runs, since that method reads
            // it to decide whether the email is shown.
            TrackingState = state;
            SetMemberViewModel(accessLogItems[0]);
            LiveLinkAccessLogItem logItem = accessLogItems[0];

            // If there are only open failures, the IsFailedOpen should be set true
            if (accessLogItems.Count == 1)
            {
                // Only a single-entry list can be flagged. It counts as failed when that entry is
                // one of the three open-failure events; a plain Open gives false.
                IsFailedOpen = logItem.Event == LiveLinkAccessLogItem.Types.Event.OpenFailVerification
                    || logItem.Event == LiveLinkAccessLogItem.Types.Event.OpenFailUserNotInteractive
                    || logItem.Event == LiveLinkAccessLogItem.Types.Event.OpenFailPassword;
            }
        }

        /// <summary> Sets the platform image and hides it for an unknown platform </summary>
        protected void SetPlatformImage(LiveLinkAccessLogItem item)
        {
            string imageName;

            // Example: Os Windows gives the image path ../Images/accesslogs/windows.png.
            switch (item.Os)
            {
                case Platform.Types.OS.Android:
                case Platform.Types.OS.Ios:
                case Platform.Types.OS.Linux:
                case Platform.Types.OS.Mac:
                case Platform.Types.OS.Windows:
                    imageName = item.Os.ToString().ToLower();
                    break;

                default:
                    {
                        // If tracking mode is ManualAccessLog or AutomaticAccessLog and OS is unknown then then log emerged from mobile or desktop application.
                        if (TrackingState == LiveLinkState.Types.TrackingState.ManualAccessLog
                            || TrackingState == LiveLinkState.Types.TrackingState.AutomaticAccessLog)
                        {
                            // An unknown OS under manual or automatic access-log tracking leaves
                            // PlatformImage unchanged.
                            return;
                        }
                        // Under any other tracking state, an unknown OS maps to the web-client
                        // icon.
                        imageName = "webclient";
                        break;
                    }
            }

            PlatformImage = new WinGuiV5.MarkupExtensions.MultiDpiWin10Extension(@"../Images/accesslogs/" + imageName + ".png").MyProvideValue();
        }

        /// <summary> Sets the memberViewModel's Email (placeholder for unverified users), Name or Name (placeholder) </summary>
        protected void SetMemberViewModel(LiveLinkAccessLogItem item)
        {
            // A new member object is built on every call and replaces the previous one.
            MemberViewModel = new MemberViewModel();

            // Set email
            if (!string.IsNullOrEmpty(item.Email))
            {
                // The email fills both Email and Name only under VerifiedAccessLog; any other
                // state stores empty strings in both.
                MemberViewModel.Email = Name = TrackingState == LiveLinkState.Types.TrackingState.VerifiedAccessLog ? item.Email : string.Empty;

                // Set name
                Zenlavo.AsyncCore.ManagedWrapper.ProtoWrapper<ContactState> contact = _coreService.Cache.Contacts.Values.FirstOrDefault(x => x.Proto.Email.Equals(item.Email, StringComparison.OrdinalIgnoreCase));

                // The contact lookup compares emails ignoring case and runs whatever the tracking
                // state, so a matched contact's name is shown even when the email is hidden. Both
                // first and last name must be non-empty for the match to be used.
                if (contact != null && !string.IsNullOrEmpty(contact.Proto.FirstName) && !string.IsNullOrEmpty(contact.Proto.LastName))
                {
                    // Example: first name Ann and last name Lee set FirstName to Ann, LastName to
                    // Lee, and both Name properties to Ann Lee.
                    MemberViewModel.Name = Name = (MemberViewModel.FirstName = contact.Proto.FirstName) + " " +
                                                  (MemberViewModel.LastName = contact.Proto.LastName);
                }
            }
            else
            {
                // Otherwise set placeholder
                MemberViewModel.Email = string.Empty;
                // An entry with no email becomes an unverified visitor with an empty email, a
                // placeholder name and the unverified flag set.
                MemberViewModel.Name = Name = Resources.AccessLogs_UnverifiedVisitor;
                MemberViewModel.IsUnverifiedVisitor = true;
            }
        }

        /// <summary> Sets the tooltip based on the known Os and Client values </summary>
        protected void SetPlatformToolTip(LiveLinkAccessLogItem item)
        {
            // Browser and Location are stored even when the chosen template does not use them.
            Browser = Client.GetClient(item);
            Location = Os.GetLocation(item);
            IpAddress = item.IpAddress;

            string os = Os.GetOs(item);

            // Undefined counts as unknown, just like the explicit unknown value, for both OS and
            // client.
            bool isUnknownOs = item.Os == Platform.Types.OS.Undefined || item.Os == Platform.Types.OS.UnknownOs;
            bool isUnknownClient = item.Client == LiveLinkAccessLogItem.Types.Client.Undefined || item.Client == LiveLinkAccessLogItem.Types.Client.UnknownClient;

            if (!isUnknownOs)
            {
                if (!isUnknownClient)
                {
                    // When both are known, the template arguments are OS, browser, location and IP
                    // address in that order; the other branches drop whichever part is unknown.
                    PlatformToolTip = Smart.Format(Resources.AccessLogs_Platform_Tooltip_KnownOs_KnownClient, os, Browser, Location, IpAddress);
                }
                else
                {
                    PlatformToolTip = Smart.Format(Resources.AccessLogs_Platform_Tooltip_KnownOs_UnknownClient, os, Location, IpAddress);
                }
            }
            else
            {
                if (!isUnknownClient)
                {
                    PlatformToolTip = Smart.Format(Resources.AccessLogs_Platform_Tooltip_UnknownOs_KnownClient, Browser, Location, IpAddress);
                }
                else
                {
                    PlatformToolTip = Smart.Format(Resources.AccessLogs_Platform_Tooltip_UnknownOs_UnknownClient, Location, IpAddress);
                }
            }
        }

        /// <summary> Sets the tooltip for name </summary>
        protected void SetNameToolTip(LiveLinkAccessLogItem item)
        {
            // For placeholder set placeholder only
            if (string.IsNullOrEmpty(item.Email))
            {
                // This check looks only at the entry's email and not at the tracking state, so an
                // entry with an email shows it here even when Name hides it.
                NameToolTip = Resources.AccessLogs_NameUnverified_Tooltip;
                return;
            }

            // Otherwise set Email
            NameToolTip = Smart.Format(Resources.AccessLogs_Name_Tooltip, item.Email);
        }
    }
}

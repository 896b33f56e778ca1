/*
 * Turns a non-empty list of LiveLinkAccessLogItem records into one bindable row that shows who
 * opened the link, when, from which platform, and what they did with the file. Initialize takes
 * the identity, tracking mode and file path from the first item, then passes every item to
 * Include. Include keeps the earliest date, raises the action flags and adds page-view totals into
 * running fields. After that, the platform and tooltip setters read the first item, and the page
 * chart is built from the first item that carries tracking data. Property setters also raise
 * change notifications for the read-only properties derived from them, and the file icon is loaded
 * in the background through the icon service.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Converters;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.MessengerMessages;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.ViewModel.Share;
using static WinGuiV5.ThirdParty.IconReader;

namespace WinGuiV5.ViewModel.AccessLogs
{
    public class AccessLogsItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Used only by Initialize, which loads the file icon asynchronously through it.
        /// </summary>
        private readonly IIconService _iconService;

        /// <summary>
        /// Running page-view counters kept across Include calls. VisitPercentage is the share of
        /// pages with any view time among pages up to the highest page number seen. Each counter
        /// keeps its largest value over all items, not a sum.
        /// </summary>
        private int _pagesWithValue;
        private int _pageMax;

        /// <summary>
        /// Sum of TotalViewSeconds over every page of every included item. It drives VisitLength,
        /// its tooltip and the chart description.
        /// </summary>
        private int _visitLengthInSeconds;

        /// <summary>
        /// Set by Initialize from the link's ConsumptionTrackingState before any item is included.
        /// Include and IncludeTrackingData return early while these are false.
        /// </summary>
        private bool _isAdvancedLinkTrackingEnabled;
        private bool _isPageViewTrackingEnabled;

        private string _name;
        private DateTime _accessDateTime;
        private LiveLinkState.Types.TrackingState _trackingState;
        private ImageSource _platformImage;
        private string _browser;
        private string _location;
        private string _ipAddress;
        private bool _isFailedOpen;
        private string _relPath;
        private ImageSource _fileIcon;
        private string _visitLength;
        private double _visitPercentage;
        private bool _isDeleted;
        private bool _wasViewed;
        private bool _wasSigned;
        private bool _wasDownloaded;
        private bool _wasSavedToZenlavo;
        private bool _isInDirectoryLink;
        private string _platformToolTip;
        private string _nameToolTip;
        private string _accessResultToolTip;
        private string _visitLengthToolTip;
        private HorizontalBarChartViewModel _pageViewTrackingChartData;
        private string _legendHalfTime;
        private string _legendTotalTime;
        private string _pageViewTrackingViewDescription;

        public string Name
        {
            get { return _name; }
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal)) return;
                _name = value;
                NotifyPropertyChanged("Name");
            }
        }

        public DateTime AccessDateTime
        {
            get { return _accessDateTime; }
            set
            {
                if (DateTime.Equals(_accessDateTime, value)) return;
                _accessDateTime = value;
                NotifyPropertyChanged("AccessDateTime");
            }
        }

        /// <summary>
        /// Changing the state also notifies IsMinimalTrackingState, because that property is
        /// computed from this one.
        /// </summary>
        public LiveLinkState.Types.TrackingState TrackingState
        {
            get { return _trackingState; }
            set
            {
                if (TrackingState == value)
                    return;

                _trackingState = value;
                NotifyPropertyChanged("IsMinimalTrackingState");
                NotifyPropertyChanged("TrackingState");
            }
        }

        /// <summary>
        /// True for the two tracking levels that carry no platform details. SetPlatformImage uses
        /// the same pair to skip the fallback image.
        /// </summary>
        public bool IsMinimalTrackingState => TrackingState == LiveLinkState.Types.TrackingState.Accesslogs ||
                                              TrackingState == LiveLinkState.Types.TrackingState.Minimal;

        public ImageSource PlatformImage
        {
            get { return _platformImage; }
            set
            {
                if (Equals(_platformImage, value)) return;
                _platformImage = value;
                NotifyPropertyChanged("PlatformImage");
            }
        }

        public string Browser
        {
            get { return _browser; }
            set
            {
                if (string.Equals(_browser, value, StringComparison.Ordinal)) return;
                _browser = value;
                NotifyPropertyChanged("Browser");
            }
        }

        public string Location
        {
            get { return _location; }
            set
            {
                if (string.Equals(_location, value, StringComparison.Ordinal)) return;
                _location = value;
                NotifyPropertyChanged("Location");
            }
        }

        public string IpAddress
        {
            get { return _ipAddress; }
            set
            {
                if (string.Equals(_ipAddress, value, StringComparison.Ordinal)) return;
                _ipAddress = value;
                NotifyPropertyChanged("IpAddress");
            }
        }

        public bool IsFailedOpen
        {
            get { return _isFailedOpen; }
            set
            {
                if (_isFailedOpen == value) return;
                _isFailedOpen = value;
                NotifyPropertyChanged("IsFailedOpen");
            }
        }

        public string RelPath
        {
            get { return _relPath; }
            set
            {
                if (string.Equals(_relPath, value, StringComparison.Ordinal)) return;
                _relPath = value;
                NotifyPropertyChanged("RelPath");
            }
        }

        public ImageSource FileIcon
        {
            get { return _fileIcon; }
            set
            {
                if (Equals(_fileIcon, value)) return;
                _fileIcon = value;
                NotifyPropertyChanged("FileIcon");
            }
        }

        public string VisitLength
        {
            get { return _visitLength; }
            set
            {
                if (string.Equals(_visitLength, value, StringComparison.Ordinal)) return;
                _visitLength = value;
                NotifyPropertyChanged("VisitLength");
            }
        }

        /// <summary>
        /// Setting the value also notifies FormattedVisitPercentage, VisitPercentageToolTip and
        /// FileActionsToolTip, because each of them reads it.
        /// </summary>
        public double VisitPercentage
        {
            get { return _visitPercentage; }
            set
            {
                if (_visitPercentage == value) return;

                _visitPercentage = value;

                NotifyPropertyChanged("FormattedVisitPercentage");
                NotifyPropertyChanged("VisitPercentageToolTip");
                NotifyPropertyChanged("FileActionsToolTip");
                NotifyPropertyChanged("VisitPercentage");
            }
        }

        /// <summary>
        /// HasPageViewTrackingChartData is false for deleted files, so it is notified here as well.
        /// </summary>
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                if (_isDeleted == value) return;
                _isDeleted = value;
                NotifyPropertyChanged("HasPageViewTrackingChartData");
                NotifyPropertyChanged("IsDeleted");
            }
        }

        /// <summary>
        /// Each of the four action flags notifies FileActions and FileActionsToolTip, because both
        /// are built from the flags.
        /// </summary>
        public bool WasViewed
        {
            get { return _wasViewed; }
            set
            {
                if (_wasViewed == value) return;
                _wasViewed = value;
                NotifyPropertyChanged("FileActions");
                NotifyPropertyChanged("FileActionsToolTip");
                NotifyPropertyChanged("WasViewed");
            }
        }

        public bool WasSigned
        {
            get { return _wasSigned; }
            set
            {
                if (_wasSigned == value) return;
                _wasSigned = value;
                NotifyPropertyChanged("FileActions");
                NotifyPropertyChanged("FileActionsToolTip");
                NotifyPropertyChanged("WasSigned");
            }
        }

        public bool WasDownloaded
        {
            get { return _wasDownloaded; }
            set
            {
                if (_wasDownloaded == value) return;
                _wasDownloaded = value;
                NotifyPropertyChanged("FileActions");
                NotifyPropertyChanged("FileActionsToolTip");
                NotifyPropertyChanged("WasDownloaded");
            }
        }
        
        public bool WasSavedToZenlavo
        {
            get { return _wasSavedToZenlavo; }
            set
            {
                if (_wasSavedToZenlavo == value) return;
                _wasSavedToZenlavo = value;
                NotifyPropertyChanged("FileActions");
                NotifyPropertyChanged("FileActionsToolTip");
                NotifyPropertyChanged("WasSavedToZenlavo");
            }
        }

        public bool IsInDirectoryLink
        {
            get { return _isInDirectoryLink; }
            set
            {
                if (_isInDirectoryLink == value) return;
                _isInDirectoryLink = value;
                NotifyPropertyChanged("IsInDirectoryLink");
            }
        }

        public string PlatformToolTip
        {
            get { return _platformToolTip; }
            set
            {
                if (string.Equals(_platformToolTip, value, StringComparison.Ordinal)) return;
                _platformToolTip = value;
                NotifyPropertyChanged("PlatformToolTip");
            }
        }

        public string NameToolTip
        {
            get { return _nameToolTip; }
            set
            {
                if (string.Equals(_nameToolTip, value, StringComparison.Ordinal)) return;
                _nameToolTip = value;
                NotifyPropertyChanged("NameToolTip");
            }
        }

        public string AccessResultToolTip
        {
            get { return _accessResultToolTip; }
            set
            {
                if (string.Equals(_accessResultToolTip, value, StringComparison.Ordinal)) return;
                _accessResultToolTip = value;
                NotifyPropertyChanged("AccessResultToolTip");
            }
        }

        public string VisitLengthToolTip
        {
            get { return _visitLengthToolTip; }
            set
            {
                if (string.Equals(_visitLengthToolTip, value, StringComparison.Ordinal)) return;
                _visitLengthToolTip = value;
                NotifyPropertyChanged("VisitLengthToolTip");
            }
        }

        /// <summary>
        /// A new PercentageConverter is created on every read, and its result is cast to string.
        /// </summary>
        public string FormattedVisitPercentage => (string)new PercentageConverter().Convert(VisitPercentage, null, null, null);

        public string VisitPercentageToolTip => Resources.AccessLogs_VisitPercentage_Tooltip.FormatSmart(FormattedVisitPercentage);

        public HorizontalBarChartViewModel PageViewTrackingChartData
        {
            get { return _pageViewTrackingChartData; }
            set
            {
                if (Equals(_pageViewTrackingChartData, value)) return;
                _pageViewTrackingChartData = value;
                NotifyPropertyChanged("HasPageViewTrackingChartData");
                NotifyPropertyChanged("PageViewTrackingChartData");
            }
        }

        /// <summary>
        /// The chart is shown only when chart data with items exists and the file has not been
        /// deleted.
        /// </summary>
        public bool HasPageViewTrackingChartData => PageViewTrackingChartData?.ChartItems != null && !IsDeleted;

        public string LegendHalfTime
        {
            get { return _legendHalfTime; }
            set
            {
                if (string.Equals(_legendHalfTime, value, StringComparison.Ordinal)) return;
                _legendHalfTime = value;
                NotifyPropertyChanged("LegendHalfTime");
            }
        }

        public string LegendTotalTime
        {
            get { return _legendTotalTime; }
            set
            {
                if (string.Equals(_legendTotalTime, value, StringComparison.Ordinal)) return;
                _legendTotalTime = value;
                NotifyPropertyChanged("LegendTotalTime");
            }
        }

        public string PageViewTrackingViewDescription
        {
            get { return _pageViewTrackingViewDescription; }
            set
            {
                if (string.Equals(_pageViewTrackingViewDescription, value, StringComparison.Ordinal)) return;
                _pageViewTrackingViewDescription = value;

                NotifyPropertyChanged("PageViewTrackingViewDescription");
            }
        }

        public string FileActions
        {
            get
            {
                // Signing wins over viewing. A download and a save to Zenlavo both lead to the same
                // "saved" wording. With no action at all, a dash is shown.
                bool onlyViewedOrSigned = !WasDownloaded && !WasSavedToZenlavo;
                // Example: WasSigned and WasDownloaded are both true, so onlyViewedOrSigned is
                // false and the signed-and-saved wording is returned, whatever WasViewed holds.
                if (WasSigned)
                {
                    return onlyViewedOrSigned ? Resources.AccessLogs_FileActions_Signed : Resources.AccessLogs_FileActions_SignedSaved;
                }

                if (WasViewed)
                {
                    return onlyViewedOrSigned ? Resources.AccessLogs_FileActions_Viewed : Resources.AccessLogs_FileActions_ViewedSaved;
                }

                return onlyViewedOrSigned ? "—" : Resources.AccessLogs_FileActions_Saved;
            }
        }

        public string FileActionsToolTip
        {
            get
            {
                // Builds a multi-line tooltip with one line per action group: signed, else viewed,
                // then downloaded, then saved. A newline is added only when a later line will
                // follow.
                var toolTip = string.Empty;
                if (WasSigned)
                {
                    toolTip = Resources.AccessLogs_Signed_Tooltip;
                    if (WasDownloaded || WasSavedToZenlavo) toolTip += Environment.NewLine;
                }
                else if (WasViewed)
                {
                    // When page-view tracking is on and some share was recorded, the viewed line
                    // shows the percentage, such as the one formatted from 0.4, instead of the
                    // plain viewed text.
                    toolTip += _isPageViewTrackingEnabled && VisitPercentage > 0 ? Resources.AccessLogs_VisitPercentage_Tooltip.FormatSmart(FormattedVisitPercentage) : Resources.AccessLogs_View_Tooltip;
                    if (WasDownloaded || WasSavedToZenlavo) toolTip += Environment.NewLine;
                }
                
                if (WasDownloaded)
                {
                    toolTip += Resources.AccessLogs_Download_Tooltip;
                    if (WasSavedToZenlavo) toolTip += Environment.NewLine;
                }

                if (WasSavedToZenlavo)
                {
                    toolTip += Resources.AccessLogs_SaveToTresor_Tooltip;
                }

                // Returns null rather than an empty string when no action flag is set.
                return !string.IsNullOrEmpty(toolTip) ? toolTip : null;
            }
        }

        public ICommand DetailsCommand { get; }

        /// <summary>
        /// Fills sample values only when App.IsDesignTime is true, so the designer has something to
        /// render.
        /// </summary>
        public AccessLogsItemViewModel()
        {
            if (!App.IsDesignTime) return;

            Name = "alma";
            RelPath = "alma.jpeg";
            FileIcon = new MultiDpiWin10Extension("../Images/cloudbrowsericons/jpeg.png").MyProvideValue();
            WasSavedToZenlavo = true;
            WasDownloaded = true;
            WasViewed = true;
            VisitPercentage = Math.PI / 10d;
            VisitLength = "30 sec";
            AccessDateTime = DateTime.Now;
            Location = "Tata, HU";
            IpAddress = "999.999.999.999";
            PlatformImage = new MultiDpiWin10Extension("../Images/accesslogs/" + Platform.Types.OS.Android.ToString().ToLower() + ".png").MyProvideValue();
            PageViewTrackingChartData = new HorizontalBarChartViewModelDesignTime();
            DetailsCommand = new DelegateCommand(null, null, null);
        }

        /// <summary>
        /// SimpleIoc from MvvmLight picks this constructor when it builds the type.
        /// </summary>
        [PreferredConstructor]
        public AccessLogsItemViewModel(IIconService iconService)
        {
            _iconService = iconService;
            // Sends this row through the messenger so that a listener can open its details.
            DetailsCommand = new DelegateCommand(_ => MessengerInstance.Send(new ShowAccessLogsDetailsMessage(this)));
        }

        /// <summary>
        /// Call order matters. TrackingState must be set before SetPlatformImage reads it, and the
        /// tracking flags must be set before the Include loop. The Include loop must finish before
        /// SetConsumptionTrackingData, which reads _visitLengthInSeconds, WasSigned and
        /// FormattedVisitPercentage.
        /// </summary>
        public void Initialize(System.Collections.Generic.List<LiveLinkAccessLogItem> accessLogItems, LiveLinkState.Types.TrackingState state, LiveLinkState liveLinkState, bool isInDirectoryLink)
        {
            // An empty list throws, because firstItem is read right after this check.
            if (accessLogItems.Count == 0) throw new ArgumentException("Empty access logs items list", "accessLogItems");

            LiveLinkAccessLogItem firstItem = accessLogItems[0];

            TrackingState = state;

            // A missing or empty email shows the unverified-visitor text instead.
            Name = string.IsNullOrEmpty(firstItem.Email) ? Resources.AccessLogs_UnverifiedVisitor : firstItem.Email;

            // IsFailedOpen is set only for a single-item row. With several items it keeps its
            // previous value.
            if (accessLogItems.Count == 1)
                IsFailedOpen = firstItem.Event == LiveLinkAccessLogItem.Types.Event.BadPassword || firstItem.Event == LiveLinkAccessLogItem.Types.Event.FailAutoWhitelistNew || firstItem.Event == LiveLinkAccessLogItem.Types.Event.FailAutoConfirmedEmail;

            // Any known consumption tracking level turns on action tracking. Only the PageView
            // level also turns on page statistics.
            _isAdvancedLinkTrackingEnabled = liveLinkState.ConsumptionTrackingState != LiveLinkState.Types.ConsumptionTrackingState.Unknown;
            _isPageViewTrackingEnabled = liveLinkState.ConsumptionTrackingState == LiveLinkState.Types.ConsumptionTrackingState.PageView;

            // Starts from the earliest date in the list. Include later only moves AccessDateTime
            // earlier, never later.
            AccessDateTime = accessLogItems.Min(x => x.Date).ToDateTime(false);

            RelPath = firstItem.RelPath ?? string.Empty;
            // A row counts as deleted when it has no path but some item records a download, open
            // or upload of a file.
            IsDeleted = string.IsNullOrEmpty(RelPath) && accessLogItems.Any(x => x.Event == LiveLinkAccessLogItem.Types.Event.Downloaded || x.Event == LiveLinkAccessLogItem.Types.Event.Opened || x.Event == LiveLinkAccessLogItem.Types.Event.Uploaded);

            IsInDirectoryLink = isInDirectoryLink;

            if (!string.IsNullOrEmpty(RelPath) || IsDeleted)
            {
                // A deleted file asks the icon service for ".file" in place of a path. The path is
                // copied into a local so the background lambda does not read RelPath later.
                var relPath = IsDeleted ? ".file" : RelPath;
                DispatcherExtensions.RunOnBg(async () =>
                {
                    FileIcon = await _iconService.GetIconAsync(relPath, IconSize.Large, true);
                });
            }

            foreach (var item in accessLogItems)
            {
                Include(item);
            }

            // Platform, name and access-result details come only from the first item, not from the
            // merged list.
            SetPlatformImage(firstItem);
            SetPlatformToolTip(firstItem);
            SetNameToolTip(firstItem);
            SetAccessResultToolTip(firstItem);

            // Only the first item that has ConsumptionTrackingData feeds the chart. Its
            // description still uses the visit totals gathered from all items.
            var itemWithTrackingData = accessLogItems.FirstOrDefault(item => item.ConsumptionTrackingData != null);
            if (itemWithTrackingData != null)
            {
                SetConsumptionTrackingData(itemWithTrackingData);
            }
        }

        /// <summary>
        /// Merges one more log item into this row. The date is merged even when action tracking is
        /// off; action flags and page data are merged only when it is on.
        /// </summary>
        public void Include(LiveLinkAccessLogItem accessLogItem)
        {
            var itemDate = accessLogItem.Date.ToDateTime(false);
            if (AccessDateTime > itemDate) AccessDateTime = itemDate;

            if (!_isAdvancedLinkTrackingEnabled) return;

            // Each event only sets a flag to true, so flags build up across items and are never
            // cleared here. Other events change no flag.
            switch (accessLogItem.Event)
            {
                case LiveLinkAccessLogItem.Types.Event.Uploaded:
                    WasSavedToZenlavo = true;
                    break;
                case LiveLinkAccessLogItem.Types.Event.Downloaded:
                    WasDownloaded = true;
                    break;
                case LiveLinkAccessLogItem.Types.Event.Opened:
                    WasViewed = true;
                    break;
                case LiveLinkAccessLogItem.Types.Event.SignRequestFinalized:
                    WasSigned = true;
                    break;
            }

            IncludeTrackingData(accessLogItem);
        }

        private void IncludeTrackingData(LiveLinkAccessLogItem accessLogItem)
        {
            // Items without page data, or rows without page-view tracking, add nothing.
            if (!_isPageViewTrackingEnabled || (accessLogItem.ConsumptionTrackingData?.Page?.Count ?? 0) == 0) return;

            var tracking = accessLogItem.ConsumptionTrackingData;

            // Example: five pages listed, three of them with nonzero time, and a highest page
            // number of 5, so VisitPercentage is 3 / 5.0 = 0.6. A later item lowers neither
            // counter.
            _pagesWithValue = Math.Max(tracking.Page.Count(x => x.TotalViewSeconds != 0), _pagesWithValue);
            _pageMax = Math.Max((int)tracking.Page.Max(x => x.Page), _pageMax);
            VisitPercentage = _pagesWithValue / (double)_pageMax;

            _visitLengthInSeconds += tracking.Page.Sum(x => (int)x.TotalViewSeconds);
                
            // The visit length texts are left unset while no seconds have been recorded.
            if (_visitLengthInSeconds == 0) return;
            var visitLength = TimeSpan.FromSeconds(_visitLengthInSeconds);
            // Example: 75 seconds gives "00:01:15". Because TotalMinutes is 1.25, the minutes
            // tooltip gets 1.25; 45 seconds would use the seconds tooltip with 45.
            VisitLength = visitLength.ToString(@"hh\:mm\:ss");
            VisitLengthToolTip = visitLength.TotalMinutes < 1 ? Resources.AccessLogs_VisitLengthSeconds_Tooltip.FormatSmart((int)Math.Floor(visitLength.TotalSeconds)) : Resources.AccessLogs_VisitLengthMinutes_Tooltip.FormatSmart(visitLength.TotalMinutes);
        }

        /// <summary>
        /// Builds a chart row with zero view time for a page that has no entry in the tracking
        /// data.
        /// </summary>
        static private IHorizontalBarChartItemViewModel PageNumberToEmptyChartItem(ulong page, ulong maxDuration)
        {
             return new PageViewTrackingItemViewModel(new LiveLinkAccessLogItem.Types.PageViewData { Page = page, TotalViewSeconds = 0 }, maxDuration);
        }

        static private IHorizontalBarChartItemViewModel PageViewDataToViewModel(LiveLinkAccessLogItem.Types.PageViewData pvd, ulong maxDuration)
        {
            return new PageViewTrackingItemViewModel(pvd, maxDuration);
        }

        /// <summary>
        /// Known OS values map to an image named after the lowercased enum name; Windows, for
        /// example, gives "../Images/accesslogs/windows.png". Any other OS falls back to the
        /// "webclient" image.
        /// </summary>
        protected void SetPlatformImage(LiveLinkAccessLogItem item)
        {
            string os;

            switch (item.Os)
            {
                case Platform.Types.OS.Windows:
                case Platform.Types.OS.Osx:
                case Platform.Types.OS.Ios:
                case Platform.Types.OS.Android:
                case Platform.Types.OS.Linux:
                    os = item.Os.ToString().ToLower();
                    break;
                default:
                    // At the two minimal tracking levels an unknown OS shows no image at all, so
                    // PlatformImage keeps its current value.
                    if (TrackingState == LiveLinkState.Types.TrackingState.Minimal || TrackingState == LiveLinkState.Types.TrackingState.Accesslogs) return;
                    os = "webclient";
                    break;
            }

            PlatformImage = new MultiDpiExtension("../Images/accesslogs/" + os + ".png").MyProvideValue();
        }

        protected void SetPlatformToolTip(LiveLinkAccessLogItem item)
        {
            // Browser, Location and IpAddress are set here as bound properties, and they also fill
            // the tooltip text below.
            Browser = item.GetClient();
            Location = item.GetLocation();
            IpAddress = item.IpAddress;
            
            var osName = item.GetOs();

            // Unknown and Unsupported both count as an unknown OS, and Unknown and Other both
            // count as an unknown client. Together these choose one of four tooltip templates.
            var unknownOs = item.Os == Platform.Types.OS.Unknown || item.Os == Platform.Types.OS.Unsupported;
            var unknownClient = item.Client == LiveLinkAccessLogItem.Types.Client.Unknown || item.Client == LiveLinkAccessLogItem.Types.Client.Other;

            // A known OS adds its name as the first argument. An unknown client drops the browser
            // argument.
            if (!unknownOs)
            {
                if (!unknownClient)
                    PlatformToolTip = Resources.AccessLogs_Platform_Tooltip_KnownOs_KnownClient.FormatSmart(osName, Browser, Location, IpAddress);
                else
                    PlatformToolTip = Resources.AccessLogs_Platform_Tooltip_KnownOs_UnknownClient.FormatSmart(osName, Location, IpAddress);
            }
            else
            {
                // An unknown OS takes the UnknownOs resources, whose placeholders match these arguments.
                if (!unknownClient)
                    PlatformToolTip = Resources.AccessLogs_Platform_Tooltip_UnknownOs_KnownClient.FormatSmart(Browser, Location, IpAddress);
                else
                    PlatformToolTip = Resources.AccessLogs_Platform_Tooltip_UnknownOs_UnknownClient.FormatSmart(Location, IpAddress);
            }
        }

        protected void SetNameToolTip(LiveLinkAccessLogItem item)
        {
            if (string.IsNullOrEmpty(item.Email))
            {
                NameToolTip = Resources.AccessLogs_NameUnverified_Tooltip;
            }
            else
            {
                NameToolTip = Resources.AccessLogs_Name_Tooltip.FormatSmart(item.Email);
            }
        }

        protected void SetAccessResultToolTip(LiveLinkAccessLogItem item)
        {
            // Events not listed here leave AccessResultToolTip at its current value.
            if (item.Event == LiveLinkAccessLogItem.Types.Event.Unknown)
            {
                AccessResultToolTip = null;
            }
            else if (item.Event == LiveLinkAccessLogItem.Types.Event.BadPassword)
            {
                AccessResultToolTip = Resources.AccessLogs_BadPassword;
            }
            else if (item.Event == LiveLinkAccessLogItem.Types.Event.FailAutoWhitelistNew || item.Event == LiveLinkAccessLogItem.Types.Event.FailAutoConfirmedEmail)
            {
                AccessResultToolTip = Resources.AccessLogs_FailedWhitelistedAccess;
            }
        }

        private void SetConsumptionTrackingData(LiveLinkAccessLogItem accessLogItem)
        {
            // Items without pages produce no chart, and the chart data and legends keep their
            // current values.
            if ((accessLogItem.ConsumptionTrackingData?.Page?.Count ?? 0) == 0) return;

            // The chart scale is the longest single-page time rounded up to a fixed step. The
            // legend shows half of it and all of it; ulong division truncates, so 120 gives
            // "01:00" and "02:00", and 1800 gives "15:00" and "30:00".
            var maxDuration = CalculateMaxDurationForChart(accessLogItem.ConsumptionTrackingData.Page.Max(x => x.TotalViewSeconds));

            LegendHalfTime = (TimeSpan.FromSeconds(maxDuration / 2)).ToString(@"mm\:ss");
            LegendTotalTime = (TimeSpan.FromSeconds(maxDuration)).ToString(@"mm\:ss");

            var maxPageNumber = (int)accessLogItem.ConsumptionTrackingData.Page.Max(x => x.Page);

            var chartItems = accessLogItem.ConsumptionTrackingData.Page.Select(x => PageViewDataToViewModel(x, maxDuration)).ToList();

            // For more than two pages, page numbers from the range that have no entry get empty
            // rows, so the chart shows gaps as zero-length bars. The list is then sorted by page
            // number.
            if (maxPageNumber > 2)
            {
                chartItems.AddRange(IEnumerableExtensions.GetNumbersRange(1, maxPageNumber - 1).Where(i => chartItems.All(x => x.Page != i)).Select(i => PageNumberToEmptyChartItem((ulong)i, maxDuration)));
            }

            PageViewTrackingChartData = new HorizontalBarChartViewModel
            {
                ChartItems = chartItems.OrderBy(x => x.Page).ToList()
            };

            // Signed and unsigned visits use different templates. Over 60 seconds, the minute and
            // second parts are passed, so 75 seconds gives 1 and 15; otherwise the total seconds
            // are passed, such as 45.
            var visitLength = TimeSpan.FromSeconds(_visitLengthInSeconds);
            PageViewTrackingViewDescription = WasSigned 
                ? visitLength.TotalSeconds > 60 
                ? Resources.AccessLogs_PageViewTracking_ViewAndSignedDescription_WithMinutes.FormatSmart(FormattedVisitPercentage, visitLength.Minutes, visitLength.Seconds) 
                : Resources.AccessLogs_PageViewTracking_ViewAndSignedDescription.FormatSmart(FormattedVisitPercentage, visitLength.TotalSeconds) 
                : visitLength.TotalSeconds > 60 
                ? Resources.AccessLogs_PageViewTracking_ViewDescription_WithMinutes.FormatSmart(FormattedVisitPercentage, visitLength.Minutes, visitLength.Seconds)
                : Resources.AccessLogs_PageViewTracking_ViewDescription.FormatSmart(FormattedVisitPercentage, visitLength.TotalSeconds);
        }

        /// <summary>
        /// Returns the first step among 0.5, 1, 2, 5, 10, 20 and 30 minutes that is strictly longer
        /// than the input, in seconds. Example: 95 seconds gives 120, and exactly 60 seconds also
        /// gives 120 because the comparison is strict. Inputs of 30 minutes or more give 1800.
        /// </summary>
        static private ulong CalculateMaxDurationForChart(ulong maxTotalViewSeconds)
        {
            var visitLength = TimeSpan.FromSeconds(maxTotalViewSeconds);
            var durations = new System.Collections.Generic.List<double> { 0.5, 1, 2, 5, 10, 20, 30 };
            foreach (var duration in durations)
            {
                var newDuration = TimeSpan.FromMinutes(duration);
                if (visitLength < newDuration)
                {
                    return (ulong)Math.Floor(newDuration.TotalSeconds);
                }
            }

            return (ulong)TimeSpan.FromMinutes(30).TotalSeconds;
        }
    }
}

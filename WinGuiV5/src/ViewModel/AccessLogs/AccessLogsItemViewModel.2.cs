/*
 * Builds one row of grouped link access logs for display. Initialize takes a non-empty list of log
 * items and sets the visitor, date, path and deletion state from them. It then passes every item
 * to Include, which keeps the earliest date and, when advanced tracking is on, sets the view,
 * download and save flags and adds to the private page-view counters. Because those counters
 * persist, later Include calls extend the totals. The per-page chart and its description are built
 * last, from the first item that carries consumption data, so they see the summed visit length.
 * DetailsCommand sends a message that carries this row.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.ZeroKnowledge;
using WinGuiV5.Converters;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Model.Commands;
using WinGuiV5.MvvmMessenger.Base;
using WinGuiV5.MessengerMessages;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.ThirdParty.IconReader;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.ViewModel.Share;
using static Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types;
using static Zenlavo.AsyncApi.Messages.Platform.Types;
using static Zenlavo.AsyncApi.Messages.LiveLinkState.Types;
using GalaSoft.MvvmLight.Ioc;
using static WinGuiV5.Test.AutomationProperties;

namespace WinGuiV5.ViewModel.AccessLogs
{
    /// <summary>
    /// Many setters also raise change notifications for computed properties that read them, so
    /// bindings to FileActions, the tooltips and HasPageViewTrackingChartData refresh without being
    /// stored.
    /// </summary>
    public class AccessLogsItemViewModel : ViewModelBase
    {
        #region Private fields

        /// <summary>
        /// Assigned only by the injected constructor. Initialize uses it to load the file icon, so
        /// rows built by the parameterless constructor have no service.
        /// </summary>
        private readonly IIconService _iconService;

        /// <summary>
        /// The largest count of pages with non-zero view time found in any single item, not a union
        /// across items. It is the numerator of VisitPercentage.
        /// </summary>
        private int _pagesWithValue;
        /// <summary>
        /// The highest page number seen across all included items. It is the denominator of
        /// VisitPercentage.
        /// </summary>
        private int _pageMax;
        /// <summary>
        /// Summed over every included item, so it grows with each Include call. It is also read by
        /// SetConsumptionTrackingData for the chart description.
        /// </summary>
        private int _visitLengthInSeconds;

        /// <summary>
        /// Both flags are set in Initialize from the link state, before any item is included.
        /// Include called before Initialize would see them false and record only the date.
        /// </summary>
        private bool _isAdvancedLinkTrackingEnabled;
        private bool _isPageViewTrackingEnabled;

        #endregion Private fields

        #region Public properties

        private string name;

        public string Name
        {
            get => name;
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal))
                    return;

                name = value;
                NotifyPropertyChanged();
            }
        }

        private DateTime accesDateTime;

        public DateTime AccessDateTime
        {
            get => accesDateTime;
            set
            {
                if (accesDateTime.Equals(value))
                    return;

                accesDateTime = value;
                NotifyPropertyChanged();
            }
        }

        private TrackingState trackingState;

        public TrackingState TrackingState
        {
            get => trackingState;
            set
            {
                if (trackingState == value)
                    return;

                trackingState = value;
                // IsMinimalTrackingState is computed from this value, so its binding is refreshed
                // here too.
                NotifyPropertyChanged(nameof(IsMinimalTrackingState));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// SetPlatformImage reads this to leave the platform image unset for unrecognised operating
        /// systems.
        /// </summary>
        public bool IsMinimalTrackingState =>
            TrackingState == TrackingState.MinimalDuration ||
            TrackingState == TrackingState.MinimalDbOnly;

        private ImageSource platformImage;

        public ImageSource PlatformImage
        {
            get => platformImage;
            set
            {
                if (Equals(platformImage, value))
                    return;

                platformImage = value;
                NotifyPropertyChanged();
            }
        }

        private string browser;

        public string Browser
        {
            get => browser;
            set
            {
                if (string.Equals(browser, value, StringComparison.Ordinal))
                    return;

                browser = value;
                NotifyPropertyChanged();
            }
        }

        private string location;

        public string Location
        {
            get => location;
            set
            {
                if (string.Equals(location, value, StringComparison.Ordinal))
                    return;

                location = value;
                NotifyPropertyChanged();
            }
        }

        private string ipAddress;

        public string IpAddress
        {
            get => ipAddress;
            set
            {
                if (string.Equals(ipAddress, value, StringComparison.Ordinal))
                    return;

                ipAddress = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Set only when the group holds a single item whose event is one of the failed-open
        /// events.
        /// </summary>
        private bool isFailedOpen = false;

        public bool IsFailedOpen
        {
            get => isFailedOpen;
            set
            {
                if (isFailedOpen == value)
                    return;

                isFailedOpen = value;
                NotifyPropertyChanged();
            }
        }

        private string relPath;

        public string RelPath
        {
            get => relPath;
            set
            {
                if (string.Equals(relPath, value, StringComparison.Ordinal))
                    return;

                relPath = value;
                NotifyPropertyChanged();
            }
        }

        private ImageSource fileIcon;

        public ImageSource FileIcon
        {
            get => fileIcon;
            set
            {
                if (Equals(fileIcon, value))
                    return;

                fileIcon = value;
                NotifyPropertyChanged();
            }
        }

        private string visitLength;

        public string VisitLength
        {
            get => visitLength;
            set
            {
                if (string.Equals(visitLength, value, StringComparison.Ordinal))
                    return;

                visitLength = value;
                NotifyPropertyChanged();
            }
        }

        private double visitPercentage;

        public double VisitPercentage
        {
            get => visitPercentage;
            set
            {
                // Holds the ratio _pagesWithValue / _pageMax. For example, 2 viewed pages with a
                // highest page of 4 gives 0.5. The percentage text and both tooltips derive from
                // it, so they are notified here.
                if (visitPercentage == value)
                    return;

                visitPercentage = value;
                NotifyPropertyChanged(nameof(FormattedVisitPercentage));
                NotifyPropertyChanged(nameof(VisitPercentageToolTip));
                NotifyPropertyChanged(nameof(FileActionsToolTip));
                NotifyPropertyChanged();
            }
        }

        private bool isDeleted = false;

        public bool IsDeleted
        {
            get => isDeleted;
            set
            {
                if (isDeleted == value)
                    return;

                isDeleted = value;
                // The chart is hidden for deleted files, so its visibility flag is refreshed when
                // this changes.
                NotifyPropertyChanged(nameof(HasPageViewTrackingChartData));
                NotifyPropertyChanged();
            }
        }

        private bool wasViewed = false;

        public bool WasViewed
        {
            get => wasViewed;
            set
            {
                if (wasViewed == value)
                    return;

                wasViewed = value;
                // FileActions and its tooltip combine all three action flags, so each flag's
                // setter notifies both.
                NotifyPropertyChanged(nameof(FileActions));
                NotifyPropertyChanged(nameof(FileActionsToolTip));
                NotifyPropertyChanged();
            }
        }

        private bool wasDownloaded = false;

        public bool WasDownloaded
        {
            get => wasDownloaded;
            set
            {
                if (wasDownloaded == value)
                    return;

                wasDownloaded = value;
                NotifyPropertyChanged(nameof(FileActions));
                NotifyPropertyChanged(nameof(FileActionsToolTip));
                NotifyPropertyChanged();
            }
        }

        private bool wasSavedToZenlavo = false;

        public bool WasSavedToZenlavo
        {
            get => wasSavedToZenlavo;
            set
            {
                if (wasSavedToZenlavo == value)
                    return;

                wasSavedToZenlavo = value;
                NotifyPropertyChanged(nameof(FileActions));
                NotifyPropertyChanged(nameof(FileActionsToolTip));
                NotifyPropertyChanged();
            }
        }

        private bool isInDirectoryLink = false;

        public bool IsInDirectoryLink
        {
            get => isInDirectoryLink;
            set
            {
                if (isInDirectoryLink == value)
                    return;

                isInDirectoryLink = value;
                NotifyPropertyChanged();
            }
        }

        private string platformToolTip;

        public string PlatformToolTip
        {
            get => platformToolTip;
            set
            {
                if (string.Equals(platformToolTip, value, StringComparison.Ordinal))
                    return;

                platformToolTip = value;
                NotifyPropertyChanged();
            }
        }

        private string nameToolTip;

        public string NameToolTip
        {
            get => nameToolTip;
            set
            {
                if (string.Equals(nameToolTip, value, StringComparison.Ordinal))
                    return;

                nameToolTip = value;
                NotifyPropertyChanged();
            }
        }

        private string visitLengthToolTip;

        public string VisitLengthToolTip
        {
            get => visitLengthToolTip;
            set
            {
                if (string.Equals(visitLengthToolTip, value, StringComparison.Ordinal))
                    return;

                visitLengthToolTip = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// A new converter is created on every read and called with null target type, parameter and
        /// culture.
        /// </summary>
        public string FormattedVisitPercentage => (string)new PercentageConverter().Convert(VisitPercentage, null, null, null);

        public string VisitPercentageToolTip =>
            Resources.AccessLogs_VisitPercentage_Tooltip.FormatSmart(FormattedVisitPercentage);

        private HorizontalBarChartViewModel pageViewTrackingChartData;

        public HorizontalBarChartViewModel PageViewTrackingChartData
        {
            get => pageViewTrackingChartData;
            set
            {
                if (Equals(pageViewTrackingChartData, value))
                    return;

                pageViewTrackingChartData = value;
                NotifyPropertyChanged(nameof(HasPageViewTrackingChartData));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// True only when a chart exists with a non-null item list and the file is not deleted.
        /// </summary>
        public bool HasPageViewTrackingChartData => PageViewTrackingChartData?.ChartItems != null && !IsDeleted;

        private string legendHalfTime;

        public string LegendHalfTime
        {
            get => legendHalfTime;
            set
            {
                if (string.Equals(legendHalfTime, value, StringComparison.Ordinal))
                    return;

                legendHalfTime = value;
                NotifyPropertyChanged();
            }
        }

        private string legendTotalTime;

        public string LegendTotalTime
        {
            get => legendTotalTime;
            set
            {
                if (string.Equals(legendTotalTime, value, StringComparison.Ordinal))
                    return;

                legendTotalTime = value;
                NotifyPropertyChanged();
            }
        }

        private string pageViewTrackingViewDescription;

        public string PageViewTrackingViewDescription
        {
            get => pageViewTrackingViewDescription;
            set
            {
                if (string.Equals(pageViewTrackingViewDescription, value, StringComparison.Ordinal))
                    return;

                pageViewTrackingViewDescription = value;
                NotifyPropertyChanged();
            }
        }

        public string FileActions
        {
            get
            {
                var isSaved = WasDownloaded || WasSavedToZenlavo;
                // Four outcomes. Viewed plus downloaded or saved gives the viewed-and-saved text.
                // Viewed alone gives the viewed text. Downloaded or saved alone gives the saved
                // text. Nothing gives an em dash.
                return 
                    WasViewed ? isSaved ? Resources.AccessLogs_FileActions_ViewedSaved : Resources.AccessLogs_FileActions_Viewed : 
                    isSaved ? Resources.AccessLogs_FileActions_Saved : 
                    "—";
            }
        }

        public string FileActionsToolTip
        {
            get
            {
                // Lines are added in the order viewed, downloaded, saved, with a newline only when
                // another line follows. For example, downloaded and saved gives the download line,
                // a newline, then the save line.
                var toolTip = string.Empty;
                if (WasViewed)
                {
                    // The viewed line shows the visit percentage, which is why the VisitPercentage
                    // setter notifies this property.
                    toolTip += Resources.AccessLogs_VisitPercentage_Tooltip.FormatSmart(FormattedVisitPercentage);
                    if (WasDownloaded || WasSavedToZenlavo)
                        toolTip += Environment.NewLine;
                }
                if (WasDownloaded)
                {
                    toolTip += Resources.AccessLogs_Download_Tooltip;
                    if (WasSavedToZenlavo)
                        toolTip += Environment.NewLine;
                }
                if (WasSavedToZenlavo)
                    toolTip += Resources.AccessLogs_SaveToTresor_Tooltip;
                // Null rather than an empty string when no action happened, so the view gets no
                // tooltip text.
                return string.IsNullOrEmpty(toolTip) ? null : toolTip;
            }
        }

        public ICommand DetailsCommand { get; }

        #endregion Public properties

        #region Constructors

        public AccessLogsItemViewModel()
        {
            // Outside the designer this constructor sets nothing, leaving every property at its
            // default and DetailsCommand null. In the designer it fills sample values for the
            // layout.
            if (!App.IsDesignTime)
                return;

            Name = "alma";
            RelPath = "alma.jpeg";
            FileIcon = new MultiDpiWin10Extension("../Images/cloudbrowsericons/jpeg.png").MyProvideValue();

            WasSavedToZenlavo = true;
            WasDownloaded = true;
            WasViewed = true;

            VisitPercentage = 0.3141592653589793;
            VisitLength = "30 sec";

            AccessDateTime = DateTime.Now;
            Location = "Tata, HU";
            IpAddress = "999.999.999.999";
            var osResource = OS.Android.ToString().ToLower();
            PlatformImage = new MultiDpiWin10Extension($"../Images/accesslogs/{osResource}.png").MyProvideValue();

            PageViewTrackingChartData = new HorizontalBarChartViewModelDesignTime();
            DetailsCommand = new DelegateCommand(null, null, null);
        }

        /// <summary>
        /// The attribute tells the MvvmLight SimpleIoc container to build the view model through
        /// this constructor and supply the icon service.
        /// </summary>
        [PreferredConstructor]
        public AccessLogsItemViewModel(IIconService iconService)
        {
            _iconService = iconService;

            DetailsCommand = new DelegateCommand(_ =>
            {
                // The command parameter is ignored. The message carries this row so that a
                // listener can show its details.
                MessengerInstance.Send(new ShowAccessLogsDetailsMessage(this));
            });
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// A null list fails on Count, and an empty list throws ArgumentException. The first item
        /// supplies the name, path, platform and tooltips, while every item contributes dates,
        /// flags and tracking counters.
        /// </summary>
        public void Initialize(List<LiveLinkAccessLogItem> accessLogItems, TrackingState state, LiveLinkState liveLinkState, bool isInDirectoryLink)
        {
            if (accessLogItems.Count == 0)
                throw new ArgumentException("Empty access logs items list", nameof(accessLogItems));

            var firstItem = accessLogItems[0];

            // Must come before SetPlatformImage, which reads IsMinimalTrackingState.
            TrackingState = state;

            Name = string.IsNullOrEmpty(firstItem.Email) ? Resources.AccessLogs_UnverifiedVisitor : firstItem.Email;
            // Only a single-item group can be marked as a failed open. A larger group leaves the
            // current value unchanged.
            if (accessLogItems.Count == 1)
                IsFailedOpen = firstItem.Event == Event.OpenFailed || firstItem.Event == Event.OpenFailedDeletedShare || firstItem.Event == Event.OpenFailedExpiredLink;

            // Any consumption tracking state whose numeric value is above Disabled counts as
            // advanced tracking. Page-view counters are kept only for the PageView state.
            _isAdvancedLinkTrackingEnabled = (uint)liveLinkState.ConsumptionTrackingState > (uint)ConsumptionTrackingState.Disabled;
            _isPageViewTrackingEnabled = liveLinkState.ConsumptionTrackingState == ConsumptionTrackingState.PageView;

            // Seeding the date with the minimum across the list means the comparisons inside
            // Include never move it.
            AccessDateTime = accessLogItems.Min(x => x.Date).ToDateTime(false);
            RelPath = firstItem.RelPath ?? string.Empty;
            // A row counts as deleted when it has no path but at least one event acted on a file.
            // For example, an empty path with a DownloadFile event marks the row deleted.
            IsDeleted = string.IsNullOrEmpty(RelPath) && accessLogItems.Any(x => x.Event == Event.DownloadFile || x.Event == Event.OpenFile || x.Event == Event.SaveToTresorFile);
            IsInDirectoryLink = isInDirectoryLink;

            if (!string.IsNullOrEmpty(RelPath) || IsDeleted)
            {
                // A deleted file has no real name, so a generic path is passed to get a default
                // file icon. The icon arrives later, from the background task, through the
                // FileIcon setter.
                var path = IsDeleted ? ".file" : RelPath;
                DispatcherExtensions.RunOnBg(async () =>
                {
                    var icon = await _iconService.GetIconAsync(path, IconSize.Large, true);
                    FileIcon = icon;
                });
            }

            foreach (var accessLogItem in accessLogItems)
                Include(accessLogItem);

            SetPlatformImage(firstItem);
            SetPlatformToolTip(firstItem);
            SetNameToolTip(firstItem);
            
            // Only one item feeds the chart. It runs after the Include loop so the description
            // uses the full summed visit length.
            var accessLogItemWithConsumptionData = accessLogItems.FirstOrDefault(item => item.ConsumptionTrackingData != null);
            if (accessLogItemWithConsumptionData != null)
                SetConsumptionTrackingData(accessLogItemWithConsumptionData);
        }

        /// <summary>
        /// Can also be called after Initialize to fold another item into the row. The date keeps
        /// the earliest value. Events other than save, download and open set no flag, but their
        /// tracking data is still included.
        /// </summary>
        public void Include(LiveLinkAccessLogItem accessLogItem)
        {
            var date = accessLogItem.Date.ToDateTime(false);
            if (AccessDateTime > date)
                AccessDateTime = date;

            if (!_isAdvancedLinkTrackingEnabled)
                return;

            switch (accessLogItem.Event)
            {
                case Event.SaveToTresorFile:
                    WasSavedToZenlavo = true;
                    break;

                case Event.DownloadFile:
                    WasDownloaded = true;
                    break;

                case Event.OpenFile:
                    WasViewed = true;
                    break;
            }

            IncludeTrackingData(accessLogItem);
        }

        #endregion Public methods

        #region Private methods

        private void IncludeTrackingData(LiveLinkAccessLogItem accessLogItem)
        {
            // Returns early when page-view tracking is off or the item has no pages. This keeps
            // Max below from running on an empty sequence.
            if (!_isPageViewTrackingEnabled || (accessLogItem.ConsumptionTrackingData?.Page?.Count ?? 0) == 0)
                return;

            var pageViewData = accessLogItem.ConsumptionTrackingData;
            // Example: pages {1:10s, 2:0s, 3:5s} give 2 pages with value, a highest page of 3 and
            // about 0.667. A second item {1:4s, 2:3s} keeps 2 and 3, so the percentage stays the
            // same while the length grows from 15 to 22 seconds.
            _pagesWithValue = Math.Max(pageViewData.Page.Count(x => x.TotalViewSeconds != 0), _pagesWithValue);
            _pageMax = Math.Max((int)pageViewData.Page.Max(x => x.Page), _pageMax);
            VisitPercentage = (double)_pagesWithValue / _pageMax;

            _visitLengthInSeconds += pageViewData.Page.Sum(x => (int)x.TotalViewSeconds);
            // While the total is zero, VisitLength and its tooltip keep their earlier values,
            // which are null at first.
            if (_visitLengthInSeconds == 0)
                return;

            var ts = TimeSpan.FromSeconds(_visitLengthInSeconds);
            // Shows the hours, minutes and seconds components of the total. For example, 75
            // seconds gives 00:01:15.
            VisitLength = ts.ToString(@"hh\:mm\:ss");
            // Under a minute the tooltip shows whole seconds. Otherwise it passes fractional total
            // minutes, so 90 seconds gives 1.5.
            VisitLengthToolTip = ts.TotalMinutes < 1 ? Resources.AccessLogs_VisitLengthSeconds_Tooltip.FormatSmart((int)Math.Floor(ts.TotalSeconds)) : Resources.AccessLogs_VisitLengthMinutes_Tooltip.FormatSmart(ts.TotalMinutes);
        }

        /// <summary>
        /// Creates a zero-second bar for a page number with no data. It is scaled against the same
        /// maximum as the real bars.
        /// </summary>
        private static IHorizontalBarChartItemViewModel PageNumberToEmptyChartItem(ulong page, ulong maxDuration)
        {
            return new PageViewTrackingItemViewModel(new PageViewData
            {
                Page = page,
                TotalViewSeconds = 0
            }, maxDuration);
        }

        private static IHorizontalBarChartItemViewModel PageViewDataToViewModel(PageViewData pvd, ulong maxDuration)
        {
            return new PageViewTrackingItemViewModel(pvd, maxDuration);
        }

        /// <summary>
        /// The five recognised operating systems map to an image named after the lowercase enum
        /// name. Any other value uses the webclient image, except in minimal tracking, where the
        /// image is left unchanged.
        /// </summary>
        protected void SetPlatformImage(LiveLinkAccessLogItem item)
        {
            string osResource;
            switch (item.Os)
            {
                case OS.Windows:
                case OS.Mac:
                case OS.Linux:
                case OS.Android:
                case OS.Ios:
                    osResource = item.Os.ToString().ToLower();
                    break;
                default:
                    if (IsMinimalTrackingState)
                        return;

                    osResource = "webclient";
                    break;
            }
            PlatformImage = new MultiDpiExtension($"../Images/accesslogs/{osResource}.png").MyProvideValue();
        }

        protected void SetPlatformToolTip(LiveLinkAccessLogItem item)
        {
            // These three properties are set first because the tooltip templates below take their
            // values.
            Browser = item.GetClient();
            Location = item.GetLocation();
            IpAddress = item.IpAddress;

            var os = item.GetOs();
            // Both Unknown and Empty count as unknown, for the OS and for the client alike. One of
            // four templates is chosen by these two flags.
            var isUnknownOs = item.Os == OS.Unknown || item.Os == OS.Empty;
            var isUnknownClient = item.Client == LiveLinkAccessLogItem.Types.Client.Unknown || item.Client == LiveLinkAccessLogItem.Types.Client.Empty;
            if (!isUnknownOs)
            {
                PlatformToolTip = !isUnknownClient
                    ? Resources.AccessLogs_Platform_Tooltip_KnownOs_KnownClient.FormatSmart(os, Browser, Location,
                        IpAddress)
                    : Resources.AccessLogs_Platform_Tooltip_KnownOs_UnknownClient.FormatSmart(os, Location,
                        IpAddress);
            }
            else
            {
                // An unknown OS takes the UnknownOs resources, whose placeholders match these arguments.
                PlatformToolTip = !isUnknownClient
                    ? Resources.AccessLogs_Platform_Tooltip_UnknownOs_KnownClient.FormatSmart(Browser, Location,
                        IpAddress)
                    : Resources.AccessLogs_Platform_Tooltip_UnknownOs_UnknownClient.FormatSmart(Location, IpAddress);
            }
        }

        /// <summary>
        /// An empty or null email gives the unverified-visitor tooltip, matching the fallback used
        /// for Name.
        /// </summary>
        protected void SetNameToolTip(LiveLinkAccessLogItem item)
        {
            if (string.IsNullOrEmpty(item.Email))
                NameToolTip = Resources.AccessLogs_NameUnverified_Tooltip;
            else
                NameToolTip = Resources.AccessLogs_Name_Tooltip.FormatSmart(item.Email);
        }

        private void SetConsumptionTrackingData(LiveLinkAccessLogItem accessLogItem)
        {
            // Repeats the page check because this method also builds the chart on its own, and Max
            // requires at least one page.
            if (accessLogItem.ConsumptionTrackingData == null || (accessLogItem.ConsumptionTrackingData.Page?.Count ?? 0) == 0)
                return;

            // Every bar is scaled against the same rounded maximum, so the legend ticks at half
            // and full scale match the bars. An empty page list returns above, so Max has values.
            var maxDuration = CalculateMaxDurationForChart(accessLogItem.ConsumptionTrackingData.Page
                .Max(x => x.TotalViewSeconds));
            // Integer division halves the scale. For example, a 60-second scale gives 00:30 and
            // 01:00. The format shows only the minutes and seconds components.
            LegendHalfTime = TimeSpan.FromSeconds(maxDuration / 2).ToString(@"mm\:ss");
            LegendTotalTime = TimeSpan.FromSeconds(maxDuration).ToString(@"mm\:ss");

            // Page gaps are filled only when the highest page number is above 2. The fill adds a
            // zero-second item for each number from GetNumbersRange(1, maxPage - 1) that has no
            // existing item.
            var maxPage = (int)accessLogItem.ConsumptionTrackingData.Page.Max(x => x.Page);
            var chartItems = accessLogItem.ConsumptionTrackingData.Page.Select(x => PageViewDataToViewModel(x, maxDuration)).ToList();

            // Adding empty items for pages without data
            if (maxPage > 2)
            {
                var emptyChartItems = IEnumerableExtensions.GetNumbersRange(1, maxPage - 1)
                    .Where(i => chartItems.All(x => x.Page != i))
                    .Select(i => PageNumberToEmptyChartItem((ulong)i, maxDuration));
                chartItems.AddRange(emptyChartItems);
            }

            // Chart sorted by page
            PageViewTrackingChartData = new HorizontalBarChartViewModel
            {
                ChartItems = chartItems.OrderBy(x => x.Page).ToList()
            };

            // Page view tracking view description
            var ts = TimeSpan.FromSeconds(_visitLengthInSeconds);
            // Above 60 seconds, the minutes and seconds components are shown. Up to and including
            // 60, total seconds are shown, so 75 seconds gives 1 and 15, while exactly 60 gives
            // 60.
            PageViewTrackingViewDescription = ts.TotalSeconds > 60 ? Resources.AccessLogs_PageViewTracking_ViewDescription_WithMinutes.FormatSmart(FormattedVisitPercentage, ts.Minutes, ts.Seconds) :
                Resources.AccessLogs_PageViewTracking_ViewDescription.FormatSmart(FormattedVisitPercentage, ts.TotalSeconds);
        }

        /// <summary>
        /// Picks the first step in 0.5, 1, 2, 5, 10, 20 and 30 minutes that is strictly greater
        /// than the longest page time, returned in seconds. For example, 45 seconds gives 60 and
        /// 200 gives 300. Exactly 30 seconds gives 60 because the comparison is strict. Anything at
        /// or above 30 minutes gives 1800.
        /// </summary>
        private static ulong CalculateMaxDurationForChart(ulong maxTotalViewSeconds)
        {
            var durations = new[] { .5, 1, 2, 5, 10, 20, 30 };
            var maxDuration = TimeSpan.FromSeconds(maxTotalViewSeconds);
            foreach (var d in durations)
            {
                var duration = TimeSpan.FromMinutes(d);
                if (maxDuration < duration)
                    return (ulong)Math.Floor(duration.TotalSeconds);
            }
            return (ulong)TimeSpan.FromMinutes(durations.Last()).TotalSeconds;
        }

        #endregion Private methods
    }
}

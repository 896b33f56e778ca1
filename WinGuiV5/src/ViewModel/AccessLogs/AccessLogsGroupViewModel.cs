/*
 * Builds one access-log group row. Initialize runs the base setup on the whole log list, sorts
 * entries by relative path into child item view models created from the IoC container, and then
 * picks the group's time and platform details. When the list holds any open event, the first such
 * event supplies the date, platform image and tooltips; otherwise the earliest child time is used.
 * Items feeds CanOpen, which gates IsOpen, and LinkOpensText, which shows either the child count
 * or a single visit when consumption tracking is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Utilities;
using Resources = WinGuiV5.Properties.Resources;

namespace WinGuiV5.ViewModel.AccessLogs
{
    public class AccessLogsGroupViewModel : AccessLogsItemViewModelBase
    {
        private bool _isOpen;
        /// <summary>
        /// True when the link's consumption tracking state is anything but Unset; this lets
        /// LinkOpensText report one visit for a group with no child rows.
        /// </summary>
        private bool _isConsumptionTrackingOn;

        // Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.Event enum items that are handled as a file action
        private static readonly LiveLinkAccessLogItem.Types.Event[] _fileActionEvents =
        {
            LiveLinkAccessLogItem.Types.Event.Deleted,
            LiveLinkAccessLogItem.Types.Event.Downloaded,
            LiveLinkAccessLogItem.Types.Event.Moved,
            LiveLinkAccessLogItem.Types.Event.Renamed,
            LiveLinkAccessLogItem.Types.Event.Uploaded
        };

        // Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.Event enum items that are handled as an "open"
        private static readonly LiveLinkAccessLogItem.Types.Event[] _openEvents =
        {
            LiveLinkAccessLogItem.Types.Event.Open,
            LiveLinkAccessLogItem.Types.Event.OpenFailPassword,
            LiveLinkAccessLogItem.Types.Event.OpenFailUserNotInteractive,
            LiveLinkAccessLogItem.Types.Event.OpenFailVerification
        };

        /// <summary>
        /// Replacing the collection also raises notifications for CanOpen and LinkOpensText,
        /// because both are computed from it.
        /// </summary>
        public ObservableCollection<AccessLogsItemViewModel> Items
        {
            get { return _items; }
            set
            {
                if (Equals(_items, value))
                    return;

                _items = value;
                NotifyPropertyChanged(nameof (CanOpen));
                NotifyPropertyChanged(nameof (LinkOpensText));
                NotifyPropertyChanged(nameof (Items));
            }
        }

        public bool IsOpen
        {
            get { return _isOpen; }
            set
            {
                if (_isOpen == value)
                    return;

                // Expansion is refused while there are no child rows, so IsOpen cannot become true
                // for an empty group.
                if (!CanOpen)
                    return;

                _isOpen = value;
                NotifyPropertyChanged(nameof (IsOpen));
            }
        }

        public bool CanOpen
        {
            get { return Items.Count > 0; }
        }

        public string LinkOpensText
        {
            get
            {
                // Example: three child rows format the file-access text with 3; with no rows, the
                // visit text is formatted with a fixed 1.
                if (Items.Count > 0)
                    return Smart.Format(Resources.AccessLogs_FileAccesses, Items.Count);

                if (_isConsumptionTrackingOn)
                    return Smart.Format(Resources.AccessLogs_LinkVisitsCount, 1);

                // Null only when there are no child rows and consumption tracking is Unset.
                return null;
            }
        }

        private ObservableCollection<AccessLogsItemViewModel> _items = new ObservableCollection<AccessLogsItemViewModel>();

        // IoC constructor
        [PreferredConstructor]
        public AccessLogsGroupViewModel(Services.ICoreService coreService)
            : base(coreService)
        {
        }

        /// <summary> Constructor for XAML designer only </summary>
        public AccessLogsGroupViewModel()
        {
            // Outside design time this constructor leaves every property at its default.
            if (!App.IsDesignTime)
                return;

            IsOpen = true;
            Name = "alma";
            AccessDateTime = DateTime.Now;
            MemberViewModel = new MemberViewModel
            {
                Email = "alma@korte.example",
                FirstName = "Alma",
                LastName = "Korte"
            };

            Items = new ObservableCollection<AccessLogsItemViewModel>
            {
                new AccessLogsItemViewModel(),
                new AccessLogsItemViewModel(),
                new AccessLogsItemViewModel()
            };
        }

        public override void Initialize(List<LiveLinkAccessLogItem> accessLogItems, LiveLinkState.Types.TrackingState state, LiveLinkState liveLinkState)
        {
            // The base setup throws on an empty list and sets TrackingState, the member and
            // IsFailedOpen before any grouping starts.
            base.Initialize(accessLogItems, state, liveLinkState);

            _isConsumptionTrackingOn = liveLinkState.ConsumptionTrackingState != LiveLinkState.Types.ConsumptionTrackingState.Unset;

            var groupedLogs = new Dictionary<string, List<LiveLinkAccessLogItem>>();

            // Create groups based on relative path: each group will contain only one open event and file actions
            // ReSharper disable once LoopCanBePartlyConvertedToQuery
            foreach (var logItem in accessLogItems)
            {
                // Entries with a relative path are kept whatever their event. Entries without one
                // are kept only for file actions, which share one bucket keyed by that path. As a
                // result, root-level open events create no child row.
                if (!string.IsNullOrEmpty(logItem.RelPath) || _fileActionEvents.Contains(logItem.Event))
                {
                    // The first entry for a path starts a new list, and later entries are appended
                    // in input order.
                    if (groupedLogs.ContainsKey(logItem.RelPath))
                        groupedLogs[logItem.RelPath].Add(logItem);
                    else
                        groupedLogs[logItem.RelPath] = logItem.ToSingleList();
                }
            }

            foreach (var logItem in groupedLogs)
            {
                // Each child is a fresh container instance, initialized with this group's tracking
                // state and the link's IsDirectory flag.
                var viewModel = Utilities.IocExtensions.GetNewInstance<AccessLogsItemViewModel>(SimpleIoc.Default);
                viewModel.Initialize(logItem.Value, TrackingState, liveLinkState, liveLinkState.IsDirectory);
                Items.Add(viewModel);
            }

            // In case of open deleted files, root level items, DateTime of the group is not available
            if (accessLogItems.All(x => !_openEvents.Contains(x.Event)))
            {
                // Use min AccessDateTime
                if (Items.Count > 0)
                    AccessDateTime = Items.Min(x => x.AccessDateTime);
            }
            else
            {
                // The first open event in input order supplies the date and the platform and name
                // details, even when it is a failed open.
                LiveLinkAccessLogItem item = accessLogItems.First(x => _openEvents.Contains(x.Event));

                AccessDateTime = item.Date.ToDateTime(false);
                SetPlatformImage(item);
                SetPlatformToolTip(item);
                SetNameToolTip(item);
            }
        }
    }
}

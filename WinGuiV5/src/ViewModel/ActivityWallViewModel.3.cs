/*
 * Shows one tresor's activity history as a filterable, grouped list. Protobuf activity groups
 * arrive through ExtendActivityListWithMoreHistory, which skips Ids already recorded in indices,
 * turns each one into a view-model subtype via ConvertInterfaceActivityToViewModel and appends
 * them to ActivityGroups in one batch. DeleteOneItem removes an item and its Id.
 * FilteredActivityGroups exposes ActivityGroups through its default collection view, with
 * FilterOnSettings as the predicate, grouping by time frame and newest first.
 * InitializeActivityWall must run before conversions, because they read TresorFullPath, TresorName
 * and CurrentUserEmail. RefreshFilters must follow any change to the selected filters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    class ActivityWallViewModel : ActivityWallBaseViewModel
    {
        private string tresorFullPath;
        private ICommand resolveCommand;
        private ICommand openLocationCommand;
        private ICommand downloadFileCommand;
        private ICommand openInExplorerCommand;
        private ICommand openWithDriveCommand;
        private bool isFilteredByActivity;
        private bool isFilteredByUser;
        /// <summary>
        /// Plain field with no change notification; live-link conversions use it as the fallback
        /// path when an activity has no object path.
        /// </summary>
        public string TresorName;

        public string TresorFullPath
        {
            get
            {
                return tresorFullPath;
            }
            set
            {
                // The comparison is ordinal, so a path that differs only in letter case still
                // counts as a change and raises notification.
                if (string.Equals(tresorFullPath, value, StringComparison.Ordinal)) return;
                tresorFullPath = value;
                NotifyPropertyChanged(nameof(TresorFullPath));
            }
        }
        /// <summary>
        /// Every command property uses the same pattern: a value equal to the stored one raises
        /// nothing, while any other value is stored and announced to bindings.
        /// </summary>
        public ICommand ResolveCommand
        {
            get
            {
                return resolveCommand;
            }

            set
            {
                if (Equals(resolveCommand, value)) return;
                resolveCommand = value;
                NotifyPropertyChanged(nameof(ResolveCommand));
            }
        }

        public ICommand OpenLocationCommand
        {
            get
            {
                return openLocationCommand;
            }

            set
            {
                if (Equals(openLocationCommand, value)) return;
                openLocationCommand = value;
                NotifyPropertyChanged(nameof(OpenLocationCommand));
            }
        }

        public ICommand DownloadFileCommand
        {
            get
            {
                return downloadFileCommand;
            }

            set
            {
                if (Equals(downloadFileCommand, value)) return;
                downloadFileCommand = value;
                NotifyPropertyChanged(nameof(DownloadFileCommand));
            }
        }

        public ICommand OpenInExplorerCommand
        {
            get
            {
                return openInExplorerCommand;
            }

            set
            {
                if (Equals(openInExplorerCommand, value)) return;
                openInExplorerCommand = value;
                NotifyPropertyChanged(nameof(OpenInExplorerCommand));
            }
        }

        public ICommand OpenWithDriveCommand
        {
            get
            {
                return openWithDriveCommand;
            }

            set
            {
                if (Equals(openWithDriveCommand, value)) return;
                openWithDriveCommand = value;
                NotifyPropertyChanged(nameof(OpenWithDriveCommand));
            }
        }

        public bool IsFilteredByActivity
        {
            get
            {
                return isFilteredByActivity;
            }
            set
            {
                if (isFilteredByActivity == value) return;
                isFilteredByActivity = value;
                // IsFilteredAndEmpty reads this flag, so its binding is notified too, before the
                // flag's own notification.
                NotifyPropertyChanged(nameof(IsFilteredAndEmpty));
                NotifyPropertyChanged(nameof(IsFilteredByActivity));
            }
        }
        public bool IsFilteredByUser
        {
            get
            {
                return isFilteredByUser;
            }
            set
            {
                if (isFilteredByUser == value) return;
                isFilteredByUser = value;
                // Same dependency as IsFilteredByActivity: the combined empty-state property is
                // notified along with the flag.
                NotifyPropertyChanged(nameof(IsFilteredAndEmpty));
                NotifyPropertyChanged(nameof(IsFilteredByUser));
            }
        }

        public System.ComponentModel.ICollectionView FilteredActivityGroups
        {
            get
            {
                // WPF returns the same default view for the same collection on each call, so every
                // read reconfigures and returns one shared view instead of building a new one.
                var viewSource = CollectionViewSource.GetDefaultView(ActivityGroups);
                viewSource.Filter = FilterOnSettings;
                // Clearing first keeps exactly one grouping and one sort however often the
                // property is read; without it, each read would stack another description.
                viewSource.GroupDescriptions.Clear();
                // Items are grouped by TimeFrameValue, and the converter turns that enum value
                // into a localized group header.
                viewSource.GroupDescriptions?.Add(new PropertyGroupDescription("TimeFrameValue", new Converters.LocalizedEnumConverter()));

                viewSource.SortDescriptions.Clear();
                // Newest activity first, for the whole view and within each time-frame group.
                viewSource.SortDescriptions.Add(new SortDescription("Timestamp", ListSortDirection.Descending));

                return viewSource;
            }
        }

        public void RefreshFilters()
        {
            // The flags are derived from the current selections, so callers only set
            // SelectedActivityFilter or SelectedUserFilter and then call this method.
            IsFilteredByActivity = SelectedActivityFilter != FilterByActivity.AllActivities;
            // Any user entry other than Everyone counts as active, including the You entry.
            IsFilteredByUser = SelectedUserFilter.Email != Properties.Resources.ActivityWall_Filter_Everyone;

            // Refresh re-runs FilterOnSettings over every item; it comes before the notification
            // so IsFilteredAndEmpty reads the refreshed IsEmpty.
            FilteredActivityGroups.Refresh();
            NotifyChangeds();
        }

        public bool IsFilteredAndEmpty
        {
            get
            {
                // True only when a filter is active, at least one activity is loaded, none passes
                // the filter and loading has finished. Example: ten items are loaded, the user
                // filter is set to someone with no activity, and loading is done, so the result is
                // true. With no filter the result is false even when the view is empty. A null
                // ActivityGroups makes the lifted comparison false.
                return (IsFilteredByActivity || IsFilteredByUser) &&
                        ActivityGroups?.Count > 0 &&
                        FilteredActivityGroups.IsEmpty &&
                        !LoadingHistory &&
                        IsFinishedLoading;
            }
        }
        /// <summary>
        /// Holds the Ids already placed in ActivityGroups; ExtendActivityListWithMoreHistory skips
        /// any Id found here, and DeleteOneItem removes an Id together with its item.
        /// </summary>
        private HashSet<Zenlavo.AsyncCore.ManagedWrapper.Id> indices = new HashSet<Zenlavo.AsyncCore.ManagedWrapper.Id>();

        #region Constructors
        /// <summary>
        /// Fills ActivityGroups with five identical sample groups (Added, seven objects, four
        /// unresolved, default Id, end date now). It does not build the filter lists, selections or
        /// upgrade command that the other constructor sets up.
        /// </summary>
        public ActivityWallViewModel()
        {
            LimitReached = false;
            IsVersionActivityWall = false;
            ExportingHistory = false;
            LoadingHistory = false;
            IsFilteredByActivity = false;
            IsFilteredByUser = false;

            ActivityGroups = new System.Collections.ObjectModel.ObservableCollection<ActivityBaseViewModel>
            {
                new ActivityGroupViewModel(this, new Garrimex.Asyncapi.Messages.ActivityGroup
                {
                    Action = Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.Added,
                    DifferentObjectCount = 7,
                    SubjectUser = new Garrimex.Asyncapi.Messages.User { Email = "b@c.xxx", FirstName = "Exemplus", LastName = "Theocredias", IsMe = false },
                    EndDate = DateTime.Now.ToUnixTime()
                }, default(Zenlavo.AsyncCore.ManagedWrapper.Id))
                {
                    ModifierUser = new Garrimex.Asyncapi.Messages.User { Email = "a@b.c", FirstName = "Exemplus", LastName = "Theocredias", IsMe = false } ,
                    Count = 7,
                    UnresolvedCount = 4
                },

                new ActivityGroupViewModel(this, new Garrimex.Asyncapi.Messages.ActivityGroup
                {
                    Action = Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.Added,
                    DifferentObjectCount = 7,
                    SubjectUser = new Garrimex.Asyncapi.Messages.User { Email = "b@c.xxx", FirstName = "Exemplus", LastName = "Theocredias", IsMe = false },
                    EndDate = DateTime.Now.ToUnixTime()
                }, default(Zenlavo.AsyncCore.ManagedWrapper.Id))
                {
                    ModifierUser = new Garrimex.Asyncapi.Messages.User { Email = "a@b.c", FirstName = "Exemplus", LastName = "Theocredias", IsMe = false } ,
                    Count = 7,
                    UnresolvedCount = 4
                },

                new ActivityGroupViewModel(this, new Garrimex.Asyncapi.Messages.ActivityGroup
                {
                    Action = Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.Added,
                    DifferentObjectCount = 7,
                    SubjectUser = new Garrimex.Asyncapi.Messages.User { Email = "b@c.xxx", FirstName = "Exemplus", LastName = "Theocredias", IsMe = false },
                    EndDate = DateTime.Now.ToUnixTime()
                }, default(Zenlavo.AsyncCore.ManagedWrapper.Id))
                {
                    ModifierUser = new Garrimex.Asyncapi.Messages.User { Email = "a@b.c", FirstName = "Exemplus", LastName = "Theocredias", IsMe = false } ,
                    Count = 7,
                    UnresolvedCount = 4
                },

                new ActivityGroupViewModel(this, new Garrimex.Asyncapi.Messages.ActivityGroup
                {
                    Action = Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.Added,
                    DifferentObjectCount = 7,
                    SubjectUser = new Garrimex.Asyncapi.Messages.User { Email = "b@c.xxx", FirstName = "Exemplus", LastName = "Theocredias", IsMe = false },
                    EndDate = DateTime.Now.ToUnixTime()
                }, default(Zenlavo.AsyncCore.ManagedWrapper.Id))
                {
                    ModifierUser = new Garrimex.Asyncapi.Messages.User { Email = "a@b.c", FirstName = "Exemplus", LastName = "Theocredias", IsMe = false } ,
                    Count = 7,
                    UnresolvedCount = 4
                },

                new ActivityGroupViewModel(this, new Garrimex.Asyncapi.Messages.ActivityGroup
                {
                    Action = Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.Added,
                    DifferentObjectCount = 7,
                    SubjectUser = new Garrimex.Asyncapi.Messages.User { Email = "b@c.xxx", FirstName = "Exemplus", LastName = "Theocredias", IsMe = false },
                    EndDate = DateTime.Now.ToUnixTime()
                }, default(Zenlavo.AsyncCore.ManagedWrapper.Id))
                {
                    ModifierUser = new Garrimex.Asyncapi.Messages.User { Email = "a@b.c", FirstName = "Exemplus", LastName = "Theocredias", IsMe = false } ,
                    Count = 7,
                    UnresolvedCount = 4
                }

            };
        }

        public ActivityWallViewModel(ZenlavoModel.UserSpecificObjects currentUser)
        {
            IsVersionActivityWall = false;
            LimitReached = false;
            ExportingHistory = false;
            // This value is replaced by InitializeActivityWall, which sets it from the
            // subscription type.
            IsBusinessExportable = currentUser.IsBusiness;
            // Any exception from reading the design-time flag is swallowed so construction
            // continues; at design time only a fixed header is applied.
            try
            {
                if (App.IsDesignTime == true)
                {
                    Header = "Documents tresor";
                    IsVersionActivityWall = false;
                }
            }
            catch
            {
            }

            ActivityFilters = new System.Collections.ObjectModel.ObservableCollection<FilterByActivity>();
            // Adds one filter entry per FilterByActivity value, in the enum's declaration order;
            // the first value becomes the initial selection.
            foreach (FilterByActivity item in Enum.GetValues(typeof(FilterByActivity)))
            {
                ActivityFilters.Add(item);
            }
            SelectedActivityFilter = ActivityFilters[0];

            // FilterOnSettings recognizes these two generic entries by comparing
            // SelectedUserFilter.Email with the same resource strings.
            UserFilters = new System.Collections.ObjectModel.ObservableCollection<FilteringUser>
            {
                new FilteringUser(Properties.Resources.ActivityWall_Filter_Everyone) { IsGeneric = true},
                new FilteringUser(Properties.Resources.Misc_You) { IsGeneric = true},
            };

            SelectedUserFilter = UserFilters[0];

            // Opens the upgrade site and tags the visit with the metric for reaching the history
            // limit.
            UpgradeCommand = new Model.AsyncDelegateCommand(async (a) =>
            {
                await Utilities.CommonUtils.NavigateToUpgradeSite(App.Current.Global, Utilities.UpgradeMetricsType.UpgradeMetrics_ActivityWall_HistoryLimitReached);
            });
        }

        public void InitializeActivityWall(string tresorName, string tresorFullPath, string currentUseremail, Garrimex.Asyncapi.Messages.UserspaceState.Types.SubscriptionType subscriptionType)
        {
            // Free subscriptions set isFreeUser; only Business subscriptions make export
            // business-exportable, replacing the value the constructor set from the user object.
            isFreeUser = subscriptionType == Garrimex.Asyncapi.Messages.UserspaceState.Types.SubscriptionType.Free;
            IsBusinessExportable = subscriptionType == Garrimex.Asyncapi.Messages.UserspaceState.Types.SubscriptionType.Business;

            InitializeActivityGroups();

            // Each initialization starts with a fresh, empty name map.
            EmailNames = new Dictionary<string, string>();

            Header = tresorName;
            TresorName = tresorName;
            TresorFullPath = tresorFullPath;

            // A null email becomes an empty string, so the You filter and the permission view
            // models compare against "" instead of null.
            CurrentUserEmail = currentUseremail ?? "";
        }

        #endregion

        public void NotifyChangeds()
        {
            // Raises a change for IsFilteredAndEmpty only, so its binding re-reads the value after
            // the list or the loading state changes.
            NotifyPropertyChanged(() => IsFilteredAndEmpty);
        }

        internal bool FilterOnSettings(object grupObj)
        {
            // Anything that is not an activity view model is hidden from the view.
            if (!(grupObj is ActivityBaseViewModel))
            {
                return false;
            }
            var grup = grupObj as ActivityBaseViewModel;

            // Fast path: with both default selections, every activity passes.
            if (SelectedActivityFilter == FilterByActivity.AllActivities && SelectedUserFilter.Email == Properties.Resources.ActivityWall_Filter_Everyone)
            {
                return true;
            }

            if (SelectedUserFilter.Email != Properties.Resources.ActivityWall_Filter_Everyone)
            {
                // The You entry is matched against CurrentUserEmail rather than against its own
                // text.
                if (SelectedUserFilter.Email == Properties.Resources.Misc_You)
                {
                    // An item passes if the user is its modifier or, for permission activities
                    // only, its subject. For other types the as-cast gives null, so only the
                    // modifier counts. Example: user A changes user B's role, and selecting either
                    // A or B keeps the item.
                    if (grup.ModifierUserEmail != CurrentUserEmail && (grup as DetailedPermissionActivityViewModel)?.SubjectUserEmail != CurrentUserEmail)
                    {
                        return false;
                    }
                }
                else
                {
                    if (grup.ModifierUserEmail != SelectedUserFilter.Email && (grup as DetailedPermissionActivityViewModel)?.SubjectUserEmail != SelectedUserFilter.Email)
                    {
                        return false;
                    }
                }
            }

            // The user check has passed at this point, so the activity filter now decides.
            // Category filters test a predicate on the action, and single filters compare one
            // action; a failed test breaks out to the final false.
            switch (SelectedActivityFilter)
            {
                case FilterByActivity.AllActivities:
                    return true;

                case FilterByActivity.AllFileActivities:
                    if (grup.ActivityActionType.IsFileActivity())
                    {
                        return true;
                    }
                    break;

                case FilterByActivity.AllMemberActivities:
                    if (grup.ActivityActionType.IsPermissionActivity())
                    {
                        return true;
                    }
                    break;

                case FilterByActivity.FileAdded:
                    if (grup.ActivityActionType == Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.Added)
                    {
                        return true;
                    }
                    break;

                case FilterByActivity.FileEdited:
                    if (grup.ActivityActionType == Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.Edited)
                    {
                        return true;
                    }
                    break;

                case FilterByActivity.FileDeleted:
                    if (grup.ActivityActionType == Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.Deleted)
                    {
                        return true;
                    }
                    break;

                case FilterByActivity.FileMovedToTrash:
                    if (grup.ActivityActionType == Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.MovedFileToTrash)
                    {
                        return true;
                    }
                    break;

                case FilterByActivity.FileRestoredFromTrash:
                    if (grup.ActivityActionType == Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.RestoredFromTrash)
                    {
                        return true;
                    }
                    break;

                case FilterByActivity.MemberJoined:
                    if (grup.ActivityActionType == Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.MemberJoined)
                    {
                        return true;
                    }
                    break;

                case FilterByActivity.MemberRoleChanged:
                    if (grup.ActivityActionType == Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.PermissionChange)
                    {
                        return true;
                    }
                    break;

                case FilterByActivity.MemberLeft:
                    // The MemberLeft filter covers three actions: leaving, being banned and
                    // declining.
                    if (grup.ActivityActionType == Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.MemberLeave ||
                            grup.ActivityActionType == Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.MemberBanned ||
                            grup.ActivityActionType == Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.MemberDeclined)
                    {
                        return true;
                    }
                    break;

                default:
                    // An unhandled filter value is logged, and the item is hidden.
                    App.Current.Logger.Log("Unknown filter! " + SelectedActivityFilter);
                    break;
            }
            return false;
        }

        internal static string HeaderFromTimeResolution(TimeResolution from)
        {
            switch (from)
            {
                case TimeResolution.PreToday:   // and above
                    return Properties.Resources.ActivityWall_Today;

                // PreToday falls through to the same Today header as this case.
                case TimeResolution.Today:
                    return Properties.Resources.ActivityWall_Today;

                case TimeResolution.Yesterday:
                    return Properties.Resources.ActivityWall_Yesterday;

                case TimeResolution.ThisWeek:
                    return Properties.Resources.ActivityWall_ThisWeek;

                case TimeResolution.LastWeek:
                    return Properties.Resources.ActivityWall_LastWeek;

                case TimeResolution.ThisMonth:
                    return Properties.Resources.ActivityWall_ThisMonth;

                case TimeResolution.LastMonth:
                    return Properties.Resources.ActivityWall_LastMonth;

                case TimeResolution.ThisYear:
                    return Properties.Resources.ActivityWall_ThisYear;

                case TimeResolution.LastYear:
                    return Properties.Resources.ActivityWall_LastYear;

                case TimeResolution.Older:
                    return Properties.Resources.ActivityWall_Older;

                default:
                    // Values that have no header produce an empty string.
                    return "";
            }
        }

        internal void ExtendActivityListWithMoreHistory(List<Zenlavo.AsyncCore.ManagedWrapper.ProtoWrapper<Garrimex.Asyncapi.Messages.ActivityGroup>> insertedItems, out bool isTresorCreated)
        {
            isTresorCreated = false;

            var newActivities = new List<ActivityBaseViewModel>();
            foreach (var activityWrapper in insertedItems)
            {
                // Ids already present are skipped, so a page that overlaps earlier history adds no
                // duplicates.
                if (!indices.Contains(activityWrapper.Id))
                {
                    // The Id is recorded before conversion, so it stays marked even when
                    // conversion returns null, and that item is not tried again on later pages.
                    indices.Add(activityWrapper.Id);

                    var avm = ConvertInterfaceActivityToViewModel(activityWrapper.Proto, activityWrapper.Id);
                    // Reassigned for every new item, so on return it reflects only the last newly
                    // converted item; a tresor-created item earlier in the batch is overwritten by
                    // any later one. Skipped duplicates leave it unchanged.
                    isTresorCreated = avm is DetailedPermissionActivityViewModel && (avm as DetailedPermissionActivityViewModel).TresorCreated;

                    // Null means the action was unknown to the converter; that item is left out of
                    // the batch.
                    if (avm != null)
                    {
                        newActivities.Add(avm);
                    }
                }
            }
            if (newActivities.Count>0)
            {
                // The bulk add runs while changeNotifyDisabled is raised, and the flag is lowered
                // afterwards; nothing is inserted when every item was skipped or failed to
                // convert.
                changeNotifyDisabled = true;
                ActivityGroups.AddRange(newActivities);
                changeNotifyDisabled = false;
            }
        }

        internal void DeleteOneItem(Zenlavo.AsyncCore.ManagedWrapper.Id id)
        {
            // Removes only the first item with a matching GroupId and frees its Id so it can be
            // added again later; an unknown Id changes nothing, indices included.
            for (int i = 0; i < ActivityGroups.Count; i++)
            {
                if (ActivityGroups[i].GroupId == id)
                {
                    ActivityGroups.RemoveAt(i);
                    indices.Remove(id);
                    break;
                }
            }
        }

        internal ActivityBaseViewModel ConvertInterfaceActivityToViewModel(Garrimex.Asyncapi.Messages.ActivityGroup grup, Zenlavo.AsyncCore.ManagedWrapper.Id groupId, Garrimex.Asyncapi.Messages.ActivityGroup.Types.Activity activity=null)
        {
            // Branch order sets priority: tresor creation always wins, then a multi-event group,
            // then one concrete activity. The method returns null for unknown actions, so callers
            // must drop null results, as ExtendActivityListWithMoreHistory does.
            if (grup.Action == Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.TresorCreated)
            {
                // The creator is both modifier and subject, both permissions are NotSet, and the
                // time comes from the group's EndDate, since no inner activity is read.
                return new DetailedPermissionActivityViewModel(CurrentUserEmail, grup, groupId)
                {
                    ModifierUser = grup.SubjectUser,
                    FromPermission = Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission.NotSet,
                    ToPermission = Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission.NotSet,
                    SubjectUserEmail = grup.SubjectUser.Email,
                    SubjectUserName = grup.SubjectUser.GetName(),
                    Timestamp = grup.EndDate.ToDateTime(),
                    TimeFrameValue = RecentsViewModel.GetTimeFrame(grup.EndDate.ToDateTime()),
                    TresorCreated = true
                };
            }
            else if (activity == null && grup.HasMultipleEvents())
            {   // Group of activities
                // A group entry is built only when no specific activity was passed; Count comes
                // from DifferentObjectCount, cast to int.
                return new ActivityGroupViewModel(this, grup, groupId)
                {
                    Count = (int)grup.DifferentObjectCount,
                    ModifierUser = grup.SubjectUser,
                    TimeFrameValue = RecentsViewModel.GetTimeFrame(grup.EndDate.ToDateTime()),

                    UnresolvedCount = grup.GetInnerActivityUnresolvedCount()
                };
            }
            else
            {
                var realActivity = activity ?? grup.GetFirstEvent();   // fallback return first, should be skipped only during text conversions
                // An unresolved inner activity of a file action gets a placeholder with an unknown
                // file type and no navigation, timed by the group's EndDate instead of the
                // activity's own date.
                if (!realActivity.IsResolved() && grup.Action.IsFileActivity())
                {
                    return new UnresolvedActivityViewModel(1, grup, groupId, this)
                    {
                        FileType = KnownFileTypes.Unknown,
                        Timestamp = grup.EndDate.ToDateTime(),
                        CanBeNavigatedToFile = false,
                        TimeFrameValue = RecentsViewModel.GetTimeFrame(grup.EndDate.ToDateTime())
                    };
                }

                if (grup.Action.IsFileActivity())
                {
                    // Only resolved file activities reach this point. The file type comes from the
                    // path's true extension, and links can be requested only for Added and Edited
                    // files.
                    return new DetailedFileActivityViewModel(TresorFullPath, this, grup, groupId)
                    {
                        ModifierUser = grup.SubjectUser,
                        FileRelPath = realActivity.ObjectPath,

                        // Activity activityGroupViewModel compatibility fields
                        Timestamp = realActivity.Date.ToDateTime(),
                        TimeFrameValue = RecentsViewModel.GetTimeFrame(realActivity.Date.ToDateTime()),
                        FileType = Utilities.CommonUtils.ConvertToFileType(Utilities.CommonUtils.GetTrueExtension(realActivity.ObjectPath)),
                        CanGetLink = grup.Action == Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.Added || grup.Action == Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.Edited
                    };
                }
                else if (grup.Action.IsPermissionActivity())
                {
                    // The from and to permissions and the subject user come from the inner
                    // activity, so one group yields a different entry for each activity passed in.
                    return new DetailedPermissionActivityViewModel(CurrentUserEmail, grup, groupId)
                    {
                        ModifierUser = grup.SubjectUser,
                        FromPermission = realActivity.FromPermission,
                        ToPermission = realActivity.Permission,
                        SubjectUserEmail = realActivity.ObjectUser.Email,
                        SubjectUserName = realActivity.ObjectUser.GetName(),

                        // Activity activityGroupViewModel compatibility fields
                        Timestamp = realActivity.Date.ToDateTime(),
                        TimeFrameValue = RecentsViewModel.GetTimeFrame(realActivity.Date.ToDateTime())
                    };
                }
                else if (grup.Action.IsEncryptedLinkActivity())
                {
                    // Overlay choice: Created or Edited shows Link, Deleted or Translated shows
                    // New, and any other encrypted-link action shows UploadRequest.
                    return new DetailedEncryptedLinkActivityViewModel(CurrentUserEmail, grup, groupId)
                    {
                        ModifierUser = grup.SubjectUser,
                        SubjectFilePath = realActivity.ObjectPath,
                        SubjectFileVersion = realActivity.FileVersion,
                        FromDownloadLimit = realActivity.FromLinkLimit,
                        ToDownloadLimit = realActivity.LinkLimit,
                        FromExpirationTime = realActivity.FromExpirationDate.ToDateTime(),
                        ToExpirationTime = realActivity.ExpirationDate.ToDateTime(),
                        Timestamp = realActivity.Date.ToDateTime(),
                        TimeFrameValue = RecentsViewModel.GetTimeFrame(realActivity.Date.ToDateTime()),
                        FileOverlay = (grup.Action == Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.LinkCreated || grup.Action == Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.LinkEdited)
                            ? ActivityWallIconTypes.Link : ((grup.Action == Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.LinkDeleted || grup.Action == Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.LinkTranslated) ? ActivityWallIconTypes.New : ActivityWallIconTypes.UploadRequest)
                    };

                }
                else if (grup.Action.IsLiveLinkActivity())
                {
                    // Built like the encrypted-link case but without a file version;
                    // LiveLinkCreated shows Link, LiveLinkDeleted shows New, and others show
                    // UploadRequest.
                    var ret = new DetailedEncryptedLinkActivityViewModel(CurrentUserEmail, grup, groupId)
                    {
                        ModifierUser = grup.SubjectUser,
                        SubjectFilePath = realActivity.ObjectPath,
                        FromDownloadLimit = realActivity.FromLinkLimit,
                        ToDownloadLimit = realActivity.LinkLimit,
                        FromExpirationTime = realActivity.FromExpirationDate.ToDateTime(),
                        ToExpirationTime = realActivity.ExpirationDate.ToDateTime(),
                        Timestamp = realActivity.Date.ToDateTime(),
                        TimeFrameValue = RecentsViewModel.GetTimeFrame(realActivity.Date.ToDateTime()),
                        FileOverlay = (grup.Action == Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.LiveLinkCreated)
                            ? ActivityWallIconTypes.Link : ((grup.Action == Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.LiveLinkDeleted) ? ActivityWallIconTypes.New : ActivityWallIconTypes.UploadRequest)
                    };
                    // A live link with no object path is listed under the tresor name instead.
                    if (string.IsNullOrEmpty(ret.SubjectFilePath))
                    {
                        ret.SubjectFilePath = TresorName;
                    }
                    return ret;
                }
                else if (grup.Action.IsInvitationLinkActivity())
                {
                    // Invitation links carry no file path; limits and expiry come from the inner
                    // activity, with the same three-way overlay choice.
                    return new DetailedInvitationLinkActivityViewModel(CurrentUserEmail, grup, groupId)
                    {
                        ModifierUser = grup.SubjectUser,
                        FromInvitationLimit = realActivity.FromLinkLimit,
                        ToInvitationLimit = realActivity.LinkLimit,
                        FromExpirationTime = realActivity.FromExpirationDate.ToDateTime(),
                        ToExpirationTime = realActivity.ExpirationDate.ToDateTime(),
                        Timestamp = realActivity.Date.ToDateTime(),
                        TimeFrameValue = RecentsViewModel.GetTimeFrame(realActivity.Date.ToDateTime()),
                        FileOverlay = (grup.Action == Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.TresorInvitationLinkCreated || grup.Action == Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.TresorInvitationLinkEdited) ? ActivityWallIconTypes.Link : ((grup.Action == Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action.TresorInvitationLinkDeleted) ? ActivityWallIconTypes.New : ActivityWallIconTypes.UploadRequest)
                    };
                }
                else
                {
                    // Actions outside every known category are logged and produce null.
                    App.Current.Logger.LogCritical("Failed to convert activity, unknown type: " + grup);
                    return null;
                }
            }
        }

        public override void ClearEverything()
        {
            // Group view models are disposed while still reachable through ActivityGroups, before
            // the base class clears its state; other item types are not disposed here.
            foreach (var item in ActivityGroups)
            {
                if (item is ActivityGroupViewModel)
                {
                    (item as ActivityGroupViewModel).SafeDispose();
                }
            }
            base.ClearEverything();
        }
    }
}

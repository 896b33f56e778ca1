  /*
   * Holds the client's persisted settings and one-time UI flags as change-notifying properties,
   * and keeps them in a file on disk. Every property setter returns early when the new value
   * equals the stored one; otherwise it stores the value and raises PropertyChanged under its own
   * name. Create loads the object from a path, falls back to a sibling .bak copy, records the path
   * and writes once. It then subscribes SaveData to PropertyChanged, so each later effective
   * change rewrites the whole file. Before each rewrite, SaveData copies the current non-empty
   * file to .bak, and the HashSet members change in place through helper methods that save or
   * raise the event themselves.
   */
  using System;
using System.Collections.Generic;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.CloudItemViewModels;
using GalaSoft.MvvmLight;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using WinGuiV5.Enums;
using WinGuiV5.ViewModel.FileRequestLink;

namespace WinGuiV5.ZenlavoModel
{
    /// <summary>
    /// RaisePropertyChanged from MvvmLight's ViewModelBase serves two purposes: it feeds UI
    /// bindings, and once Create has subscribed, it triggers a save. A new persisted property must
    /// raise it from its setter. Otherwise its value only reaches disk when some other property
    /// happens to change, because SaveData always serializes the whole object.
    /// </summary>
    public class GlobalData:ViewModelBase
    {
        /// <summary>
        /// The field starts false, but the constructor sets ShowNotifications to true, so a fresh
        /// object has notifications on.
        /// </summary>
        private bool showNotifications;

        /// <summary>
        /// The early return matters beyond bindings: after Create, every raised change causes a
        /// full file write. A binding that reassigns the same value therefore costs no disk access.
        /// </summary>
        public bool ShowNotifications
        {
            get { return showNotifications; }
            set
            {
                if (showNotifications == value)
                    return;

                showNotifications = value;
                RaisePropertyChanged("ShowNotifications");
            }
        }

        /// <summary>
        /// The constructor turns this on, so folder icons are enabled unless a stored file or a
        /// caller says otherwise.
        /// </summary>
        private bool enableFolderIcons;

        public bool EnableFolderIcons
        {
            get { return enableFolderIcons; }
            set
            {
                if (enableFolderIcons == value)
                    return;

                enableFolderIcons = value;
                RaisePropertyChanged("EnableFolderIcons");
            }
        }

        /// <summary>
        /// The constructor never assigns this one, so it stays at the field default false until a
        /// caller or a loaded file sets it.
        /// </summary>
        private bool drmHotfixFaked;

        public bool DrmHotfixFaked
        {
            get { return drmHotfixFaked; }
            set
            {
                if (drmHotfixFaked == value)
                    return;

                drmHotfixFaked = value;
                RaisePropertyChanged("DrmHotfixFaked");
            }
        }

        /// <summary>
        /// Nothing in this class sets it back to false. Once it is true and saved, later loads keep
        /// it true unless some caller clears it.
        /// </summary>
        private bool drmWasEverInited;

        public bool DrmWasEverInited
        {
            get { return drmWasEverInited; }
            set
            {
                if (drmWasEverInited == value)
                    return;

                drmWasEverInited = value;
                RaisePropertyChanged("DrmWasEverInited");
            }
        }

        /// <summary>
        /// This flag and SendMetricsEnabled both start true from the constructor. The field default
        /// false is only seen if a stored file carries false.
        /// </summary>
        private bool sendAnonymousLogsEnabled;
        public bool SendAnonymousLogsEnabled
        {
            get { return sendAnonymousLogsEnabled; }
            set
            {
                if (sendAnonymousLogsEnabled == value)
                    return;

                sendAnonymousLogsEnabled = value;
                RaisePropertyChanged("SendAnonymousLogsEnabled");
            }
        }

        /// <summary>
        /// Independent of SendAnonymousLogsEnabled; the setters do not touch each other, so turning
        /// one off leaves the other as it was.
        /// </summary>
        private bool sendMetricsEnabled;
        public bool SendMetricsEnabled
        {
            get { return sendMetricsEnabled; }
            set
            {
                if (sendMetricsEnabled == value)
                    return;

                sendMetricsEnabled = value;
                RaisePropertyChanged("SendMetricsEnabled");
            }
        }

        /// <summary>
        /// The constructor sets this to false, which equals the field default, so that assignment
        /// returns early and raises nothing.
        /// </summary>
        private bool favoritesCreated;
        public bool FavoritesCreated
        {
            get
            {
                return favoritesCreated;
            }
            set
            {
                if (favoritesCreated == value)
                    return;

                favoritesCreated = value;
                RaisePropertyChanged("FavoritesCreated");
            }
        }

        /// <summary>
        /// Starts true from the constructor, separately from FavoritesCreated, which starts false.
        /// </summary>
        private bool enableFavorites;
        public bool EnableFavorites
        {
            get { return enableFavorites; }
            set
            {
                if (enableFavorites == value)
                    return;

                enableFavorites = value;
                RaisePropertyChanged("EnableFavorites");
            }
        }


        #region collapse flags

        /// <summary>
        /// Storing drop down list expanded or collapsed
        /// </summary>
        private bool navigationBarShrinked;

        /// <summary>
        /// The constructor assigns false here, the same as the field default, so the setter returns
        /// early and no PropertyChanged is raised for it.
        /// </summary>
        public bool NavigationBarShrinked
        {
            get { return navigationBarShrinked; }
            set
            {
                if (navigationBarShrinked == value)
                    return;

                navigationBarShrinked = value;
                RaisePropertyChanged("NavigationBarShrinked");
            }
        }

        /// <summary>
        /// Storing drop own list expanded or collapsed
        /// </summary>
        private bool additionalContentClosed;

        /// <summary>
        /// Like NavigationBarShrinked, this is assigned false in the constructor and raises nothing
        /// at construction.
        /// </summary>
        public bool AdditionalContentClosed
        {
            get { return additionalContentClosed; }
            set
            {
                if (additionalContentClosed == value)
                    return;

                additionalContentClosed = value;
                RaisePropertyChanged("AdditionalContentClosed");
            }
        }
        #endregion

        #region CloudBrowserViewMode
        /// <summary>
        /// The constructor sets this to true, so the cloud browser starts in list mode for a fresh
        /// object.
        /// </summary>
        private bool cloudBrowserViewModeList;

        public bool CloudBrowserViewModeList
        {
            get
            {
                return cloudBrowserViewModeList;
            }
            set
            {
                if (cloudBrowserViewModeList == value)
                    return;

                cloudBrowserViewModeList = value;
                RaisePropertyChanged("CloudBrowserViewModeList");
            }
        }

        private CloudBrowserColumns cloudBrowserSortBy;
        /// <summary>
        /// Sorting starts by CloudBrowserColumns.Name, paired with CloudBrowserSortDirection
        /// starting at Ascending; each is saved on its own when it changes.
        /// </summary>
        public CloudBrowserColumns CloudBrowserSortBy
        {
            get { return cloudBrowserSortBy; }
            set
            {
                if (cloudBrowserSortBy == value)
                    return;

                cloudBrowserSortBy = value;
                RaisePropertyChanged("CloudBrowserSortBy");
            }
        }

        /// <summary>
        /// ListSortDirection comes from System.ComponentModel, which is why that namespace is
        /// imported here.
        /// </summary>
        private ListSortDirection cloudBrowserSortDirection;
        public ListSortDirection CloudBrowserSortDirection
        {
            get { return cloudBrowserSortDirection; }
            set
            {
                if (cloudBrowserSortDirection == value)
                    return;

                cloudBrowserSortDirection = value;
                RaisePropertyChanged("CloudBrowserSortDirection");
            }
        }
        #endregion

        #region Manage Links

        private ViewModel.LinkSortModes sortByLinks;
        /// <summary>
        /// The constructor starts link sorting at LinkSortModes.Creation.
        /// </summary>
        public ViewModel.LinkSortModes SortByLinks
        {
            get
            {
                return sortByLinks;
            }
            set
            {
                if (sortByLinks == value)
                    return;

                sortByLinks = value;
                RaisePropertyChanged("SortByLinks");
            }
        }

        private Converters.TriBool sortDirectionLinks;
        /// <summary>
        /// Unlike the other sort settings, link sort direction is kept as Converters.TriBool rather
        /// than ListSortDirection. The constructor starts it at TriBool.False, and equality is
        /// compared with == on that type.
        /// </summary>
        public Converters.TriBool SortDirectionLinks
        {
            get
            {
                return sortDirectionLinks;

            }
            set
            {
                if (sortDirectionLinks == value)
                    return;

                sortDirectionLinks = value;
                RaisePropertyChanged("SortDirectionLinks");
            }
        }

        // File Request
        private FileRequestLinksColumns sortByFileRequests;
        /// <summary>
        /// File request lists start sorted by LastUpload, with SortDirectionFileRequest starting at
        /// Descending. This is the only sort pair here that defaults to descending.
        /// </summary>
        public FileRequestLinksColumns SortByFileRequests
        {
            get
            {
                return sortByFileRequests;
            }
            set
            {
                if (sortByFileRequests == value)
                    return;

                sortByFileRequests = value;
                RaisePropertyChanged("SortByFileRequests");
            }
        }

        private ListSortDirection sortDirectionFileRequest;
        public ListSortDirection SortDirectionFileRequest
        {
            get
            {
                return sortDirectionFileRequest;

            }
            set
            {
                if (sortDirectionFileRequest == value)
                    return;

                sortDirectionFileRequest = value;
                RaisePropertyChanged("SortDirectionFileRequest");
            }
        }
        #endregion

        #region AutoLogin

        private bool autologinEnabled;
        /// <summary>
        /// The field starts false and the constructor sets true. That assignment does raise
        /// PropertyChanged, but no subscriber exists yet and FilePath is empty, so nothing is
        /// written.
        /// </summary>
        public bool AutologinEnabled
        {
            get { return autologinEnabled; }
            set
            {
                if (autologinEnabled == value)
                    return;

                autologinEnabled = value;
                RaisePropertyChanged("AutologinEnabled");
            }
        }
        #endregion

        #region Lock Mode

        private LockType lockMode;
        /// <summary>
        /// The constructor starts this at LockType.For20Min.
        /// </summary>
        public LockType LockMode
        {
            get { return lockMode; }
            set
            {
                if (lockMode == value)
                    return;

                lockMode = value;
                RaisePropertyChanged("LockMode");
            }
        }
        #endregion


        private bool hasEverCreatedEmailVerificationLink;
        /// <summary>
        /// Starts false from the constructor; no method in this class resets it once set.
        /// </summary>
        public bool HasEverCreatedEmailVerificationLink
        {
            get { return hasEverCreatedEmailVerificationLink; }
            set
            {
                if (hasEverCreatedEmailVerificationLink == value)
                    return;

                hasEverCreatedEmailVerificationLink = value;
                RaisePropertyChanged("HasEverCreatedEmailVerificationLink");
            }
        }

        #region SortMode

        private SortType sortMode;
        /// <summary>
        /// SortMode and UserSortMode both start at their enums' name member, and
        /// UserSortDirectionAscending starts true.
        /// </summary>
        public SortType SortMode
        {
            get { return sortMode; }
            set
            {
                if (sortMode == value)
                    return;

                sortMode = value;
                RaisePropertyChanged("SortMode");
            }
        }

        private UserSortTpye userSortMode;
        public UserSortTpye UserSortMode
        {
            get { return userSortMode; }
            set
            {
                if (userSortMode == value)
                    return;

                userSortMode = value;
                RaisePropertyChanged("UserSortMode");
            }
        }

        private bool userSortDirectionAscending;
        /// <summary>
        /// A bool here rather than ListSortDirection, so true means ascending and false means
        /// descending for the user sort.
        /// </summary>
        public bool UserSortDirectionAscending
        {
            get { return userSortDirectionAscending; }
            set
            {
                if (userSortDirectionAscending == value)
                    return;

                userSortDirectionAscending = value;
                RaisePropertyChanged("UserSortDirectionAscending");
            }
        }
        #endregion

        private DateTime lastCrashCollectDate;
        /// <summary>
        /// The constructor starts this at DateTime.MinValue. DateTime.Equals compares Ticks only
        /// and ignores Kind, so assigning a value that differs only in Kind counts as unchanged:
        /// nothing is raised or saved.
        /// </summary>
        public DateTime LastCrashCollectDate
        {
            get
            {
                return lastCrashCollectDate;
            }
            set
            {
                if (DateTime.Equals(lastCrashCollectDate, value))
                    return;

                lastCrashCollectDate = value;
                RaisePropertyChanged("LastCrashCollectDate");
            }
        }

        private DateTime lastGamificationStepDone;
        /// <summary>
        /// Same rule as LastCrashCollectDate. It starts at DateTime.MinValue, and a value equal in
        /// ticks but different in Kind is not stored.
        /// </summary>
        public DateTime LastGamificationStepDone
        {
            get
            {
                return lastGamificationStepDone;
            }
            set
            {
                if (DateTime.Equals(lastGamificationStepDone, value))
                    return;

                lastGamificationStepDone = value;
                RaisePropertyChanged("LastGamificationStepDone");
            }
        }

        private GamificatonNotificationInterval lastGamificationNotification;
        /// <summary>
        /// The constructor starts this at GamificatonNotificationInterval.None.
        /// </summary>
        public GamificatonNotificationInterval LastGamificationNotification
        {
            get { return lastGamificationNotification; }
            set
            {
                if (lastGamificationNotification == value)
                    return;

                lastGamificationNotification = value;
                RaisePropertyChanged("LastGamificationNotification");
            }
        }

        private bool enableDesktopNotifications;
        /// <summary>
        /// Starts true and is kept separately from ShowNotifications; the two setters do not affect
        /// each other.
        /// </summary>
        public bool EnableDesktopNotifications
        {
            get { return enableDesktopNotifications; }
            set
            {
                if (enableDesktopNotifications == value)
                    return;

                enableDesktopNotifications = value;
                RaisePropertyChanged("EnableDesktopNotifications");
            }
        }

        /// <summary>
        /// Seems as this was never used or removed, rename the xml element
        /// because the Enable/Disable DFO button in tray menu is using this 
        /// and need to delete EnableWebDav to be used as this.
        /// </summary>
        private bool enableDFO;
        /// <summary>
        /// The value is written and read under the element name EnableWebDav rather than EnableDFO.
        /// Renaming the property leaves stored files readable. Changing this attribute would stop
        /// existing stored values from matching, and a load would then keep the constructor's
        /// default of true.
        /// </summary>
        [XmlElement("EnableWebDav")]
        public bool EnableDFO
        {
            get { return enableDFO; }
            set
            {
                if (enableDFO == value)
                    return;

                enableDFO = value;
                RaisePropertyChanged("EnableDFO");
            }
        }

        private bool enableZenlavoDrive;
        /// <summary>
        /// Starts true from the constructor, like EnableDFO.
        /// </summary>
        public bool EnableZenlavoDrive
        {
            get { return enableZenlavoDrive; }
            set
            {
                if (enableZenlavoDrive == value)
                    return;

                enableZenlavoDrive = value;
                RaisePropertyChanged("EnableZenlavoDrive");
            }
        }

        private DateTime lastOffice2010FullInitTime;
        /// <summary>
        /// Uses == on DateTime, which like DateTime.Equals compares ticks only. The constructor
        /// starts it at DateTime.MinValue.
        /// </summary>
        public DateTime LastOffice2010FullInitTime
        {
            get { return lastOffice2010FullInitTime; }
            set
            {
                if (lastOffice2010FullInitTime == value)
                    return;

                lastOffice2010FullInitTime = value;
                RaisePropertyChanged("LastOffice2010FullInitTime");
            }
        }

        /// <summary>
        /// Getter-only and always returns GeneralPopupType.GenericWhatsNewLastEnum. Having no
        /// setter, it is not written by XmlSerializer and nothing stored can change it.
        /// </summary>
        public GeneralPopupType LastPopupTypeShown => GeneralPopupType.GenericWhatsNewLastEnum;

        private string lastWhatsNewVersionShown;
        /// <summary>
        /// String == compares by value, ordinally. Null and the empty string count as different, so
        /// switching between them raises PropertyChanged and triggers a save. The constructor
        /// starts this at a fixed version-style string.
        /// </summary>
        public string LastWhatsNewVersionShown
        {
            get { return lastWhatsNewVersionShown; }
            set
            {
                if (lastWhatsNewVersionShown == value)
                    return;

                lastWhatsNewVersionShown = value;
                RaisePropertyChanged("LastWhatsNewVersionShown");
            }
        }

        private bool isAcceptPendingFilesTutorialShown;

        /// <summary>
        /// Starts false at construction; this and the other tutorial and dialog flags below are
        /// plain persisted bools with the same setter rule.
        /// </summary>
        public bool IsAcceptPendingFilesTutorialShown
        {
            get { return isAcceptPendingFilesTutorialShown; }
            set
            {
                if (isAcceptPendingFilesTutorialShown == value)
                    return;

                isAcceptPendingFilesTutorialShown = value;
                RaisePropertyChanged("IsAcceptPendingFilesTutorialShown");
            }
        }

        private bool isShowFileRequestCreatedTutorialShown;

        public bool IsShowFileRequestCreatedTutorialShown
        {
            get { return isShowFileRequestCreatedTutorialShown; }
            set
            {
                if (isShowFileRequestCreatedTutorialShown == value)
                    return;

                isShowFileRequestCreatedTutorialShown = value;
                RaisePropertyChanged("IsShowFileRequestCreatedTutorialShown");
            }
        }

        private bool isPromoteShareDialogDontShowRequested;

        /// <summary>
        /// Starts false from the constructor; stored like every other property, so a true value
        /// survives restarts once saved.
        /// </summary>
        public bool IsPromoteShareDialogDontShowRequested
        {
            get { return isPromoteShareDialogDontShowRequested; }
            set
            {
                if (isPromoteShareDialogDontShowRequested == value)
                    return;

                isPromoteShareDialogDontShowRequested = value;
                RaisePropertyChanged("IsPromoteShareDialogDontShowRequested");
            }
        }

        private bool isGamificationDismissed;

        public bool IsGamificationDismissed
        {
            get { return isGamificationDismissed; }
            set
            {
                if (isGamificationDismissed == value)
                    return;

                isGamificationDismissed = value;
                RaisePropertyChanged("IsGamificationDismissed");
            }
        }

        private string lastLoggedInEmail;
        /// <summary>
        /// Starts as an empty string rather than null. It stays that way unless a caller or a
        /// stored file supplies another value.
        /// </summary>
        public string LastLoggedInEmail
        {
            get
            {
                return lastLoggedInEmail;
            }
            set
            {
                if (lastLoggedInEmail == value)
                    return;

                lastLoggedInEmail = value;
                RaisePropertyChanged("LastLoggedInEmail");
            }
        }
        private string lastDriveLetter;
        /// <summary>
        /// Also starts as an empty string in the constructor, not null.
        /// </summary>
        public string LastDriveLetter
        {
            get
            {
                return lastDriveLetter;
            }
            set
            {
                if (lastDriveLetter == value)
                    return;

                lastDriveLetter = value;
                RaisePropertyChanged("LastDriveLetter");
            }
        }

        /// <summary>
        /// Indicate if the contact icon in the top should be shown or hidden.
        /// </summary>
        private bool showContacts;
        /// <summary>
        /// Starts false, so the contacts icon is hidden for a fresh object.
        /// </summary>
        public bool ShowContacts
        {
            get { return showContacts; }
            set
            {
                if (showContacts == value)
                    return;

                showContacts = value;
                RaisePropertyChanged("ShowContacts");
            }
        }

        private bool coachmarksTutorialShown;
        /// <summary>
        /// CoachmarksTutorialShown and NotOnlyMyLinksShown both start false from the constructor.
        /// </summary>
        public bool CoachmarksTutorialShown
        {
            get
            {
                return coachmarksTutorialShown;
            }
            set
            {
                if (coachmarksTutorialShown == value)
                    return;

                coachmarksTutorialShown = value;
                RaisePropertyChanged("CoachmarksTutorialShown");
            }
        }

        private bool notOnlyMyLinksShown;
        public bool NotOnlyMyLinksShown
        {
            get
            {
                return notOnlyMyLinksShown;
            }
            set
            {
                if (notOnlyMyLinksShown == value)
                    return;

                notOnlyMyLinksShown = value;
                RaisePropertyChanged("NotOnlyMyLinksShown");
            }
        }

        /// <summary>
        /// Registration page saves the enterer data at logout.
        /// </summary>
        private string regSavedInfos;
        /// <summary>
        /// Starts as an empty string from the constructor and is persisted in the same file as
        /// every other setting whenever it changes.
        /// </summary>
        public string RegSavedInfos
        {
            get { return regSavedInfos; }
            set
            {
                if (regSavedInfos == value)
                    return;

                regSavedInfos = value;
                RaisePropertyChanged("RegSavedInfos");
            }
        }
        /// <summary>
        /// Indicate if migration messages shown or not. It is shown if user login is 
        /// re-loing (of current account) is happened with energized client.
        /// </summary>
        private bool isUserDataMigrationHappened;
        /// <summary>
        /// Starts false; this class only stores the flag and never sets it itself.
        /// </summary>
        public bool IsUserDataMigrationHappened
        {
            get { return isUserDataMigrationHappened; }
            set
            {
                if (isUserDataMigrationHappened == value)
                    return;

                isUserDataMigrationHappened = value;
                RaisePropertyChanged("IsUserDataMigrationHappened");
            }
        }

        private bool isFirstOtherUploadsLink;
        /// <summary>
        /// This flag and IsFirstCloudBrowserLink start true, unlike most other one-time flags here,
        /// which start false.
        /// </summary>
        public bool IsFirstOtherUploadsLink
        {
            get { return isFirstOtherUploadsLink; }
            set
            {
                if (isFirstOtherUploadsLink == value)
                    return;

                isFirstOtherUploadsLink = value;
                RaisePropertyChanged("IsFirstOtherUploadsLink");
            }
        }

        private bool isFirstCloudBrowserLink;
        public bool IsFirstCloudBrowserLink
        {
            get { return isFirstCloudBrowserLink; }
            set
            {
                if (isFirstCloudBrowserLink == value)
                    return;

                isFirstCloudBrowserLink = value;
                RaisePropertyChanged("IsFirstCloudBrowserLink");
            }
        }

        private bool isFirstLockDialogShowed;
        /// <summary>
        /// The three IsFirst*Lock* flags all start false and are independent of each other and of
        /// LockMode.
        /// </summary>
        public bool IsFirstLockDialogShowed
        {
            get { return isFirstLockDialogShowed; }
            set
            {
                if (isFirstLockDialogShowed == value)
                    return;

                isFirstLockDialogShowed = value;
                RaisePropertyChanged("IsFirstLockDialogShowed");
            }
        }

        private bool isFirstLockPopupShowed;
        public bool IsFirstLockPopupShowed
        {
            get { return isFirstLockPopupShowed; }
            set
            {
                if (isFirstLockPopupShowed == value)
                    return;

                isFirstLockPopupShowed = value;
                RaisePropertyChanged("IsFirstLockPopupShowed");
            }
        }
        private bool isFirstDetailedLockShowed;
        public bool IsFirstDetailedLockShowed
        {
            get { return isFirstDetailedLockShowed; }
            set
            {
                if (isFirstDetailedLockShowed == value)
                    return;

                isFirstDetailedLockShowed = value;
                RaisePropertyChanged("IsFirstDetailedLockShowed");
            }
        }

        private HashSet<string> ignoredLockTresors;
        /// <summary>
        /// Equals on a HashSet is reference equality. Assigning a new set with the same items
        /// therefore still raises and saves, while Add or Remove on the current set raises nothing.
        /// That is why addIgnoreLockedTresors and removeIgnoreLockedTresors call SaveData
        /// themselves.
        /// </summary>
        public HashSet<string> IgnoredLockTresors
        {
            get { return ignoredLockTresors; }
            set
            {
                if (Equals(ignoredLockTresors, value))
                    return;

                ignoredLockTresors = value;
                RaisePropertyChanged("IgnoredLockTresors");
            }
        }

        private HashSet<string> visitedSignRequests;
        /// <summary>
        /// Changed in place by AddVisitedSignRequest, which raises PropertyChanged for this
        /// property so that both bindings and the save handler hear about it.
        /// </summary>
        public HashSet<string> VisitedSignRequests
        {
            get { return visitedSignRequests; }
            set
            {
                if (Equals(visitedSignRequests, value))
                    return;

                visitedSignRequests = value;
                RaisePropertyChanged("VisitedSignRequests");
            }
        }

        private HashSet<string> vshIgnoredContainerIds;
        /// <summary>
        /// Changed in place by AddVshIgnoredContainerId, which saves directly without raising
        /// PropertyChanged.
        /// </summary>
        public HashSet<string> VshIgnoredContainerIds
        {
            get { return vshIgnoredContainerIds; }
            set
            {
                if (Equals(vshIgnoredContainerIds, value))
                    return;

                vshIgnoredContainerIds = value;
                RaisePropertyChanged("VshIgnoredContainerIds");
            }
        }

        private bool hasBasicInstallerActionSent;

        /// <summary>
        /// Starts false from the constructor; stored like the other flags once changed.
        /// </summary>
        public bool HasBasicInstallerActionSent
        {
            get { return hasBasicInstallerActionSent; }
            set
            {
                if (hasBasicInstallerActionSent == value)
                    return;

                hasBasicInstallerActionSent = value;
                RaisePropertyChanged("HasBasicInstallerActionSent");
            }
        }

        private bool isSimpleView;
        /// <summary>
        /// Starts false. The setter does not consult IsSimpleViewSetManually, so honouring that
        /// flag is up to the caller.
        /// </summary>
        public bool IsSimpleView
        {
            get
            {
                return isSimpleView;
            }
            set
            {
                if (isSimpleView == value)
                    return;

                isSimpleView = value;
                RaisePropertyChanged("IsSimpleView");
            }
        }

        /// <summary>
        /// Neither this setter nor IsSimpleView's touches the other; keeping the pair consistent is
        /// left to callers. Starts false.
        /// </summary>
        private bool isSimpleViewSetManually;
        /// <summary>
        /// If user changes the isSimpleView from the context menu, then it is
        /// not resterored on the next login
        /// </summary>
        public bool IsSimpleViewSetManually
        {
            get
            {
                return isSimpleViewSetManually;
            }
            set
            {
                if (isSimpleViewSetManually == value)
                    return;

                isSimpleViewSetManually = value;
                RaisePropertyChanged("IsSimpleViewSetManually");
            }
        }

        private bool watermarkPopupOkClicked;

        /// <summary>
        /// WatermarkPopupOkClicked and IsPopupWhiteListOkClicked both start false from the
        /// constructor.
        /// </summary>
        public bool WatermarkPopupOkClicked
        {
            get { return watermarkPopupOkClicked; }
            set
            {
                if (watermarkPopupOkClicked == value)
                    return;

                watermarkPopupOkClicked = value;
                RaisePropertyChanged("WatermarkPopupOkClicked");
            }
        }

        private bool isPopupWhiteListOkClicked;

        public bool IsPopupWhiteListOkClicked
        {
            get { return isPopupWhiteListOkClicked; }
            set
            {
                if (isPopupWhiteListOkClicked == value)
                    return;

                isPopupWhiteListOkClicked = value;
                RaisePropertyChanged("IsPopupWhiteListOkClicked");
            }
        }

        private bool isCbfsRibbonHidden;

        /// <summary>
        /// The three IsCbfs* flags all start false and are saved individually whenever one of them
        /// changes.
        /// </summary>
        public bool IsCbfsRibbonHidden
        {
            get
            {
                return isCbfsRibbonHidden;
            }
            set
            {
                if (isCbfsRibbonHidden == value)
                    return;

                isCbfsRibbonHidden = value;
                RaisePropertyChanged("IsCbfsRibbonHidden");
            }
        }

        private bool isCbfsWhatsnewShowed;

        public bool IsCbfsWhatsnewShowed
        {
            get
            {
                return isCbfsWhatsnewShowed;
            }
            set
            {
                if (isCbfsWhatsnewShowed == value)
                    return;

                isCbfsWhatsnewShowed = value;
                RaisePropertyChanged("IsCbfsWhatsnewShowed");
            }
        }

        private bool isCbfsTurnedOnBackgroundAlready;

        public bool IsCbfsTurnedOnBackgroundAlready
        {
            get
            {
                return isCbfsTurnedOnBackgroundAlready;
            }
            set
            {
                if (isCbfsTurnedOnBackgroundAlready == value)
                    return;

                isCbfsTurnedOnBackgroundAlready = value;
                RaisePropertyChanged("IsCbfsTurnedOnBackgroundAlready");
            }
        }

        private bool isNewFolderTypeInfoClosed;

        /// <summary>
        /// IsNewFolderTypeInfoClosed and IsOldFolderTypeInfoClosed are separate flags, both
        /// starting false; closing one does not close the other.
        /// </summary>
        public bool IsNewFolderTypeInfoClosed
        {
            get { return isNewFolderTypeInfoClosed; }
            set
            {
                if (isNewFolderTypeInfoClosed == value)
                    return;

                isNewFolderTypeInfoClosed = value;
                RaisePropertyChanged("IsNewFolderTypeInfoClosed");
            }
        }

        private bool isOldFolderTypeInfoClosed;

        public bool IsOldFolderTypeInfoClosed
        {
            get { return isOldFolderTypeInfoClosed; }
            set
            {
                if (isOldFolderTypeInfoClosed == value)
                    return;

                isOldFolderTypeInfoClosed = value;
                RaisePropertyChanged("IsOldFolderTypeInfoClosed");
            }
        }

        private bool isSubfolderWhatsNewAppeared_1;

        /// <summary>
        /// Starts false, like the sign and QES what's-new flags that follow.
        /// </summary>
        public bool IsSubfolderWhatsNewAppeared_1
        {
            get { return isSubfolderWhatsNewAppeared_1; }
            set
            {
                if (isSubfolderWhatsNewAppeared_1 == value)
                    return;

                isSubfolderWhatsNewAppeared_1 = value;
                RaisePropertyChanged("IsSubfolderWhatsNewAppeared_1");
            }
        }

        private bool isSignWhatsNewAppeared;

        public bool IsSignWhatsNewAppeared
        {
            get { return isSignWhatsNewAppeared; }
            set
            {
                if (isSignWhatsNewAppeared == value)
                    return;

                isSignWhatsNewAppeared = value;
                RaisePropertyChanged("IsSignWhatsNewAppeared");
            }
        }

        private bool isSign2WhatsNewAppeared;

        public bool IsSign2WhatsNewAppeared
        {
            get { return isSign2WhatsNewAppeared; }
            set
            {
                if (isSign2WhatsNewAppeared == value)
                    return;

                isSign2WhatsNewAppeared = value;
                RaisePropertyChanged("IsSign2WhatsNewAppeared");
            }
        }

        private bool isQesWhatsNewAppeared;

        public bool IsQesWhatsNewAppeared
        {
            get { return isQesWhatsNewAppeared; }
            set
            {
                if (isQesWhatsNewAppeared == value)
                    return;

                isQesWhatsNewAppeared = value;
                RaisePropertyChanged("IsQesWhatsNewAppeared");
            }
        }

        private bool isSignCoachMarkAvailableAppeared;

        /// <summary>
        /// The three IsSignCoachMark* flags start false and are independent; each saves on its own
        /// change.
        /// </summary>
        public bool IsSignCoachMarkAvailableAppeared
        {
            get { return isSignCoachMarkAvailableAppeared; }
            set
            {
                if (isSignCoachMarkAvailableAppeared == value)
                    return;

                isSignCoachMarkAvailableAppeared = value;
                RaisePropertyChanged("IsSignCoachMarkAvailableAppeared");
            }
        }

        private bool isSignCoachMarkNavigatedAppeared;

        public bool IsSignCoachMarkNavigatedAppeared
        {
            get { return isSignCoachMarkNavigatedAppeared; }
            set
            {
                if (isSignCoachMarkNavigatedAppeared == value)
                    return;

                isSignCoachMarkNavigatedAppeared = value;
                RaisePropertyChanged("IsSignCoachMarkNavigatedAppeared");
            }
        }

        private bool isSignCoachMarkNeedToSignAppeared;

        public bool IsSignCoachMarkNeedToSignAppeared
        {
            get { return isSignCoachMarkNeedToSignAppeared; }
            set
            {
                if (isSignCoachMarkNeedToSignAppeared == value)
                    return;

                isSignCoachMarkNeedToSignAppeared = value;
                RaisePropertyChanged("IsSignCoachMarkNeedToSignAppeared");
            }
        }

        /// <summary>
        /// The field initializer runs before the constructor body. The constructor then assigns the
        /// same NotNeeded value, so that assignment returns early and raises nothing.
        /// </summary>
        private EmailEncryptionOnboardingStartStatus emailEncryptionOnboardingStartStatus = EmailEncryptionOnboardingStartStatus.NotNeeded;

        public EmailEncryptionOnboardingStartStatus EmailEncryptionOnboardingStartStatus
        {
            get { return emailEncryptionOnboardingStartStatus; }
            set
            {
                if (emailEncryptionOnboardingStartStatus == value) return;
                emailEncryptionOnboardingStartStatus = value;
                RaisePropertyChanged("EmailEncryptionOnboardingStartStatus");
            }
        }

        private bool isEmailEncryptionInstallDontShowChecked;

        /// <summary>
        /// Indicates that user checked the 'Don't show again' checkbox in the "Invalid Dependency" popup,
        /// and pressed the 'No' button so popup will not show up during the session until the user restarts Zenlavo.
        /// </summary>
        public bool IsEmailEncryptionInstallDontShowChecked
        {
            // Like every other property here, a change is written to the settings file once Create
            // has subscribed. The constructor starts it false.
            get { return isEmailEncryptionInstallDontShowChecked; }
            set
            {
                if (isEmailEncryptionInstallDontShowChecked == value)
                    return;

                isEmailEncryptionInstallDontShowChecked = value;
                RaisePropertyChanged("IsEmailEncryptionInstallDontShowChecked");
            }
        }

        private HashSet<string> hiddenFolderTypeInfos;
        /// <summary>
        /// Edited in place through AddNoInfoFolderTypeTresors and read through
        /// IsFolderTypeInfoHidden. Replacing the whole set through this setter also saves, because
        /// the reference differs.
        /// </summary>
        public HashSet<string> HiddenFolderTypeInfos
        {
            get { return hiddenFolderTypeInfos; }
            set
            {
                if (Equals(hiddenFolderTypeInfos, value))
                    return;

                hiddenFolderTypeInfos = value;
                RaisePropertyChanged("HiddenFolderTypeInfos");
            }
        }

        private bool isFolderTypeInfoForAllHidden;

        /// <summary>
        /// A separate global switch. IsFolderTypeInfoHidden looks only at HiddenFolderTypeInfos and
        /// never at this flag, so callers needing both must check both.
        /// </summary>
        public bool IsFolderTypeInfoForAllHidden
        {
            get { return isFolderTypeInfoForAllHidden; }
            set
            {
                if (isFolderTypeInfoForAllHidden == value)
                    return;

                isFolderTypeInfoForAllHidden = value;
                RaisePropertyChanged("IsFolderTypeInfoForAllHidden");
            }
        }

        private bool boxcryptorMigrationStarted;

        /// <summary>
        /// BoxcryptorMigrationStarted and BoxcryptorMigrationAppeared start false and are set
        /// independently.
        /// </summary>
        public bool BoxcryptorMigrationStarted
        {
            get { return boxcryptorMigrationStarted; }
            set
            {
                if (boxcryptorMigrationStarted == value)
                    return;

                boxcryptorMigrationStarted = value;
                RaisePropertyChanged("BoxcryptorMigrationStarted");
            }
        }

        private bool boxcryptorMigrationAppeared;

        public bool BoxcryptorMigrationAppeared
        {
            get { return boxcryptorMigrationAppeared; }
            set
            {
                if (boxcryptorMigrationAppeared == value)
                    return;

                boxcryptorMigrationAppeared = value;
                RaisePropertyChanged("BoxcryptorMigrationAppeared");
            }
        }

        /// <summary>
        /// Sets every default through the property setters. Each setter raises PropertyChanged only
        /// when its value differs from the field default: for example, AutologinEnabled moves from
        /// false to true and raises, while ShowContacts stays false and does not. No save handler
        /// exists yet and FilePath is null, so nothing is written during construction. When read
        /// back through XmlSerializer, this constructor runs before stored elements are applied, so
        /// these values stand for any element a stored file lacks.
        /// </summary>
        public GlobalData()
        {
           AutologinEnabled = true;
           NavigationBarShrinked = false;
           AdditionalContentClosed = false;
           LastWhatsNewVersionShown = "10.10.10.10";
           ShowNotifications = true;
           EnableFolderIcons = true;
           SendAnonymousLogsEnabled = true;
           SendMetricsEnabled = true;
           FavoritesCreated = false;
           EnableFavorites = true;
           LastCrashCollectDate = DateTime.MinValue;
           LastGamificationStepDone = DateTime.MinValue;
           LastGamificationNotification = GamificatonNotificationInterval.None;
           SortMode = SortType.name;
           UserSortMode = UserSortTpye.name;
           UserSortDirectionAscending = true;
           EnableDesktopNotifications = true;
           CloudBrowserViewModeList = true;
           CloudBrowserSortBy = CloudBrowserColumns.Name;
           CloudBrowserSortDirection = ListSortDirection.Ascending;
           EnableDFO = true; 
           EnableZenlavoDrive = true; //initial values set here because there is no GUI option for these yet
           LastOffice2010FullInitTime = DateTime.MinValue;
           LastLoggedInEmail = "";
           LastDriveLetter = "";
           ShowContacts = false;
           CoachmarksTutorialShown = false;
           NotOnlyMyLinksShown = false;
           IsUserDataMigrationHappened = false;
           RegSavedInfos = "";
           IsFirstOtherUploadsLink = true;
           IsFirstCloudBrowserLink = true;
           LockMode = LockType.For20Min;
           IsFirstLockDialogShowed = false;
           IsFirstLockPopupShowed = false;
           IsFirstDetailedLockShowed = false;
           HasEverCreatedEmailVerificationLink = false;
           // The three sets, and HiddenFolderTypeInfos below, are created here, so the helper
           // methods find a set rather than null on a fresh object. A stored file can still
           // replace them with its own contents.
           IgnoredLockTresors = new HashSet<string>();
           VisitedSignRequests = new HashSet<string>();
           VshIgnoredContainerIds = new HashSet<string>();
           HasBasicInstallerActionSent = false;
           IsSimpleView = false;
           IsSimpleViewSetManually = false;
           WatermarkPopupOkClicked = false;
           IsCbfsRibbonHidden = false;
           IsCbfsWhatsnewShowed = false;
           IsCbfsTurnedOnBackgroundAlready = false;
           IsPopupWhiteListOkClicked = false;
           IsNewFolderTypeInfoClosed = false;
           IsOldFolderTypeInfoClosed = false;
           IsSubfolderWhatsNewAppeared_1 = false;
           IsSignWhatsNewAppeared = false;
           IsSign2WhatsNewAppeared = false;
           IsQesWhatsNewAppeared = false;
           IsSignCoachMarkAvailableAppeared = false;
           IsSignCoachMarkNavigatedAppeared = false;
           IsSignCoachMarkNeedToSignAppeared = false;
           HiddenFolderTypeInfos = new HashSet<string>();
           IsFolderTypeInfoForAllHidden = false;
           EmailEncryptionOnboardingStartStatus = EmailEncryptionOnboardingStartStatus.NotNeeded;
           BoxcryptorMigrationStarted = false;
           BoxcryptorMigrationAppeared = false;
           SortByLinks = ViewModel.LinkSortModes.Creation;
           SortDirectionLinks = Converters.TriBool.False;
           SortByFileRequests = FileRequestLinksColumns.LastUpload;
           SortDirectionFileRequest = ListSortDirection.Descending;
           IsPromoteShareDialogDontShowRequested = false;
           IsGamificationDismissed = false;
           IsEmailEncryptionInstallDontShowChecked = false;
        }

        /// <summary>
        /// Kept out of the file by XmlIgnore and assigned only by Create after loading. A loaded
        /// object therefore always points at the path it was loaded from, not at anything stored on
        /// disk.
        /// </summary>
        private string filePath;
        [XmlIgnore]
        public string FilePath
        {
            get { return filePath; }
            // Protected, so only this class or a subclass can redirect where SaveData writes.
            protected set
            {
                if (filePath == value)
                    return;

                filePath = value;
                RaisePropertyChanged("FilePath");
            }
        }

        /// <summary>
        /// Builds the live settings object for a path. It tries the main file, falls back to path +
        /// ".bak", then writes once and wires automatic saving. The out parameter first is true
        /// only when both the main file and the backup report failure.
        /// </summary>
        internal static GlobalData Create(string path, out bool first)
        {
            first = false;
            // The out flag from CommonUtils.Deserialize decides the route. When it comes back
            // true, this result is kept and first stays false. When it comes back false, this
            // result is discarded and the backup is tried instead.
            var result = CommonUtils.Deserialize<GlobalData>(path, out bool isNewCreation);

            if (!isNewCreation)
            {
                result = TryLoadFromBackup(path, out first);
            }

            // FilePath must be set before SaveData, because SaveData does nothing while FilePath
            // is null or empty.
            result.FilePath = path;
            // Writes the loaded state immediately. Since the main file at that moment is copied to
            // .bak first when it exists and is non-empty, this also refreshes the backup.
            result.SaveData();
            // Subscribed only after FilePath is set and the first save is done. Neither the
            // FilePath change nor the loading of values triggers extra writes. The lambda ignores
            // which property changed and always rewrites the whole object.
            result.PropertyChanged += (a, b) => result.SaveData();
            return result;
        }

        /// <summary>
        /// Loads from the backup next to the main file, for example settings.xml.bak for
        /// settings.xml. If the backup reports success, it also tries to put a copy of the backup
        /// back in place of the main file.
        /// </summary>
        private static GlobalData TryLoadFromBackup(string path, out bool first)
        {
            first = false;
            string backupPath = path + ".bak";
            // The returned object is whatever Deserialize produced for the backup. It is returned
            // whether or not backupSuccess is true.
            var result = CommonUtils.Deserialize<GlobalData>(backupPath, out bool backupSuccess);
            if (backupSuccess)
            {
                try
                {
                    // The main file is deleted first because File.Copy without the overwrite flag
                    // throws when the destination exists. Any exception is swallowed, so a failed
                    // restore still returns the backup-loaded object, and Create's following
                    // SaveData rewrites the main file anyway.
                    if (File.Exists(path)) { File.Delete(path); }
                    File.Copy(backupPath, path);
                }
                catch
                {
                }
            }
            else
            {
                // Reached only when the main load and the backup load both reported failure; this
                // is the sole place first becomes true.
                first = true;
            }
            return result;
        }

        /// <summary>
        /// Persists the whole object to FilePath, first rotating the current file into .bak. It
        /// runs from the PropertyChanged handler set up in Create and directly from the set helpers
        /// below. With FilePath unset it does nothing.
        /// </summary>
        private void SaveData()
        {
            if (!string.IsNullOrEmpty(FilePath))
            {
                try
                {
                    // The non-zero length check keeps an empty main file from being copied over
                    // .bak, so a zero-length file never replaces the previous backup.
                    if (File.Exists(FilePath) && new FileInfo(FilePath).Length != 0L)
                    {
                        string backupPath = FilePath + ".bak";
                        // Delete-then-copy for the same reason as in TryLoadFromBackup: File.Copy
                        // refuses an existing destination. Failures in this backup step are
                        // swallowed.
                        if (File.Exists(backupPath)) { File.Delete(backupPath); }
                        File.Copy(FilePath, backupPath);
                    }
                }
                catch
                {
                }
                // Runs even when the backup step threw. Nothing here catches exceptions from
                // Serialize, so they pass back through the PropertyChanged handler to whichever
                // setter or helper triggered the save.
                CommonUtils.Serialize(FilePath, this);
            }
        }

        /// <summary>
        /// HashSet.Add returns false for an id already present, so only a new id causes a write.
        /// Adding "x" twice writes once. Saving directly rather than raising PropertyChanged means
        /// bindings on IgnoredLockTresors are not notified.
        /// </summary>
        internal void addIgnoreLockedTresors(string containerId)
        {
            if (IgnoredLockTresors.Add(containerId))
            {
                SaveData();
            }
        }

        /// <summary>
        /// Remove returns false for an id that is not in the set, so removing an absent id writes
        /// nothing.
        /// </summary>
        internal void removeIgnoreLockedTresors(string containerId)
        {
            if (IgnoredLockTresors.Remove(containerId))
            {
                SaveData();
            }
        }

        /// <summary>
        /// Same rule as addIgnoreLockedTresors: only a newly added id leads to SaveData, and no
        /// PropertyChanged is raised.
        /// </summary>
        internal void AddVshIgnoredContainerId(string containerId)
        {
            if (VshIgnoredContainerIds.Add(containerId))
            {
                SaveData();
            }
        }

        /// <summary>
        /// Unlike the other helpers, this raises PropertyChanged instead of calling SaveData. On an
        /// object made by Create, the subscribed handler then saves, and bindings are notified too.
        /// On an object not made by Create, nothing is written.
        /// </summary>
        internal void AddVisitedSignRequest(string databaseId)
        {
            if (VisitedSignRequests.Add(databaseId))
            {
                RaisePropertyChanged(nameof(VisitedSignRequests));
            }
        }

        /// <summary>
        /// Adds a container id to HiddenFolderTypeInfos and saves only when the id was not already
        /// there.
        /// </summary>
        internal void AddNoInfoFolderTypeTresors(string containerId)
        {
            if (HiddenFolderTypeInfos.Add(containerId))
            {
                SaveData();
            }
        }

        /// <summary>
        /// A pure lookup with no save. The set uses the default string comparer, which is ordinal
        /// and case-sensitive, so an id must match exactly as it was added.
        /// </summary>
        internal bool IsFolderTypeInfoHidden(string containerId)
        {
            return HiddenFolderTypeInfos.Contains(containerId);
        }
    }
}

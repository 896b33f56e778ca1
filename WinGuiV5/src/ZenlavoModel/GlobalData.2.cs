/*
 * Holds the application's global settings as change-notifying properties and keeps them persisted
 * in one XML file. Create loads the file through CommonUtils.Deserialize and falls back to the
 * .bak copy when that load reports failure. It then records the path, writes the data once and
 * subscribes to PropertyChanged, so each later reported change rewrites the whole file. SaveData
 * first copies a non-empty existing file to the .bak path, so the previous state survives a bad
 * write. The constructor supplies the starting values that loaded data may then override.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.ZenlavoModel
{
    /// <summary>
    /// NotifyPropertyChanged comes from ViewModelBase. Only an instance returned by Create gets a
    /// FilePath and the autosave handler, so this code never writes an instance built directly with
    /// new to disk.
    /// </summary>
    public class GlobalData : ViewModelBase
    {
        /// <summary>
        /// Backing fields for the persisted settings. In this class they are read and written only
        /// through their properties, so every stored change goes through the equality check and the
        /// notification.
        /// </summary>
        private bool showNotifications;
        private bool enableFolderIcons;
        private bool sendAnonymousLogsEnabled;
        private bool sendMetricsEnabled;
        private bool disableUpdateNotifications;
        private bool disableUpdateNotificationsForceSet;
        private bool favoritesCreated;
        private bool enableFavorites;
        private bool navigationBarShrinked;
        private bool additionalContentClosed;
        private bool cloudBrowserViewModeList;
        private bool autologinEnabled;
        private SortType sortMode;
        private UserSortTpye userSortMode;
        private bool userSortDirectionAscending;
        private DateTime lastCrashCollectDate;
        private DateTime lastGamificationStepDone;
        private GamificatonNotificationInterval lastGamificationNotification;
        private bool enableDesktopNotifications;
        private bool enableDFO;
        private bool enableZenlavoDrive;
        private bool drmHotfixFaked;
        private DateTime lastOffice2010FullInitTime;
        private string lastWhatsNewVersionShown;
        private bool drmWasEverInited;
        private string lastLoggedInEmail;
        private string lastDriveLetter;
        private bool showContacts;
        private bool coachmarksTutorialShown;
        private bool notOnlyMyLinksShown;
        private string regSavedInfos;
        private bool isUserDataMigrationHappened;
        private bool isFirstOtherUploadsLink;
        private bool isFirstCloudBrowserLink;
        private bool sha1NeedsToBeChecked;
        /// <summary>
        /// Location of the settings file. The private field is not serialized, and its property
        /// carries XmlIgnore, so the path itself is never written into the file.
        /// </summary>
        private string filePath;

        /// <summary>
        /// Every setter here follows one pattern: return early when the value is unchanged,
        /// otherwise store it and raise a notification named after the property.
        /// </summary>
        public bool ShowNotifications
        {
            get
            {
                return this.showNotifications;
            }
            set
            {
                // The early return matters for instances from Create, where each notification
                // triggers a full SaveData. Without it, assigning the current value again would
                // still rewrite the file and refresh the backup.
                if (this.showNotifications == value)
                {
                    return;
                }
                this.showNotifications = value;
                // The handler attached in Create ignores the property name, so a notification with
                // any name string leads to a save.
                this.NotifyPropertyChanged("ShowNotifications");
            }
        }

        public bool EnableFolderIcons
        {
            get
            {
                return this.enableFolderIcons;
            }
            set
            {
                if (this.enableFolderIcons == value)
                {
                    return;
                }
                this.enableFolderIcons = value;
                this.NotifyPropertyChanged("EnableFolderIcons");
            }
        }

        public bool SendAnonymousLogsEnabled
        {
            get
            {
                return this.sendAnonymousLogsEnabled;
            }
            set
            {
                if (this.sendAnonymousLogsEnabled == value)
                {
                    return;
                }
                this.sendAnonymousLogsEnabled = value;
                this.NotifyPropertyChanged("SendAnonymousLogsEnabled");
            }
        }

        public bool SendMetricsEnabled
        {
            get
            {
                return this.sendMetricsEnabled;
            }
            set
            {
                if (this.sendMetricsEnabled == value)
                {
                    return;
                }
                this.sendMetricsEnabled = value;
                this.NotifyPropertyChanged("SendMetricsEnabled");
            }
        }

        /// <summary>
        /// The constructor sets this to true, unlike most other notification flags. It is stored
        /// and saved like any other setting.
        /// </summary>
        public bool DisableUpdateNotifications
        {
            get
            {
                return this.disableUpdateNotifications;
            }
            set
            {
                if (this.disableUpdateNotifications == value)
                {
                    return;
                }
                this.disableUpdateNotifications = value;
                this.NotifyPropertyChanged("DisableUpdateNotifications");
            }
        }

        public bool DisableUpdateNotificationsForceSet
        {
            get
            {
                return this.disableUpdateNotificationsForceSet;
            }
            set
            {
                if (this.disableUpdateNotificationsForceSet == value)
                {
                    return;
                }
                this.disableUpdateNotificationsForceSet = value;
                this.NotifyPropertyChanged("DisableUpdateNotificationsForceSet");
            }
        }

        public bool FavoritesCreated
        {
            get
            {
                return this.favoritesCreated;
            }
            set
            {
                if (this.favoritesCreated == value)
                {
                    return;
                }
                this.favoritesCreated = value;
                this.NotifyPropertyChanged("FavoritesCreated");
            }
        }

        public bool EnableFavorites
        {
            get
            {
                return this.enableFavorites;
            }
            set
            {
                if (this.enableFavorites == value)
                {
                    return;
                }
                this.enableFavorites = value;
                this.NotifyPropertyChanged("EnableFavorites");
            }
        }

        public bool NavigationBarShrinked
        {
            get
            {
                return this.navigationBarShrinked;
            }
            set
            {
                if (this.navigationBarShrinked == value)
                {
                    return;
                }
                this.navigationBarShrinked = value;
                this.NotifyPropertyChanged("NavigationBarShrinked");
            }
        }

        public bool AdditionalContentClosed
        {
            get
            {
                return this.additionalContentClosed;
            }
            set
            {
                if (this.additionalContentClosed == value)
                {
                    return;
                }
                this.additionalContentClosed = value;
                this.NotifyPropertyChanged("AdditionalContentClosed");
            }
        }

        public bool CloudBrowserViewModeList
        {
            get
            {
                return this.cloudBrowserViewModeList;
            }
            set
            {
                if (this.cloudBrowserViewModeList == value)
                {
                    return;
                }
                this.cloudBrowserViewModeList = value;
                this.NotifyPropertyChanged("CloudBrowserViewModeList");
            }
        }

        public bool AutologinEnabled
        {
            get
            {
                return this.autologinEnabled;
            }
            set
            {
                if (this.autologinEnabled == value)
                {
                    return;
                }
                this.autologinEnabled = value;
                this.NotifyPropertyChanged("AutologinEnabled");
            }
        }

        /// <summary>
        /// Enum values compare by underlying value. The constructor starts this at SortType.name,
        /// and a loaded file can replace it.
        /// </summary>
        public SortType SortMode
        {
            get
            {
                return this.sortMode;
            }
            set
            {
                if (this.sortMode == value)
                {
                    return;
                }
                this.sortMode = value;
                this.NotifyPropertyChanged("SortMode");
            }
        }

        /// <summary>
        /// This has its own enum type and setting separate from SortMode, and it changes
        /// independently of it.
        /// </summary>
        public UserSortTpye UserSortMode
        {
            get
            {
                return this.userSortMode;
            }
            set
            {
                if (this.userSortMode == value)
                {
                    return;
                }
                this.userSortMode = value;
                this.NotifyPropertyChanged("UserSortMode");
            }
        }

        /// <summary>
        /// The constructor starts this at true. Assigning true again afterwards hits the early
        /// return and causes no save.
        /// </summary>
        public bool UserSortDirectionAscending
        {
            get
            {
                return this.userSortDirectionAscending;
            }
            set
            {
                if (this.userSortDirectionAscending == value)
                {
                    return;
                }
                this.userSortDirectionAscending = value;
                this.NotifyPropertyChanged("UserSortDirectionAscending");
            }
        }

        /// <summary>
        /// DateTime equality compares ticks only and ignores Kind. Assigning the same instant with
        /// a different Kind therefore neither notifies nor saves, and the stored Kind stays as it
        /// was.
        /// </summary>
        public DateTime LastCrashCollectDate
        {
            get
            {
                return this.lastCrashCollectDate;
            }
            set
            {
                // Because default(DateTime) equals DateTime.MinValue, the constructor's MinValue
                // assignment lands on this early return and raises nothing.
                if (this.lastCrashCollectDate == value)
                {
                    return;
                }
                this.lastCrashCollectDate = value;
                this.NotifyPropertyChanged("LastCrashCollectDate");
            }
        }

        public DateTime LastGamificationStepDone
        {
            get
            {
                return this.lastGamificationStepDone;
            }
            set
            {
                if (this.lastGamificationStepDone == value)
                {
                    return;
                }
                this.lastGamificationStepDone = value;
                this.NotifyPropertyChanged("LastGamificationStepDone");
            }
        }

        public GamificatonNotificationInterval LastGamificationNotification
        {
            get
            {
                return this.lastGamificationNotification;
            }
            set
            {
                if (this.lastGamificationNotification == value)
                {
                    return;
                }
                this.lastGamificationNotification = value;
                this.NotifyPropertyChanged("LastGamificationNotification");
            }
        }

        public bool EnableDesktopNotifications
        {
            get
            {
                return this.enableDesktopNotifications;
            }
            set
            {
                if (this.enableDesktopNotifications == value)
                {
                    return;
                }
                this.enableDesktopNotifications = value;
                this.NotifyPropertyChanged("EnableDesktopNotifications");
            }
        }

        /// <summary>
        /// When written with XmlSerializer, this property is stored and read under the element name
        /// EnableWebDav instead of its own name. Renaming the attribute value would make existing
        /// files lose this setting on load.
        /// </summary>
        [XmlElement("EnableWebDav")]
        public bool EnableDFO
        {
            get
            {
                return this.enableDFO;
            }
            set
            {
                if (this.enableDFO == value)
                {
                    return;
                }
                this.enableDFO = value;
                this.NotifyPropertyChanged("EnableDFO");
            }
        }

        public bool EnableZenlavoDrive
        {
            get
            {
                return this.enableZenlavoDrive;
            }
            set
            {
                if (this.enableZenlavoDrive == value)
                {
                    return;
                }
                this.enableZenlavoDrive = value;
                this.NotifyPropertyChanged("EnableZenlavoDrive");
            }
        }

        public bool DrmHotfixFaked
        {
            get
            {
                return this.drmHotfixFaked;
            }
            set
            {
                if (this.drmHotfixFaked == value)
                {
                    return;
                }
                this.drmHotfixFaked = value;
                this.NotifyPropertyChanged("DrmHotfixFaked");
            }
        }

        public DateTime LastOffice2010FullInitTime
        {
            get
            {
                return this.lastOffice2010FullInitTime;
            }
            set
            {
                if (this.lastOffice2010FullInitTime == value)
                {
                    return;
                }
                this.lastOffice2010FullInitTime = value;
                this.NotifyPropertyChanged("LastOffice2010FullInitTime");
            }
        }

        /// <summary>
        /// With no setter, this raises no notification, and XmlSerializer neither writes nor reads
        /// it. Every read returns the same enum member regardless of stored data.
        /// </summary>
        public GeneralPopupType LastPopupTypeShown
        {
            get
            {
                return GeneralPopupType.GenericWhatsNewLastEnum;
            }
        }

        public string LastWhatsNewVersionShown
        {
            get
            {
                return this.lastWhatsNewVersionShown;
            }
            set
            {
                // The comparison is ordinal and treats null and "" as different. Changing the
                // field from null to "" therefore still notifies and saves.
                if (string.Equals(this.lastWhatsNewVersionShown, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.lastWhatsNewVersionShown = value;
                this.NotifyPropertyChanged("LastWhatsNewVersionShown");
            }
        }

        public bool DrmWasEverInited
        {
            get
            {
                return this.drmWasEverInited;
            }
            set
            {
                if (this.drmWasEverInited == value)
                {
                    return;
                }
                this.drmWasEverInited = value;
                this.NotifyPropertyChanged("DrmWasEverInited");
            }
        }

        public string LastLoggedInEmail
        {
            get
            {
                return this.lastLoggedInEmail;
            }
            set
            {
                // The same ordinal check as the other string settings. Values that differ only in
                // letter case count as different and trigger a save.
                if (string.Equals(this.lastLoggedInEmail, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.lastLoggedInEmail = value;
                this.NotifyPropertyChanged("LastLoggedInEmail");
            }
        }

        public string LastDriveLetter
        {
            get
            {
                return this.lastDriveLetter;
            }
            set
            {
                if (string.Equals(this.lastDriveLetter, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.lastDriveLetter = value;
                this.NotifyPropertyChanged("LastDriveLetter");
            }
        }

        public bool ShowContacts
        {
            get
            {
                return this.showContacts;
            }
            set
            {
                if (this.showContacts == value)
                {
                    return;
                }
                this.showContacts = value;
                this.NotifyPropertyChanged("ShowContacts");
            }
        }

        public bool CoachmarksTutorialShown
        {
            get
            {
                return this.coachmarksTutorialShown;
            }
            set
            {
                if (this.coachmarksTutorialShown == value)
                {
                    return;
                }
                this.coachmarksTutorialShown = value;
                this.NotifyPropertyChanged("CoachmarksTutorialShown");
            }
        }

        public bool NotOnlyMyLinksShown
        {
            get
            {
                return this.notOnlyMyLinksShown;
            }
            set
            {
                if (this.notOnlyMyLinksShown == value)
                {
                    return;
                }
                this.notOnlyMyLinksShown = value;
                this.NotifyPropertyChanged("NotOnlyMyLinksShown");
            }
        }

        /// <summary>
        /// A plain string setting with the same ordinal change check. The constructor starts it at
        /// "" so reads before any load do not return null.
        /// </summary>
        public string RegSavedInfos
        {
            get
            {
                return this.regSavedInfos;
            }
            set
            {
                if (string.Equals(this.regSavedInfos, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.regSavedInfos = value;
                this.NotifyPropertyChanged("RegSavedInfos");
            }
        }

        /// <summary>
        /// Starts false in the constructor. Its assignment there finds the field already false and
        /// raises nothing.
        /// </summary>
        public bool IsUserDataMigrationHappened
        {
            get
            {
                return this.isUserDataMigrationHappened;
            }
            set
            {
                if (this.isUserDataMigrationHappened == value)
                {
                    return;
                }
                this.isUserDataMigrationHappened = value;
                this.NotifyPropertyChanged("IsUserDataMigrationHappened");
            }
        }

        /// <summary>
        /// Starts true in the constructor, so the first assignment there does store the value and
        /// notify. No save follows, because no handler is attached yet.
        /// </summary>
        public bool IsFirstOtherUploadsLink
        {
            get
            {
                return this.isFirstOtherUploadsLink;
            }
            set
            {
                if (this.isFirstOtherUploadsLink == value)
                {
                    return;
                }
                this.isFirstOtherUploadsLink = value;
                this.NotifyPropertyChanged("IsFirstOtherUploadsLink");
            }
        }

        public bool IsFirstCloudBrowserLink
        {
            get
            {
                return this.isFirstCloudBrowserLink;
            }
            set
            {
                if (this.isFirstCloudBrowserLink == value)
                {
                    return;
                }
                this.isFirstCloudBrowserLink = value;
                this.NotifyPropertyChanged("IsFirstCloudBrowserLink");
            }
        }

        /// <summary>
        /// Starts true in the constructor and is otherwise an ordinary persisted bool with the same
        /// change check.
        /// </summary>
        public bool Sha1NeedsToBeChecked
        {
            get
            {
                return this.sha1NeedsToBeChecked;
            }
            set
            {
                if (this.sha1NeedsToBeChecked == value)
                {
                    return;
                }
                this.sha1NeedsToBeChecked = value;
                this.NotifyPropertyChanged("Sha1NeedsToBeChecked");
            }
        }

        /// <summary>
        /// Defaults apply before any deserializer sets values. If the serializer builds objects
        /// through this parameterless constructor, as XmlSerializer does, settings missing from the
        /// file keep these values.
        /// </summary>
        public GlobalData()
        {
            // These assignments go through the setters. NavigationBarShrinked = false finds the
            // field already false and returns early, while AutologinEnabled = true stores the
            // value and notifies. No save happens either way, because FilePath is empty and no
            // handler is attached.
            this.AutologinEnabled = true;
            this.NavigationBarShrinked = false;
            this.AdditionalContentClosed = false;
            this.DrmHotfixFaked = false;
            // A fixed starting string that a loaded file or later assignment replaces. Its ordinal
            // comparison against the null field makes this assignment notify.
            this.LastWhatsNewVersionShown = "10.10.10.10";
            this.ShowNotifications = true;
            this.EnableFolderIcons = true;
            this.SendAnonymousLogsEnabled = true;
            this.SendMetricsEnabled = true;
            this.DisableUpdateNotifications = true;
            this.DisableUpdateNotificationsForceSet = false;
            this.FavoritesCreated = false;
            this.EnableFavorites = true;
            // DateTime.MinValue equals the field's default, so these DateTime assignments change
            // nothing and raise no notification.
            this.LastCrashCollectDate = DateTime.MinValue;
            this.LastGamificationStepDone = DateTime.MinValue;
            this.LastGamificationNotification = GamificatonNotificationInterval.None;
            this.SortMode = SortType.name;
            this.UserSortMode = UserSortTpye.name;
            this.UserSortDirectionAscending = true;
            this.EnableDesktopNotifications = true;
            this.CloudBrowserViewModeList = true;
            this.EnableDFO = true;
            this.EnableZenlavoDrive = true;
            this.LastOffice2010FullInitTime = DateTime.MinValue;
            this.DrmWasEverInited = true;
            // Empty strings rather than null keep these reads non-null from the start. Each one
            // notifies once, because "" differs from the null field.
            this.LastLoggedInEmail = "";
            this.LastDriveLetter = "";
            this.ShowContacts = false;
            this.CoachmarksTutorialShown = false;
            this.NotOnlyMyLinksShown = false;
            this.IsUserDataMigrationHappened = false;
            this.RegSavedInfos = "";
            this.IsFirstOtherUploadsLink = true;
            this.IsFirstCloudBrowserLink = true;
            this.Sha1NeedsToBeChecked = true;
        }

        /// <summary>
        /// Writes the whole object to FilePath. It is reached from Create's initial save and from
        /// the PropertyChanged handler, so it runs once per reported property change.
        /// </summary>
        private void SaveData()
        {
            // An empty or unset path skips everything. That is the state of any instance not
            // produced by Create, including one still being deserialized.
            if (!string.IsNullOrEmpty(this.FilePath))
            {
                // Errors while making the backup are swallowed by the empty catch, so a failed
                // copy or delete does not stop the current data from being written.
                try
                {
                    if (File.Exists(this.FilePath))
                    {
                        FileInfo fileInfo = new FileInfo(this.FilePath);
                        // Only a non-empty file is copied over the backup. A zero-length main
                        // file, such as one left by an interrupted write, therefore does not
                        // destroy the last good .bak. For example, with an existing 0-byte file
                        // the old backup stays untouched and only the main file is rewritten.
                        if (fileInfo.Length > 0L)
                        {
                            string text = this.FilePath + ".bak";
                            // File.Copy without the overwrite flag throws when the target exists,
                            // so the old backup is deleted first.
                            if (File.Exists(text))
                            {
                                File.Delete(text);
                            }
                            File.Copy(this.FilePath, text);
                        }
                    }
                }
                catch
                {
                }
                // This call sits outside the try. Any exception it lets out reaches the caller,
                // and after Create that means the code that assigned a property.
                CommonUtils.Serialize<GlobalData>(this.FilePath, this);
            }
        }

        /// <summary>
        /// FilePath is excluded from XML and has a protected setter. Within this class, Create is
        /// what sets it, after loading and before the first save.
        /// </summary>
        [XmlIgnore]
        public string FilePath
        {
            get
            {
                return this.filePath;
            }
            protected set
            {
                if (string.Equals(this.filePath, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.filePath = value;
                this.NotifyPropertyChanged("FilePath");
            }
        }

        /// <summary>
        /// Loads settings from path or, failing that, from path + ".bak", and wires up autosave.
        /// first comes back true only when both the main file and the backup report a failed load.
        /// For example, an unreadable main file with a readable backup yields the backup's data
        /// with first false.
        /// </summary>
        internal static GlobalData Create(string path, out bool first)
        {
            first = false;
            bool flag;
            // A false flag is treated as a failed load of the main file. Whatever Deserialize
            // returned is replaced by the backup attempt.
            GlobalData globalData = CommonUtils.Deserialize<GlobalData>(path, out flag);
            if (!flag)
            {
                bool first2;
                globalData = GlobalData.tryLoadFromBackup(path, out first2);
                first = first2;
            }
            // The path must be set before SaveData, which does nothing without it. This assignment
            // raises a notification, but the handler is not subscribed yet, so it causes no extra
            // save.
            globalData.FilePath = path;
            // The initial save writes the loaded data back in the current format. If the main file
            // exists and is non-empty, SaveData first copies it to .bak, so after a backup restore
            // the .bak is refreshed from the restored copy.
            globalData.SaveData();
            // The handler is attached only after the initial save, so no earlier assignment in
            // loading or setup triggers a write. It captures globalData and saves on every
            // notification, whichever property raised it.
            globalData.PropertyChanged += delegate(object a, PropertyChangedEventArgs b)
            {
                globalData.SaveData();
            };
            return globalData;
        }

        /// <summary>
        /// Attempts the .bak file when the main file failed to load. On success it also restores
        /// the backup over the main file, and on failure it reports a first run through the out
        /// parameter.
        /// </summary>
        private static GlobalData tryLoadFromBackup(string path, out bool first)
        {
            first = false;
            bool flag;
            string text = path + ".bak";
            GlobalData globalData = CommonUtils.Deserialize<GlobalData>(text, out flag);
            if (flag)
            {
                try
                {
                    // The main file is deleted and the backup copied in its place, so a later
                    // start finds readable data at path. Any error in this restore is ignored, and
                    // the loaded backup data is still returned.
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    File.Copy(text, path);
                }
                catch
                {
                }
            }
            else
            {
                // Both the main file and its backup failed to load, which the caller receives as
                // first = true. The result is whatever Deserialize returned for the backup.
                first = true;
            }
            return globalData;
        }
    }
}

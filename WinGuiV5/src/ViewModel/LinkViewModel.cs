/*
 * An abstract view model backs one shared-link entry in the link list. It keeps UI state (tresor
 * name, highlight, details toggle, password counters, overlay) with change notifications, and
 * derives display text from virtual members that subclasses override. The runtime constructor
 * reads writability from the core service's live-link cache, starts loading a jumbo shell icon for
 * the file's extension, and builds commands that pass the link's Id to the live-link and
 * cloud-browser services. Icons are cached per extension in a static dictionary shared by every
 * instance; they are extracted on the STA scheduler and assigned on the dispatcher. Hash code and
 * IEquatable equality depend only on the link Id.
 */
using System;
using System.Collections.Concurrent;
using System.Windows.Input;
using System.Windows.Media;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using WinGuiV5;
using WinGuiV5.Converters;
using WinGuiV5.ThirdParty;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Services.Share;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Represents file links, directory links and special folder links.
    /// </summary>
    public abstract class LinkViewModel : ViewModelBase, ILinkViewModel, ISelectedContentOperator, IEquatable<ILinkViewModel>
    {
        /// <summary>
        /// Per-extension icon cache shared by all link instances, keyed by the normalized extension
        /// with its leading dot (for example ".pdf"). Entries are frozen bitmaps, so any thread can
        /// read them. When the icon lookup returns nothing, null is stored, and later links with
        /// that extension reuse null without trying again.
        /// </summary>
        public static ConcurrentDictionary<string, BitmapSource> TotalcacheB = new ConcurrentDictionary<string, BitmapSource>();
        private string _tresorName = "";
        private TresorState.Types.SpecialTresorType _tresorType = TresorState.Types.SpecialTresorType.Default;

        /// <summary>
        /// Design-time constructor. It fills sample values only when App.IsDesignTime is true.
        /// Otherwise every field keeps its default, and no commands or host are set up.
        /// </summary>
        internal LinkViewModel()
        {
            if (App.IsDesignTime)
            {
                Host = null;
                TresorName = "tresor";
                ExpirationDaysLeft = 6;
                DetailsShown = false;
                FileOverlay = ActivityWallIconTypes.None;
                TresorId = default(TresorId);
                _id = default(Id);
                IsHighlighted = false;
            }
        }

        /// <summary>
        /// Runtime constructor. _id must be assigned before the live-link cache lookup below,
        /// because that lookup reads the Id property.
        /// </summary>
        internal LinkViewModel(EncryptedLinksViewModel host, TresorId tresorId, string tresorName, Id id, string fileName)
        {
            Host = host;
            TresorId = tresorId;
            _id = id;
            TresorName = tresorName;
            // IsWritable comes from the cached live link's email whitelist. If the link is not
            // cached, or has no whitelist, the field stays false.
            if (SimpleIoc.Default.GetInstance<ICoreService>().Cache.LiveLinks.TryGetValue(Id, out ProtoWrapper<LiveLinkState> link))
            {
                IsWritable = link.Proto.EmailWhitelist?.IsWritable ?? false;
            }

            // Normalizes the extension used as the icon lookup and the cache key. A bare "pdf"
            // becomes ".pdf", and an empty result becomes ".file", so the key is never empty.
            string ext = CommonUtils.GetTrueExtension(fileName);
            if (string.IsNullOrEmpty(ext))
            {
                ext = ".file";
            }
            else if (!ext.StartsWith("."))
            {
                ext = "." + ext;
            }

            try
            {
                // Without an STA task scheduler no icon is loaded, and BigImage stays null.
                if (this.BigImage == null && App.Current.StaTaskScheduler != null && App.Current.StaTaskScheduler.TaskScheduler != null)
                {
                    // A cache hit assigns the shared bitmap synchronously, and no background task
                    // is started.
                    if (TotalcacheB.ContainsKey(ext))
                    {
                        BigImage = TotalcacheB[ext];
                    }
                    else
                    {
                        // Icon extraction runs on the STA scheduler. Dispatcher.Invoke blocks
                        // until the bitmap is built, so the icon handle is still inside its using
                        // block while it is converted.
                        System.Threading.Tasks.Task.Factory
                        .StartNew(() =>
                        {
                            try
                            {
                                // A placeholder name such as "a.pdf" is passed so the icon is
                                // chosen by extension alone, not by a real file.
                                using (var ico = IconReader.GetLargeFileIcon("a" + ext, IconReader.IconSize.Jumbo,
                                    false))
                                {
                                    App.Current.Dispatcher.Invoke(() =>
                                    {
                                        // Checks the cache again on the dispatcher. Another link
                                        // with the same extension may have finished first, and its
                                        // bitmap is reused instead of converting a second copy.
                                        if (TotalcacheB.ContainsKey(ext))
                                        {
                                            BigImage = TotalcacheB[ext];
                                            return;
                                        }

                                        try
                                        {
                                            BitmapSource bmap = null;
                                            if (ico != null)
                                            {
                                                bmap = Imaging.CreateBitmapSourceFromHIcon(ico.Handle,
                                                    System.Windows.Int32Rect.Empty,
                                                    BitmapSizeOptions.FromEmptyOptions());
                                            }

                                            // Freezing makes the bitmap immutable so it can be
                                            // shared through the static cache. Freeze is skipped
                                            // when no icon was found.
                                            bmap?.Freeze();
                                            BigImage = bmap;
                                            // Every cache write happens inside this dispatcher
                                            // callback, so this check and TryAdd run on one thread
                                            // and store only the first bitmap for the extension.
                                            if (!TotalcacheB.ContainsKey(ext))
                                                TotalcacheB.TryAdd(ext, BigImage as BitmapSource);
                                        }
                                        catch (Exception e)
                                        {
                                            // The failure is logged without awaiting. BigImage
                                            // keeps its previous value.
                                            _ = App.Current.Logger.LogErrorAsync("Failed to load file icon.", e);
                                        }
                                    });
                                }
                            }
                            catch (Exception e)
                            {
                                // Catches failures from the icon reader itself or from the
                                // dispatcher call, so the background task never faults unobserved.
                                _ = App.Current.Logger.LogErrorAsync("Failed to load file icon, outer exception.", e);
                            }
                        }, CancellationToken.None, TaskCreationOptions.None, App.Current.StaTaskScheduler.TaskScheduler);
                    }
                }
            }
            catch (Exception e)
            {
                // Builds a marker naming the first null link in the App.Current, StaTaskScheduler,
                // TaskScheduler chain, or "nothingnull" when all three were present. This tells
                // the log reader which part was missing when the task could not be started.
                var msg = (App.Current == null) ? "currentnull" :
                (App.Current.StaTaskScheduler == null) ? "stataskschedulernull" :
                (App.Current.StaTaskScheduler.TaskScheduler == null) ? "innertaskschedulernull" :
                "nothingnull";
                // Null-conditional call, so logging does not throw again when App.Current itself
                // is null.
                _ = App.Current?.Logger.LogErrorAsync("Failed to start link icon getter task. " + msg, e);
            }

            // Every new link starts with its details collapsed and with link operations enabled.
            DetailsShown = false;
            LinkOperationsPermitted = true;
            // Both services are resolved once and captured by the command lambdas below. Every
            // command therefore uses the same service instances for the life of this view model.
            var liveLinkService = SimpleIoc.Default.GetInstance<ILiveLinkService>();
            var cloudBrowserService = SimpleIoc.Default.GetInstance<ICloudBrowserService>();
            // The show and hide commands only toggle DetailsShown, which raises its own change
            // notification.
            ShowDetailsCommand = new DelegateCommand(a => { DetailsShown = true; });
            HideDetailsCommand = new DelegateCommand(a => { DetailsShown = false; });
            // Each async command converts its command parameter into a metrics source and passes
            // it to the service together with this link's Id.
            GetFullShareUrlCommand = new AsyncDelegateCommand(async source =>
            {
                await liveLinkService.CopyLinkToClipboardAsync(Id, MetricsSourceUtils.FromObject(source), true);
            });
            EmailLinkCommand = new AsyncDelegateCommand(async arg =>
            {
                await liveLinkService.EmailLinkAsync(Id, MetricsSourceUtils.FromObject(arg));
            });
            // Revocation is delegated to the host's RevokeSharedFile command, passing this view
            // model and the metrics source as a tuple. This needs Host to be set, as the runtime
            // constructor does.
            RevokeSharedFileCommand = new DelegateCommand(source => Host.RevokeSharedFile.Execute(Tuple.Create(this, MetricsSourceUtils.FromObject(source))));
            EditLinkCommand = new AsyncDelegateCommand(async source =>
            {
                await liveLinkService.ModifyLiveLinkAsync(Id, MetricsSourceUtils.FromObject(source));
            });
            ReactivateShareCommand = new DelegateCommand(a => { });
            AccessLogsCommand = new AsyncDelegateCommand(async source =>
            {
                await liveLinkService.OpenAccessLogsAsync(Id, MetricsSourceUtils.FromObject(source));
            });
            // Opening the location requires a resolved relative path. When it is unresolved, the
            // command logs an error and returns without calling the cloud browser service.
            OpenLocationCommand = new AsyncDelegateCommand(async _ =>
            {
                if (!IsRelPathResolved)
                {
                    await App.Current.Logger.LogErrorAsync("Failed to open link location, relpath is unresolved");
                    return;
                }

                await cloudBrowserService.OpenLinkLocationAsync(Id);
            });
        }

        /// <summary>
        /// File name.
        /// </summary>
        public virtual string FileName { get; } = "";

        /// <summary>
        /// Type of the file this link refers to.
        /// </summary>
        public virtual KnownFileTypes FileType { get; } = KnownFileTypes.Unknown;

        /// <summary>
        /// Extension of the file this link refers to.
        /// </summary>
        public virtual string FileExtension { get; } = "";

        /// <summary>
        /// Backing field for the overlay icon shown on the file image. It defaults to the enum's
        /// default value until a caller assigns it.
        /// </summary>
        private ActivityWallIconTypes _fileOverlay;

        /// <summary>
        /// Setter skips notification when the value is unchanged, the same pattern the other
        /// settable properties use.
        /// </summary>
        public virtual ActivityWallIconTypes FileOverlay
        {
            get { return _fileOverlay; }
            set
            {
                if (_fileOverlay == value)
                {
                    return;
                }

                _fileOverlay = value;
                NotifyPropertyChanged("FileOverlay");
            }
        }

        /// <summary>
        /// Absolute path of the file in the local filesystem.
        /// <remarks>If file is outside tresor, equals to MyPath.Combine(TresorName, FilePath)</remarks>
        /// </summary>
        public virtual string FilePath { get; } = "";

        /// <summary>
        /// Get the file path with tresor name no matter where the tresor is mounted. This is different from FilePath only if the file is outside a tresor (opened via "Open with zenlavo")
        /// </summary>
        public string RelPath => FilePath;

        /// <summary>
        /// Implemented by each subclass to say whether this link can be inactivated.
        /// </summary>
        public abstract bool CanInactivate { get; }

        /// <summary>
        /// The user selected name of the tresor the link reffers to.
        /// </summary>
        public string TresorName
        {
            get { return _tresorName; }
            set
            {
                // Ordinal comparison, so a change in letter case counts as a change.
                // CanShowTresorName and FilePathGui are notified too, because both are computed
                // from TresorName.
                if (string.Equals(_tresorName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _tresorName = value;
                NotifyPropertyChanged("CanShowTresorName");
                NotifyPropertyChanged("FilePathGui");
                NotifyPropertyChanged("TresorName");
            }
        }

        /// <summary>
        /// Type of tresor this link refers to. This is needed to open certain tresors from the link list in a default way
        /// </summary>
        public TresorState.Types.SpecialTresorType TresorType
        {
            get { return _tresorType; }
            set
            {
                if (_tresorType == value)
                {
                    return;
                }

                _tresorType = value;
                NotifyPropertyChanged("TresorType");
            }
        }

        /// <summary>
        /// The tresor name is shown separately only for non-tresor links. For a tresor link,
        /// FilePathGui already shows the tresor name.
        /// </summary>
        public bool CanShowTresorName => !IsTresorLink && !string.IsNullOrEmpty(TresorName);

        private bool _isInSpecialTresor;

        /// <summary>
        /// True if the link is in a special tresor.
        /// </summary>
        public bool IsInSpecialTresor
        {
            get { return _isInSpecialTresor; }
            set
            {
                if (_isInSpecialTresor == value)
                {
                    return;
                }

                _isInSpecialTresor = value;
                // FilePathGui is notified because its second branch depends on this flag.
                NotifyPropertyChanged("FilePathGui");
                NotifyPropertyChanged("IsInSpecialTresor");
            }
        }

        private bool _isInOtherUploads;

        /// <summary>
        /// True if the file is in the other uploads tresor.
        /// </summary>
        public bool IsInOtherUploads
        {
            get { return _isInOtherUploads; }
            set
            {
                if (_isInOtherUploads == value)
                {
                    return;
                }

                _isInOtherUploads = value;
                NotifyPropertyChanged("IsInOtherUploads");
            }
        }


        /// <summary>
        /// Implemented by each subclass to report whether the link's file is in temporary uploads.
        /// </summary>
        public abstract bool IsInTemporaryUploads { get; }

        private bool _isWritable;

        /// <summary>
        /// Virtual, and set by the constructor from the live link's whitelist.
        /// </summary>
        public virtual bool IsWritable
        {
            get { return _isWritable; }
            set
            {
                if (_isWritable == value)
                {
                    return;
                }

                _isWritable = value;
                NotifyPropertyChanged("IsWritable");
            }
        }


        /// <summary>
        /// Picks the displayed path in order: a tresor link shows only the tresor name, a file in a
        /// special tresor shows only the file name, and anything else joins the tresor name with
        /// FilePath. Only TresorName and IsInSpecialTresor raise a FilePathGui notification here.
        /// </summary>
        public string FilePathGui
        {
            get
            {
                if (IsTresorLink)
                {
                    return TresorName;
                }

                if (IsInSpecialTresor)
                {
                    return FileName;
                }

                return MyPath.Combine(false, TresorName, FilePath);
            }
        }

        /// <summary>
        /// Implemented by subclasses. OpenLocationCommand checks it before asking the cloud browser
        /// service to open the location.
        /// </summary>
        public abstract bool IsRelPathResolved { get; }

        private TresorId _tresorId;

        /// <summary>
        /// The id of the tresor the link is in.
        /// This is empty if the tresor is not mounted.
        /// </summary>
        public TresorId TresorId
        {
            get { return _tresorId; }
            set
            {
                // Uses the TresorId equality operator, so assigning an equal id raises no
                // notification.
                if (_tresorId == value)
                {
                    return;
                }

                _tresorId = value;
                NotifyPropertyChanged("TresorId");
            }
        }

        /// <summary>
        /// Readonly and set only by the constructors, so Id, hash code and equality cannot change
        /// after construction.
        /// </summary>
        private readonly Id _id;

        /// <summary>
        /// The id of the link, usually only links are considered to be equal if they have the same id.
        /// </summary>
        public Id Id => _id;

        private bool _fromContextMenu;

        /// <summary>
        /// True if the add link dialog was opened from the context menu.
        /// </summary>
        public bool FromContextMenu
        {
            get { return _fromContextMenu; }
            set
            {
                if (_fromContextMenu == value)
                {
                    return;
                }

                _fromContextMenu = value;
                NotifyPropertyChanged("FromContextMenu");
            }
        }

        /// <summary>
        /// Default grouping for the link list. Subclasses override it to place links in other
        /// groups.
        /// </summary>
        public virtual LinkGroupTypes GroupType => LinkGroupTypes.ActiveLink;

        public virtual LinkTypes LinkType { get; } = LinkTypes.FileLink;

        public bool IsFileLink => LinkType == LinkTypes.FileLink;

        /// <summary>
        /// This equals "neither a folder link nor a tresor link". Any link type other than folder
        /// or tresor is shown like a file link.
        /// </summary>
        public bool IsFileLinkGui => IsFileLink || (!IsFileLink && !IsDirectoryLink && !IsTresorLink);

        /// <summary>
        /// True for folder links. Tresor links are already excluded, because LinkType holds a
        /// single value.
        /// </summary>
        public bool IsDirectoryLinkButNotTresor => IsDirectoryLink && !IsTresorLink;

        public bool IsDirectoryLink => LinkType == LinkTypes.FolderLink;

        public bool IsTresorLink => LinkType == LinkTypes.TresorLink;

        /// <summary>
        /// Fixed to false for every link in this hierarchy.
        /// </summary>
        public bool IsInvitationLink => false;

        private IEncryptedLinksViewModel _host;

        /// <summary>
        /// The owning links list. It stays null in design-time instances, and the revoke command
        /// depends on it.
        /// </summary>
        internal IEncryptedLinksViewModel Host
        {
            get { return _host; }
            set
            {
                if (object.Equals(_host, value))
                {
                    return;
                }

                _host = value;
                NotifyPropertyChanged("Host");
            }
        }

        public virtual DateTime CreationDate { get; } = DateTime.MinValue;

        public virtual bool IsPasswordProtected { get; } = false;

        /// <summary>
        /// Resource text chosen from the virtual IsPasswordProtected. It is recomputed on each read
        /// and has no change notification of its own.
        /// </summary>
        public string PasswordText => IsPasswordProtected
            ? Properties.Resources.ELC_LinkPasswordSet
            : Properties.Resources.ELC_LinkPasswordUnset;

        private uint _badPasswordCount;

        public virtual uint BadPasswordCount
        {
            get { return _badPasswordCount; }
            set
            {
                if (_badPasswordCount == value)
                {
                    return;
                }

                _badPasswordCount = value;
                NotifyPropertyChanged("BadPasswordCount");
            }
        }

        private uint _badPasswordLimit;

        public virtual uint BadPasswordLimit
        {
            get { return _badPasswordLimit; }
            set
            {
                if (_badPasswordLimit == value)
                {
                    return;
                }

                _badPasswordLimit = value;
                NotifyPropertyChanged("BadPasswordLimit");
            }
        }

        private bool _isBadPasswordLimitExceeded;

        public virtual bool IsBadPasswordLimitExceeded
        {
            get { return _isBadPasswordLimitExceeded; }
            set
            {
                if (_isBadPasswordLimitExceeded == value)
                {
                    return;
                }

                _isBadPasswordLimitExceeded = value;
                NotifyPropertyChanged("IsBadPasswordLimitExceeded");
            }
        }

        /// <summary>
        /// Backing field for ExpirationDaysLeft. The setter clamps negative values, so it is never
        /// negative.
        /// </summary>
        private int expirationDaysLeft;

        /// <summary>
        /// Returns the "unlimited" text when there is no expiration date. Otherwise it formats
        /// RealExpirationDate when that is flagged valid, and ExpirationDate when it is not.
        /// Expired links show only the date, while active links let the converter show a time or a
        /// date.
        /// </summary>
        public string ExpirationDateText
        {
            get
            {
                if (!HasExpirationDate)
                {
                    return Properties.Resources.LinkViewModel_ExpirationDateText_Unlimited;
                }

                DateTime dt = IsRealExpirationDateValid ? RealExpirationDate : ExpirationDate;
                var converter = new IntelligentDateTimeToStringConverter
                {
                    Target = IsExpired ? DateTimeTarget.Date : DateTimeTarget.TimeOrDate
                };

                return (string)converter.Convert(dt, null, null, CultureInfo.CurrentCulture);
            }
        }

        public virtual string Link => "";

        public string Url => Link;

        public string LinkUrlGui => Link;

        public virtual string CreatorEmail
        {
            // Reads the signed-in user's email from the core userspace state, falling back to an
            // empty string when that state is null. This base class assumes the current user
            // created the link.
            get { return App.Current.Global.TheCore.UserspaceState?.Email ?? ""; }
        }

        public virtual string CreatorFirstName => App.Current.Global.TheCore.UserspaceState?.FirstName ?? "";

        public virtual string CreatorLastName => App.Current.Global.TheCore.UserspaceState?.LastName ?? "";

        /// <summary>
        /// Uses "first last" when a first name exists and the email otherwise. For example, "Ann"
        /// and "Lee" give "Ann Lee", and an empty first name gives the email address.
        /// </summary>
        private string CreatorFullName => CreatorHasName
            ? CreatorFirstName + " " + CreatorLastName
            : CreatorEmail;

        private bool CreatorHasName => !String.IsNullOrEmpty(CreatorFirstName);

        public virtual bool CreatorIsMe => true;

        /// <summary>
        /// For the user's own links the localized "you" text is followed by the full name in
        /// parentheses, for example "You (Ann Lee)". Other creators show only the full name.
        /// </summary>
        public string CreatorName
            => CreatorIsMe ? Smart.Format("{0} ({1})", Properties.Resources.Misc_You, CreatorFullName) : CreatorFullName;

        private bool _isHighlighted;

        public bool IsHighlighted
        {
            get { return _isHighlighted; }
            set
            {
                if (_isHighlighted == value)
                {
                    return;
                }

                _isHighlighted = value;
                NotifyPropertyChanged("IsHighlighted");
            }
        }

        private bool _isHighlightedSelected;

        public bool IsHighlightedSelected
        {
            get { return _isHighlightedSelected; }
            set
            {
                if (_isHighlightedSelected == value)
                {
                    return;
                }

                _isHighlightedSelected = value;
                NotifyPropertyChanged("IsHighlightedSelected");
            }
        }

        private bool _linkOperationsPermitted;

        private ImageSource _bigImage;

        /// <summary>
        /// Assigned either synchronously from the icon cache in the constructor or later from the
        /// dispatcher callback. The notification lets bound images update when the icon arrives.
        /// </summary>
        public ImageSource BigImage
        {
            get { return _bigImage; }
            set
            {
                if (object.Equals(_bigImage, value))
                {
                    return;
                }

                _bigImage = value;
                NotifyPropertyChanged("BigImage");
            }
        }

        public bool LinkOperationsPermitted
        {
            get { return _linkOperationsPermitted; }
            set
            {
                if (_linkOperationsPermitted == value)
                {
                    return;
                }

                _linkOperationsPermitted = value;
                NotifyPropertyChanged("LinkOperationsPermitted");
            }
        }

        /// <summary>
        /// An expired link offers "remove" instead of "revoke".
        /// </summary>
        public string RevokeText => IsExpired
            ? Properties.Resources.ELC_Link_Remove
            : Properties.Resources.ELC_Link_Revoke;

        /// <summary>
        /// Default open count of zero. Subclasses override this and OpenLimit with real values.
        /// </summary>
        public virtual ulong OpenCount => 0;

        public virtual ulong OpenLimit => 0;

        /// <summary>
        /// A limit of 0 means unlimited, so the limit is never reached. With limit 5, a count of 5
        /// or more is reached and a count of 4 is not.
        /// </summary>
        public bool IsOpenLimitReached => OpenLimit > 0 && !(OpenCount < OpenLimit);

        /// <summary>
        /// The following three flags combine the open limit with the virtual IsExpired into the
        /// states the view binds to.
        /// </summary>
        public bool IsOpenLimitReachedButNotExpired => IsOpenLimitReached && !IsExpired;

        public bool IsActiveAndOpenLimitNotReached => !IsExpired && !IsOpenLimitReached;

        public bool IsExpiredOrOpenLimitReached => IsExpired || IsOpenLimitReached;

        public virtual bool HasOpenLimit => true;

        /// <summary>
        /// Defaults to true for every non-file link, which makes OpenLimitText show the "unknown"
        /// text.
        /// </summary>
        public virtual bool IsNoTrackingNotFileLink => !IsFileLink;

        /// <summary>
        /// Shows "count / limit", with "∞" when the limit is 0. For example, 3 opens with limit 10
        /// give "3 / 10", and with no limit "3 / ∞".
        /// </summary>
        public string OpenLimitText
            => IsNoTrackingNotFileLink
                ? Properties.Resources.Enum_Role_Unknown
                : $"{OpenCount} / {(OpenLimit > 0 ? OpenLimit.ToString() : "∞")}";

        public string UnknownLinkOpenCountTooltip => Properties.Resources.Links_OpenCountUnknown;

        /// <summary>
        /// The command properties below are assigned once by the runtime constructor and raise
        /// notifications when replaced.
        /// </summary>
        public ICommand ShowDetailsCommand
        {
            get { return _showDetailsCommand; }
            set
            {
                if (object.Equals(_showDetailsCommand, value))
                {
                    return;
                }

                _showDetailsCommand = value;
                NotifyPropertyChanged("ShowDetailsCommand");
            }
        }

        public ICommand HideDetailsCommand
        {
            get { return _hideDetailsCommand; }
            set
            {
                if (object.Equals(_hideDetailsCommand, value))
                {
                    return;
                }

                _hideDetailsCommand = value;
                NotifyPropertyChanged("HideDetailsCommand");
            }
        }

        public ICommand GetFullShareUrlCommand
        {
            get { return _getFullShareUrlCommand; }
            set
            {
                if (object.Equals(_getFullShareUrlCommand, value))
                {
                    return;
                }

                _getFullShareUrlCommand = value;
                NotifyPropertyChanged("GetFullShareUrlCommand");
            }
        }

        public ICommand EmailLinkCommand
        {
            get { return _emailLinkCommand; }
            set
            {
                if (object.Equals(_emailLinkCommand, value))
                {
                    return;
                }

                _emailLinkCommand = value;
                NotifyPropertyChanged("EmailLinkCommand");
            }
        }

        public ICommand EditLinkCommand
        {
            get { return _editLinkCommand; }
            set
            {
                if (object.Equals(_editLinkCommand, value))
                {
                    return;
                }

                _editLinkCommand = value;
                NotifyPropertyChanged("EditLinkCommand");
            }
        }

        public ICommand RevokeSharedFileCommand
        {
            get { return _revokeShareCommand; }
            set
            {
                if (object.Equals(_revokeShareCommand, value))
                {
                    return;
                }

                _revokeShareCommand = value;
                NotifyPropertyChanged("RevokeSharedFileCommand");
            }
        }

        public ICommand ReactivateShareCommand
        {
            get { return _reactivateCommand; }
            set
            {
                if (object.Equals(_reactivateCommand, value))
                {
                    return;
                }

                _reactivateCommand = value;
                NotifyPropertyChanged("ReactivateShareCommand");
            }
        }

        public ICommand AccessLogsCommand
        {
            get { return _accessLogsCommand; }
            set
            {
                if (object.Equals(_accessLogsCommand, value))
                {
                    return;
                }

                _accessLogsCommand = value;
                NotifyPropertyChanged("AccessLogsCommand");
            }
        }

        public ICommand OpenLocationCommand
        {
            get { return _openLocationCommand; }
            set
            {
                if (object.Equals(_openLocationCommand, value))
                {
                    return;
                }

                _openLocationCommand = value;
                NotifyPropertyChanged("OpenLocationCommand");
            }
        }

        /// <summary>
        /// Expiration defaults: there is an expiration date, it is DateTime.MaxValue, and no real
        /// expiration date is valid. Subclasses override these.
        /// </summary>
        public virtual bool HasExpirationDate => true;

        public virtual DateTime ExpirationDate => DateTime.MaxValue;

        public virtual bool IsRealExpirationDateValid => false;

        public virtual DateTime RealExpirationDate
        {
            get { return DateTime.MaxValue; }
        }

        public virtual DateTime ExpirationDateGui => ExpirationDate;

        /// <summary>
        /// Set to sample value 6 only in the design-time constructor.
        /// </summary>
        public int ExpirationDaysLeft
        {
            get { return expirationDaysLeft; }
            set
            {
                if (expirationDaysLeft == value)
                {
                    return;
                }

                // Negative input is stored as 0. The equality check compares the raw value, so
                // assigning -3 while 0 is stored still stores 0 and raises a notification.
                expirationDaysLeft = (value < 0) ? 0 : value;
                NotifyPropertyChanged("ExpirationDaysLeft");
            }
        }

        /// <summary>
        /// Base links never count as expired. Expiry-dependent texts and flags follow subclass
        /// overrides of this property.
        /// </summary>
        public virtual bool IsExpired => false;

        public bool IsLinkTimeExpired
        {
            // Compares the expiration date with the current time, both converted to UTC. The
            // result does not depend on IsExpired, which subclasses define separately.
            get { return HasExpirationDate && ExpirationDate.ToUniversalTime() < DateTime.Now.ToUniversalTime(); }
        }

        private bool _detailsShown;

        public bool DetailsShown
        {
            get { return _detailsShown; }
            set
            {
                if (_detailsShown == value)
                {
                    return;
                }

                _detailsShown = value;
                NotifyPropertyChanged("DetailsShown");
            }
        }


        private bool _isGeneratingLink;

        public bool IsGeneratingLink
        {
            get { return _isGeneratingLink; }
            set
            {
                if (_isGeneratingLink == value)
                {
                    return;
                }

                _isGeneratingLink = value;
                NotifyPropertyChanged("IsGeneratingLink");
            }
        }

        /// <summary>
        /// Default capability flags: a link can be removed but not modified, unless a subclass
        /// overrides them.
        /// </summary>
        public virtual bool CanRemove { get; } = true;

        public virtual bool CanModify { get; } = false;

        /// <summary>
        /// Backing fields for the command properties above. They are filled only by the runtime
        /// constructor.
        /// </summary>
        private ICommand _showDetailsCommand;
        private ICommand _hideDetailsCommand;
        private ICommand _getFullShareUrlCommand;
        private ICommand _emailLinkCommand;
        private ICommand _editLinkCommand;
        private ICommand _revokeShareCommand;
        private ICommand _reactivateCommand;
        private ICommand _accessLogsCommand;
        private ICommand _openLocationCommand;

        /// <summary>
        /// Tells selected-content consumers that this item is an encrypted link, whatever the
        /// subclass.
        /// </summary>
        public SelectedContentType GetContentType()
        {
            return SelectedContentType.EncryptedLink;
        }

        /// <summary>
        /// Hash code comes only from the link id, which matches the IEquatable comparison below.
        /// </summary>
        public override int GetHashCode()
        {
            return _id.GetHashCode();
        }

        /// <summary>
        /// Null gives false. Otherwise two link view models are equal when their ids match,
        /// regardless of subclass or other state.
        /// </summary>
        public bool Equals(ILinkViewModel other)
        {
            if (other == null)
            {
                return false;
            }

            return other.Id.Equals(_id);
        }
    }
}

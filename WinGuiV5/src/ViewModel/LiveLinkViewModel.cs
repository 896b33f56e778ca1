/*
 * Wraps one live link's LiveLinkState record as a LinkViewModel. Most link facts are read-only
 * overrides that read straight from the wrapped record, so replacing the record changes all of
 * them at once. The parameterless constructor fills sample data when App.IsDesignTime is set. The
 * other constructor takes the record plus the owning host, tresor and id. Update merges a freshly
 * built view model into this one field by field and raises one notification covering all
 * properties. Permanent-deletion checks go through the ICoreService that both constructors resolve
 * from SimpleIoc.
 */
using System;
using System.Windows;
using System.Windows.Media;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel
{
    class LiveLinkViewModel : LinkViewModel
    {
        /// <summary>
        /// The wrapped record; every override below reads from it, and Update replaces it wholesale
        /// when the fresh record differs.
        /// </summary>
        LiveLinkState innerLink = new LiveLinkState();
        private readonly ICoreService _coreService;

        public override bool IsNoTrackingNotFileLink
        {
            // True only for non-file links whose open count is unknown.
            get { return (!IsFileLink && innerLink.IsUnknownOpenCount); }
        }
        public override string FileName
        {
            get
            {
                // Tresor links show the tresor's name instead of the record's file name.
                return (LinkType != LinkTypes.TresorLink) ? innerLink.FileName : TresorName;
            }
        }

        public override KnownFileTypes FileType
        {
            get
            {
                // A null file name maps to Unknown instead of being passed to the extension
                // helpers.
                return innerLink.FileName == null ? KnownFileTypes.Unknown : CommonUtils.ConvertToFileType(CommonUtils.GetTrueExtension(innerLink.FileName));
            }
        }
    
        public override string FileExtension
        {
            // Returns an empty string, not null, when the record has no file name.
            get { return innerLink.FileName == null ? "" : CommonUtils.GetTrueExtension(innerLink.FileName); }
        }

        public override string FilePath
        {
            get { return !IsTresorLink ? innerLink.RelPath : TresorName; }
        }

        public override LinkGroupTypes GroupType
        {
            get { return IsExpired ? LinkGroupTypes.ExpiredLink : LinkGroupTypes.ActiveLink; }
        }

        public override LinkTypes LinkType
        {
            get 
            {
                // A directory with an empty relative path counts as the tresor root only once the
                // path is resolved; an unresolved empty path still gives FolderLink. Example:
                // RelPath "", IsRelPathResolved true and IsDirectory true give TresorLink.
                if (string.IsNullOrEmpty(innerLink.RelPath) && IsRelPathResolved && innerLink.IsDirectory) return LinkTypes.TresorLink;
                return innerLink.IsDirectory ? LinkTypes.FolderLink : LinkTypes.FileLink;
            }
        }

        public override DateTime CreationDate
        {
            get { return innerLink.CreationDate.ToDateTime(); }
        }

        public string CreationDateFull
        {
            get { return CreationDate.ToYearMonthDayHourMinuteWithNumbers(); }
        }

        public override bool IsPasswordProtected
        {
            get { return innerLink.IsPasswordProtected; }            
        }

        public override string Link
        {
            get { return innerLink.Url; }
        }

        public override string CreatorEmail
        {
            get { return innerLink.Creator.Email; }
        }

        public override string CreatorFirstName
        {
            get { return innerLink.Creator.FirstName; }
        }

        public override string CreatorLastName
        {
            get { return innerLink.Creator.LastName; }
        }

        public override bool CreatorIsMe
        {
            get { return innerLink.Creator.IsMe; }
        }

        public override ulong OpenCount
        {
            get { return innerLink.OpenCount; }
        }

        public override ulong OpenLimit
        {
            get { return innerLink.OpenLimit; }
        }

        public override bool HasOpenLimit
        {
            get { return innerLink.IsOpenLimitSet; }
        }

        public override uint BadPasswordCount
        {
            get { return innerLink.TotalBadPasswordTryCount; }
        }

        public override uint BadPasswordLimit
        {
            get { return innerLink.TotalBadPasswordTryCount; }
        }

        public override bool IsBadPasswordLimitExceeded
        {
            get { return innerLink.IsBadPasswordLimitExceeded; }
        }

        public override bool HasExpirationDate
        {
            get { return innerLink.IsExpirationDateSet; }
        }

        public override DateTime ExpirationDate 
        {
            get { return innerLink.ExpirationDate.ToDateTime(); }
        }
        public virtual bool IsRealExpirationDateValid
        {
            // A stored value of zero means there is no real expiration date, and
            // RealExpirationDate still converts it, so check this first.
            get { return innerLink.RealExpirationDate != 0; }
        }
        public override DateTime RealExpirationDate
        {
            get { return innerLink.RealExpirationDate.ToDateTime(); }
        }

        public override DateTime ExpirationDateGui
        {
            get { return ExpirationDate; }
        }

        public string ExpirationDateFull
        {
            // Empty when no expiration is set, so a converted unset date is never shown.
            get { return !innerLink.IsExpirationDateSet ? "" : ExpirationDate.ToYearMonthDayHourMinuteWithNumbers(); }
        }

        public override bool CanRemove
        {
            // A link counts as removable if it can be either removed or inactivated, so CanRemove
            // is true whenever CanInactivate is.
            get { return innerLink.CanRemove || innerLink.CanInactivate; }            
        }

        public override bool CanInactivate
        {
            get { return innerLink.CanInactivate; }
        }

        public override bool CanModify
        {
            get { return innerLink.CanModify; }
        }

        public bool CanDeletePermanently
        {
            get
            {
                var userspaceState = _coreService.Cache.UserspaceState;
                // Permanent deletion is allowed when the userspace reports OK for it, or whenever
                // the inactive-live-link feature flag is off.
                return userspaceState.CanDeletePermanently == Error.Types.ErrorCode.OK ||
                       !userspaceState.HasInactiveLiveLinkEnabledFeatureFlag();
            }
        }

        public bool CanRemoveExpiredLink
        {
            get
            {
                // Both this permission and the base class's IsExpiredOrOpenLimitReached must hold.
                return CanDeletePermanently && IsExpiredOrOpenLimitReached;
            }
        }

        public override bool IsExpired
        {
            // Expired by time or by open count; every other state counts as active, which
            // GroupType relies on.
            get { return innerLink.State == LiveLinkState.Types.State.ExpiredByTime || innerLink.State == LiveLinkState.Types.State.ExpiredByOpen; }            
        }

        public override bool IsInTemporaryUploads
        {
            get { return TresorType == TresorState.Types.SpecialTresorType.TemporaryDropBox; }
        }

        public LiveLinkState GetLinkState()
        {
            // Returns the currently wrapped record, which a later Update may replace.
            return innerLink;
        }

        public ImageSource BadgeSource
        {
            get
            {
                // Expired takes precedence over writable, and each read builds a new
                // MultiDpiExtension for the image.
                return IsExpired
                           ? new MultiDpiExtension("../Images/share/badge-selected-expiredlink.png").MyProvideValue()
                           : IsWritable
                              ? new MultiDpiExtension("../Images/share/badge-writable-link.png").MyProvideValue()
                              : new MultiDpiExtension("../Images/share/badge-selected-link.png").MyProvideValue();
            }
        }

        public string BadgeToolTipText
        {
            get
            {
                // Same order as BadgeSource, so the tooltip always matches the badge.
                return IsExpired ? Resources.SelectedLink_LiveLinkBadge_Expired_ToolTip : IsWritable ? Resources.CooperativeLink_SettingsDescription : Resources.SelectedLink_LiveLinkBadge_Active_ToolTip;
            }
        }

        public override bool IsRelPathResolved
        {
            get { return innerLink.IsRelPathResolved; }
        }

        public override bool IsWritable
        {
            get
            {
                // A record without an email whitelist is treated as not writable.
                return innerLink.EmailWhitelist?.IsWritable ?? false;
            }
        }

        public override ActivityWallIconTypes FileOverlay
        {
            get
            {
                return IsWritable ? ActivityWallIconTypes.WritableLink : ActivityWallIconTypes.None;
            }
        }

        public LiveLinkViewModel()
        {
            // Sample values exist only in the designer; at run time the record stays the empty
            // LiveLinkState from the field initializer.
            if (App.IsDesignTime)
            {
                innerLink = new LiveLinkState
                {
                    FileName = "alma.txt",
                    RelPath = "korte",
                    OpenCount = 11,
                    OpenLimit = 20,
                    CreationDate = new DateTime(2016, 7, 25, 11, 0, 0).ToUnixTime(),
                    Url = "https://links.example/sample#placeholder"
                };
                Host = null;
                TresorName = "tresor";
                ExpirationDaysLeft = 6;
                DetailsShown = false;
                FileOverlay = ActivityWallIconTypes.None;
                TresorId = new TresorId();
                IsHighlighted = false;
            }
            // Resolved in both branches, since CanDeletePermanently reads the core service's
            // cache.
            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();
        }

        /// <summary>
        /// link.FileName is read for the base constructor, so link must not be null.
        /// </summary>
        public LiveLinkViewModel(LiveLinkState link, EncryptedLinksViewModel host, TresorId tresorId, string tresorName, Id id)
            : base(host, tresorId, tresorName, id, link.FileName)
        {
            innerLink = link;
            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();
        }

        /// <summary>
        /// Copies each value from the fresh view model that differs by Equals and reports whether
        /// anything changed. Example: if only TresorName differs, it is copied, one notification
        /// fires and the method returns true.
        /// </summary>
        public bool Update(LiveLinkViewModel freshLiveLinkViewModel)
        {
            var somethingChanged = false;

            if (!innerLink.Equals(freshLiveLinkViewModel.innerLink))
            {
                somethingChanged = true;
                innerLink = freshLiveLinkViewModel.innerLink;
            }

            // Host and TresorName below are dereferenced on this instance, so they must be
            // non-null here.
            if (!Host.Equals(freshLiveLinkViewModel.Host))
            {
                somethingChanged = true;
                Host = freshLiveLinkViewModel.Host;
            }

            if (!TresorId.Equals(freshLiveLinkViewModel.TresorId))
            {
                somethingChanged = true;
                TresorId = freshLiveLinkViewModel.TresorId;
            }

            if (!TresorName.Equals(freshLiveLinkViewModel.TresorName))
            {
                somethingChanged = true;
                TresorName = freshLiveLinkViewModel.TresorName;
            }

            if (!ExpirationDaysLeft.Equals(freshLiveLinkViewModel.ExpirationDaysLeft))
            {
                somethingChanged = true;
                ExpirationDaysLeft = freshLiveLinkViewModel.ExpirationDaysLeft;
            }

            if (!TresorType.Equals(freshLiveLinkViewModel.TresorType))
            {
                somethingChanged = true;
                TresorType = freshLiveLinkViewModel.TresorType;
            }

            if (!IsInSpecialTresor.Equals(freshLiveLinkViewModel.IsInSpecialTresor))
            {
                somethingChanged = true;
                IsInSpecialTresor = freshLiveLinkViewModel.IsInSpecialTresor;
            }

            if (!IsInOtherUploads.Equals(freshLiveLinkViewModel.IsInOtherUploads))
            {
                somethingChanged = true;
                IsInOtherUploads = freshLiveLinkViewModel.IsInOtherUploads;
            }

            // An empty property name tells WPF bindings that every property may have changed,
            // which covers all the computed overrides reading innerLink.
            if (somethingChanged) NotifyPropertyChanged(string.Empty);
            return somethingChanged;
        }

        public LiveLinkState GetLiveLinkState()
        {
            return innerLink;
        }

        public override string ToString()
        {
            // FileName gives the tresor name for tresor links.
            return FileName;
        }
    }
}

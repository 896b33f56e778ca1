/*
 * Wraps a LiveLinkState message as a LinkViewModel, answering the grid and link properties by
 * reading the wrapped state on each get. The link type is derived from the state: no relative path
 * and no file name makes a tresor link, a directory flag makes a folder link, and anything else is
 * a file link. For tresor links, the name and path fall back to the tresor name. The expired state
 * decides the group and the badge image. One constructor wraps a given state and passes its file
 * name to the base; the parameterless one fills sample data only at design time.
 */
using System;
using System.Windows.Media;
using Garrimex.Asyncapi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    internal class LiveLinkViewModel : LinkViewModel
    {
        /// <summary>
        /// Backing state for every property below, replaced by the wrapping constructor or by the
        /// design-time sample; otherwise it stays a fresh, empty state.
        /// </summary>
        private LiveLinkState innerLink = new LiveLinkState();


        #region LinkViewModel contract

        public override bool IsNoTrackingNotFileLink
        {
            // True only when the link is not a file link and the state marks its open count as
            // unknown.
            get { return !IsFileLink && innerLink.IsUnknownOpenCount; }
        }

        #endregion LinkViewModel contract

        #region GridViewModel contract

        public override string FileName
        {
            get
            {
                // Uses the derived LinkType, so a link with neither path nor file name shows the
                // tresor name instead of an empty file name.
                if (LinkType != LinkTypes.TresorLink)
                {
                    return innerLink.FileName;
                }
                return TresorName;
            }
        }

        public override KnownFileTypes FileType
        {
            get
            {
                // A null name short-circuits to Unknown before any extension parsing; an empty
                // name is not caught here.
                if (innerLink.FileName == null)
                {
                    return KnownFileTypes.Unknown;
                }

                // The extension comes from the same file name FileExtension uses and is mapped to
                // a type by CommonUtils.ConvertToFileType.
                string ext = innerLink.FileName.GetTrueExtension();
                return CommonUtils.ConvertToFileType(ext);
            }
        }

        public override string FileExtension
        {
            get
            {
                if (innerLink.FileName == null)
                {
                    // Missing names give an empty string rather than null.
                    return "";
                }

                return innerLink.FileName.GetTrueExtension();
            }
        }
        public override string FilePath
        {
            // Tresor links show the tresor name as their path; other links show the state's
            // relative path.
            get { return IsTresorLink ? TresorName : innerLink.RelPath; }
        }
        public override LinkGroupTypes GroupType
        {
            // Only the Expired state files the link under expired; every other state counts as
            // active.
            get { return IsExpired ? LinkGroupTypes.ExpiredLink : LinkGroupTypes.ActiveLink; }
        }
        public override LinkTypes LinkType
        {
            get
            {
                // Order matters: the empty check runs before the directory flag, so an entry with
                // no path and no name is a tresor link even if flagged as a directory. Example:
                // RelPath "docs" with IsDirectory gives FolderLink, and RelPath "docs" with
                // FileName "a.txt" gives FileLink.
                if (string.IsNullOrEmpty(innerLink.RelPath) && string.IsNullOrEmpty(innerLink.FileName))
                {
                    return LinkTypes.TresorLink;
                }
                if (innerLink.IsDirectory)
                {
                    return LinkTypes.FolderLink;
                }
                return LinkTypes.FileLink;
            }
        }
        #endregion

        #region LinkViewModel contract

        public override DateTime CreationDate
        {
            // The state holds the date as Unix time (the design-time sample sets it with
            // ToUnixTime), and ToDateTime converts it on each read.
            get { return innerLink.CreationDate.ToDateTime(); }
        }
        public string CreationDateFull
        {
            get { return DateTimeFormatter.ToYearMonthDayHourMinuteWithNumbers(CreationDate); }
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
            // The creator fields are read straight from the state's Creator sub-message on every
            // get.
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
        public override DateTime RealExpirationDate
        {
            // Read from a separate state field from ExpirationDate, converted the same way.
            get { return innerLink.RealExpirationDate.ToDateTime(); }
        }
        public override DateTime ExpirationDate_GUI
        {
            get
            {
                return this.ExpirationDate;
            }
        }
        public string ExpirationDateFull
        {
            // Without a set expiration this gives an empty string, so no default date is formatted
            // for display.
            get { return innerLink.IsExpirationDateSet ? DateTimeFormatter.ToYearMonthDayHourMinuteWithNumbers(ExpirationDate) : ""; }
        }
        public override bool CanRemove
        {
            get { return innerLink.CanRemove; }
        }
        public override bool CanModify
        {
            get { return innerLink.CanModify; }
        }
        public override bool IsExpired
        {
            get { return innerLink.State == LiveLinkState.Types.State.Expired; }
        }
        /// <summary>
        /// Returns the wrapped instance itself, so changes made through it show up in every
        /// property here.
        /// </summary>
        public LiveLinkState GetLinkState()
        {
            return innerLink;
        }

        #endregion

        public ImageSource BadgeSource
        {
            get
            {
                // Builds a new MultiDpiExtension on each read and picks the inactive icon for
                // expired links.
                return IsExpired ? new MultiDpiExtension("../Images/share/tresor-details-link-inactive.png").MyProvideValue()
                    : new MultiDpiExtension("../Images/share/tresor-details-link.png").MyProvideValue();
            }
        }

        public LiveLinkViewModel()
        {
            // Outside design time, this constructor leaves the empty state and the base members
            // untouched.
            if (App.IsDesignTime)
            {
                innerLink = new LiveLinkState
                {
                    FileName = "alma.txt",
                    RelPath = "korte",
                    OpenCount = 11,
                    OpenLimit = 20,
                    CreationDate = new DateTime(2016, 07, 25, 11, 00, 00).ToUnixTime(),
                    Url = "https://links.example/sample#sample-link-key"
                };
                // Fills base members with placeholder values so the designer can render the view
                // without a host.
                Host = null;
                TresorName = "tresor";
                ExpirationDaysLeft = 6;
                DetailsShown = false;
                FileOverlay = ActivityWallIconTypes.None;
                TresorId = new TresorId();
                Id = new Id();
                IsHighlighted = false;
            }
        }

        /// <summary>
        /// The link must be non-null, because its FileName is read for the base call before the
        /// state is stored.
        /// </summary>
        public LiveLinkViewModel(LiveLinkState link, EncryptedLinksViewModel host, TresorId tresorId, Id id)
            : base(host, tresorId, id, link.FileName)
        {
            innerLink = link;
        }

        /// <summary>
        /// Same instance as GetLinkState returns.
        /// </summary>
        public LiveLinkState GetLiveLinkState()
        {
            return innerLink;
        }

    }
}

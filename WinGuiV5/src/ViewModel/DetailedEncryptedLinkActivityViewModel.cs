/*
 * Produces the text and icon for an encrypted-link activity entry. GetTextElements joins three
 * pieces: a formattable description, a comma, and the inherited timestamp element.
 * GetEncryptedLinkDescription chooses among four resource tables. The choice depends on whether
 * the modifier is the current user and whether a file name could be taken from SubjectFilePath,
 * then on the action, where each older action and its V3 counterpart share a case. UpdateGroup
 * replaces GroupData and then recomputes FileOverlay from it through GetIconType. The current
 * user's email is fixed at construction, and IsYou is re-evaluated on every read.
 */
using System.Collections.Generic;
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Controls;
using WinGuiV5.Data.FormattableText;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using System;
using System.Reactive.Linq;
using WinGuiV5.Data;
using SmartFormat;

namespace WinGuiV5.ViewModel
{
    public class DetailedEncryptedLinkActivityViewModel : ActivityOccurenceViewModel
    {
        /// <summary>
        /// The setter uses an ordinal, case-sensitive comparison. It raises only SubjectFilePath,
        /// not a change for the description built from this path.
        /// </summary>
        public string SubjectFilePath
        {
            get { return m_SubjectFilePath; }
            set { if (String.Equals(m_SubjectFilePath, value, StringComparison.Ordinal)) return; m_SubjectFilePath = value; NotifyPropertyChanged("SubjectFilePath"); }
        }
        public ulong SubjectFileVersion
        {
            get { return m_SubjectFileVersion; }
            set { if (m_SubjectFileVersion.Equals(value)) return; m_SubjectFileVersion = value; NotifyPropertyChanged("SubjectFileVersion"); }
        }
        /// <summary>
        /// This and the other limit and expiration setters compare with Equals and return early on
        /// an unchanged value, so only real changes notify.
        /// </summary>
        public Int64 FromDownloadLimit
        {
            get { return m_FromDownloadLimit; }
            set { if (m_FromDownloadLimit.Equals(value)) return; m_FromDownloadLimit = value; NotifyPropertyChanged("FromDownloadLimit"); }
        }
        public Int64 ToDownloadLimit
        {
            get { return m_ToDownloadLimit; }
            set { if (m_ToDownloadLimit.Equals(value)) return; m_ToDownloadLimit = value; NotifyPropertyChanged("ToDownloadLimit"); }
        }
        public DateTime FromExpirationTime
        {
            get { return m_FromExpirationTime; }
            // The comparison reads through the getter, which returns m_FromExpirationTime, so it
            // behaves the same as comparing the field directly.
            set { if (FromExpirationTime.Equals(value)) return; m_FromExpirationTime = value; NotifyPropertyChanged("FromExpirationTime"); }
        }
        public DateTime ToExpirationTime
        {
            get { return m_ToExpirationTime; }
            set { if (ToExpirationTime.Equals(value)) return; m_ToExpirationTime = value; NotifyPropertyChanged("ToExpirationTime"); }
        }
        /// <summary>
        /// Both emails are lowercased before comparing, so the match ignores case. A null
        /// currentUserEmail or ModifierUserEmail throws a NullReferenceException here. The value is
        /// recomputed on each access and never raises a change notification.
        /// </summary>
        public bool IsYou => currentUserEmail.ToLower().Equals(ModifierUserEmail.ToLower());
        /// <summary>
        /// When IsYou is true, the localized Misc_You text replaces the modifier's name wherever
        /// this property is used as a format argument.
        /// </summary>
        public string ModifierUserNameGui => IsYou ? Resources.Misc_You : ModifierUserName;
        /// <summary>
        /// Set once by the constructor and only read by IsYou.
        /// </summary>
        private readonly string currentUserEmail;
        private string m_SubjectFilePath;
        private ulong m_SubjectFileVersion;
        private Int64 m_FromDownloadLimit;
        private Int64 m_ToDownloadLimit;
        private DateTime m_FromExpirationTime;
        private DateTime m_ToExpirationTime;

        /// <summary>
        /// Only the ActivityGroup and Id base constructor is used, so Timestamp and TimeFrameValue
        /// come from the group's EndDate there.
        /// </summary>
        public DetailedEncryptedLinkActivityViewModel(string currentuseremail, ActivityGroup group, Id groupId, bool isGroupMemberItem) : base(group, groupId, isGroupMemberItem)
        {
            currentUserEmail = currentuseremail;
        }

        #region GUI related

        /// <summary>
        /// The order is fixed: description, then a plain ", " separator, then the timestamp. The
        /// description goes into a FormattableTextElement because the chosen resource may carry the
        /// highlight markup added by SurroundIndexedParameterWithZenlavoBlue.
        /// </summary>
        protected override IEnumerable<TextElement> GetTextElements()
        {
            List<TextElement> elements = new List<TextElement>();

            elements.Add(new FormattableTextElement(GetEncryptedLinkDescription()));
            elements.Add(new PlainTextElement(", "));
            elements.Add(GetTimestampTextElement(Timestamp));
            return elements;
        }
        /// <summary>
        /// For example, take EncryptedLinkDownloadedV3 by someone else with a path whose file name
        /// is report.pdf. That selects ActivityWall_Link_Downloaded with index 1 highlighted,
        /// formatted with ModifierUserNameGui and "report.pdf". Any action not listed returns "",
        /// both in the other user's branches and in the current user's branches.
        /// </summary>
        public string GetEncryptedLinkDescription()
        {
            // When no name comes back, isfilenameEmpty selects the _Unresolved resources in both
            // the other-user and current-user branches.
            var filename = MyPath.GetFileName(SubjectFilePath, false);
            var isfilenameEmpty = string.IsNullOrEmpty(filename);
            if (!IsYou)
            {
                if (!isfilenameEmpty)
                {
                    // Arguments are {0} the modifier name and {1} the file name. Only index 1, the
                    // file name, is wrapped by SurroundIndexedParameterWithZenlavoBlue.
                    switch (ActivityActionType)
                    {
                        case ActivityGroup.Types.Action.EncryptedLinkCreated:
                        case ActivityGroup.Types.Action.EncryptedLinkCreatedV3:
                            return Smart.Format(ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(Resources.ActivityWall_Link_Created, 1), ModifierUserNameGui, filename);
                        case ActivityGroup.Types.Action.EncryptedLinkDownloaded:
                        case ActivityGroup.Types.Action.EncryptedLinkDownloadedV3:
                            return Smart.Format(ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(Resources.ActivityWall_Link_Downloaded, 1), ModifierUserNameGui, filename);
                        case ActivityGroup.Types.Action.EncryptedLinkModified:
                        case ActivityGroup.Types.Action.EncryptedLinkModifiedV3:
                            return Smart.Format(ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(Resources.ActivityWall_Link_Modified, 1), ModifierUserNameGui, filename);
                        case ActivityGroup.Types.Action.EncryptedLinkDeleted:
                        // Revoked and both Deleted values share the revoked wording.
                        case ActivityGroup.Types.Action.EncryptedLinkRevoked:
                        case ActivityGroup.Types.Action.EncryptedLinkDeletedV3:
                            return Smart.Format(ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(Resources.ActivityWall_Link_Revoked, 1), ModifierUserNameGui, filename);
                        default:
                            return "";
                    }
                }
                // Reached only when the file name is empty. The same two arguments are passed, but
                // nothing is highlighted, and the _Unresolved format string decides how the empty
                // name appears.
                switch (ActivityActionType)
                {
                    case ActivityGroup.Types.Action.EncryptedLinkCreated:
                    case ActivityGroup.Types.Action.EncryptedLinkCreatedV3:
                        return Smart.Format(Resources.ActivityWall_Link_Created_Unresolved, ModifierUserNameGui, filename);
                    case ActivityGroup.Types.Action.EncryptedLinkDownloaded:
                    case ActivityGroup.Types.Action.EncryptedLinkDownloadedV3:
                        return Smart.Format(Resources.ActivityWall_Link_Downloaded_Unresolved, ModifierUserNameGui, filename);
                    case ActivityGroup.Types.Action.EncryptedLinkModified:
                    case ActivityGroup.Types.Action.EncryptedLinkModifiedV3:
                        return Smart.Format(Resources.ActivityWall_Link_Modified_Unresolved, ModifierUserNameGui, filename);
                    case ActivityGroup.Types.Action.EncryptedLinkDeleted:
                    case ActivityGroup.Types.Action.EncryptedLinkRevoked:
                    case ActivityGroup.Types.Action.EncryptedLinkDeletedV3:
                        return Smart.Format(Resources.ActivityWall_Link_Revoked_Unresolved, ModifierUserNameGui, filename);
                    default:
                        return "";
                }
            }
            else
            {
                //current user was part of the operation
                if (!isfilenameEmpty)
                {
                    // The current user's wording omits the modifier name, so the file name is the
                    // only argument. It therefore sits at index 0, which is why 0 is highlighted
                    // here rather than 1.
                    switch (ActivityActionType)
                    {
                        case ActivityGroup.Types.Action.EncryptedLinkCreated:
                        case ActivityGroup.Types.Action.EncryptedLinkCreatedV3:
                            return Smart.Format(ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(Resources.ActivityWall_Link_Created_You, 0), filename);
                        case ActivityGroup.Types.Action.EncryptedLinkDownloaded:
                        case ActivityGroup.Types.Action.EncryptedLinkDownloadedV3:
                            return Smart.Format(ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(Resources.ActivityWall_Link_Downloaded_You, 0), filename);
                        case ActivityGroup.Types.Action.EncryptedLinkModified:
                        case ActivityGroup.Types.Action.EncryptedLinkModifiedV3:
                            return Smart.Format(ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(Resources.ActivityWall_Link_Modified_You, 0), filename);
                        case ActivityGroup.Types.Action.EncryptedLinkDeleted:
                        case ActivityGroup.Types.Action.EncryptedLinkRevoked:
                        case ActivityGroup.Types.Action.EncryptedLinkDeletedV3:
                            return Smart.Format(ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(Resources.ActivityWall_Link_Revoked_You, 0), filename);
                        default:
                            return "";
                    }
                }
                // Reached only when the current user is the modifier and the file name is empty.
                // The empty filename is still passed as the single argument, without highlighting.
                switch (ActivityActionType)
                {
                    case ActivityGroup.Types.Action.EncryptedLinkCreated:
                    case ActivityGroup.Types.Action.EncryptedLinkCreatedV3:
                        return Smart.Format(Resources.ActivityWall_Link_Created_Unresolved_You, filename);
                    case ActivityGroup.Types.Action.EncryptedLinkDownloaded:
                    case ActivityGroup.Types.Action.EncryptedLinkDownloadedV3:
                        return Smart.Format(Resources.ActivityWall_Link_Downloaded_Unresolved_You, filename);
                    case ActivityGroup.Types.Action.EncryptedLinkModified:
                    case ActivityGroup.Types.Action.EncryptedLinkModifiedV3:
                        return Smart.Format(Resources.ActivityWall_Link_Modified_Unresolved_You, filename);
                    case ActivityGroup.Types.Action.EncryptedLinkDeleted:
                    case ActivityGroup.Types.Action.EncryptedLinkRevoked:
                    case ActivityGroup.Types.Action.EncryptedLinkDeletedV3:
                        return Smart.Format(Resources.ActivityWall_Link_Revoked_Unresolved_You, filename);
                    default:
                        return "";
                }
            }
        }


        #endregion
        #region Updating


        /// <summary>
        /// The wrapper is unwrapped, and the private overload does the work on the raw
        /// ActivityGroup.
        /// </summary>
        public override void UpdateGroup(ProtoWrapper<ActivityGroup> @group)
        {
            UpdateGroup(group.Proto);
        }

        private void UpdateGroup(ActivityGroup @group)
        {
            // GroupData must be assigned before GetIconType runs, because GetIconType reads the
            // action from GroupData.
            GroupData = group;
            FileOverlay = GetIconType();
        }

        /// <summary>
        /// An action for which IsEncryptedLinkActivity is true is decided entirely by the first
        /// block: Created or Modified gives Added, Deleted or Revoked gives Deleted, and any other
        /// gives Edited. Only actions failing that check reach the V3 comparisons below.
        /// </summary>
        private ActivityWallIconTypes GetIconType()
        {
            if (GroupData.Action.IsEncryptedLinkActivity())
            {
                if (GroupData.Action == ActivityGroup.Types.Action.EncryptedLinkCreated || GroupData.Action == ActivityGroup.Types.Action.EncryptedLinkModified)
                    return ActivityWallIconTypes.Added;
                if (GroupData.Action == ActivityGroup.Types.Action.EncryptedLinkDeleted ||
                    GroupData.Action == ActivityGroup.Types.Action.EncryptedLinkRevoked)
                    return ActivityWallIconTypes.Deleted;
                return ActivityWallIconTypes.Edited;
            }
            // Here, CreatedV3 gives Added and DeletedV3 gives Deleted. Every other action falls
            // through to Edited, including ones that are not link actions.
            if (GroupData.Action == ActivityGroup.Types.Action.EncryptedLinkCreatedV3)
                return ActivityWallIconTypes.Added;
            if (GroupData.Action == ActivityGroup.Types.Action.EncryptedLinkDeletedV3)
                return ActivityWallIconTypes.Deleted;
            return ActivityWallIconTypes.Edited;
        }

        #endregion
    }
}

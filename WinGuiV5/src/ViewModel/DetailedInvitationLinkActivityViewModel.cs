/*
 * Models one activity-wall entry about an invitation link and turns it into a display sentence. It
 * holds the link's old and new limit and expiration, the subject user, the target path and tresor,
 * and the invited emails. Each setter ignores unchanged values and also raises change
 * notifications for the computed properties that read its field, so bindings such as FolderName or
 * IsRoot refresh. The constructor picks the overlay icon from the group's action. GetTextElements
 * puts the GetInvitationLinkDescription sentence before a timestamp, and UpdateGroup swaps in
 * fresh group data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Data.FormattableText;
using WinGuiV5.Properties;

namespace WinGuiV5.ViewModel {
    public sealed class DetailedInvitationLinkActivityViewModel : ActivityOccurenceViewModel {
        private long fromInvitationLimit;
        private long toInvitationLimit;
        private DateTime fromExpirationTime;
        private DateTime toExpirationTime;
        private string subjectUserName;
        private string subjectUserEmail;
        private string path;
        private string tresorName;
        private bool isDirectory;
        private List<string> invitedUserEmails;
        private readonly string currentUserEmail;

        public long FromInvitationLimit {
            get => fromInvitationLimit;
            set { if (fromInvitationLimit == value) return; fromInvitationLimit = value; NotifyPropertyChanged(nameof(FromInvitationLimit)); }
        }

        public long ToInvitationLimit {
            get => toInvitationLimit;
            set { if (toInvitationLimit == value) return; toInvitationLimit = value; NotifyPropertyChanged(nameof(ToInvitationLimit)); }
        }

        public DateTime FromExpirationTime {
            get => fromExpirationTime;
            set { if (fromExpirationTime.Equals(value)) return; fromExpirationTime = value; NotifyPropertyChanged(nameof(FromExpirationTime)); }
        }

        public DateTime ToExpirationTime {
            get => toExpirationTime;
            set { if (toExpirationTime.Equals(value)) return; toExpirationTime = value; NotifyPropertyChanged(nameof(ToExpirationTime)); }
        }

        /// <summary>
        /// Compares the two emails case-insensitively by lowercasing both, so both currentUserEmail
        /// and ModifierUserEmail must be non-null.
        /// </summary>
        public bool IsYou => currentUserEmail.ToLower().Equals(ModifierUserEmail.ToLower());
        /// <summary>
        /// Shows the localized "you" text in place of the modifier's name when IsYou holds.
        /// </summary>
        public string ModifierUserNameGui => IsYou ? Resources.Misc_You : ModifierUserName;

        public string SubjectUserName {
            get => subjectUserName;
            set { if (string.Equals(subjectUserName, value)) return; subjectUserName = value; NotifyPropertyChanged(nameof(SubjectUserName)); }
        }

        public string SubjectUserEmail {
            get => subjectUserEmail;
            set { if (string.Equals(subjectUserEmail, value)) return; subjectUserEmail = value; NotifyPropertyChanged(nameof(SubjectUserEmail)); }
        }

        /// <summary>
        /// Raises notifications for every computed property that reads Path before raising its own,
        /// so bound views see the new folder state together with the new path.
        /// </summary>
        public string Path {
            get => path;
            set {
                if (string.Equals(path, value)) return;
                path = value;
                NotifyPropertyChanged(nameof(HasFolderName));
                NotifyPropertyChanged(nameof(IsRoot));
                NotifyPropertyChanged(nameof(FolderName));
                NotifyPropertyChanged(nameof(IsUnresolved));
                NotifyPropertyChanged(nameof(IsResolved));
                NotifyPropertyChanged(nameof(Path));
            }
        }

        public string TresorName {
            get => tresorName;
            // FolderName falls back to TresorName for the root case, so it is notified as well.
            set { if (string.Equals(tresorName, value)) return; tresorName = value; NotifyPropertyChanged(nameof(FolderName)); NotifyPropertyChanged(nameof(TresorName)); }
        }

        public bool IsDirectory {
            get => isDirectory;
            set {
                if (isDirectory == value) return;
                isDirectory = value;
                // IsUnresolved reads IsDirectory, and IsResolved, IsRoot, HasFolderName and
                // FolderName all derive from it, so they are all notified.
                NotifyPropertyChanged(nameof(IsUnresolved));
                NotifyPropertyChanged(nameof(IsResolved));
                NotifyPropertyChanged(nameof(HasFolderName));
                NotifyPropertyChanged(nameof(IsRoot));
                NotifyPropertyChanged(nameof(FolderName));
                NotifyPropertyChanged(nameof(IsDirectory));
            }
        }

        /// <summary>
        /// Folder states: IsDirectory false with an empty Path is unresolved, so there is no folder
        /// name. IsDirectory true with an empty Path is root and shows the tresor name. Any
        /// non-empty Path is resolved and shows its last segment.
        /// </summary>
        public bool HasFolderName => IsRoot || IsResolved && !string.IsNullOrEmpty(Path);
        public bool IsRoot => IsResolved && string.IsNullOrEmpty(Path);
        public bool IsUnresolved => !IsDirectory && string.IsNullOrEmpty(Path);
        public bool IsResolved => !IsUnresolved;
        /// <summary>
        /// True only when the current user is the single invitee; Contains on a List&lt;string&gt;
        /// is an exact, case-sensitive match, unlike IsYou.
        /// </summary>
        public bool IsInvitedYou => InvitedUserEmails.Count == 1 && InvitedUserEmails.Contains(currentUserEmail);
        /// <summary>
        /// Takes the text after the last '/', e.g. "team/docs/specs" gives "specs". It is meant to
        /// be read when HasFolderName is true.
        /// </summary>
        public string FolderName => IsRoot ? TresorName : Path.Split('/').Last();

        public List<string> InvitedUserEmails {
            get => invitedUserEmails;
            set {
                // Equals compares list references here, so changing the same list instance in
                // place raises no notification; assign a new list instead.
                if (Equals(invitedUserEmails, value)) return;
                invitedUserEmails = value;
                NotifyPropertyChanged(nameof(IsInvitedYou));
                NotifyPropertyChanged(nameof(InvitedUserEmailsGui));
                NotifyPropertyChanged(nameof(InvitedUserEmails));
            }
        }

        public string InvitedUserEmailsGui => string.Join(", ", InvitedUserEmails);

        public DetailedInvitationLinkActivityViewModel(string currentuseremail, ActivityGroup group, Zenlavo.AsyncCore.ManagedWrapper.Id groupId, bool isGroupMemberItem) : base(group, groupId, isGroupMemberItem) {
            currentUserEmail = currentuseremail;
            // Created and accepted links get the link icon, a revoked link gets the cross, and
            // every other action, including updates, gets the gear.
            FileOverlay = GroupData.Action == ActivityGroup.Types.Action.InvitationLinkCreated || GroupData.Action == ActivityGroup.Types.Action.RedeemedInvitationLinkAccepted ? ActivityWallIconTypes.LinkState : GroupData.Action == ActivityGroup.Types.Action.InvitationLinkRevoked ? ActivityWallIconTypes.Cross : ActivityWallIconTypes.Gear;
        }

        /// <summary>
        /// The entry reads as the description sentence, a comma, then the formatted timestamp.
        /// </summary>
        protected override IEnumerable<TextElement> GetTextElements() => new List<TextElement>
        {
            new FormattableTextElement(GetInvitationLinkDescription()),
            new PlainTextElement(", "),
            GetTimestampTextElement(Timestamp)
        };

        /// <summary>
        /// Created messages have three viewpoints, each with and without a folder: the current user
        /// made the link, the current user is the sole invitee, or a third party made it. Created
        /// and Accepted test ModifierUser.IsMe, while Updated and Revoked test the email comparison
        /// in IsYou. Any other action returns an empty string.
        /// </summary>
        public string GetInvitationLinkDescription() {
            switch (ActivityActionType) {
                case ActivityGroup.Types.Action.InvitationLinkCreated:
                    return ModifierUser.IsMe ? (HasFolderName ? SmartFormat.Smart.Format(Resources.ActivityWall_InvitationLink_Created_v2_You_WithFolder, InvitedUserEmailsGui, FolderName) : SmartFormat.Smart.Format(Resources.ActivityWall_InvitationLink_Created_v2_You, InvitedUserEmailsGui)) : (IsInvitedYou ? (HasFolderName ? SmartFormat.Smart.Format(Resources.ActivityWall_InvitationLink_Created_v2_TargetYou_WithFolder, ModifierUserNameGui, FolderName) : SmartFormat.Smart.Format(Resources.ActivityWall_InvitationLink_Created_v2_TargetYou, ModifierUserNameGui)) : (HasFolderName ? SmartFormat.Smart.Format(Resources.ActivityWall_InvitationLink_Created_v2_WithFolder, ModifierUserNameGui, InvitedUserEmailsGui, FolderName) : SmartFormat.Smart.Format(Resources.ActivityWall_InvitationLink_Created_v2, ModifierUserNameGui, InvitedUserEmailsGui)));
                case ActivityGroup.Types.Action.RedeemedInvitationLinkAccepted:
                    return ModifierUser.IsMe ? (HasFolderName ? SmartFormat.Smart.Format(Resources.ActivityWall_InvitationLinkAccepted_v2_You_WithFolder, FolderName) : SmartFormat.Smart.Format(Resources.ActivityWall_InvitationLinkAccepted_v2_You)) : (HasFolderName ? SmartFormat.Smart.Format(Resources.ActivityWall_InvitationLinkAccepted_v2_WithFolder, ModifierUserNameGui, FolderName) : SmartFormat.Smart.Format(Resources.ActivityWall_InvitationLinkAccepted_v2, ModifierUserNameGui));
                case ActivityGroup.Types.Action.InvitationLinkUpdated:
                    return SmartFormat.Smart.Format(IsYou ? Resources.ActivityWall_InvitationLinkModified_You : Resources.ActivityWall_InvitationLinkModified, ModifierUserNameGui);
                case ActivityGroup.Types.Action.InvitationLinkRevoked:
                    return SmartFormat.Smart.Format(IsYou ? Resources.ActivityWall_InvitationLinkRevoke_You : Resources.ActivityWall_InvitationLinkRevoke, ModifierUserNameGui);
                default:
                    return "";
            }
        }

        /// <summary>
        /// Replaces the group data and id and notifies GroupData only; the description and icon
        /// properties get no notification here.
        /// </summary>
        public override void UpdateGroup(Zenlavo.AsyncCore.ManagedWrapper.ProtoWrapper<ActivityGroup> group) {
            GroupData = group.Proto;
            GroupId = group.Id;
            NotifyPropertyChanged(() => GroupData);
        }
    }
}

/*
 * Builds the activity-wall text for one tresor membership event: creation, invitations, joins,
 * declines, leaves, removals, permission changes, member email changes and admin folder takeovers.
 * Callers fill the subject, permission, path, directory and tresor-name properties. Each setter
 * raises change events for the computed properties that depend on it, so bound views stay current.
 * GetTextElements joins the sentence from GetPermissionDescription with a timestamp.
 * GetPermissionDescription picks a resource template based on the action type, on whether the
 * current user made the change or is its subject, and on whether a folder name is known.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.TresorMemberState.Types;
using WinGuiV5.Controls;
using WinGuiV5.Converters;
using WinGuiV5.Data.FormattableText;
using WinGuiV5.Properties;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.View;
using Id = Zenlavo.AsyncCore.ManagedWrapper.Id;

namespace WinGuiV5.ViewModel {
    /// <summary>
    /// One activity-wall entry about a membership or permission change. The sentence is built from
    /// the base class's action type, modifier user and group data, together with the properties set
    /// on this instance.
    /// </summary>
    public class DetailedPermissionActivityViewModel : ActivityOccurenceViewModel {
        private string      subjectUserEmail;
        private string      subjectUserName;
        private Permission  fromPermission;
        private Permission  toPermission;
        private bool        tresorCreated;
        private string      path;
        private string      tresorName;
        private bool        isDirectory;
        /// <summary>
        /// Set once in the constructor and never changed. IsYouAreTheSubject compares it with
        /// SubjectUserEmail, ignoring case.
        /// </summary>
        private readonly string currentUserEmail;

        public string SubjectUserEmail {
            get { return this.subjectUserEmail; }
            set {
                // Ordinal comparison means only an exact text change counts as new. Any other
                // value returns early, so no change events are raised.
                if (string.Equals(this.subjectUserEmail, value, StringComparison.Ordinal)) {
                    return;
                }
                this.subjectUserEmail = value;
                // IsYouAreTheSubject is derived from this email, so its binding must be told to
                // refresh as well.
                this.NotifyPropertyChanged(nameof(this.IsYouAreTheSubject));
                this.NotifyPropertyChanged(nameof(this.SubjectUserEmail));
            }
        }
        public string SubjectUserName {
            get { return this.subjectUserName; }
            set {
                if (string.Equals(this.subjectUserName, value, StringComparison.Ordinal)) {
                    return;
                }
                this.subjectUserName = value;
                this.NotifyPropertyChanged(nameof(this.SubjectUserName));
            }
        }
        public Permission FromPermission {
            get { return this.fromPermission; }
            set {
                if (this.fromPermission == value) {
                    return;
                }
                this.fromPermission = value;
                // FromPermissionGui has no field of its own and is computed from FromPermission,
                // so it needs its own notification.
                this.NotifyPropertyChanged(nameof(this.FromPermissionGui));
                this.NotifyPropertyChanged(nameof(this.FromPermission));
            }
        }
        public string FromPermissionGui {
            // Maps the permission to roles and then to a localized string in the current UI
            // culture. A new converter is made on each read, and the null-conditional gives null
            // when the converter returns null.
            get { return new LocalizedEnumConverter().Convert(this.FromPermission.ToRoles(), typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString(); }
        }
        public Permission ToPermission {
            get { return this.toPermission; }
            set {
                if (this.toPermission == value) {
                    return;
                }
                this.toPermission = value;
                this.NotifyPropertyChanged(nameof(this.ToPermissionGui));
                this.NotifyPropertyChanged(nameof(this.ToPermission));
            }
        }
        public string ToPermissionGui {
            get { return new LocalizedEnumConverter().Convert(this.ToPermission.ToRoles(), typeof(string), null, Thread.CurrentThread.CurrentUICulture)?.ToString(); }
        }
        public bool TresorCreated {
            get => this.tresorCreated;
            set {
                if (this.tresorCreated == value) {
                    return;
                }
                this.tresorCreated = value;
                this.NotifyPropertyChanged(nameof(this.TresorCreated));
            }
        }
        public string Path {
            get => this.path;
            set {
                if (string.Equals(this.path, value, StringComparison.Ordinal)) {
                    return;
                }
                this.path = value;
                // The root, resolution and folder-name properties are all computed from Path, so
                // each of them is notified here.
                this.NotifyPropertyChanged(nameof(this.HasFolderName));
                this.NotifyPropertyChanged(nameof(this.IsRoot));
                this.NotifyPropertyChanged(nameof(this.FolderName));
                this.NotifyPropertyChanged(nameof(this.IsUnresolved));
                this.NotifyPropertyChanged(nameof(this.IsResolved));
                this.NotifyPropertyChanged(nameof(this.Path));
            }
        }
        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this reads as IsRoot or (IsResolved and the path is
        /// non-empty). Together the two cases cover every resolved state, so the result matches
        /// IsResolved.
        /// </summary>
        public bool HasFolderName => this.IsRoot || this.IsResolved && !string.IsNullOrEmpty(this.Path);
        public bool IsRoot => this.IsResolved && string.IsNullOrEmpty(this.Path);
        /// <summary>
        /// An empty path only counts as unresolved for a non-directory. A directory with an empty
        /// path is the tresor root, and any non-empty path is resolved.
        /// </summary>
        public bool IsUnresolved => !this.IsDirectory && string.IsNullOrEmpty(this.Path);
        public bool IsResolved => !this.IsUnresolved;
        /// <summary>
        /// Returns the last '/'-separated segment of the path, so "docs/reports/q1" gives "q1". For
        /// the root, where the path is empty, the tresor name is shown instead.
        /// </summary>
        public string FolderName => !this.IsRoot ? this.Path.Split('/').Last() : this.TresorName;
        public bool IsYouAreTheSubject => this.currentUserEmail.ToLower().Equals(this.SubjectUserEmail.ToLower());
        /// <summary>
        /// Shows the localized word for the current user when the modifier is the current user, and
        /// otherwise shows the modifier's name.
        /// </summary>
        public string ModifierUserNameGui => this.ModifierUser.IsMe ? Smart.Format(Resources.Misc_You) : this.ModifierUserName;
        public bool IsDirectory {
            get => this.isDirectory;
            set {
                if (this.isDirectory == value) {
                    return;
                }
                this.isDirectory = value;
                // Directory status decides whether an empty path means root or unresolved, so
                // every property derived from it is refreshed.
                this.NotifyPropertyChanged(nameof(this.IsUnresolved));
                this.NotifyPropertyChanged(nameof(this.IsResolved));
                this.NotifyPropertyChanged(nameof(this.HasFolderName));
                this.NotifyPropertyChanged(nameof(this.IsRoot));
                this.NotifyPropertyChanged(nameof(this.FolderName));
                this.NotifyPropertyChanged(nameof(this.IsDirectory));
            }
        }
        public string TresorName {
            get => this.tresorName;
            set {
                if (string.Equals(this.tresorName, value, StringComparison.Ordinal)) {
                    return;
                }
                this.tresorName = value;
                // FolderName falls back to the tresor name for the root, so it changes along with
                // TresorName.
                this.NotifyPropertyChanged(nameof(this.FolderName));
                this.NotifyPropertyChanged(nameof(this.TresorName));
            }
        }

        /// <summary>
        /// isGroupMemberItem, group and groupId are passed to the base class unchanged. The user
        /// email is kept for the subject comparisons.
        /// </summary>
        public DetailedPermissionActivityViewModel(string currentUserEmail, ActivityGroup group, Id groupId, bool isGroupMemberItem) : base(group, groupId, isGroupMemberItem) {
            // The field already defaults to false, so the setter returns early and raises no
            // event.
            this.TresorCreated = false;
            this.currentUserEmail = currentUserEmail;
        }

        /// <summary>
        /// Produces the displayed line as three pieces: the formatted description, a plain ", "
        /// separator and the timestamp element.
        /// </summary>
        protected override IEnumerable<TextElement> GetTextElements() {
            return new List<TextElement>() {
                new FormattableTextElement(this.GetPermissionDescription()),
                new PlainTextElement(", "),
                this.GetTimestampTextElement(this.Timestamp)
            };
        }

        /// <summary>
        /// The checks run in a fixed order. TresorCreated wins over every action type, then email
        /// changes, then folder takeovers. After that the templates split on whether the current
        /// user is the modifier. Any action type not matched falls through to an empty string.
        /// </summary>
        private string GetPermissionDescription() {
            if (this.TresorCreated) {
                return this.ModifierUser.IsMe
                    ? Resources.ActivityWall_Member_CreatedTheTresor_You.FormatSmart()
                    : Resources.ActivityWall_Member_CreatedTheTresor.FormatSmart(this.ModifierUserNameGui);
            }
            if (this.ActivityActionType == ActivityGroup.Types.Action.TeamMemberEmailIsChanged) {
                // Only the first activity in the group is read. If there is none, or its
                // ObjectUser is null, a placeholder user with email "unknown" stands in, so the
                // code below never reads through a null.
                var targetUser = this.GroupData.Activity.FirstOrDefault()?.ObjectUser ?? new User {Email = "unknown"};
                var tu = targetUser.Email;

                if (targetUser.IsMe) {
                    // The current user's own email change uses a template with a single parameter,
                    // the email, which is bolded.
                    return Resources.ActivityWall_EmailChange_You.SurroundOnlyParameterWithBold().FormatSmart(tu);
                }

                var tu2 = targetUser.GetDisplayName();
                // Index 1, the email, is bolded, while the display name at index 0 stays plain.
                return ParamTextBlockHelpers.SurroundIndexedParameterWithBold(Resources.ActivityWall_EmailChange, 1, false).FormatSmart(tu2, tu);
            }
            if (this.ActivityActionType == ActivityGroup.Types.Action.AdminMemberSyncFolderTakeOver) {
                return this.GetPermissionFolderTakeOverText();
            }
            // Templates ending in _You are phrased for an action the current user took. Those in
            // the else branch name the modifier through ModifierUserNameGui.
            if (this.ModifierUser.IsMe) {
                switch (this.ActivityActionType) {
                    case ActivityGroup.Types.Action.MemberIsInvited:
                        // Index 0 is the subject's name and is shown in the highlight colour. The
                        // folder variant also fills in FolderName.
                        return this.HasFolderName
                            ? Resources.ActivityWall_Member_Invited_You_WithFolder.SurroundIndexedParameterWithZenlavoBlue(0, false).FormatSmart(this.SubjectUserName, this.FolderName)
                            : Resources.ActivityWall_Member_Invited_You.SurroundIndexedParameterWithZenlavoBlue(0, false).FormatSmart(this.SubjectUserName);
                    case ActivityGroup.Types.Action.MemberInvitationIsAccepted:
                        return this.HasFolderName
                            ? Resources.ActivityWall_Member_Joined_You_WithFolder.FormatSmart(this.FolderName)
                            : Resources.ActivityWall_Member_Joined_You.FormatSmart();
                    case ActivityGroup.Types.Action.MemberInvitationIsRejected:
                        return this.HasFolderName
                            ? Resources.ActivityWall_Member_Declined_You_WithFolder.FormatSmart(this.FolderName)
                            : Resources.ActivityWall_Member_Declined_You.FormatSmart();
                    case ActivityGroup.Types.Action.MemberHasLeft:
                        return this.HasFolderName
                            ? Resources.ActivityWall_Member_Left_You_WithFolder.FormatSmart(this.FolderName)
                            : Resources.ActivityWall_Member_Left_v2_You.FormatSmart();
                    case ActivityGroup.Types.Action.MemberIsRemoved:
                        return this.HasFolderName
                            ? Resources.ActivityWall_Member_Removed_You_WithFolder.SurroundIndexedParameterWithZenlavoBlue(0, false).FormatSmart(this.SubjectUserName, this.FolderName)
                            : Resources.ActivityWall_Member_Removed_You.SurroundIndexedParameterWithZenlavoBlue(0, false).FormatSmart(this.SubjectUserName);
                    case ActivityGroup.Types.Action.MemberPermissionIsChanged:
                        // The current user can be both modifier and subject, for example when
                        // changing their own permission. That case uses the TargetYou template,
                        // which takes only the new permission.
                        return this.IsYouAreTheSubject
                            ? Resources.ActivityWall_Member_PermissionChanged_You_TargetYou.FormatSmart(this.ToPermissionGui)
                            : Resources.ActivityWall_Member_PermissionChanged_You.SurroundIndexedParameterWithZenlavoBlue(0, false).FormatSmart(this.SubjectUserName, this.ToPermissionGui);
                }
            }
            else {
                switch (this.ActivityActionType) {
                    case ActivityGroup.Types.Action.MemberIsInvited:
                        // When the current user is the subject, the TargetYou templates leave out
                        // the subject name and are not highlighted. Otherwise index 1, the
                        // subject, is highlighted after the modifier at index 0.
                        return this.IsYouAreTheSubject
                            ? (this.HasFolderName
                                ? Resources.ActivityWall_Member_Invited_TargetYou_WithFolder.FormatSmart(this.ModifierUserNameGui, this.FolderName)
                                : Resources.ActivityWall_Member_Invited_TargetYou.FormatSmart(this.ModifierUserNameGui))
                            : (this.HasFolderName
                                ? Resources.ActivityWall_Member_Invited_WithFolder.SurroundIndexedParameterWithZenlavoBlue(1, false).FormatSmart(this.ModifierUserNameGui, this.SubjectUserName, this.FolderName)
                                : Resources.ActivityWall_Member_Invited.SurroundIndexedParameterWithZenlavoBlue(1, false).FormatSmart(this.ModifierUserNameGui, this.SubjectUserName));
                    case ActivityGroup.Types.Action.MemberInvitationIsAccepted:
                        return this.HasFolderName
                            ? Resources.ActivityWall_Member_Joined_WithFolder.FormatSmart(this.SubjectUserName, this.FolderName)
                            : Resources.ActivityWall_Member_Joined.FormatSmart(this.SubjectUserName);
                    case ActivityGroup.Types.Action.MemberInvitationIsRejected:
                        return this.HasFolderName
                            ? Resources.ActivityWall_Member_Declined_WithFolder.FormatSmart(this.SubjectUserName, this.FolderName)
                            : Resources.ActivityWall_Member_Declined.FormatSmart(this.SubjectUserName);
                    case ActivityGroup.Types.Action.MemberHasLeft:
                        return this.HasFolderName
                            ? Resources.ActivityWall_Member_Left_WithFolder.FormatSmart(this.SubjectUserName, this.FolderName)
                            : Resources.ActivityWall_Member_Left_v2.FormatSmart(this.SubjectUserName);
                    case ActivityGroup.Types.Action.MemberIsRemoved:
                        // Uses the same four-way choice as invitations: whether the current user
                        // is the subject, and whether a folder name is known.
                        return this.IsYouAreTheSubject
                            ? (this.HasFolderName
                                ? Resources.ActivityWall_Member_Removed_TargetYou_WithFolder.FormatSmart(this.ModifierUserNameGui, this.FolderName)
                                : Resources.ActivityWall_Member_Removed_TargetYou.FormatSmart(this.ModifierUserNameGui))
                            : (this.HasFolderName
                                ? Resources.ActivityWall_Member_Removed_WithFolder.SurroundIndexedParameterWithZenlavoBlue(1, false).FormatSmart(this.ModifierUserNameGui, this.SubjectUserName, this.FolderName)
                                : Resources.ActivityWall_Member_Removed.SurroundIndexedParameterWithZenlavoBlue(1, false).FormatSmart(this.ModifierUserNameGui, this.SubjectUserName));
                    case ActivityGroup.Types.Action.MemberPermissionIsChanged:
                        // Only the resulting permission is shown. FromPermission is not used in
                        // any template here.
                        return this.IsYouAreTheSubject
                            ? Resources.ActivityWall_Member_ChangedPermission_TargetYou.FormatSmart(this.ModifierUserNameGui, this.ToPermissionGui)
                            : Resources.ActivityWall_Member_ChangedPermission.SurroundIndexedParameterWithZenlavoBlue(1, false).FormatSmart(this.ModifierUserNameGui, this.SubjectUserName, this.ToPermissionGui);
                }
            }

            // Returned for action types with no template, including every unmatched action in
            // either switch.
            return "";
        }

        /// <summary>
        /// Reads the previous owner from SourceUser and the new owner from ObjectUser of the first
        /// activity, with "unknown" placeholders if they are missing. Four templates cover whether
        /// the current user is the admin who acted and whether they are the new owner.
        /// </summary>
        private string GetPermissionFolderTakeOverText() {
            var originalOwner = this.GroupData.Activity.FirstOrDefault()?.SourceUser ?? new User {Email = "unknown"};
            var newOwner = this.GroupData.Activity.FirstOrDefault()?.ObjectUser ?? new User {Email = "unknown"};

            if (this.ModifierUser.IsMe) {
                if (newOwner.IsMe) {
                    return Resources.ActivityWall_TakeOver_AsAdminToSelf.FormatSmart(originalOwner.GetName());
                }
                // Index 1, the new owner, is highlighted. The previous owner at index 0 stays
                // plain.
                return Resources.ActivityWall_TakeOver_AsAdminToNewOwner.SurroundIndexedParameterWithZenlavoBlue(1, false).FormatSmart(originalOwner.GetName(), newOwner.GetName());
            }

            if (newOwner.IsMe) {
                return Resources.ActivityWall_TakeOver_AsNewOwner.FormatSmart(this.ModifierUser.GetName(), originalOwner.GetName());
            }
            // Here the current user is neither the admin nor the new owner. The admin is at index
            // 0, the previous owner at 1 and the new owner at 2, and only the new owner is
            // highlighted.
            return Resources.ActivityWall_TakeOver_AsOtherMember.SurroundIndexedParameterWithZenlavoBlue(2, false).FormatSmart(this.ModifierUser.GetName(), originalOwner.GetName(), newOwner.GetName());
        }

        /// <summary>
        /// Replaces the group proto and id, then notifies only GroupData. Properties such as Path
        /// or SubjectUserEmail keep their values unless a caller sets them again.
        /// </summary>
        public override void UpdateGroup(Zenlavo.AsyncCore.ManagedWrapper.ProtoWrapper<ActivityGroup> group) {
            this.GroupData = group.Proto;
            this.GroupId = group.Id;
            this.NotifyPropertyChanged(() => this.GroupData);
        }
    }
}

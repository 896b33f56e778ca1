/*
 * Backs one grouped entry on the activity wall: it holds the group's protobuf data, the number of
 * its activities that are still unresolved, and two flags that decide whether the child list is
 * shown or collapsed. The constructor seeds the unresolved count and wires the two commands.
 * Resolving is handed to the host through Host.ResolveCommand. RefreshResolvedActivities fills the
 * child collection once, converting each child activity through the host and adding a placeholder
 * for the unresolved rest. GetTextElements builds the visible line from a description chosen by
 * action type, modifier and Count, followed by a timestamp. IsNotHidden and ResolvingDetails raise
 * notifications for the read-only properties derived from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using Newtonsoft.Json;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Controls;
using WinGuiV5.Data.FormattableText;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Observables;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Sealed, so the overrides here are the final behaviour for grouped entries. Dispose has an
    /// empty body, so disposing it releases nothing held by this class.
    /// </summary>
    public sealed class ActivityGroupViewModel : ActivityBaseViewModel, IDisposable
    {
        private ICommand _resolveCommand;
        /// <summary>
        /// Assigned in the constructor. Its delegate does nothing when CanBeExpanded is false;
        /// otherwise it passes this group as the parameter to Host.ResolveCommand.
        /// </summary>
        public ICommand ResolveCommand
        {
            get => _resolveCommand;
            set => Set(ref _resolveCommand, value);
        }

        private ICommand _hideResolvedCommand;
        /// <summary>
        /// Assigned in the constructor. It only collapses the entry by setting IsNotHidden to
        /// false, and it is gated by CanBeExpanded in the same way as ResolveCommand.
        /// </summary>
        public ICommand HideResolvedCommand
        {
            get => _hideResolvedCommand;
            set => Set(ref _hideResolvedCommand, value);
        }

        private IActivityWallViewModel _host;
        /// <summary>
        /// The wall view model this group belongs to. RefreshResolvedActivities uses it to turn raw
        /// child activities into view models, and ResolveCommand forwards to its ResolveCommand.
        /// </summary>
        internal IActivityWallViewModel Host
        {
            get => _host;
            set => Set(ref _host, value);
        }

        private bool _isNotHidden;
        /// <summary>
        /// True while the child list is expanded. Setting the same value returns early with no
        /// notifications. A real change also announces CollapsedNotResolving and
        /// IsInternalActivitiesVisible, because both are computed from this flag and have no setter
        /// of their own; without those calls their bindings would keep stale values.
        /// </summary>
        public bool IsNotHidden
        {
            get => _isNotHidden;
            set
            {
                if (_isNotHidden == value)
                {
                    return;
                }

                _isNotHidden = value;

                NotifyPropertyChanged(nameof(CollapsedNotResolving));
                NotifyPropertyChanged(nameof(IsInternalActivitiesVisible));
                NotifyPropertyChanged(nameof(IsNotHidden));
            }
        }

        /// <summary>
        /// True only when the group is neither expanded nor busy resolving. For example,
        /// IsNotHidden false and ResolvingDetails false gives true, but if ResolvingDetails turns
        /// true it gives false. Both setters notify this property for that reason.
        /// </summary>
        public bool CollapsedNotResolving => !ResolvingDetails && !IsNotHidden;

        private ObservableCollectionFast<ActivityBaseViewModel> _internalActivities;
        /// <summary>
        /// Stays null until RefreshResolvedActivities first runs, which creates it and then fills
        /// it only while it is empty.
        /// </summary>
        public ObservableCollectionFast<ActivityBaseViewModel> InternalActivities
        {
            get => _internalActivities;
            set => Set(ref _internalActivities, value);
        }

        /// <summary>
        /// Always equal to IsNotHidden; it is re-announced from that setter.
        /// </summary>
        public bool IsInternalActivitiesVisible => IsNotHidden;

        /// <summary>
        /// Uses the localized "you" text when the modifier is the current user. GetDescriptionOther
        /// is only reached when IsMe is false, so in those sentences this yields ModifierUserName.
        /// </summary>
        public string ModifierUserNameGui => ModifierUser.IsMe ? Resources.Misc_You : ModifierUserName;

        private int _count;
        /// <summary>
        /// A value of exactly 1 sends GetActivityGroupDescription to the single-file wording. Most
        /// counted group sentences insert this value. The setter ignores an unchanged value.
        /// </summary>
        public int Count
        {
            get => _count;
            set
            {
                if (_count == value)
                {
                    return;
                }

                _count = value;

                NotifyPropertyChanged(nameof(Count));
            }
        }

        private bool _resolvingDetails;
        /// <summary>
        /// Like IsNotHidden, a change here also announces CollapsedNotResolving, which depends on
        /// both flags.
        /// </summary>
        public bool ResolvingDetails
        {
            get => _resolvingDetails;
            set
            {
                if (_resolvingDetails == value)
                {
                    return;
                }

                _resolvingDetails = value;

                NotifyPropertyChanged(nameof(CollapsedNotResolving));
                NotifyPropertyChanged(nameof(ResolvingDetails));
            }
        }

        /// <summary>
        /// Replaces GroupData and GroupId from the wrapper and announces GroupData. Count and
        /// UnresolvedCount keep their earlier values; nothing here recomputes them.
        /// </summary>
        public override void UpdateGroup(ProtoWrapper<ActivityGroup> group)
        {
            GroupData = group.Proto;
            GroupId = group.Id;
            NotifyPropertyChanged(() => GroupData);
        }

        /// <summary>
        /// Maps the group action to an overlay icon, and several unrelated actions share one icon.
        /// For example, Modify and RevokeRecipient show Deleted, and Download and InviteRecipient
        /// show Added. Member actions such as Invite, Join or Leave, and any action not listed,
        /// fall to None.
        /// </summary>
        public override ActivityWallIconTypes FileOverlay
        {
            get
            {
                switch (GroupData.Action)
                {
                    case ActivityGroup.Types.Action.DeleteFile:
                    case ActivityGroup.Types.Action.Revoke:
                    case ActivityGroup.Types.Action.Delete:
                    case ActivityGroup.Types.Action.RevokeRecipient:
                    case ActivityGroup.Types.Action.Modify:
                    case ActivityGroup.Types.Action.DeleteExpired:
                        return ActivityWallIconTypes.Deleted;
                    case ActivityGroup.Types.Action.EditFile:
                    case ActivityGroup.Types.Action.Extend:
                    case ActivityGroup.Types.Action.ModifyRecipient:
                    case ActivityGroup.Types.Action.ExtendPlan:
                    case ActivityGroup.Types.Action.EditFileViaInvitationLink:
                        return ActivityWallIconTypes.Edited;
                    case ActivityGroup.Types.Action.MoveFile:
                        return ActivityWallIconTypes.Moved;
                    case ActivityGroup.Types.Action.RestoreFile:
                        return ActivityWallIconTypes.MovedFromTrash;
                    case ActivityGroup.Types.Action.MoveFileToTrash:
                        return ActivityWallIconTypes.MovedToTrash;
                    case ActivityGroup.Types.Action.RenameFile:
                        return ActivityWallIconTypes.Renamed;
                    case ActivityGroup.Types.Action.AddFile:
                    case ActivityGroup.Types.Action.CopyFile:
                    case ActivityGroup.Types.Action.Create:
                    case ActivityGroup.Types.Action.Download:
                    case ActivityGroup.Types.Action.InviteRecipient:
                    case ActivityGroup.Types.Action.AcceptRecipient:
                    case ActivityGroup.Types.Action.Upload:
                    case ActivityGroup.Types.Action.UploadFileViaInvitationLink:
                    case ActivityGroup.Types.Action.ReadExistingFiles:
                        return ActivityWallIconTypes.Added;
                    case ActivityGroup.Types.Action.CreateFileRequestLink:
                    case ActivityGroup.Types.Action.ModifyFileRequestLink:
                    case ActivityGroup.Types.Action.RevokeFileRequestLink:
                    case ActivityGroup.Types.Action.AddFilesToFileRequestUploadLink:
                        return ActivityWallIconTypes.FileRequest;
                    default:
                        return ActivityWallIconTypes.None;
                }
            }

        }

        /// <summary>
        /// Both EndDate and Timestamp read the same GroupData.EndDate, so the timestamp shown is
        /// when the group ended.
        /// </summary>
        public DateTime EndDate => GroupData.EndDate.ToDateTime(false);
        public DateTime Timestamp => GroupData.EndDate.ToDateTime(false);

        private int _unresolvedCount;
        /// <summary>
        /// Seeded once in the constructor from the activities that are not resolved. When it is
        /// above zero, RefreshResolvedActivities adds one placeholder item for all of them.
        /// </summary>
        public int UnresolvedCount
        {
            get => _unresolvedCount;
            set
            {
                if (_unresolvedCount == value)
                {
                    return;
                }

                _unresolvedCount = value;
                NotifyPropertyChanged(nameof(UnresolvedCount));
            }
        }

        /// <summary>
        /// The group starts collapsed and not resolving. Both backing fields already default to
        /// false, so the two setters return early and raise no notifications here.
        /// </summary>
        internal ActivityGroupViewModel(ActivityWallViewModel host, ActivityGroup group, Id groupId, bool isGroupMemberItem) : base(group, groupId, isGroupMemberItem)
        {
            // For example, a group of 5 activities of which 2 report IsResolved gives an
            // UnresolvedCount of 3.
            UnresolvedCount = group.Activity.Count(x => !x.IsResolved());

            Host = host;
            IsNotHidden = false;
            ResolvingDetails = false;

            // This group decides nothing itself. When expansion is allowed, the host's command
            // receives this instance and drives the resolving.
            ResolveCommand = new DelegateCommand(obj =>
            {
                if (!CanBeExpanded)
                {
                    return;
                }

                Host.ResolveCommand.Execute(this);
            });
            // Hiding leaves InternalActivities filled. A later RefreshResolvedActivities call
            // returns early while that collection has items, so collapsing and expanding again
            // reuses the same children.
            HideResolvedCommand = new DelegateCommand(obj =>
            {
                if (!CanBeExpanded)
                {
                    return;
                }

                IsNotHidden = false;
            });

        }

        /// <summary>
        /// Produces three parts in order: the formatted description, a literal comma-and-space
        /// separator, and a timestamp element built from EndDate. The timestamp part stays the same
        /// across every action type.
        /// </summary>
        protected override IEnumerable<TextElement> GetTextElements()
        {
            return new List<TextElement>
            {
                new FormattableTextElement(GetActivityGroupDescription()),
                new PlainTextElement(", "),
                GetTimestampTextElement(EndDate)
            };
        }

        /// <summary>
        /// Uses a single-file sentence with the file name only when Count is 1, the first activity
        /// has a non-empty ObjectPath, and the action has single-file wording. In every other case
        /// it falls through to the counted group sentence for you or for the other user.
        /// </summary>
        /// <summary>
        /// True when every activity of the group came through a link (each has a LiveLinkDatabaseId).
        /// </summary>
        private bool IsAllEditedViaLink => GroupData.Activity.Count > 0 && GroupData.Activity.All(a => !string.IsNullOrEmpty(a.LiveLinkDatabaseId));

        /// <summary>
        /// The invited users of all activities of the group.
        /// </summary>
        private int AllInvitedUsersCount => GroupData.Activity.Sum(a => a.InvitationLinkInvitedUser.Count);

        /// <summary>
        /// The single-file check needs Count to be exactly 1 and a non-empty path on the first
        /// activity. For example, Count 1, path "docs/a.txt", action RenameFile and IsMe true give
        /// the renamed-by-you sentence with "a.txt". A Count of 1 with action Invite reaches the
        /// default break instead and gets the counted sentence from GetDescriptionYou.
        /// </summary>
        public string GetActivityGroupDescription()
        {
            if (Count == 1)
            {
                // Only the first activity's path is examined. The null-conditional steps make a
                // missing path, like an empty one, lead to the group wording.
                var activityPath = GroupData?.Activity?.First()?.ObjectPath;
                if (!string.IsNullOrEmpty(activityPath))
                {
                    // MyPath.GetFileName keeps only the name part of the path, so the sentence
                    // shows "a.txt" rather than the full path.
                    var fileName = MyPath.GetFileName(GroupData.Activity.First().ObjectPath);
                    if (ModifierUser.IsMe)
                    {
                        switch (ActivityActionType)
                        {
                            case ActivityGroup.Types.Action.AddFile:
                            case ActivityGroup.Types.Action.ReadExistingFiles:
                                return Smart.Format(Resources.ActivityWall_File_Added_You, fileName);
                            case ActivityGroup.Types.Action.EditFile:
                            case ActivityGroup.Types.Action.EditFileViaInvitationLink:
                                // The link wording applies only if every activity carries a
                                // LiveLinkDatabaseId. For example, 2 activities where one lacks
                                // the id give false, so the ordinary edited sentence is used. With
                                // zero activities IsAllEditedViaLink is also false.
                                if (!IsAllEditedViaLink)
                                {
                                    return Smart.Format(Resources.ActivityWall_File_Edited_You, fileName);
                                }
                                return Smart.Format(Resources.ActivityWall_File_Edited_You_ViaLink, fileName);
                            case ActivityGroup.Types.Action.DeleteFile:
                            case ActivityGroup.Types.Action.DeleteExpired:
                                return Smart.Format(Resources.ActivityWall_File_Deleted_You, fileName);
                            case ActivityGroup.Types.Action.RenameFile:
                                return Smart.Format(Resources.ActivityWall_File_Renamed_You, fileName);
                            case ActivityGroup.Types.Action.CopyFile:
                                return Smart.Format(Resources.ActivityWall_File_Copied_You, fileName);
                            case ActivityGroup.Types.Action.MoveFile:
                                return Smart.Format(Resources.ActivityWall_File_Moved_You, fileName);
                            case ActivityGroup.Types.Action.RestoreFile:
                                return Smart.Format(Resources.ActivityWall_File_Restored_You, fileName);
                            case ActivityGroup.Types.Action.MoveFileToTrash:
                                return Smart.Format(Resources.ActivityWall_File_MovedToTrash_You, fileName);
                            // Actions with no single-file sentence break out here and fall through
                            // to the counted group wording below.
                            default:
                                break;
                        }
                    }
                    else
                    {
                        switch (ActivityActionType)
                        {
                            case ActivityGroup.Types.Action.AddFile:
                            case ActivityGroup.Types.Action.ReadExistingFiles:
                                // In the other-user templates, the user name is argument 0 and the
                                // file name argument 1.
                                return Smart.Format(Resources.ActivityWall_File_Added, ModifierUserNameGui, fileName);
                            case ActivityGroup.Types.Action.EditFileViaInvitationLink:
                            case ActivityGroup.Types.Action.EditFile:
                                if (!IsAllEditedViaLink)
                                {
                                    return Smart.Format(Resources.ActivityWall_File_Edited, ModifierUserNameGui, fileName);
                                }

                                // Same all-via-link rule as the own-user branch; a single activity
                                // without a LiveLinkDatabaseId selects the plain edited wording.
                                return Smart.Format(Resources.ActivityWall_File_Edited_ViaLink, ModifierUserNameGui, fileName);
                            case ActivityGroup.Types.Action.DeleteFile:
                            case ActivityGroup.Types.Action.DeleteExpired:
                                return Smart.Format(Resources.ActivityWall_File_Deleted, ModifierUserNameGui, fileName);
                            case ActivityGroup.Types.Action.RenameFile:
                                return Smart.Format(Resources.ActivityWall_File_Renamed, ModifierUserNameGui, fileName);
                            case ActivityGroup.Types.Action.CopyFile:
                                return Smart.Format(Resources.ActivityWall_File_Copied, ModifierUserNameGui, fileName);
                            case ActivityGroup.Types.Action.MoveFile:
                                return Smart.Format(Resources.ActivityWall_File_Moved, ModifierUserNameGui, fileName);
                            case ActivityGroup.Types.Action.RestoreFile:
                                return Smart.Format(Resources.ActivityWall_File_Restored, ModifierUserNameGui, fileName);
                            case ActivityGroup.Types.Action.MoveFileToTrash:
                                return Smart.Format(Resources.ActivityWall_File_MovedToTrash, ModifierUserNameGui, fileName);
                            default:
                                break;
                        }
                    }
                }
            }

            // Reached when Count is not 1, when the path is empty, or when the action had no
            // single-file case. The modifier then chooses between the two counted sentence
            // builders.
            if (ModifierUser.IsMe)
            {
                return GetDescriptionYou();
            }

            return GetDescriptionOther();
        }

        /// <summary>
        /// Builds the child view models for an expanded group. The collection is created on first
        /// use, and any call made while it already has items returns without change, so new
        /// resolved activities passed in later are ignored until the collection is emptied.
        /// </summary>
        internal void RefreshResolvedActivities(ActivityGroup.Types.Activity[] resolvedActivities)
        {
            if (InternalActivities == null)
            {
                InternalActivities = new ObservableCollectionFast<ActivityBaseViewModel>();
            }

            if (InternalActivities.Count != 0)
            {
                return;
            }

            var childActivities = new List<ActivityBaseViewModel>();
            foreach (var childActivity in resolvedActivities)
            {
                var isNestedInvitationLinkActivity = GroupData.Action.IsInvitationLinkActivity() && GroupData.Activity.Count > 0 && GroupData.Activity[0].InvitationLinkInvitedUser.Count > 0;
                // Because && binds tighter than ||, these are two separate skip rules. File
                // actions drop children with no ObjectPath, and file-request-link actions drop
                // children whose Title is empty. Skipped children get no view model and no
                // placeholder.
                if ((GroupData.Action.IsFileActivity() && string.IsNullOrEmpty(childActivity.ObjectPath))
                    || GroupData.Action.IsFileRequestLinkActivity() && childActivity.Title.IsNullOrEmpty())
                {
                    continue;
                }
                
                // A conversion failure is logged as critical without awaiting the log call, and
                // only that child is left out. The loop goes on, so one bad child does not lose
                // the others.
                try
                {
                    var item = Host.ConvertInterfaceActivityToViewModel(GroupData, GroupId, childActivity);
                    childActivities.Add(item);
                }
                catch (Exception e)
                {
                    App.Current.Logger.LogCriticalAsync("Failed to resolve child activity.", e).FireAndForgetQuietAsync();
                }
            }

            // One placeholder stands for all unresolved activities. An UnresolvedCount of 1 gives
            // the single UnresolvedActivity file type, and 3 gives UnresolvedActivityGroup. It is
            // added after the converted children.
            if (UnresolvedCount > 0)
            {
                childActivities.Add(new UnresolvedActivityViewModel(UnresolvedCount, GroupData, GroupId, Host, null, true)
                {
                    FileType = UnresolvedCount > 1
                        ? KnownFileTypes.UnresolvedActivityGroup
                        : KnownFileTypes.UnresolvedActivity,
                });
            }

            // Reversing puts the placeholder first and the converted children in the opposite
            // order from resolvedActivities. For example, input [A, B] with 2 unresolved becomes
            // [placeholder, B, A].
            childActivities.Reverse();

            // The children are appended in one call, only after the whole list has been built and
            // ordered.
            InternalActivities.AddRange(childActivities);
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Counted sentence for the current user's own group. Most file and member templates
        /// highlight the count at index 0, and file request templates highlight their only
        /// parameter. Any action without a case throws ArgumentOutOfRangeException, so a new action
        /// type needs a case here and in GetDescriptionOther, or GetTextElements will throw for
        /// groups using it.
        /// </summary>
        private string GetDescriptionYou()
        {
            switch (ActivityActionType)
            {
                case ActivityGroup.Types.Action.AddFile:
                case ActivityGroup.Types.Action.ReadExistingFiles:
                    return Smart.Format(Resources.ActivityWall_Group_Files_Added_You.SurroundIndexedParameterWithZenlavoBlue(0), Count);
                case ActivityGroup.Types.Action.EditFile:
                case ActivityGroup.Types.Action.EditFileViaInvitationLink:
                    if (!IsAllEditedViaLink)
                    {
                        return Smart.Format(Resources.ActivityWall_Group_Files_Edited_You, Count);
                    }

                    return Smart.Format(Resources.ActivityWall_Group_Files_Edited_You_ViaLink, Count);
                case ActivityGroup.Types.Action.DeleteFile:
                case ActivityGroup.Types.Action.DeleteExpired:
                    return Smart.Format(Resources.ActivityWall_Group_Files_Deleted_You.SurroundIndexedParameterWithZenlavoBlue(0), Count);
                case ActivityGroup.Types.Action.RenameFile:
                    return Smart.Format(Resources.ActivityWall_Group_Files_Renamed_You.SurroundIndexedParameterWithZenlavoBlue(0), Count);
                case ActivityGroup.Types.Action.CopyFile:
                    return Smart.Format(Resources.ActivityWall_Group_Files_Copied_You.SurroundIndexedParameterWithZenlavoBlue(0), Count);
                case ActivityGroup.Types.Action.MoveFile:
                    return Smart.Format(Resources.ActivityWall_Group_Files_Moved_You.SurroundIndexedParameterWithZenlavoBlue(0), Count);
                case ActivityGroup.Types.Action.MoveFileToTrash:
                    return Smart.Format(Resources.ActivityWall_Group_Files_MovedToTrash_You.SurroundIndexedParameterWithZenlavoBlue(0), Count);
                case ActivityGroup.Types.Action.RestoreFile:
                    return Smart.Format(Resources.ActivityWall_Group_Files_RestoredFromTrash_You.SurroundIndexedParameterWithZenlavoBlue(0), Count);
                case ActivityGroup.Types.Action.Invite:
                    return Smart.Format(Resources.ActivityWall_Group_Members_Invited_You.SurroundIndexedParameterWithZenlavoBlue(0), Count);
                case ActivityGroup.Types.Action.Join:
                    // Join, Decline, Leave and ChangePermission use the same templates as the
                    // other-user branch, because those sentences carry only the count.
                    return Smart.Format(Resources.ActivityWall_Group_Members_Joined.SurroundIndexedParameterWithZenlavoBlue(0), Count);
                case ActivityGroup.Types.Action.Decline:
                    return Smart.Format(Resources.ActivityWall_Group_Members_Declined.SurroundIndexedParameterWithZenlavoBlue(0), Count);
                case ActivityGroup.Types.Action.Leave:
                    return Smart.Format(Resources.ActivityWall_Group_Members_Left_v2.SurroundIndexedParameterWithZenlavoBlue(0), Count);
                case ActivityGroup.Types.Action.Remove:
                    return Smart.Format(Resources.ActivityWall_Group_Members_Removed_You.SurroundIndexedParameterWithZenlavoBlue(0), Count);
                case ActivityGroup.Types.Action.ChangePermission:
                    return Smart.Format(Resources.ActivityWall_Group_Members_PermissionChanged.SurroundIndexedParameterWithZenlavoBlue(0), Count);
                case ActivityGroup.Types.Action.Create:
                case ActivityGroup.Types.Action.Upload:
                    return Smart.Format(Resources.ActivityWall_Group_Links_Created_You, Count);
                case ActivityGroup.Types.Action.Download:
                case ActivityGroup.Types.Action.UploadFileViaInvitationLink:
                    return Smart.Format(Resources.ActivityWall_Group_Links_Downloaded_You, Count);
                case ActivityGroup.Types.Action.Extend:
                case ActivityGroup.Types.Action.ExtendPlan:
                    return Smart.Format(Resources.ActivityWall_Group_Links_Extended_You, Count);
                case ActivityGroup.Types.Action.Revoke:
                case ActivityGroup.Types.Action.Delete:
                case ActivityGroup.Types.Action.Modify:
                    return Smart.Format(Resources.ActivityWall_Group_Links_Removed_You, Count);
                case ActivityGroup.Types.Action.InviteRecipient:
                    // Counts invited people rather than activities. For example, two activities
                    // inviting 2 and 3 users give 5, while Count would be 2.
                    return Smart.Format(Resources.ActivityWall_Group_InvitationLink_Created_v2_You, AllInvitedUsersCount);
                case ActivityGroup.Types.Action.AcceptRecipient:
                    // Accepted invitations share one template with the other-user branch, and it
                    // takes no user name.
                    return Smart.Format(Resources.ActivityWall_Group_InvitationLinks_Accepted_v2, Count);
                case ActivityGroup.Types.Action.ModifyRecipient:
                    return Smart.Format(Resources.ActivityWall_Group_InvitationLinks_Modified_You, Count);
                case ActivityGroup.Types.Action.RevokeRecipient:
                    return Smart.Format(Resources.ActivityWall_Group_InvitationLinks_Revoked_You, Count);
                case ActivityGroup.Types.Action.CreateFileRequestLink:
                    // The file request templates mark their only placeholder, the count, with
                    // SurroundOnlyParameterWithZenlavoBlue instead of an index.
                    return Smart.Format(Resources.ActivityWall_Group_FilRequest_Create_You.SurroundOnlyParameterWithZenlavoBlue(), Count);
                case ActivityGroup.Types.Action.ModifyFileRequestLink:
                    return Smart.Format(Resources.ActivityWall_Group_FilRequest_Modify_You.SurroundOnlyParameterWithZenlavoBlue(), Count);
                case ActivityGroup.Types.Action.RevokeFileRequestLink:
                    return Smart.Format(Resources.ActivityWall_Group_FilRequest_Revoke_You.SurroundOnlyParameterWithZenlavoBlue(), Count);
                case ActivityGroup.Types.Action.AddFilesToFileRequestUploadLink:
                    return Smart.Format(Resources.ActivityWall_Group_FilRequest_Accept_You.SurroundOnlyParameterWithZenlavoBlue(), Count);
                default:
                    throw new ArgumentOutOfRangeException(nameof(ActivityActionType), "Unhandled activity action type");
            }
        }

        /// <summary>
        /// Counted sentence when someone else acted. In most templates the user name is argument 0
        /// and the count argument 1, which is why index 1 is highlighted. Where the name is left
        /// out, as for Join, Decline, Leave, ChangePermission and AcceptRecipient, the count is
        /// argument 0. Unknown actions throw just as in GetDescriptionYou.
        /// </summary>
        private string GetDescriptionOther()
        {
            switch (ActivityActionType)
            {
                case ActivityGroup.Types.Action.AddFile:
                case ActivityGroup.Types.Action.ReadExistingFiles:
                    return Smart.Format(Resources.ActivityWall_Group_Files_Added.SurroundIndexedParameterWithZenlavoBlue(1), ModifierUserNameGui, Count);
                case ActivityGroup.Types.Action.EditFile:
                case ActivityGroup.Types.Action.EditFileViaInvitationLink:
                    if (!IsAllEditedViaLink)
                    {
                        return Smart.Format(Resources.ActivityWall_Group_Files_Edited, ModifierUserNameGui, Count);
                    }

                    return Smart.Format(Resources.ActivityWall_Group_Files_Edited_ViaLink, ModifierUserNameGui, Count);
                case ActivityGroup.Types.Action.DeleteFile:
                case ActivityGroup.Types.Action.DeleteExpired:
                    return Smart.Format(Resources.ActivityWall_Group_Files_Deleted.SurroundIndexedParameterWithZenlavoBlue(1), ModifierUserNameGui, Count);
                case ActivityGroup.Types.Action.RenameFile:
                    return Smart.Format(Resources.ActivityWall_Group_Files_Renamed.SurroundIndexedParameterWithZenlavoBlue(1), ModifierUserNameGui, Count);
                case ActivityGroup.Types.Action.CopyFile:
                    return Smart.Format(Resources.ActivityWall_Group_Files_Copied.SurroundIndexedParameterWithZenlavoBlue(1), ModifierUserNameGui, Count);
                case ActivityGroup.Types.Action.MoveFile:
                    return Smart.Format(Resources.ActivityWall_Group_Files_Moved.SurroundIndexedParameterWithZenlavoBlue(1), ModifierUserNameGui, Count);
                case ActivityGroup.Types.Action.MoveFileToTrash:
                    return Smart.Format(Resources.ActivityWall_Group_Files_MovedToTrash.SurroundIndexedParameterWithZenlavoBlue(1), ModifierUserNameGui, Count);
                case ActivityGroup.Types.Action.RestoreFile:
                    return Smart.Format(Resources.ActivityWall_Group_Files_RestoredFromTrash.SurroundIndexedParameterWithZenlavoBlue(1), ModifierUserNameGui, Count);
                case ActivityGroup.Types.Action.Invite:
                    return Smart.Format(Resources.ActivityWall_Group_Members_Invited.SurroundIndexedParameterWithZenlavoBlue(1), ModifierUserNameGui, Count);
                case ActivityGroup.Types.Action.Join:
                    return Smart.Format(Resources.ActivityWall_Group_Members_Joined.SurroundIndexedParameterWithZenlavoBlue(0), Count);
                case ActivityGroup.Types.Action.Decline:
                    return Smart.Format(Resources.ActivityWall_Group_Members_Declined.SurroundIndexedParameterWithZenlavoBlue(0), Count);
                case ActivityGroup.Types.Action.Leave:
                    return Smart.Format(Resources.ActivityWall_Group_Members_Left_v2.SurroundIndexedParameterWithZenlavoBlue(0), Count);
                case ActivityGroup.Types.Action.Remove:
                    return Smart.Format(Resources.ActivityWall_Group_Members_Removed.SurroundIndexedParameterWithZenlavoBlue(1), ModifierUserNameGui, Count);
                case ActivityGroup.Types.Action.ChangePermission:
                    return Smart.Format(Resources.ActivityWall_Group_Members_PermissionChanged.SurroundIndexedParameterWithZenlavoBlue(0), Count);
                case ActivityGroup.Types.Action.Create:
                case ActivityGroup.Types.Action.Upload:
                    return Smart.Format(Resources.ActivityWall_Group_Links_Created, ModifierUserNameGui, Count);
                case ActivityGroup.Types.Action.Download:
                case ActivityGroup.Types.Action.UploadFileViaInvitationLink:
                    return Smart.Format(Resources.ActivityWall_Group_Links_Downloaded, ModifierUserNameGui, Count);
                case ActivityGroup.Types.Action.Extend:
                case ActivityGroup.Types.Action.ExtendPlan:
                    return Smart.Format(Resources.ActivityWall_Group_Links_Extended, ModifierUserNameGui, Count);
                case ActivityGroup.Types.Action.Revoke:
                case ActivityGroup.Types.Action.Delete:
                case ActivityGroup.Types.Action.Modify:
                    return Smart.Format(Resources.ActivityWall_Group_Links_Revoked, ModifierUserNameGui, Count);
                case ActivityGroup.Types.Action.InviteRecipient:
                    // As in the own-user case, the count here is the sum of invited users over all
                    // activities, not Count.
                    return Smart.Format(Resources.ActivityWall_Group_InvitationLink_Created_v2, ModifierUserNameGui, AllInvitedUsersCount);
                case ActivityGroup.Types.Action.AcceptRecipient:
                    return Smart.Format(Resources.ActivityWall_Group_InvitationLinks_Accepted_v2, Count);
                case ActivityGroup.Types.Action.ModifyRecipient:
                    return Smart.Format(Resources.ActivityWall_Group_InvitationLinks_Modified, ModifierUserNameGui, Count);
                case ActivityGroup.Types.Action.RevokeRecipient:
                    return Smart.Format(Resources.ActivityWall_Group_InvitationLinks_Revoked, ModifierUserNameGui, Count);
                case ActivityGroup.Types.Action.CreateFileRequestLink:
                    // Three of the file request cases use the non-group templates whose names end
                    // in Unresolved, with the count as argument 1. Only the accept case uses a
                    // group template.
                    return Smart.Format(Resources.ActivityWall_FileRequest_Create_Unresolved.SurroundIndexedParameterWithZenlavoBlue(1, false), ModifierUserNameGui, Count);
                case ActivityGroup.Types.Action.ModifyFileRequestLink:
                    return Smart.Format(Resources.ActivityWall_FileRequest_Modify_Unresolved.SurroundIndexedParameterWithZenlavoBlue(1, false), ModifierUserNameGui, Count);
                case ActivityGroup.Types.Action.RevokeFileRequestLink:
                    return Smart.Format(Resources.ActivityWall_FileRequest_Revoke_Unresolved.SurroundIndexedParameterWithZenlavoBlue(1, false), ModifierUserNameGui, Count);
                case ActivityGroup.Types.Action.AddFilesToFileRequestUploadLink:
                    return Smart.Format(Resources.ActivityWall_Group_FilRequest_Accept.SurroundIndexedParameterWithZenlavoBlue(1, false), ModifierUserNameGui, Count);
                default:
                    throw new ArgumentOutOfRangeException(nameof(ActivityActionType), "Unhandled activity action type");
            }
        }
    }
}

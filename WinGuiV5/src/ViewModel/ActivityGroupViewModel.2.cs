/*
 * Turns one activity-group record into what a wall entry displays: a localized sentence, an
 * overlay icon, the group's dates, and a list of child entries built on request. Property setters
 * raise change notifications for themselves and for the computed properties that read them, so
 * bindings stay current. The text depends on the group's action, on Count, and on whether the
 * modifier's email matches the current user's email on Host. ResolveCommand passes this instance
 * to Host's resolve command. RefreshResolvedActivities then receives the resolved activities, asks
 * Host to build a view model for each, and fills InternalActivities once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Google.Protobuf.Collections;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using ActivityGroup = Garrimex.Asyncapi.Messages.ActivityGroup;
using SmartFormat;
using SmartFormat.Core;
using WinGuiV5.Controls;

namespace WinGuiV5.ViewModel
{
    public class ActivityGroupViewModel : ActivityBaseViewModel, IDisposable
    {
        #region members

        /// <summary>
        /// Backing field for ResolveCommand, assigned once in the constructor.
        /// </summary>
        private ICommand resolveCommand;
        public ICommand ResolveCommand
        {
            get { return resolveCommand; }
            set
            {
                // The equality check means assigning the same command again raises no
                // notification.
                if (Equals(resolveCommand, value)) return;

                resolveCommand = value;
                NotifyPropertyChanged("ResolveCommand");
            }
        }

        /// <summary>
        /// Despite its name, this field backs HideResolvedCommand.
        /// </summary>
        private ICommand mDoubleClickCommand;
        public ICommand HideResolvedCommand
        {
            get { return mDoubleClickCommand; }
            set
            {
                if (Equals(mDoubleClickCommand, value)) return;

                mDoubleClickCommand = value;
                NotifyPropertyChanged("HideResolvedCommand");
            }
        }

        /// <summary>
        /// The wall view model that owns this entry; it supplies the current user's email, the
        /// resolve command and the conversion of single activities into child view models.
        /// </summary>
        private ActivityWallViewModel host;
        internal ActivityWallViewModel Host
        {
            get { return host; }
            set
            {
                if (Equals(host, value)) return;

                // IsYou, ModifierUserName_GUI and ActivityDescription_GUI all read
                // Host.CurrentUserEmail, so they are re-raised whenever the host changes.
                host = value;
                NotifyPropertyChanged("IsYou");
                NotifyPropertyChanged("ModifierUserName_GUI");
                NotifyPropertyChanged("ActivityDescription_GUI");
                NotifyPropertyChanged("Host");
            }
        }

        /// <summary>
        /// Whether the child list is expanded; false until something expands it, and set back to
        /// false by HideResolvedCommand.
        /// </summary>
        private bool isNotHidden;
        public bool IsNotHidden
        {
            get { return isNotHidden; }
            set
            {
                if (isNotHidden == value) return;
                isNotHidden = value;
                // CollapsedNotResolving and IsInternalActivitiesVisible are derived from this
                // flag, so both are re-raised with it.
                NotifyPropertyChanged("CollapsedNotResolving");
                NotifyPropertyChanged("IsInternalActivitiesVisible");
                NotifyPropertyChanged("IsNotHidden");
            }
        }

        /// <summary>
        /// True only when the entry is neither expanded nor waiting for details; once
        /// ResolvingDetails becomes true it turns false, even though IsNotHidden is still false.
        /// </summary>
        public bool CollapsedNotResolving
        {
            get { return !ResolvingDetails && !IsNotHidden; }
        }

        /// <summary>
        /// Child entries shown under the group; null until RefreshResolvedActivities first runs.
        /// </summary>
        private ObservableCollection<ActivityBaseViewModel> internalActivities;
        public ObservableCollection<ActivityBaseViewModel> InternalActivities
        {
            get { return internalActivities; }
            set
            {
                if (Equals(internalActivities, value)) return;
                internalActivities = value;
                NotifyPropertyChanged("InternalActivities");
            }
        }

        /// <summary>
        /// Same value as IsNotHidden, exposed under a second name for bindings.
        /// </summary>
        public bool IsInternalActivitiesVisible
        {
            get { return IsNotHidden; }
        }

        /// <summary>
        /// Compares the two emails after ToLower, so "A@x" and "a@X" match; Host and both emails
        /// must be non-null, or this getter throws.
        /// </summary>
        public bool IsYou { get { return Host.CurrentUserEmail.ToLower().Equals(ModifierUserEmail.ToLower()); } }

        /// <summary>
        /// Shows the localized "you" text in place of the modifier's name when IsYou holds.
        /// </summary>
        public string ModifierUserName_GUI { get { return IsYou ? Resources.Misc_You : ModifierUserName; } }

        /// <summary>
        /// Number of items the description reports; a change re-raises ActivityDescription_GUI
        /// because that text embeds it.
        /// </summary>
        private int count;
        public int Count
        {
            get { return count; }
            set
            {
                if (count == value) return;
                count = value;
                NotifyPropertyChanged("ActivityDescription_GUI");
                NotifyPropertyChanged("Count");
            }
        }

        /// <summary>
        /// Set while details are being fetched; CollapsedNotResolving reads it.
        /// </summary>
        private bool resolvingDetails;
        public bool ResolvingDetails
        {
            get { return resolvingDetails; }
            set
            {
                if (resolvingDetails == value) return;
                resolvingDetails = value;

                NotifyPropertyChanged("CollapsedNotResolving");
                NotifyPropertyChanged("ResolvingDetails");
            }
        }

        /// <summary>
        /// Chooses the text in three stages: a single named file, then group wording for another
        /// user, then group wording for the current user. Each later stage runs only when the
        /// earlier ones return nothing.
        /// </summary>
        public string ActivityDescription_GUI
        {
            get
            {
                // The file-name wording applies only when Count is 1 and the first activity has a
                // non-empty ObjectPath. The null-conditional chain covers a null GroupData or
                // Activity, but First() still needs at least one activity.
                if (Count == 1)
                {
                    if (!string.IsNullOrEmpty(GroupData?.Activity?.First()?.ObjectPath))
                    {
                        var fileName = MyPath.GetFileName(GroupData.Activity.First().ObjectPath, false);
                        // If the action is not one of the file actions listed below, neither
                        // switch returns. Control then falls through to the group wording, so a
                        // Count of 1 with Invite yields the invited-members text with 1.
                        if (!IsYou)
                            switch (ActivityActionType)
                            {
                                // For another user, the resource takes the display name at index 0
                                // and the file name at index 1. The Metadata and Content variants
                                // of create, edit and delete share one resource.
                                case ActivityGroup.Types.Action.FileMetadataCreate:
                                case ActivityGroup.Types.Action.FileContentCreate:
                                    return Smart.Format(Resources.ActivityWall_File_Added, ModifierUserName_GUI, fileName);
                                case ActivityGroup.Types.Action.FileMetadataEdit:
                                case ActivityGroup.Types.Action.FileContentEdit:
                                    return Smart.Format(Resources.ActivityWall_File_Edited, ModifierUserName_GUI, fileName);
                                case ActivityGroup.Types.Action.FileMetadataDelete:
                                case ActivityGroup.Types.Action.FileContentDelete:
                                    return Smart.Format(Resources.ActivityWall_File_Deleted, ModifierUserName_GUI, fileName);
                                case ActivityGroup.Types.Action.FileRename:
                                    return Smart.Format(Resources.ActivityWall_File_Renamed, ModifierUserName_GUI, fileName);
                                case ActivityGroup.Types.Action.FileCopy:
                                    return Smart.Format(Resources.ActivityWall_File_Copied, ModifierUserName_GUI, fileName);
                                case ActivityGroup.Types.Action.FileMove:
                                    return Smart.Format(Resources.ActivityWall_File_Moved, ModifierUserName_GUI, fileName);
                                case ActivityGroup.Types.Action.FileRevertDelete:
                                    return Smart.Format(Resources.ActivityWall_File_Restored, ModifierUserName_GUI, fileName);
                                case ActivityGroup.Types.Action.FileSoftDelete:
                                    return Smart.Format(Resources.ActivityWall_File_MovedToTrash, ModifierUserName_GUI, fileName);
                            }
                        else
                            switch (ActivityActionType)
                            {
                                // The current-user resources take only the file name, at index 0.
                                case ActivityGroup.Types.Action.FileMetadataCreate:
                                case ActivityGroup.Types.Action.FileContentCreate:
                                    return Smart.Format(Resources.ActivityWall_File_Added_You, fileName);
                                case ActivityGroup.Types.Action.FileMetadataEdit:
                                case ActivityGroup.Types.Action.FileContentEdit:
                                    return Smart.Format(Resources.ActivityWall_File_Edited_You, fileName);
                                case ActivityGroup.Types.Action.FileMetadataDelete:
                                case ActivityGroup.Types.Action.FileContentDelete:
                                    return Smart.Format(Resources.ActivityWall_File_Deleted_You, fileName);
                                case ActivityGroup.Types.Action.FileRename:
                                    return Smart.Format(Resources.ActivityWall_File_Renamed_You, fileName);
                                case ActivityGroup.Types.Action.FileCopy:
                                    return Smart.Format(Resources.ActivityWall_File_Copied_You, fileName);
                                case ActivityGroup.Types.Action.FileMove:
                                    return Smart.Format(Resources.ActivityWall_File_Moved_You, fileName);
                                case ActivityGroup.Types.Action.FileRevertDelete:
                                    return Smart.Format(Resources.ActivityWall_File_Restored_You, fileName);
                                case ActivityGroup.Types.Action.FileSoftDelete:
                                    return Smart.Format(Resources.ActivityWall_File_MovedToTrash_You, fileName);
                            }
                    }
                }

                // Group wording for another user's actions.
                if (!IsYou)
                {
                    switch (ActivityActionType)
                    {
                        case ActivityGroup.Types.Action.FileMetadataCreate:
                        case ActivityGroup.Types.Action.FileContentCreate:
                            // The name is argument 0 and Count is argument 1, so parameter index 1
                            // is the one the string extension wraps.
                            return Smart.Format(Resources.ActivityWall_Group_Files_Added.SurroundIndexedParameterWithZenlavoBlue(1, true), ModifierUserName_GUI, Count);
                        case ActivityGroup.Types.Action.FileMetadataEdit:
                        case ActivityGroup.Types.Action.FileContentEdit:
                            return Smart.Format(Resources.ActivityWall_Group_Files_Edited.SurroundIndexedParameterWithZenlavoBlue(1, true), ModifierUserName_GUI, Count);
                        case ActivityGroup.Types.Action.FileMetadataDelete:
                        case ActivityGroup.Types.Action.FileContentDelete:
                            return Smart.Format(Resources.ActivityWall_Group_Files_Deleted.SurroundIndexedParameterWithZenlavoBlue(1, true), ModifierUserName_GUI, Count);
                        case ActivityGroup.Types.Action.FileRename:
                            return Smart.Format(Resources.ActivityWall_Group_Files_Renamed.SurroundIndexedParameterWithZenlavoBlue(1, true), ModifierUserName_GUI, Count);
                        case ActivityGroup.Types.Action.FileCopy:
                            return Smart.Format(Resources.ActivityWall_Group_Files_Copied.SurroundIndexedParameterWithZenlavoBlue(1, true), ModifierUserName_GUI, Count);
                        case ActivityGroup.Types.Action.FileMove:
                            return Smart.Format(Resources.ActivityWall_Group_Files_Moved.SurroundIndexedParameterWithZenlavoBlue(1, true), ModifierUserName_GUI, Count);
                        case ActivityGroup.Types.Action.FileRevertDelete:
                            return Smart.Format(Resources.ActivityWall_Group_Files_RestoredFromTrash.SurroundIndexedParameterWithZenlavoBlue(1, true), ModifierUserName_GUI, Count);
                        case ActivityGroup.Types.Action.FileSoftDelete:
                            return Smart.Format(Resources.ActivityWall_Group_Files_MovedToTrash.SurroundIndexedParameterWithZenlavoBlue(1, true), ModifierUserName_GUI, Count);
                        case ActivityGroup.Types.Action.Invite:
                            return Smart.Format(Resources.ActivityWall_Group_Members_Invited.SurroundIndexedParameterWithZenlavoBlue(1, true), ModifierUserName_GUI, Count);
                        case ActivityGroup.Types.Action.Join:
                            // These membership texts pass only Count, so the wrapped parameter
                            // index drops to 0.
                            return Smart.Format(Resources.ActivityWall_Group_Members_Joined.SurroundIndexedParameterWithZenlavoBlue(0, true), Count);
                        case ActivityGroup.Types.Action.DeclineInvitation:
                            return Smart.Format(Resources.ActivityWall_Group_Members_Declined.SurroundIndexedParameterWithZenlavoBlue(0, true), Count);
                        case ActivityGroup.Types.Action.Leave:
                            return Smart.Format(Resources.ActivityWall_Group_Members_Left.SurroundIndexedParameterWithZenlavoBlue(0, true), Count);
                        case ActivityGroup.Types.Action.RemoveMember:
                            return Smart.Format(Resources.ActivityWall_Group_Members_Removed.SurroundIndexedParameterWithZenlavoBlue(1, true), ModifierUserName_GUI, Count);
                        case ActivityGroup.Types.Action.PermissionChanged:
                            return Smart.Format(Resources.ActivityWall_Group_Members_PermissionChanged.SurroundIndexedParameterWithZenlavoBlue(0, true), Count);
                        // Link and invitation-link texts are formatted without the wrapping
                        // extension, and each Sync action shares the wording of its plain action.
                        case ActivityGroup.Types.Action.CreateLink:
                        case ActivityGroup.Types.Action.CreateLinkSync:
                            return Smart.Format(Resources.ActivityWall_Group_Links_Created, ModifierUserName_GUI, Count);
                        case ActivityGroup.Types.Action.DownloadLink:
                        case ActivityGroup.Types.Action.DownloadLinkSync:
                            return Smart.Format(Resources.ActivityWall_Group_Links_Downloaded, ModifierUserName_GUI, Count);
                        case ActivityGroup.Types.Action.ExtendLink:
                        case ActivityGroup.Types.Action.ExtendLinkSync:
                            return Smart.Format(Resources.ActivityWall_Group_Links_Extended, ModifierUserName_GUI, Count);
                        case ActivityGroup.Types.Action.RevokeLink:
                        case ActivityGroup.Types.Action.RevokeLinkSync:
                        // SetFileLinkProcessed is worded the same as a revoked link.
                        case ActivityGroup.Types.Action.SetFileLinkProcessed:
                            return Smart.Format(Resources.ActivityWall_Group_Links_Revoked, ModifierUserName_GUI, Count);
                        case ActivityGroup.Types.Action.CreateInvitationLink:
                            return Smart.Format(Resources.ActivityWall_Group_InvitationLinks_Created, ModifierUserName_GUI, Count);
                        case ActivityGroup.Types.Action.AcceptInvitationLink:
                            // The accepted-invitation-link text takes only Count, with no name.
                            return Smart.Format(Resources.ActivityWall_Group_InvitationLinks_Accepted, Count);
                        case ActivityGroup.Types.Action.EditInvitationLink:
                            return Smart.Format(Resources.ActivityWall_Group_InvitationLinks_Modified, ModifierUserName_GUI, Count);
                        case ActivityGroup.Types.Action.RevokeInvitationLink:
                            return Smart.Format(Resources.ActivityWall_Group_InvitationLinks_Revoked, ModifierUserName_GUI, Count);
                        // An action without wording yields an empty string rather than an
                        // exception.
                        default:
                            return "";
                    }
                }

                //is you:
                switch (ActivityActionType)
                {
                    // In the current-user branch every text takes Count as its only argument, at
                    // index 0.
                    case ActivityGroup.Types.Action.FileMetadataCreate:
                    case ActivityGroup.Types.Action.FileContentCreate:
                        return Smart.Format(Resources.ActivityWall_Group_Files_Added_You.SurroundIndexedParameterWithZenlavoBlue(0, true), Count);
                    case ActivityGroup.Types.Action.FileMetadataEdit:
                    case ActivityGroup.Types.Action.FileContentEdit:
                        return Smart.Format(Resources.ActivityWall_Group_Files_Edited_You.SurroundIndexedParameterWithZenlavoBlue(0, true), Count);
                    case ActivityGroup.Types.Action.FileMetadataDelete:
                    case ActivityGroup.Types.Action.FileContentDelete:
                        return Smart.Format(Resources.ActivityWall_Group_Files_Deleted_You.SurroundIndexedParameterWithZenlavoBlue(0, true), Count);
                    case ActivityGroup.Types.Action.FileRename:
                        return Smart.Format(Resources.ActivityWall_Group_Files_Renamed_You.SurroundIndexedParameterWithZenlavoBlue(0, true), Count);
                    case ActivityGroup.Types.Action.FileCopy:
                        return Smart.Format(Resources.ActivityWall_Group_Files_Copied_You.SurroundIndexedParameterWithZenlavoBlue(0, true), Count);
                    case ActivityGroup.Types.Action.FileMove:
                        return Smart.Format(Resources.ActivityWall_Group_Files_Moved_You.SurroundIndexedParameterWithZenlavoBlue(0, true), Count);
                    case ActivityGroup.Types.Action.FileSoftDelete:
                        return Smart.Format(Resources.ActivityWall_Group_Files_MovedToTrash_You.SurroundIndexedParameterWithZenlavoBlue(0, true), Count);
                    case ActivityGroup.Types.Action.FileRevertDelete:
                        return Smart.Format(Resources.ActivityWall_Group_Files_RestoredFromTrash_You.SurroundIndexedParameterWithZenlavoBlue(0, true), Count);
                    case ActivityGroup.Types.Action.Invite:
                        return Smart.Format(Resources.ActivityWall_Group_Members_Invited_You.SurroundIndexedParameterWithZenlavoBlue(0, true), Count);
                    case ActivityGroup.Types.Action.Join:
                        // Joined, declined, left, permission-changed and accepted-invitation-link
                        // reuse the same resources as the other-user branch, because those texts
                        // carry no name.
                        return Smart.Format(Resources.ActivityWall_Group_Members_Joined.SurroundIndexedParameterWithZenlavoBlue(0, true), Count);
                    case ActivityGroup.Types.Action.DeclineInvitation:
                        return Smart.Format(Resources.ActivityWall_Group_Members_Declined.SurroundIndexedParameterWithZenlavoBlue(0, true), Count);
                    case ActivityGroup.Types.Action.Leave:
                        return Smart.Format(Resources.ActivityWall_Group_Members_Left.SurroundIndexedParameterWithZenlavoBlue(0, true), Count);
                    case ActivityGroup.Types.Action.RemoveMember:
                        return Smart.Format(Resources.ActivityWall_Group_Members_Removed_You.SurroundIndexedParameterWithZenlavoBlue(0, true), Count);
                    case ActivityGroup.Types.Action.PermissionChanged:
                        return Smart.Format(Resources.ActivityWall_Group_Members_PermissionChanged.SurroundIndexedParameterWithZenlavoBlue(0, true), Count);
                    case ActivityGroup.Types.Action.CreateLink:
                    case ActivityGroup.Types.Action.CreateLinkSync:
                        return Smart.Format(Resources.ActivityWall_Group_Links_Created_You, Count);
                    case ActivityGroup.Types.Action.DownloadLink:
                    case ActivityGroup.Types.Action.DownloadLinkSync:
                        return Smart.Format(Resources.ActivityWall_Group_Links_Downloaded_You, Count);
                    case ActivityGroup.Types.Action.ExtendLink:
                    case ActivityGroup.Types.Action.ExtendLinkSync:
                        return Smart.Format(Resources.ActivityWall_Group_Links_Extended_You, Count);
                    case ActivityGroup.Types.Action.RevokeLink:
                    case ActivityGroup.Types.Action.RevokeLinkSync:
                    case ActivityGroup.Types.Action.SetFileLinkProcessed:
                        // Revoke actions and SetFileLinkProcessed use the "removed" resource here,
                        // while the other-user branch uses the "revoked" one.
                        return Smart.Format(Resources.ActivityWall_Group_Links_Removed_You, Count);
                    case ActivityGroup.Types.Action.CreateInvitationLink:
                        return Smart.Format(Resources.ActivityWall_Group_InvitationLinks_Created_You, Count);
                    case ActivityGroup.Types.Action.AcceptInvitationLink:
                        return Smart.Format(Resources.ActivityWall_Group_InvitationLinks_Accepted, Count);
                    case ActivityGroup.Types.Action.EditInvitationLink:
                        return Smart.Format(Resources.ActivityWall_Group_InvitationLinks_Modified_You, Count);
                    case ActivityGroup.Types.Action.RevokeInvitationLink:
                        return Smart.Format(Resources.ActivityWall_Group_InvitationLinks_Revoked_You, Count);
                    default:
                        // Unmapped actions again give an empty string.
                        return "";
                }
            }
        }

        /// <summary>
        /// EndDate and Timestamp both return the group's EndDate passed through ToDateTime.
        /// </summary>
        public DateTime EndDate { get { return GroupData.EndDate.ToDateTime(); } }
        public DateTime Timestamp { get { return GroupData.EndDate.ToDateTime(); } }

        /// <summary>
        /// How many of the group's activities are not resolved; computed in the constructor and
        /// used to add a placeholder child.
        /// </summary>
        private int unresolvedCount;
        public int UnresolvedCount
        {
            get { return unresolvedCount; }
            set
            {
                if (unresolvedCount == value) return;
                unresolvedCount = value;
                NotifyPropertyChanged("UnresolvedCount");
            }
        }

        #endregion

        #region constructors

        /// <summary>
        /// Swaps in a new record and id but raises only GroupData. Count and UnresolvedCount keep
        /// their current values, and no notification is raised for the computed texts, the icon or
        /// the dates.
        /// </summary>
        public override void UpdateGroup(ProtoWrapper<ActivityGroup> @group)
        {
            GroupData = @group.Proto;
            GroupId = @group.Id;
            NotifyPropertyChanged(() => GroupData);
        }

        /// <summary>
        /// Reads GroupData.Action directly, not ActivityActionType. Membership actions such as
        /// Invite, Join or Leave fall to None, and copy, link download and invitation-link
        /// acceptance all show the Added icon.
        /// </summary>
        public ActivityWallIconTypes FileOverlay
        {
            get
            {
                switch (GroupData.Action)
                {
                    case ActivityGroup.Types.Action.FileContentDelete:
                    case ActivityGroup.Types.Action.RevokeLink:
                    case ActivityGroup.Types.Action.SetFileLinkProcessed:
                    case ActivityGroup.Types.Action.RevokeInvitationLink:
                    case ActivityGroup.Types.Action.RevokeLinkSync:
                    case ActivityGroup.Types.Action.FileMetadataDelete:
                        return ActivityWallIconTypes.Deleted;
                    case ActivityGroup.Types.Action.FileContentEdit:
                    case ActivityGroup.Types.Action.ExtendLink:
                    case ActivityGroup.Types.Action.EditInvitationLink:
                    case ActivityGroup.Types.Action.ExtendLinkSync:
                    case ActivityGroup.Types.Action.FileMetadataEdit:
                        return ActivityWallIconTypes.Edited;
                    case ActivityGroup.Types.Action.FileMove:
                        return ActivityWallIconTypes.Moved;
                    case ActivityGroup.Types.Action.FileRevertDelete:
                        return ActivityWallIconTypes.MovedFromTrash;
                    case ActivityGroup.Types.Action.FileSoftDelete:
                        return ActivityWallIconTypes.MovedToTrash;
                    case ActivityGroup.Types.Action.FileRename:
                        return ActivityWallIconTypes.Renamed;
                    case ActivityGroup.Types.Action.FileContentCreate:
                    case ActivityGroup.Types.Action.FileCopy:
                    case ActivityGroup.Types.Action.CreateLink:
                    case ActivityGroup.Types.Action.DownloadLink:
                    case ActivityGroup.Types.Action.CreateInvitationLink:
                    case ActivityGroup.Types.Action.AcceptInvitationLink:
                    case ActivityGroup.Types.Action.CreateLinkSync:
                    case ActivityGroup.Types.Action.DownloadLinkSync:
                    case ActivityGroup.Types.Action.FileMetadataCreate:
                        return ActivityWallIconTypes.Added;
                    default:
                        return ActivityWallIconTypes.None;
                }
            }
        }

        /// <summary>
        /// UnresolvedCount is computed from the incoming group before Host is assigned. Setting
        /// IsNotHidden and ResolvingDetails to false matches their defaults, so the equality guards
        /// raise nothing.
        /// </summary>
        internal ActivityGroupViewModel(ActivityWallViewModel host, ActivityGroup group, Id groupId) : base(group, groupId)
        {
            UnresolvedCount = group.Activity.Count(x => !x.IsResolved());
            Host = host;
            IsNotHidden = false;
            ResolvingDetails = false;
            // The command does nothing when the base class's CanBeExpanded is false; otherwise it
            // hands this entry to the host's resolve command.
            ResolveCommand = new DelegateCommand(obj =>
            {
                if (!CanBeExpanded) return;
                Host.ResolveCommand.Execute(this);
            });
            // Collapsing only clears IsNotHidden, so InternalActivities keeps its children for the
            // next expansion.
            HideResolvedCommand = new DelegateCommand(obj =>
            {
                if (!CanBeExpanded) return;
                IsNotHidden = false;
            });
        }
        #endregion

        /// <summary>
        /// Builds the child list from resolved activities, at most once per instance. The guard
        /// below makes later calls return early while the collection holds items.
        /// </summary>
        internal void RefreshResolvedActivities(ActivityGroup.Types.Activity[] resolvedActivities)
        {
            // Creates the collection on first use so the count check below has something to test.
            if (InternalActivities == null) InternalActivities = new ObservableCollection<ActivityBaseViewModel>();
            // A populated list is left unchanged: new resolved activities are ignored rather than
            // appended or merged.
            if (InternalActivities.Count != 0) return;

            List<ActivityBaseViewModel> items = new List<ActivityBaseViewModel>();

            foreach (ActivityGroup.Types.Activity item in resolvedActivities)
                if (GroupData.Action.IsInvitationLinkActivity() && GroupData.Activity.Count > 0 &&
                    GroupData.Activity[0].InvitationLinkInvitedUser.Count > 0 ||
                    (!GroupData.Action.IsFileActivity() && !GroupData.Action.IsLinkActivity()) ||
                    !string.IsNullOrEmpty(item.ObjectPath))
                {
                    // Host builds the child view model; the IsResolvedItem flag marks it as a
                    // child rather than a wall-level entry.
                    var toAdd = Host.ConvertInterfaceActivityToViewModel(GroupData, GroupId, item);
                    toAdd.IsResolvedItem = true;
                    items.Add(toAdd);
                }

            // Adds one placeholder for all unresolved activities, with a multiple-file type when
            // more than one is unresolved and an unsupported type when exactly one is.
            if (UnresolvedCount > 0)
            {
                int count = UnresolvedCount;
                items.Add(new UnresolvedActivityViewModel(count, GroupData, GroupId, Host) { IsResolvedItem = true, FileType = (count > 1 ? KnownFileTypes.multipleFile : KnownFileTypes.unsupported) });
            }

            // Reversing after the placeholder is appended puts it first and the resolved items in
            // reverse input order. Resolved [a, b] with 3 unresolved becomes [placeholder, b, a].
            items.Reverse();
            InternalActivities.AddRange(items);
        }

        #region IDisposable

        public void Dispose()
        {
        }

        #endregion
    }

}

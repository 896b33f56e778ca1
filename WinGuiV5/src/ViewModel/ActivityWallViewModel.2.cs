/*
 * Defines the activity wall's filter choices, each paired through a Description attribute with a
 * key string, the icon kinds an activity row can show, and the interface an activity wall view
 * model implements. ConvertInterfaceActivityToViewModel turns an ActivityGroup, or one activity
 * inside it, into an ActivityBaseViewModel, while the ICommand properties hold the actions a row
 * can trigger. The enums carry no logic; their meaning lies in member order and in the Description
 * keys that the surrounding code reads.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WrapTresors;
using WinGuiV5.Commands;
using WinGuiV5.Model;
using WinGuiV5.ViewModel.ContactsView;
using WinGuiV5.ViewModel.ContactsView.Subviews;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// The first five members (values 0 to 4) are the all-of-a-category filters and the rest name
    /// single activity kinds; AllActivities is pinned to 0 so it is the default, and every later
    /// value follows from declaration order, so reordering changes the numbers.
    /// </summary>
    internal enum FilterByActivity
    {
        [Description("ActivityWall_Enum_AllActivity")]
        AllActivities = 0,

        [Description("ActivityWall_Enum_AllFileActivity")]
        AllFileActivities,

        [Description("ActivityWall_Enum_AllLinkActivity")]
        AllLinkActivities,

        [Description("ActivityWall_Enum_AllMemberActivity")]
        AllMemberActivities,

        [Description("ActivityWall_Enum_AllFileRequestActivity")]
        AllFileRequestActivities,

        [Description("ActivityWall_Enum_FilesAdded")]
        FileAdded,

        [Description("ActivityWall_Enum_FilesEdited")]
        FileEdited,

        [Description("ActivityWall_Enum_FilesDeletedPermanently")]
        FileDeleted,

        [Description("ActivityWall_Enum_FilesAccepted")]
        FileAccepted,

        [Description("ActivityWall_Enum_FilesDeleted")]
        FileMovedToTrash,

        [Description("ActivityWall_Enum_FilesRestored")]
        FileRestoredFromTrash,

        [Description("ActivityWall_Enum_LinksCreated")]
        LinkCreated,

        [Description("ActivityWall_Enum_LinksModified")]
        LinkModified,

        [Description("ActivityWall_Enum_LinksRevoked")]
        LinkRevoked,

        [Description("ActivityWall_Enum_MembersJoined")]
        MemberJoined,

        [Description("ActivityWall_Enum_MembersRoleChanged")]
        MemberRoleChanged,
        [Description("ActivityWall_Enum_MembersLeft")]
        MemberLeft,

        [Description("ActivityWall_Enum_MembersEmailChange")]
        MemberEmailChange,

        [Description("ActivityWall_Enum_FileRequestCreated")]
        FileRequestCreated,

        [Description("ActivityWall_Enum_FileRequestModified")]
        FileRequestModified,

        [Description("ActivityWall_Enum_FileRequestRevoked")]
        FileRequestRevoked
    }

    /// <summary>
    /// None is explicitly 0, the value of an unset icon; the other members number on from 1 in
    /// declaration order, ending with WritableLink at 9.
    /// </summary>
    public enum ActivityWallIconTypes
    {
        None = 0,
        Edited,
        Deleted,
        Added,
        Moved,
        Renamed,
        MovedFromTrash,
        MovedToTrash,
        FileRequest,
        WritableLink
    }

    /// <summary>
    /// Contract through which activity rows reach their owning view model: the current user's
    /// email, the row commands and the conversion from API activity data.
    /// </summary>
    internal interface IActivityWallViewModel
    {
        string CurrentUserEmail { get; set; }
        /// <summary>
        /// The command properties have setters, so an implementer may assign or replace them after
        /// construction.
        /// </summary>
        ICommand ResolveCommand { get; set; }
        ICommand OpenLocationCommand { get; set; }
        ICommand DownloadFileCommand { get; set; }
        ICommand OpenInExplorerCommand { get; set; }
        ICommand OpenWithDriveCommand { get; set; }

        /// <summary>
        /// Converts from interface object to view model.
        /// </summary>
        /// <param name="grup">activity group</param>
        /// <param name="activity">inner activity inside the activity group</param>
        /// <param name="isGroupMemberItem">if not set, it returns the main activity, if set, it returns an activity with SubText set to the names of members</param>
        ActivityBaseViewModel ConvertInterfaceActivityToViewModel(ActivityGroup grup, Id groupId, ActivityGroup.Types.Activity activity = null, bool isGroupMemberItem = false);
    }
}

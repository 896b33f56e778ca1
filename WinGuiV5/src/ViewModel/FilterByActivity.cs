/*
 * Activity filter choices, each with a Description string that reflection over
 * DescriptionAttribute can read. The Description strings differ from the member names, so renaming
 * a member leaves its Description unchanged. Numeric values follow declaration order: the five
 * All* groups come first (0 to 4), then the single events from FileAdded (5) to FileRequestRevoked
 * (20).
 */
using System.ComponentModel;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Encapsulates the filtering categories.
    /// Only one can be applied at a time.
    /// </summary>
    internal enum FilterByActivity
    {
        /// <summary>
        /// The first five members each cover a whole category; the members from FileAdded onward
        /// each name one event kind.
        /// </summary>
        [Description("ActivityWall_Enum_AllActivity")]
        AllActivities,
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
        /// <summary>
        /// FileDeleted carries the "DeletedPermanently" key, while FileMovedToTrash below carries
        /// the plain "FilesDeleted" key, so the two must stay paired this way.
        /// </summary>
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
}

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
        /// Each Description is a resource key for the displayed label, not the text itself. Members
        /// hold implicit values starting at 0, so AllActivities is the default filter; inserting a
        /// member shifts every later value, and renaming a key needs a matching resource entry.
        /// </summary>
        [Description("ActivityWall_Enum_AllActivity")]
        AllActivities,
        [Description("ActivityWall_Enum_AllFileActivity")]
        AllFileActivities,
        [Description("ActivityWall_Enum_AllMemberActivity")]
        AllMemberActivities,
        [Description("ActivityWall_Enum_FilesAdded")]
        FileAdded,
        [Description("ActivityWall_Enum_FilesEdited")]
        FileEdited,
        [Description("ActivityWall_Enum_FilesDeletedPermanently")]
        FileDeleted,
        [Description("ActivityWall_Enum_FilesDeleted")]
        FileMovedToTrash,
        [Description("ActivityWall_Enum_FilesRestored")]
        FileRestoredFromTrash,
        [Description("ActivityWall_Enum_MembersJoined")]
        MemberJoined,
        [Description("ActivityWall_Enum_MembersRoleChanged")]
        MemberRoleChanged,
        [Description("ActivityWall_Enum_MembersLeft")]
        MemberLeft
    }
}

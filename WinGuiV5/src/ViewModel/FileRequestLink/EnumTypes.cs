/*
 * Enumerates the open and closed headers, table columns and states for file request links and
 * their pending files, plus the two stages of modifying a link.
 */
using System.ComponentModel;

namespace WinGuiV5.ViewModel.FileRequestLink
{
    public enum FileRequestGroupTypes
    {
        [Description("FRL_OpenHeader")]
        OpenLink,

        [Description("FRL_ClosedHeader")]
        ClosedLink
    }

    public enum FileRequestLinkPendingFilesColumns
    {
        FileName,
        Uploader,
        UploadDate,
        Size
    }

    public enum FileRequestLinksColumns
    {
        /// <summary>
        /// Column descriptions are snake_case names such as pending_file_count, unlike the header
        /// keys above.
        /// </summary>
        [Description("name")]
        Title,

        [Description("pending_file_count")]
        PendingFilesCount,

        [Description("last_upload")]
        LastUpload,

        [Description("expiration")]
        Expiration,

        [Description("destination")]
        Destination,

        [Description("creator")]
        Creator
    }

    public enum FileRequestLinkPendingFilesState
    {
        PendingFiles,
        InProgress,
        AcceptSuccess,
        Error,
        BrokenDestination
    }

    public enum ModifyFileRequestLinkState
    {
        SettingUp,
        PickingDestination
    }
}

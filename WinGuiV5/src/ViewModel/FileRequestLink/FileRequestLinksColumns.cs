/*
 * Names the columns of the file request link list.
 */
using System.ComponentModel;

namespace WinGuiV5.ViewModel.FileRequestLink
{
    public enum FileRequestLinksColumns
    {
        /// <summary>
        /// Each Description holds a lowercase key that differs from the member name, so Title maps
        /// to "name". Renaming a member keeps its key, but editing a key changes what it maps to.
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
}

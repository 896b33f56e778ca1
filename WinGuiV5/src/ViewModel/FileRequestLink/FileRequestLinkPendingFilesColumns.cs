/*
 * Names the columns of a file request link's pending files list.
 */
namespace WinGuiV5.ViewModel.FileRequestLink
{
    public enum FileRequestLinkPendingFilesColumns
    {
        FileName,
        Uploader,
        UploadDate,
        Size
    }
}

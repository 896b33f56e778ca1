/*
 * Names the states of the pending files view, including error and broken destination outcomes.
 */
namespace WinGuiV5.ViewModel.FileRequestLink
{
    public enum FileRequestLinkPendingFilesState
    {
        PendingFiles,
        InProgress,
        AcceptSuccess,
        Error,
        BrokenDestination
    }
}

/*
 * Adds the counters of one sync-statistics message into upload, download, move and delete totals,
 * each cast to int; TotalCount adds the four totals together.
 */
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Utilities.AsyncApiExtensions
{
    public static class SyncStatsExtensions
    {
        public static int UpCount(this TresorState.Types.SyncStats ss)
        {
            return (int)(ss.UploadedNewFiles + ss.UploadedChangedFiles);
        }

        public static int DownCount(this TresorState.Types.SyncStats ss)
        {
            // Conflict downloads count toward the download total along with new and changed files.
            return (int)(ss.DownloadedChangedFiles + ss.DownloadedConflictFiles + ss.DownloadedNewFiles);
        }

        public static int MoveCount(this TresorState.Types.SyncStats ss)
        {
            return (int)ss.MovedFilesInCloud;
        }

        public static int DelCount(this TresorState.Types.SyncStats ss)
        {
            // Deletions in the cloud and deletions done locally are counted together, so 2 cloud
            // and 3 local deletions give 5.
            return (int)(ss.DeletedFilesFromCloud + ss.DeletedFilesLocally);
        }

        public static int TotalCount(this TresorState.Types.SyncStats ss)
        {
            return ss.UpCount() + ss.DownCount() + ss.MoveCount() + ss.DelCount();
        }
    }
}

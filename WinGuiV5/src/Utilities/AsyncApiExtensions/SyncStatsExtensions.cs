/*
 * Sums the per-kind counters of a tresor's sync statistics into upload, download, move and delete
 * totals, each cast to int. TotalCount adds those four sums, so each counter is counted once: new
 * and changed uploads, new, changed and conflict downloads, cloud moves, and deletions both
 * locally and in the cloud.
 */
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Utilities.AsyncApiExtensions
{
    public static class SyncStatsExtensions
    {
        public static int UpCount(this TresorState.Types.SyncStats ss)
        {
            return (int)(ss.UploadedNewFiles +
                  ss.UploadedChangedFiles);
        }

        public static int DownCount(this TresorState.Types.SyncStats ss)
        {
            return (int)(ss.DownloadedChangedFiles +
                  ss.DownloadedConflictFiles +
                  ss.DownloadedNewFiles);
        }

        public static int MoveCount(this TresorState.Types.SyncStats ss)
        {
            return (int)ss.MovedFilesInCloud;
        }

        public static int DelCount(this TresorState.Types.SyncStats ss)
        {
            return (int)(ss.DeletedFilesFromCloud +
                  ss.DeletedFilesLocally);
        }

        public static int TotalCount(this TresorState.Types.SyncStats ss)
        {
            return ss.UpCount() +
                   ss.DownCount() +
                   ss.MoveCount() +
                   ss.DelCount();
        }
    }
}

/*
 * Reads a drive library status: whether an update is needed, and whether the kernel version's
 * build part reaches a fixed threshold.
 */
using System;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Utilities.AsyncApiExtensions
{
    public static class DriveLibraryStatusExtensions
    {
        private const int VERSION_CBFS_SYMLINK_FIX = 7818;

        public static bool IsUpdateNeeded(this DriveLibraryStatus status) =>
            status.Status == DriveLibraryStatus.Types.LibraryStatus.ErrorNotValid ||
                status.Status == DriveLibraryStatus.Types.LibraryStatus.ErrorOutdated;

        public static bool IsCbfsSymlinkFixed(this DriveLibraryStatus @this)
        {
            try
            {
                // Takes the third dot-separated part, so "2.0.7818.0" gives 7818 and true; fewer
                // than three parts or a non-numeric part throws, and the catch returns false.
                return int.Parse(@this.KernelVersion.Split('.')[2]) >= VERSION_CBFS_SYMLINK_FIX;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

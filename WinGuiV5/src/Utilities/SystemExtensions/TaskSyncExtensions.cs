using System.Threading.Tasks;

namespace WinGuiV5.Utilities
{
    public static class TaskSyncExtensions
    {
        /// <summary>
        /// Blocks until the task ends and returns its result; a fault rethrows its first exception.
        /// </summary>
        public static T AsSync<T>(this Task<T> task) => task.GetAwaiter().GetResult();

        public static void AsSync(this Task task) => task.GetAwaiter().GetResult();
    }
}

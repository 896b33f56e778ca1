/*
 * Turns a null task into a completed one, with default(T) as its result, so callers can await it
 * without a null check.
 */
using System.Threading.Tasks;

namespace WinGuiV5.Utilities
{
    public static class TaskExtensions
    {
        public static readonly Task CompletedTask = Task.FromResult<object>(null);
        public static Task<T> NullSafe<T>(this Task<T> task)
        {
            return task ?? Task.FromResult(default(T));
        }
        public static Task NullSafe(this Task task)
        {
            return task ?? CompletedTask;
        }
    }
}

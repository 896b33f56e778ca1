/*
 * Starts a process and awaits its exit code through the Exited event, completing a task from the
 * event handler.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace WinGuiV5.Utilities.SystemExtensions
{
    public static class ProcessExtensions
    {
        public static async Task<int> RunAsync(this Process process)
        {
            process.EnableRaisingEvents = true;
            var tcs = new TaskCompletionSource<int>();
            EventHandler onExited = (sender, args) =>
            {
                // The exit code is read before the handler disposes the process, so callers must
                // not touch the process after the await.
                tcs.SetResult(process.ExitCode);
                process.Dispose();
            };
            // The handler is attached before Start so that a fast exit is not missed.
            process.Exited += onExited;

            process.Start();
            int exitCode = await tcs.Task;
            process.Exited -= onExited;
            return exitCode;
        }
    }
}

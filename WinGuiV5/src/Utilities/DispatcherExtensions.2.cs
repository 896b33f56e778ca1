/*
 * Moves work onto the application's UI dispatcher, an STA task scheduler or the thread pool. The
 * prioritized RunOnGui and RunOnGuiAsync overloads default to ApplicationIdle and catch and log
 * any exception. Their value-returning forms return default on failure or when there is no
 * dispatcher. Background work goes through TaskUtilities.FireAndForgetQuietAsync, so its
 * exceptions are logged instead of lost.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Threading;

using WinGuiV5.Model;

namespace WinGuiV5.Utilities
{
    public static class DispatcherExtensions
    {
        /// <summary>
        /// Blocks the caller until the action has run on the UI thread; if Dispatcher is null,
        /// nothing runs.
        /// </summary>
        public static void RunOnGui(Action guiTask, DispatcherPriority prio = DispatcherPriority.ApplicationIdle)
        {
            try
            {
                App.Current.Dispatcher?.Invoke(guiTask, prio);
            }
            catch (Exception ex)
            {
                App.Current?.Logger?.LogErrorAsync("An awaitable dispatcher operation failed!", ex);
            }
        }

                public static async Task RunOnGuiAsync(Action guiTask, DispatcherPriority prio = DispatcherPriority.ApplicationIdle)
        {
            try
            {
                var result = App.Current.Dispatcher?.InvokeAsync(guiTask, prio);
                if (result != null)
                    await result;
            }
            catch (Exception ex)
            {
                App.Current?.Logger?.LogErrorAsync("An awaitable dispatcher operation failed!", ex);
            }
        }

                public static async Task<T> RunOnGuiAsync<T>(Func<T> guiTask, DispatcherPriority prio = DispatcherPriority.ApplicationIdle)
        {
            try
            {
                var result = App.Current.Dispatcher?.InvokeAsync(guiTask, prio);
                return result != null ? await result : default;
            }
            catch (Exception ex)
            {
                App.Current?.Logger?.LogErrorAsync("An awaitable dispatcher operation failed!", ex);
                return default;
            }
        }

        #region Dispatcher invokes

        /// <summary>
        /// Unlike the prioritized overloads, these extension forms pass no priority and catch
        /// nothing, so an exception from the action reaches the caller.
        /// </summary>
        public static void RunOnGui(this Action action) =>
            App.Current?.Dispatcher?.Invoke(action);

        public static T RunOnGui<T>(this Func<T> action)
        {
            var dispatcher = App.Current?.Dispatcher;
            return dispatcher != null ? dispatcher.Invoke(action) : default;
        }

        public static async Task<T> RunOnGuiAsync<T>(
            Func<Task<T>> guiTask, DispatcherPriority prio = DispatcherPriority.ApplicationIdle)
        {
            try
            {
                var result = App.Current.Dispatcher?.InvokeAsync(guiTask, prio);
                // The first await yields the Task<T> that the delegate returned once it ran on the
                // UI thread; the second await waits on that task for the value.
                return result != null ? await await result : default;
            }
            catch (Exception ex)
            {
                App.Current?.Logger?.LogErrorAsync("An awaitable dispatcher operation failed!", ex);
                return default;
            }
        }

        #endregion

        public static void RunOnSta(this Action action)
        {
            if (App.Current.StaTaskScheduler?.TaskScheduler == null)
            {
                App.Current.Logger.LogErrorAsync("Failed to run task on STA thread");
                return;
            }

            // The task is created unstarted so that it can be started on the STA scheduler instead
            // of the default one.
            new Task(action).Start(App.Current.StaTaskScheduler.TaskScheduler);
        }

        public static void RunOnBg(Action action)
        {
            TaskUtilities.FireAndForgetQuietAsync(Task.Run(action), "DispatcherExtension.RunOnBg exception");
        }
        public static void RunOnBg(Func<Task> action)
        {
            TaskUtilities.FireAndForgetQuietAsync(Task.Run(action), "DispatcherExtension.RunOnBg exception");
        }

    }
}

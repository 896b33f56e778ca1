/*
 * Runs delegates on the WPF application's dispatcher thread, on an STA task scheduler, or on the
 * thread pool. The overloads that take a priority catch every exception, pass it to the
 * application logger without waiting, and return normally or return default. The priority-free
 * extension forms either let exceptions reach the caller or hand them to an error handler. When
 * App.Current.Dispatcher is null, no overload runs the delegate. The last three methods start work
 * and attach FireAndForgetQuietAsync, so their callers get nothing to await.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;
using WinGuiV5.Model.ErrorHandlers;

namespace WinGuiV5.Utilities
{
    public static class DispatcherExtensions
    {
        /// <summary>
        /// Invoke blocks the caller until guiTask has finished on the dispatcher thread. The
        /// default ApplicationIdle priority queues it behind higher-priority dispatcher work such
        /// as input and rendering.
        /// </summary>
        public static void RunOnGui(Action guiTask, DispatcherPriority prio = DispatcherPriority.ApplicationIdle)
        {
            try
            {
                App.Current.Dispatcher?.Invoke(guiTask, prio);
            }
            catch(Exception e)
            {
#pragma warning disable CS4014
                // The logging task is started but not awaited, and the exception is swallowed, so
                // the caller cannot tell failure from success.
                App.Current?.Logger?.LogErrorAsync("An awaitable dispatcher operation failed!", e);
#pragma warning restore CS4014
            }
        }

        /// <summary>
        /// InvokeAsync queues guiTask and returns a DispatcherOperation. Awaiting it re-raises any
        /// exception thrown by guiTask, which the catch then logs.
        /// </summary>
        public static async Task RunOnGuiAsync(Action guiTask, DispatcherPriority prio = DispatcherPriority.ApplicationIdle)
        {
            try
            {
                var d = App.Current.Dispatcher?.InvokeAsync(guiTask, prio);
                if (d is not null)
                {
                    await d;
                }
            }
            catch(Exception e)
            {
#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
                App.Current?.Logger?.LogErrorAsync("An awaitable dispatcher operation failed!", e);
#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
            }
        }

        public static async Task<T> RunOnGuiAsync<T>(Func<T> guiTask, DispatcherPriority prio = DispatcherPriority.ApplicationIdle)
        {
            try
            {
                var d = App.Current.Dispatcher?.InvokeAsync(guiTask, prio);
                // A null dispatcher gives default(T), for example 0 for int or null for a class.
                // Failure returns the same value, so the caller cannot distinguish the two.
                return (d == null) ? default : await d;
            }
            catch(Exception e)
            {
#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
                App.Current?.Logger?.LogErrorAsync("An awaitable dispatcher operation failed!", e);
#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
                return default;
            }
        }

        /// <summary>
        /// There is no catch here, so exceptions from the action reach the caller. Invoke without a
        /// priority argument runs at Send priority.
        /// </summary>
        public static void RunOnGui(this Action action)
            => App.Current?.Dispatcher?.Invoke(action);

        /// <summary>
        /// Exceptions are routed through ErrorHandlerUtils.HandleExceptions together with the
        /// optional handler.
        /// </summary>
        public static void RunOnGuiSafe(this Action action, IErrorHandler handler = null)
            => ErrorHandlerUtils.HandleExceptions(() => App.Current?.Dispatcher?.Invoke(action), handler);

        /// <summary>
        /// A null application or dispatcher returns default(T) without running the delegate.
        /// </summary>
        public static T RunOnGui<T>(this Func<T> action)
            => App.Current?.Dispatcher is null ? default : App.Current.Dispatcher.Invoke(action);

        public static async Task<T> RunOnGuiAsync<T>(Func<Task<T>> guiTask, DispatcherPriority prio = DispatcherPriority.ApplicationIdle)
        {
            try
            {
                var d = App.Current.Dispatcher?.InvokeAsync(guiTask, prio);
                // The first await yields the delegate's Task<T> once the delegate returns at its
                // first await. The second await waits for that task to finish. Exceptions from
                // either level land in the catch.
                return (d is null) ? default : await await d;
            }
            catch(Exception e)
            {
#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
                App.Current?.Logger?.LogErrorAsync("An awaitable dispatcher operation failed!", e);
#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
                return default;
            }
        }

        public static async Task RunOnGuiAsync(Func<Task> guiTask, DispatcherPriority prio = DispatcherPriority.ApplicationIdle)
        {
            try
            {
                var d = App.Current.Dispatcher?.InvokeAsync(guiTask, prio);
                if (d is not null)
                {
                    // This is the double await again: the outer one for the dispatcher to run the
                    // delegate, the inner one for the delegate's own task.
                    await await d;
                }
            }
            catch(Exception e)
            {
#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
                App.Current?.Logger?.LogErrorAsync("An awaitable dispatcher operation failed!", e);
#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
            }
        }

        /// <summary>
        /// If no STA scheduler exists, the action is only logged and never run.
        /// </summary>
        public static void RunOnSta(this Action action)
        {
            if (App.Current.StaTaskScheduler?.TaskScheduler is null)
            {
#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
                App.Current.Logger.LogErrorAsync("Failed to run task on STA thread");
#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed

                return;
            }

            var task = new Task(action);
            // The started task is not returned, so an exception thrown by the action stays inside
            // the task and the caller never sees it.
            task.Start(App.Current.StaTaskScheduler.TaskScheduler);
        }

        /// <summary>
        /// Task.Run queues the action on the thread pool. The caller returns immediately.
        /// </summary>
        public static void RunInTask(Action action)
            => Task.Run(action).FireAndForgetQuietAsync("DispatcherExtension.RunOnBg exception");

        /// <summary>
        /// RunOnGuiAsync already catches and logs exceptions, so in those cases the task passed on
        /// here completes normally.
        /// </summary>
        public static void RunInGuiTask(Func<Task> action)
            => RunOnGuiAsync(action).FireAndForgetQuietAsync("DispatcherExtension.RunOnBg exception");

        /// <summary>
        /// Task.Run(Func&lt;Task&gt;) unwraps the inner task, so the task passed on completes only
        /// when the async delegate has finished.
        /// </summary>
        public static void RunOnBg(Func<Task> action)
            => Task.Run(action).FireAndForgetQuietAsync("DispatcherExtension.RunOnBg exception");
    }
}

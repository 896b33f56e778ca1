using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Waits for the task at most the given time and throws TaskTimeoutException (a
        /// TimeoutException) after it. A zero (or negative) timeout means no timeout. Cancelling the
        /// token ends the wait with OperationCanceledException.
        /// </summary>
        public static async Task WithTimeoutAsync(this Task task, TimeSpan timeout, CancellationToken cancellationToken = default,
            [CallerMemberName] string callerMemberName = null)
        {
            if (timeout > TimeSpan.Zero || cancellationToken.CanBeCanceled)
            {
                using (var delayCancellation = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
                {
                    var delay = Task.Delay(timeout > TimeSpan.Zero ? timeout : Timeout.InfiniteTimeSpan, delayCancellation.Token);
                    var finished = await Task.WhenAny(task, delay).ConfigureAwait(false);
                    delayCancellation.Cancel();
                    if (finished != task)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                        throw new TaskTimeoutException($"{callerMemberName} has timed out ({timeout}).");
                    }
                }
            }
            await task.ConfigureAwait(false);
        }

        public static Task WithTimeoutAsync(this Task task, int millisecondsTimeout,
            [CallerMemberName] string callerMemberName = null)
        {
            return task.WithTimeoutAsync(TimeSpan.FromMilliseconds(millisecondsTimeout), default, callerMemberName);
        }

        public static async Task<T> WithTimeoutAsync<T>(this Task<T> task, TimeSpan timeout, CancellationToken cancellationToken = default,
            [CallerMemberName] string callerMemberName = null)
        {
            await ((Task)task).WithTimeoutAsync(timeout, cancellationToken, callerMemberName).ConfigureAwait(false);
            return await task.ConfigureAwait(false);
        }

        /// <summary>
        /// The one item of a multi-result query; throws InvalidOperationException unless exactly one
        /// arrived.
        /// </summary>
        public static async Task<ProtoWrapper<T>> SingleAsync<T>(this Task<List<ProtoWrapper<T>>> task) where T : class, IMessage, new()
        {
            return (await task.ConfigureAwait(false)).Single();
        }

        /// <summary>
        /// As SingleAsync, but returns the message itself.
        /// </summary>
        public static async Task<T> SingleUnwrappedAsync<T>(this Task<List<ProtoWrapper<T>>> task) where T : class, IMessage, new()
        {
            return (await task.ConfigureAwait(false)).Single().Proto;
        }
    }
}

/*
 * Tests the engine wrapper from start to shutdown. Each test body runs through WithEngineAsync,
 * which initialises Core, awaits the body under the time limit and destroys Core in a finally
 * block, so a failing test still leaves the wrapper stopped for the next one. StartAsync gives
 * tests a running core the way the GUI gets one. The tests cover userspace creation, state
 * queries, the global-state event and cache, mapping an error reply to CoreException, racing
 * cancellation against a request, and stopping the reader.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace Zenlavo.Tests
{
    /// <summary>
    /// The engine wrapper as the GUI's CoreInitializer drives it (Core.Init, Core.AutoLoginAsync,
    /// Core.Master ?? Core.CreateAsync, then requests and events), against the engine stand-in that
    /// the build puts beside the tests as Zenlavo.dll. The wrapper is process-wide, so every test
    /// starts and destroys it; xunit runs the tests of one class one after another.
    /// </summary>
    [Collection("Engine")]
    public class WrapperTests
    {
        /// <summary>
        /// If this limit passes, WaitAsync throws TimeoutException, so a hung engine fails the test
        /// instead of stalling the run.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        /// <summary>
        /// The body returns a value, usually true, only so that async lambdas fit
        /// Func&lt;Task&lt;T&gt;&gt;; timing out does not cancel the body, it only stops waiting
        /// for it.
        /// </summary>
        private static async Task<T> WithEngineAsync<T>(Func<Task<T>> test)
        {
            Core.Init(new ZenlavoConfig());
            try
            {
                return await test().WaitAsync(Timeout);
            }
            finally
            {
                await Core.DestroyAsync();
            }
        }

        private static async Task<Core> StartAsync()
        {
            await Core.AutoLoginAsync();
            // A failed auto-login still leaves Core.Master set, as the first test shows, so
            // CreateAsync runs only when no master exists.
            return Core.Master ?? await Core.CreateAsync();
        }

        [Fact]
        public Task Start_gives_a_core_with_a_userspace() => WithEngineAsync(async () =>
        {
            var loggedIn = await Core.AutoLoginAsync();
            // After the failed login, Master already holds a userspace; CreateAsync then becomes
            // Master and pushes the earlier core into Slaves.
            var notLoggedIn = Core.Master;
            var created = await Core.CreateAsync();

            Assert.False(loggedIn);
            Assert.NotEqual(0UL, notLoggedIn.UserspaceId.Value.Value);
            Assert.NotEqual(0UL, created.UserspaceId.Value.Value);
            Assert.NotEqual(notLoggedIn.UserspaceId.Value.Value, created.UserspaceId.Value.Value);
            Assert.Same(created, Core.Master);
            Assert.Contains(notLoggedIn, Core.Slaves);
            return true;
        });

        [Fact]
        public Task A_state_query_returns_its_item() => WithEngineAsync(async () =>
        {
            var core = await StartAsync();

            // The reply echoes the requested tresor id, 42, and the calling core's userspace id.
            var tresor = await core.GetTresorStateAsync(42UL);

            Assert.Equal(42UL, tresor.TresorId.Value);
            Assert.Equal(core.UserspaceId.Value.Value, tresor.UserspaceId.Value);
            Assert.NotNull(tresor.Proto);
            return true;
        });

        [Fact]
        public async Task A_global_state_from_the_engine_reaches_the_event_and_the_cache()
        {
            // Continuations run asynchronously so the awaiting body does not resume on the thread
            // that raises the event.
            var received = new TaskCompletionSource<GlobalState>(TaskCreationOptions.RunContinuationsAsynchronously);
            CoreGlobalEventDelegate<GlobalState> handler = state => received.TrySetResult(state);
            // Subscribed before Init so the first global state sent after start is not missed; the
            // event is static, so the finally block must unsubscribe.
            CoreBase.GlobalStateEvent += handler;
            try
            {
                await WithEngineAsync(async () =>
                {
                    var state = await received.Task;
                    // The event can fire before the cached value is stored, so the test spins
                    // until it appears.
                    Assert.True(SpinWait.SpinUntil(() => CoreBase.GlobalState != null, Timeout));
                    Assert.Same(state, CoreBase.GlobalState);
                    return true;
                });
            }
            finally
            {
                CoreBase.GlobalStateEvent -= handler;
            }
        }

        [Fact]
        public Task An_error_result_becomes_a_CoreException() => WithEngineAsync(async () =>
        {
            // The first creation succeeds; the same name a second time must come back as
            // AlreadyExists.
            await CoreBase.CreateUserspaceAsync("profile");

            var ex = await Assert.ThrowsAnyAsync<CoreException>(() => CoreBase.CreateUserspaceAsync("profile"));

            Assert.Equal(Error.Types.ErrorCode.AlreadyExists, ex.Error.Code);
            Assert.Contains("\"error\"", ex.Message);
            return true;
        });

        [Fact]
        public Task A_request_cancelled_while_it_is_sent_ends_as_cancelled() => WithEngineAsync(async () =>
        {
            var core = await StartAsync();

            // The cancel lands at a later point of the request each time, so some land between
            // the subscription and the send.
            for (var spins = 0; spins < 3000; spins++)
            {
                using (var cancellation = new CancellationTokenSource())
                {
                    var cancelling = Task.Run(() =>
                    {
                        Thread.SpinWait(spins);
                        cancellation.Cancel();
                    });
                    // Each pass either finishes before the cancel or fails; any failure other than
                    // cancellation fails the test.
                    var failure = await Record.ExceptionAsync(() => core.GetTresorStateAsync(42UL, cancellation.Token));
                    await cancelling;

                    if (failure != null)
                    {
                        Assert.IsAssignableFrom<OperationCanceledException>(failure);
                    }
                }
            }
            return true;
        });

        [Fact]
        public async Task DestroyAsync_ends_the_reader()
        {
            await WithEngineAsync(async () =>
            {
                await StartAsync();
                Assert.Equal(CoreBase.MessageProcessorInternalStatusEnum.Running, CoreBase.MessageProcessorInternalStatus);
                return true;
            });

            // WithEngineAsync has returned, so DestroyAsync has already run here.
            Assert.False(CoreBase.Initialized);
            Assert.Equal(CoreBase.MessageProcessorInternalStatusEnum.Stopped, CoreBase.MessageProcessorInternalStatus);
            Assert.Null(Core.Master);
        }
    }
}

using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncCore.ManagedWrapper.Console;
using Zenlavo.AsyncCore.ManagedWrapper.Console.Args;
using Zenlavo.AsyncCore.ManagedWrapper.Native;

namespace Zenlavo.Tests
{
    /// <summary>
    /// The debug console's send and listen commands below their rendering, against the engine
    /// stand-in: ArgsParser splits the typed line; CoreMessages sends through
    /// NativeCore.SendMessage and yields the messages carrying its QueryId until the reply topic
    /// arrives; SimpleCoreMessages yields every message until disposed. ConsoleManager, ConsoleResult
    /// and ErrorResult draw with System.Windows.Media colours, which do not load here, so the
    /// steps between (the Types table, filling the payload, the lines) are not run.
    /// </summary>
    [Collection("Engine")]
    public class ConsoleTests
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        [Fact]
        public async Task Send_yields_the_reply_with_its_query_id_and_ends()
        {
            var args = ArgsParser.Parse("send -t validateemailrequest -ti 3 -email \"a \\\"b\\\"@c.d\"", out var command);
            Assert.Equal("send", command);
            Assert.Equal("a \"b\"@c.d", args["email"]);
            Assert.True(Enum.TryParse(args["t"], true, out Topic.Types.Type type));

            Core.Init(new ZenlavoConfig());
            try
            {
                var topic = new Topic { Type = type, TresorId = ulong.Parse(args["ti"]) };
                using (var messages = new CoreMessages(topic, Topic.Types.Type.ValidateEmailResponse, new ValidateEmail { Email = args["email"] }, false, false))
                {
                    var reply = Assert.Single(await Task.Run(() => messages.ToList()).WaitAsync(Timeout));

                    Assert.NotEqual(0UL, topic.QueryId);
                    Assert.Equal(topic.QueryId, reply.Topic.QueryId);
                    Assert.Equal(Topic.Types.Type.ValidateEmailResponse, reply.Topic.Type);
                    Assert.Equal(3UL, reply.Topic.TresorId);
                }
            }
            finally
            {
                await Core.DestroyAsync();
            }
        }

        [Fact]
        public async Task Listen_yields_all_traffic_until_disposed()
        {
            Core.Init(new ZenlavoConfig());
            try
            {
                var listen = new SimpleCoreMessages();
                var messages = listen.GetEnumerator();
                var queryId = QueryId.Next().Value;
                NativeCore.SendMessage(new Topic { Type = Topic.Types.Type.ValidateEmailRequest, QueryId = queryId }, new ValidateEmail());

                await Task.Run(() =>
                {
                    while (messages.MoveNext() && messages.Current.Topic.QueryId != queryId)
                    {
                    }
                }).WaitAsync(Timeout);
                Assert.Equal(Topic.Types.Type.ValidateEmailResponse, messages.Current.Topic.Type);

                var next = Task.Run(() => messages.MoveNext());
                listen.Dispose();
                Assert.False(await next.WaitAsync(Timeout));
            }
            finally
            {
                await Core.DestroyAsync();
            }
        }
    }
}

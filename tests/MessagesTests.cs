using Google.Protobuf;
using Xunit;
using Zenlavo.AsyncApi.Messages;

namespace Zenlavo.Tests
{
    /// <summary>
    /// The messages as the wrapper and the debug tools use them: bytes to and from the engine, and
    /// the JSON text of ToString() (logs, CoreException.Message) and of ParseJson (the console's -m).
    /// GlobalState is a generated class kept in the tree.
    /// </summary>
    public class MessagesTests
    {
        [Fact]
        public void ExistingMessageRoundTripsThroughBytesAndJson()
        {
            var state = new GlobalState
            {
                Version = new VersionNumber { MajorNumber = 5, CoreNumber = 42 },
                PauseSync = true,
                DriveMountPath = "Z:",
                NetworkState = GlobalState.Types.NetworkState.Degraded,
            };

            Assert.Equal(state, GlobalState.Parser.ParseFrom(state.ToByteArray()));
            var json = state.ToString();
            Assert.Contains("\"pauseSync\": true", json);
            Assert.Equal(state, GlobalState.Parser.ParseJson(json));
        }
    }
}

using Google.Protobuf;
using Xunit;
using Zenlavo.AsyncApi.Messages;

namespace Zenlavo.Tests
{
    /// <summary>
    /// The messages as the wrapper and the debug tools use them: bytes to and from the engine, and
    /// the JSON text of ToString() (logs, CoreException.Message) and of ParseJson (the console's -m).
    /// GlobalState is one of the generated classes in the tree; Topic is generated from messages.proto.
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
                NetworkState = (GlobalState.Types.NetworkState)1,
            };

            Assert.Equal(state, GlobalState.Parser.ParseFrom(state.ToByteArray()));
            var json = state.ToString();
            Assert.Contains("\"pauseSync\": true", json);
            Assert.Equal(state, GlobalState.Parser.ParseJson(json));
        }

        [Fact]
        public void GeneratedTopicRoundTripsThroughBytesAndJson()
        {
            var topic = new Topic { Type = Topic.Types.Type.GetGlobalState, UserspaceId = 7, QueryId = ulong.MaxValue };

            var back = Topic.Parser.ParseFrom(topic.ToByteArray());
            Assert.Equal(topic, back);
            Assert.Equal(Topic.Types.Type.GetGlobalState, back.Type);
            // The debug console looks for this text in a topic's ToString().
            var json = topic.ToString();
            Assert.Contains("\"type\": \"GetGlobalState\"", json);
            Assert.Equal(topic, Topic.Parser.ParseJson(json));
            // Every single result is its request + 1; GetGlobalState's items come as GlobalState (+1),
            // its result last (+2).
            Assert.Equal(Topic.Types.Type.GetGlobalVariableResult, Topic.Types.Type.GetGlobalVariable + 1);
            Assert.Equal((int)Topic.Types.Type.GetGlobalState + 2, (int)Topic.Types.Type.GetGlobalStateResult);
        }

        [Fact]
        public void FieldsAddedToKeptClassesMatchTheSchemaOnTheWire()
        {
            // The kept classes write their tags by hand; each added field must use the schema's number
            // and not disturb the fields beside it.
            var info = new RelPathInfo { CreationDate = 3, IsLocallyInvalid = true, FileLockId = 9 };
            Assert.Equal(RelPathInfo.Descriptor.FindFieldByName("isLocallyInvalid").FieldNumber, RelPathInfo.IsLocallyInvalidFieldNumber);
            Assert.Equal(info, RelPathInfo.Parser.ParseFrom(info.ToByteArray()));
            Assert.Equal(info.CalculateSize(), info.ToByteArray().Length);

            var child = new DirectoryChild { IsTrash = true, IsLocallyInvalid = true, FileId = "f" };
            Assert.Equal(child, DirectoryChild.Parser.ParseJson(child.ToString()));
            Assert.Equal(child, DirectoryChild.Parser.ParseFrom(child.ToByteArray()));

            var tresor = new TresorState { OriginalName = "o", IsDrm = true, IsFullyIndexedWithFilePrefetch = true };
            Assert.Equal(tresor, TresorState.Parser.ParseFrom(tresor.ToByteArray()));
            Assert.Equal(tresor.CalculateSize(), tresor.ToByteArray().Length);

            var config = new ZenlavoConfig { ShowUnresolvableLinks = true, ShowDataRoomsOnlyToOwnersAndManagers = true };
            Assert.Equal(config, ZenlavoConfig.Parser.ParseFrom(config.ToByteArray()));
            Assert.Contains("\"showDataRoomsOnlyToOwnersAndManagers\": true", config.ToString());
        }
    }
}

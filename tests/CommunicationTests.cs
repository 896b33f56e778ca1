using System;
using Communication;
using Newtonsoft.Json;
using Xunit;

namespace Zenlavo.Tests
{
    /// <summary>
    /// The pipe contracts as OutlookService.HandleMessageAsync uses them: the envelope's TypeName
    /// picks the contract (requests first, then responses), the JSON is read again as that type,
    /// and the reply goes back as JSON that the add-in reads with the contract's own Deserialize.
    /// </summary>
    public class CommunicationTests
    {
        private static Type Dispatch(string message)
        {
            var message2 = JsonConvert.DeserializeObject<MessageRequestBase>(message);
            return message2.Type ?? JsonConvert.DeserializeObject<MessageResponseBase>(message).Type;
        }

        [Fact]
        public void UserInfoRequestIsDispatchedAndUserInfoReplyReadBack()
        {
            var request = new UserInfoRequest().Serialize();
            var messageType = Dispatch(request);
            Assert.IsType<UserInfoRequest>(JsonConvert.DeserializeObject(request, messageType));

            var reply = new UserInfo
            {
                IsLoggedIn = true,
                UserName = "u1",
                FirstName = "Ann",
                MaximumExpirationDays = 7,
                EmailDlpAttachmentPresentAction = UserInfo.EmailDataLossPreventionAction.Encrypt
            }.Serialize();

            var received = new UserInfo(reply);
            Assert.True(received.IsLoggedIn);
            Assert.Equal("u1", received.UserName);
            Assert.Equal("Ann", received.FirstName);
            Assert.Equal(7u, received.MaximumExpirationDays);
            Assert.Equal(UserInfo.EmailDataLossPreventionAction.Encrypt, received.EmailDlpAttachmentPresentAction);
            Assert.Contains("\"userName\":\"u1\"", reply);
            Assert.True(new VersionInfo(new VersionInfo { Info = "UpToDate" }.Serialize()).IsUpToDate());
        }

        [Fact]
        public void ResponseFromAddInIsFoundThroughResponseBaseAndRepliesKeepMessageId()
        {
            Assert.Equal(typeof(StartEmailEncryptionOnboardingResponse), Dispatch(new StartEmailEncryptionOnboardingResponse().Serialize()));
            Assert.Null(Dispatch("{\"TypeName\":\"Unknown\"}"));

            var request = (InitiateOutlookRestartRequest)JsonConvert.DeserializeObject(new InitiateOutlookRestartRequest().Serialize(), Dispatch(new InitiateOutlookRestartRequest().Serialize()));
            var reply = JsonConvert.DeserializeObject<MessageResponseBase>(new InitiateOutlookRestartResponse { MessageId = request.MessageId, Success = true }.Serialize());
            Assert.Equal(typeof(InitiateOutlookRestartResponse), reply.Type);
            Assert.Equal(request.MessageId, reply.MessageId);
            Assert.True(reply.Success);
        }
    }
}

using Communication;
using Xunit;

namespace Zenlavo.Tests
{
    /// <summary>
    /// The pipe contracts as the GUI and the add-in use them: the GUI sends a contract as the JSON of
    /// its Serialize(), and the other side reads it back with the contract's reading constructor.
    /// </summary>
    public class CommunicationTests
    {
        [Fact]
        public void UserInfoAndVersionInfoAreReadBackFromTheirSerializedJson()
        {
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
    }
}

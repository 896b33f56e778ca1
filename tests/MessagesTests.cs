using Google.Protobuf;
using Xunit;
using Zenlavo.AsyncApi.Messages;

namespace Zenlavo.Tests
{
    public class MessagesTests
    {
        [Fact]
        public void HighlightedStringSurvivesBinaryRoundTrip()
        {
            var original = new HighlightedString();
            original.Part.Add("plain ");
            original.Part.Add("match");

            var parsed = HighlightedString.Parser.ParseFrom(original.ToByteArray());

            Assert.Equal(original, parsed);
            Assert.Equal(new[] { "plain ", "match" }, parsed.Part);
        }
    }
}

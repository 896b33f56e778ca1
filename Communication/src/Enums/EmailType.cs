using System.ComponentModel;

namespace Communication.Enums
{
    /// <summary>
    /// Defines the type of email
    /// </summary>
    public enum EmailType
    {
        /// <summary>
        /// Description holds each value's snake_case text, which stays fixed if a member is
        /// renamed.
        /// </summary>
        [Description("new_conversation")]
        NewConversation,
        [Description("reply")]
        Reply,
        [Description("forward")]
        Forward
    };
}

using System.ComponentModel;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Defines the types of Tresor Member.
    /// </summary>
    public enum MemberType{
        /// <summary>
        /// Description values are header resource keys; Member is 0 and the default.
        /// </summary>
        [Description("Members_MemberHeader")]
        Member,
        [Description("Members_PendingMemberHeader")]
        PendingMember,
        [Description("Members_LinkHeader")]
        Link,
        [Description("Members_UnknownHeader")]
        Unknown
    }
    
}

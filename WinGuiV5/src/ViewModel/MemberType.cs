/*
 * Member list groups, each with a Description header key; Unknown is last (3), so the default is
 * Member.
 */
using System.ComponentModel;

namespace WinGuiV5.ViewModel
{
    public enum MemberType
    {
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

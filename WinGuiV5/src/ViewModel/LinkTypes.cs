/*
 * Link kinds, each with a Description string. Their values follow declaration order, from
 * TresorLink (0) to ExpiredLink (4).
 */
using System.ComponentModel;

namespace WinGuiV5.ViewModel
{
    public enum LinkTypes
    {
        [Description("LL_TresorLinkHeader")]
        TresorLink,
        [Description("LL_FolderLinkHeader")]
        FolderLink,
        [Description("LL_FileLinkHeader")]
        FileLink,
        [Description("LL_OldTresorInvitationLinkHeader")]
        OldTresorInvitationLink,
        /// <summary>
        /// This key is the same one used by LinkGroupTypes.ExpiredLink.
        /// </summary>
        [Description("LL_ExpiredHeader")]
        ExpiredLink
    }
}

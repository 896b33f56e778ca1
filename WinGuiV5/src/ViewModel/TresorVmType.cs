/*
 * Sidebar groupings, each with a Description key, valued by declaration order from Migrating (0)
 * to FileSearchResult (9). Most keys use the TresorHeader_ prefix.
 */
using System.ComponentModel;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Describes a Tresor's visibility modes in the Sidebar
    /// </summary>
    public enum TresorVmType
    {

        [Description("TresorHeader_Migrating")]
        Migrating,
        [Description("TresorHeader_Common")]
        Common,
        [Description("TresorHeader_BusinessInvitation")]
        BusinessInvitation,
        [Description("TresorHeader_Invitation")]
        Invitation,
        [Description("TresorHeader_FiredOrDeleted")]
        FiredOrDeleted,
        [Description("TresorHeader_Pinned")]
        Pinned,
        [Description("TresorHeader_Normal")]
        Normal,
        /// <summary>
        /// NormalYou and NormalSharedWithYou use MainWindow_Separator keys instead of TresorHeader_
        /// keys, so their text comes from a different key family.
        /// </summary>
        [Description("MainWindow_SeparatorYour")]
        NormalYou,
        [Description("MainWindow_SeparatorShared")]
        NormalSharedWithYou,
        [Description("TresorHeader_FileSearchResult")]
        FileSearchResult
    }
}

/*
 * Sort keys for link lists, sign-request lists and files, plus link kinds and link groups whose
 * Description attributes hold header keys. LinkSortModes and SignRequestSortModes share member
 * names but are distinct types, so a shared name can have a different value: Creator is 4 in one
 * and 3 in the other.
 */
using System.ComponentModel;

namespace WinGuiV5.ViewModel
{
    public enum LinkSortModes
    {
        Name,
        TresorName,
        Creation,
        Expiry,
        Creator,
        Opened
    }

    public enum LinkTypes
    {
        [Description("LL_TresorLinkHeader")]
        TresorLink,
        [Description("LL_FolderLinkHeader")]
        FolderLink,
        [Description("LL_FileLinkHeader")]
        FileLink
    }

    public enum LinkGroupTypes
    {
        [Description("LL_ActiveHeader")]
        ActiveLink,
        [Description("LL_InactiveHeader")]
        ExpiredLink
    }

    public enum SignRequestSortModes
    {
        Name,
        TresorName,
        Creation,
        Creator,
        Opened
    }

    public enum SortModes
    {
        Name,
        Date,
        Size,
        Lock
    }
}

using System.ComponentModel;

namespace WinGuiV5.ViewModel
{
    /// <summary>Represents a group type for the EncryptedLinksView's grouping.</summary>
    public enum LinkGroupTypes
    {
        /// <summary>
        /// Description holds the resource key for the group header; ActiveLink is 0 and sorts
        /// first.
        /// </summary>
        [Description("LL_ActiveHeader")]
        ActiveLink,
        [Description("LL_ExpiredHeader")]
        ExpiredLink
    }
}

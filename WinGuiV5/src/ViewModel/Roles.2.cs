using System.ComponentModel;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Defines the types of Tresor member roles.
    /// </summary>
    public enum Roles
    {
        /// <summary>
        /// Description keys name the labels; Viewer uses the Reader key. Declared order runs from
        /// least to most privileged with Unknown last, which ordinal comparisons depend on.
        /// </summary>
        [Description("Enum_Role_Reader")]
        Viewer,
        [Description("Enum_Role_Editor")]
        Editor,
        [Description("Enum_Role_Manager")]
        Manager,
        [Description("Enum_Role_Owner")]
        Owner,
        [Description("Enum_Role_Unknown")]
        Unknown
    }
}

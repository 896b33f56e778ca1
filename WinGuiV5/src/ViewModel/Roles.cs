/*
 * Tresor roles with values rising from Viewer (0) through Editor and Manager to Owner (3), so
 * numeric comparison follows that order; Viewer's Description key names Reader, and Unknown is
 * last at 4.
 */
using System.ComponentModel;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.ViewModel
{
    ///<summary>
    /// Enumeration for our tresor roles.
    ///</summary>
    public enum Roles
    {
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

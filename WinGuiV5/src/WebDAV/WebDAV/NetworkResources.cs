/*
 * Enumerations describing network resources: scope, type and display type hold plain sequential
 * values, while usage holds bit flags meant to be combined.
 */
namespace WinGuiV5.WebDAV.WebDAV
{
    public enum ResourceScope
    {
        Connected = 0x00000001,
        GlobalNet = 0x00000002,
        Remembered = 0x00000003,
        Recent = 0x00000004,
        Context = 0x00000005
    }

    public enum ResourceType
    {
        Any = 0x00000000,
        Disk = 0x00000001,
        Print = 0x00000002,
        Reserved = 0x00000003
    }

    public enum ResourceUsage
    {
        Connectable = 0x00000001,
        Container = 0x00000002,
        NoLocalDevice = 0x00000004,
        Sibling = 0x00000008,
        Attached = 0x00000010,
        /// <summary>
        /// All ORs 0x01, 0x02 and 0x10 into 0x13, so it leaves out NoLocalDevice and Sibling.
        /// </summary>
        All = (Connectable | Container | Attached)
    }

    public enum ResourceDisplayType
    {
        Generic = 0x00000000,
        Domain = 0x00000001,
        Server = 0x00000002,
        Share = 0x00000003,
        File = 0x00000004,
        Group = 0x00000005,
        Network = 0x00000006,
        Root = 0x00000007,
        ShareAdmin = 0x00000008,
        Directory = 0x00000009,
        Tree = 0x0000000a,
        NdsContainer = 0x0000000b
    }
}

using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>Flags specifying the scope of the enumeration</summary>
    public enum ResourceScope
    {
        /// <summary>Enumerate currently connected resources.</summary>
        Connected = 1,

        /// <summary>Enumerate all resources on the network.</summary>
        GlobalNet = 2,

        /// <summary>Enumerate remembered (persistent) connections.</summary>
        Remembered = 3,

        /// <summary>Enumerate recently used resources.</summary>
        Recent = 4,

        /// <summary>Enumerate resources in a specific container.</summary>
        Context = 5
    }

    /// <summary>Flags specifying the type of resources to enumerate</summary>
    public enum ResourceType
    {
        /// <summary>All resources</summary>
        Any = 0,

        /// <summary>Disk resources</summary>
        Disk = 1,

        /// <summary>Print resources</summary>
        Print = 2,

        /// <summary>Reserved (must be combined with << RESOURCETYPE_ANY>> or WNNC_ENUM_LOCAL flags)</summary>
        Reserved = 3
    }

    /// <summary>Flags specifying the enumeration usage</summary>
    public enum ResourceUsage
    {
        /// <summary>Enumerate connectable resources</summary>
        Connectable = 1,

        /// <summary>Enumerate container resources</summary>
        Container = 2,

        /// <summary>
        /// Enumerate resources that cannot be directly connected to 
        /// A container resource always has this flag turned on because a container itself cannot be connected to and therefore does not have a local device name. 
        /// A connectable resource obtained from an enumeration of a container resource also always has this flag turned on because it cannot be connected to. 
        /// Thus it is inaccessible by local device name, and is marked with this flag. 
        /// Example: \\server\share
        /// </summary>
        NoLocalDevice = 4,

        /// <summary>
        /// Enumerate sibling resources
        /// A sibling can be enumerated using the lpNext member of the NETRESOURCE structure. 
        /// In general, connectable resources are enumerated as siblings.
        /// </summary>
        Sibling = 8,

        /// <summary>
        /// Enumerate attached resources
        /// A resource that is attached is partially or completely physically resident on the machine from which it is being enumerated. 
        /// This flag is necessarily turned off during a net enumeration because a machine on the net could follow the Universal Naming Convention (UNC) path to a share on this machine, 
        /// thus turning this flag on, even if the resource itself is attached to a different machine.
        /// </summary>
        Attached = 0x10,

        /// <summary>
        /// 1 | 2 | 0x10 gives 0x13. NoLocalDevice and Sibling are left out of this combination.
        /// </summary>
        All = (Connectable | Container | Attached)//0x00000013
    }
    
    /// <summary>Describes the user-interface type used when displaying the resource.</summary>
    /// <seealso cref="WinGuiV5.WebDAV.WebDAV.NetResource"/>
    public enum ResourceDisplayType
    {
        /// <summary>Do not use this value.</summary>
        Generic = 0x0,

        /// <summary>A domain that is a member of a network collection</summary>
        Domain = 0x1,

        /// <summary>A server that can export resources</summary>
        Server = 0x2,

        /// <summary>An individual element of a resource container, such as a printer queue or a public directory.</summary>
        Share = 0x3,

        /// <summary>A file.</summary>
        File = 0x4,

        /// <summary>A group of resources such as a workgroup</summary>
        Group = 0x5,

        /// <summary>A network (IP Network, loopback, etc.)</summary>
        Network = 0x6,

        /// <summary>A root, such as Network Neighborhood or the network root. Unique in a NETRESOURCE structure</summary>
        Root = 0x7,

        /// <summary>A hidden network share object. These are access points, usually to network clients, that are created by the Windows Write-Behind File Caching component or the Microsoft Distributed File System (DFS). They are not intended for display.</summary>
        ShareAdmin = 0x8,

        /// <summary>A directory</summary>
        Directory = 0x9,

        /// <summary>A tree or subtree within a structured environment, such as a directory service.</summary>
        Tree = 0xa,

        /// <summary>A container in an NDS tree. This does not include any leaf nodes or any NDS trees. This entry is supported with NetWare 4.0 and later only.</summary>
        NdsContainer = 0xb
    }
}

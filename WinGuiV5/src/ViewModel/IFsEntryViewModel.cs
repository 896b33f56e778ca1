using System.Windows;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// The interface for our Filesystemview model
    /// </summary>
    public interface IFsEntryViewModel
    {
        TresorId TresorId { get; }
        // e.g. /folder/file
        string RelPath { get; }
        string Name { get; }
        /// <summary>
        /// Both IFsDirectoryViewModel and IFsFileViewModel derive from this interface; IsDirectory
        /// tells them apart.
        /// </summary>
        bool IsDirectory { get; }
        string TresorName { get; }
        // Indicates if this file or folder is in the trash;
        bool IsTrashed { get; }
        /// <summary>
        /// HasActiveLink and LinkIdActiveOrExpired are separate members; check HasActiveLink rather
        /// than inferring an active link from the Id.
        /// </summary>
        bool HasActiveLink { get; }
        string LinkUrl { get; }
        Id LinkIdActiveOrExpired { get; }
        // this contains the direct link url, null if not available
        string LinkUrlGui { get; }

    }
}

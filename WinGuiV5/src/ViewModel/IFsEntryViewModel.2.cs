/*
 * Declares the read-only identity of a file or folder entry: TresorId, relative path, name and
 * tresor name. It adds flags for directory, trashed, locally invalid and RMS documents, and link
 * details as an Id plus two URL strings.
 */
using WinGuiV5.Services;
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model;
using WinGuiV5.Utilities;
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.ViewModel
{
    public interface IFsEntryViewModel
    {
        TresorId TresorId { get; }
        string RelPath { get; }
        string Name { get; }
        bool IsDirectory { get; }
        string TresorName { get; }
        bool IsTrashed { get; }
        bool HasLink { get; }
        string LinkUrl { get; }
        Id LinkId { get; }
        string LinkUrlGui { get; }
        bool IsLocallyInvalid { get; }
        bool IsRmsDocument { get; }
    }
}

/*
 * Holds a tresor id, relative path and metrics source behind get-only properties.
 */
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.Share.Refactor.Params
{
    public class ShareFolderParameter
    {
        public MetricsSource Source { get; }
        public TresorId TresorId { get; }
        public string RelPath { get; }

        /// <summary>
        /// When omitted, relPath becomes an empty string and source becomes MetricsSource.Unknown.
        /// </summary>
        public ShareFolderParameter(TresorId tresorId, string relPath = "", MetricsSource source = MetricsSource.Unknown)
        {
            TresorId = tresorId;
            RelPath = relPath;
            Source = source;
        }
    }
}

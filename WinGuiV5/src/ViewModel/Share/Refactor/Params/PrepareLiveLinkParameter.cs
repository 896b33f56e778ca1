/*
 * Holds a tresor id, a file-system path, a relative path and a metrics source, each stored
 * unchanged by the constructor behind get-only properties.
 */
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.Share.Refactor.Params
{
    public class PrepareLiveLinkParameter
    {
        public TresorId TresorId { get; }
        public string FileSystemPath { get; }
        public string RelPath { get; }
        public MetricsSource Source { get; }

        /// <summary>
        /// Neither path is checked, so callers must pass values that agree with each other.
        /// </summary>
        public PrepareLiveLinkParameter(TresorId id, string fsPath, string relPath, MetricsSource metricsSource)
        {
            TresorId = id;
            FileSystemPath = fsPath;
            RelPath = relPath;
            Source = metricsSource;
        }
    }
}

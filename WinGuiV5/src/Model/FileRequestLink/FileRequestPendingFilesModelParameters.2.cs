/*
 * Inputs for the pending-files model: file request id, accept-all and download-all flags, a
 * session id, and a metrics source that defaults to PendingFileList.
 */
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;

namespace WinGuiV5.Model.FileRequestLink
{
    public class FileRequestPendingFilesModelParameters : IModelInputParameters
    {
        public Id FileRequestId { get; set; }

        public bool AcceptAllPendingFiles { get; set; }

        public bool DownloadAllPendingFiles { get; set; }

        public MetricsSource MetricsSource { get; set; } = MetricsSource.PendingFileList;

        public string SessionId { get; set; }
    }
}

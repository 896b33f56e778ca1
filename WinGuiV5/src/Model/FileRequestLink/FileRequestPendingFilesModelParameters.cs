/*
 * Carries the inputs for the pending-files view of a file request: its id, flags to accept or
 * download all pending files, a session id, and a metrics source that defaults to PendingFileList.
 */
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Model.FileRequestLink
{
	public class FileRequestPendingFilesModelParameters : IModelInputParameters
	{
		public Id FileRequestId { get; set; }
		public bool AcceptAllPendingFiles { get; set; }
		public bool DownloadAllPendingFiles { get; set; }
		public string SessionId { get; set; }
		public Utilities.MetricsSource MetricsSource { get; set; } = Utilities.MetricsSource.PendingFileList;
	}
}

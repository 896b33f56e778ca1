/*
 * Declares the lifecycle of file requests, each addressed by an Id. A request can be created from
 * the current context, from a tresor and path, or from a file-system path. It can then be
 * modified, have a broken destination fixed, have its link copied or emailed, and be closed or
 * deleted. Pending files can be shown, downloaded or accepted. Most methods take a MetricsSource
 * first.
 */
using System.Threading.Tasks;
using WinGuiV5.Utilities;
using Id = Zenlavo.AsyncCore.ManagedWrapper.Id;

namespace WinGuiV5.Services
{
    public interface IFileRequestService
    {
        bool CanCreateFileRequests();
        Task NavigateToFileRequestAsync(Id linkId);
        /// <summary>
        /// sessionId is optional and defaults to null, as it does in ViewPendingFiles.
        /// </summary>
        Task ShowFileRequestPendingFilesAsync(MetricsSource metricsSource, Id linkId, string sessionId = null);
        Task<Id> CreateFileRequestAsync(MetricsSource metricsSource);
        /// <summary>
        /// relPath defaults to an empty string.
        /// </summary>
        Task<Id> CreateFileRequestAsync(MetricsSource metricsSource, Zenlavo.AsyncCore.ManagedWrapper.TresorId tresorId, string relPath = "");
        Task<Id> CreateFileRequestAsync(MetricsSource metricsSource, string fsPath);
        Task ModifyFileRequestAsync(MetricsSource metricsSource, Id fileRequestId);
        Task FixBrokenDestinationAsync(MetricsSource metricsSource, Id fileRequestId);

        Task CopyLinkAsync(MetricsSource source, Id fileRequestId);

        Task EmailLinkAsync(MetricsSource source, Id fileRequestId);

        Task CloseAsync(MetricsSource source, Id fileRequestId);

        Task DeleteAsync(MetricsSource source, Id fileRequestId);
        Task ViewPendingFiles(MetricsSource metricsSource, Id fileRequestId, string sessionId = null);
        Task DownloadAllPendingFiles(MetricsSource metricsSource, Id fileRequestId);
        Task AcceptAllPendingFiles(MetricsSource metricsSource, Id fileRequestId);
    }     
}

/*
 * Declares file request operations keyed by an Id. A request can be created from a tresor path,
 * from a file system path or with no location. Existing requests can be modified, have a broken
 * destination fixed, have their link copied or emailed, be closed, be deleted, and have their
 * pending files viewed, downloaded or accepted. Each action takes a MetricsSource first. The two
 * lookup helpers accept the tresor id as object.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;

namespace WinGuiV5.Services
{
    public interface IFileRequestService
    {
        bool CanCreateFileRequests();

        Task NavigateToFileRequestAsync(Id linkId); 

        Task ShowFileRequestPendingFilesAsync(MetricsSource metricsSource, Id linkId, string sessionId = null); 

        /// <summary>
        /// The three CreateFileRequestAsync overloads each return the new request's Id.
        /// </summary>
        Task<Id> CreateFileRequestAsync(MetricsSource metricsSource);

        /// <summary>
        /// relPath defaults to an empty string.
        /// </summary>
        Task<Id> CreateFileRequestAsync(MetricsSource metricsSource, TresorId tresorId, string relPath = "");

        Task<Id> CreateFileRequestAsync(MetricsSource metricsSource, string fsPath);

        Task ModifyFileRequestAsync(MetricsSource metricsSource, Id fileRequestId);

        Task FixBrokenDestinationAsync(MetricsSource metricsSource, Id fileRequestId);

        Task CopyLinkAsync(MetricsSource source, Id fileRequestId);

        Task EmailLinkAsync(MetricsSource source, Id fileRequestId);

        Task CloseAsync(MetricsSource source, Id fileRequestId);

        Task DeleteAsync(MetricsSource source, Id fileRequestId);

        /// <summary>
        /// ViewPendingFiles, DownloadAllPendingFiles and AcceptAllPendingFiles return a Task but
        /// carry no Async suffix; sessionId defaults to null.
        /// </summary>
        Task ViewPendingFiles(MetricsSource metricsSource, Id fileRequestId, string sessionId = null);

        Task DownloadAllPendingFiles(MetricsSource metricsSource, Id fileRequestId);
        
        Task AcceptAllPendingFiles(MetricsSource metricsSource, Id fileRequestId);

        /// <summary>
        /// tresorId is typed object here, not TresorId, so any value compiles.
        /// </summary>
        bool HasFileRequestLink(object tresorId, string relPath);

        /// <summary>
        /// Returns the matching links as wrapped FileRequestLinkState entries in a List.
        /// </summary>
        List<ProtoWrapper<FileRequestLinkState>> GetAllFileRequestLinks(object tresorId, string relPath);
    }
}

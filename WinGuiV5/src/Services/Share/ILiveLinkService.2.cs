/*
 * Declares live-link operations keyed by a link Id, by a TresorId and relative path, or by a
 * file-system path. Creating, revoking, copying, emailing, modifying, access logs and whitelist
 * queries return tasks. GetExistingLiveLink, HasActiveLiveLink, HasActiveLiveLinkInsideFolder,
 * GetClosestParentFolderLink, CanCreateLiveLinks and CanEditLiveLinkWithWarningWindow answer
 * synchronously. Links travel as ProtoWrapper<LiveLinkState>.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using static WinGuiV5.ZenlavoModel.ZenlavoPathService;

namespace WinGuiV5.Services.Share
{
    public interface ILiveLinkService
    {
        bool CanCreateLiveLinks();

        Task NavigateToLinksAsync(Id linkId, LiveLinkPathType type);

        /// <summary>
        /// relPath defaults to the empty string and source to Unknown. The task yields the Id of a
        /// link.
        /// </summary>
        Task<Id> CreateLiveLinkAsync(TresorId tresorId, string relPath = "", MetricsSource source = MetricsSource.Unknown);

        /// <summary>
        /// This file-system-path overload yields no Id, and its metricsSource has no default.
        /// </summary>
        Task CreateLiveLinkAsync(string fsPath, MetricsSource metricsSource);

        /// <summary>
        /// isSilent and isReactivate both default to false. The task yields a bool.
        /// </summary>
        Task<bool> RevokeLiveLinkAsync(Id liveLinkId, MetricsSource source, bool isSilent = false, bool isReactivate = false);

        /// <summary>
        /// showToast defaults to true, so a toast is requested unless the caller passes false.
        /// </summary>
        Task CopyLinkToClipboardAsync(Id liveLinkId, MetricsSource metricsSource, bool showToast = true);

        Task EmailLinkAsync(Id liveLinkId, MetricsSource metricsSource = MetricsSource.Unknown);

        Task ModifyLiveLinkAsync(Id liveLinkId, MetricsSource source = MetricsSource.Unknown);

        Task OpenAccessLogsAsync(Id liveLinkId, MetricsSource source = MetricsSource.Unknown);

        Task<List<string>> GetDefaultWhitelistAsync(bool isDirectoryLink);

        Task<List<string>> GetWhitelistedUsersNotAllowedCurrentlyAsync(ProtoWrapper<LiveLinkState> link);

        /// <summary>
        /// source here is a string rather than a MetricsSource, and vm defaults to null. The task
        /// yields a bool.
        /// </summary>
        Task<bool> EnforceSharingPolicyAsync(string source, ProtoWrapper<LiveLinkState> link, CreateLiveLinksViewModel vm = null);

        ProtoWrapper<LiveLinkState> GetExistingLiveLink(string fsPath);

        bool HasActiveLiveLink(string fsPath);

        bool HasActiveLiveLink(TresorId tresorId, string relPath);

        bool HasActiveLiveLinkInsideFolder(TresorId tresorId, string relPath);

        /// <summary>
        /// This returns an EditFailReason value rather than a bool.
        /// </summary>
        EditFailReason CanEditLiveLinkWithWarningWindow(TresorId tresorId);

        ProtoWrapper<LiveLinkState> GetClosestParentFolderLink(TresorId tresorId, string relPath);
    }
}

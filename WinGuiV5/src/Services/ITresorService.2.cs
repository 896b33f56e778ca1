/*
 * Declares the tresor operations contract: creation, connecting, invitations, sharing, trash,
 * selective sync, pinning, renaming, removal and opening views, most of them keyed by a TresorId.
 * GetOtherUploadsTresorId, GetRootTresorId and CloseSyncIssuesDialog are synchronous; every other
 * member returns a Task. CreateTresorSilentlyAsync requires the fsPath and isCreateAndShare
 * arguments that CreateTresorAsync makes optional. EmptyTrashAsync and RemoveTresorAsync default
 * their MetricsSource to Unknown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services
{
    public interface ITresorService
    {
        /// <summary>
        /// fsPath defaults to null and isCreateAndShare to false, while source has no default. The
        /// task yields a TresorId.
        /// </summary>
        Task<TresorId> CreateTresorAsync(MetricsSource source, string fsPath = null, bool isCreateAndShare = false);

        Task<TresorId> CreateTresorSilentlyAsync(string fsPath, bool isCreateAndShare, MetricsSource source);

        /// <summary>
        /// isAcceptedInvitation defaults to false, and selectiveSyncRelPaths and
        /// disconnectIfConnect default to null. disconnectIfConnect is an async callback yielding a
        /// bool. The method's own result is also a bool.
        /// </summary>
        Task<bool> ConnectTresorWithNewTresorDialogAsync(TresorId tresorId, bool isAcceptedInvitation = false, List<string> selectiveSyncRelPaths = null, Func<Task<bool>> disconnectIfConnect = null);

        Task StartSelectiveSyncOnFoldersAsync(TresorId tresorId, List<string> relPaths);

        Task DisconnectTresorAsync(TresorId tresorId);

        Task ScrollToOtherUploadsTresorAsync();

        Task ShowMoreInvitationInfoDialogAsync(TresorId tresor, bool showSyncDialog = true);

        Task<bool> AcceptInvitationAsync(TresorId tresorId);

        Task DeclinePendingInvitationAsync(TresorId tresorId);

        Task OpenTresorShareDialogAsync(TresorId tresorId, bool showInviteMembers = false);

        Task EmptyTrashAsync(TresorId tresorId, MetricsSource metricsSource = MetricsSource.Unknown);

        Task OpenActivityWallAsync(TresorId tresorId);

        Task SelectiveSyncAsync(TresorId tresorId);

        Task SetIsPinnedAsync(TresorId tresorId, bool isPinned);

        Task RenameTresorAsync(TresorId tresorId);

        Task RemoveTresorAsync(TresorId tresorId, MetricsSource metricsSource = MetricsSource.Unknown);

        /// <summary>
        /// deleteSyncPath and onlyIfEmpty both default to false, so a plain call passes only the
        /// TresorId.
        /// </summary>
        Task RemoveTresorSilentlyAsync(TresorId tresorId, bool deleteSyncPath = false, bool onlyIfEmpty = false);

        Task ShowPermanentDeletionPolicyErrorDialogAsync(MetricsSource metricSource);

        Task ReleaseTresorAsync(TresorId tresorId);

        Task LeaveTresorAsync(TresorId tresorId);

        Task ResolveInvalidCharactersAsync(TresorId tresorId);

        Task OpenInFileExplorerAsync(TresorId tresorId);

        Task ShowSyncIssuesAsync(TresorId tresorId);

        Task CreateRootTresorIfNeededAsync();

        /// <summary>
        /// GetOtherUploadsTresorId and GetRootTresorId return a TresorId directly, with no Task to
        /// await.
        /// </summary>
        TresorId GetOtherUploadsTresorId();

        TresorId GetRootTresorId();

        void CloseSyncIssuesDialog(TresorId tresorId);
    }
}

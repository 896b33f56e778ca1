namespace WinGuiV5.Services
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using Zenlavo.AsyncApi;
    using Zenlavo.AsyncApi.Messages;
    using Zenlavo.AsyncCore.ManagedWrapper;
    using WinGuiV5.Enums;
    using WinGuiV5.Utilities;
    using WinGuiV5.ViewModel;
    using WinGuiV5.ViewModel.CloudItemViewModels;
    using WinGuiV5.Windows;
    using Task = System.Threading.Tasks.Task;

    /// <summary>
    /// Tresor service
    /// </summary>
    public interface ITresorService
    {
        /// <summary>
        /// Opens dialog to create a folder as a Tresor and sync it for the user.
        /// </summary>
        /// <returns>ID of the new Tresor.</returns>
        Task<TresorId> CreateTresorAsync(
            MetricsSource source,
            string fsPath = null,
            bool isCreateAndShare = false);

        /// <summary>
        /// Creates a Tresor silently.
        /// </summary>
        /// <param name="fsPath">Path of the directory, which will be associated to the Tresor.</param>
        /// <param name="isV3">V3 Tresor creation feature flag.</param>
        /// <param name="isCreateAndShare">Whether Tresor created and shared from "Create and share" if V3.</param>
        /// <param name="source">Metric source.</param>
        /// <returns>ID of the new Tresor.</returns>
        Task<TresorId> CreateTresorSilentlyAsync(string fsPath, bool isV3, bool isCreateAndShare, MetricsSource source);

        /// <summary>
        /// Opens dialog to create a Tresor.
        /// </summary>
        /// <param name="tresorId">The TresorId<see cref="TresorId"/>.</param>
        /// <param name="isAcceptedInvitation">optional, default set to false. Sets the text for connect or accept share. </param>
        /// <param name="selectiveSyncRelPaths">Subfolders to start selectiveSyncOn operation.</param>
        /// <param name="disconnectIfConnect">Function to execute when disconnect Button is clicked. (E. g. revert Tresortowindow to home page).</param>
        /// <returns>True if successfully resynced. False if connect tresor failed.</returns>
        Task<bool> ConnectTresorWithNewTresorDialogAsync(
            TresorId tresorId,
            bool isAcceptedInvitation = false,
            List<string> selectiveSyncRelPaths = null,
            Func<Task<bool>> disconnectIfConnect = null);

        /// <summary>
        /// Starts the selective sync on on folders.
        /// </summary>
        /// <param name="tresorId">The tresor id.</param>
        /// <param name="relPaths">The rel paths.</param>
        /// <returns> Nothing.</returns>
        Task StartSelectiveSyncOnFoldersAsync(TresorId tresorId, List<string> relPaths);

        /// <summary>
        /// Disconnects Tresor and deletes local data.
        /// </summary>
        Task DisconnectTresorAsync(TresorId tresorId);

        /// <summary>
        /// Shows more information about the invitation.
        /// </summary>
        /// <param name="tresor">The Tresor.</param>
        Task ShowMoreInvitationInfoDialogAsync(TresorId tresor);

        /// <summary>
        /// Accepts the invitation.
        /// </summary>
        /// <param name="tresorId">The Tresor ID.</param>
        /// <returns>Accepted or not.</returns>
        Task<bool> AcceptInvitationAsync(TresorId tresorId);

        /// <summary>
        /// Decline the pending invitation.
        /// </summary>
        /// <param name="tresorId">The Tresor ID.</param>
        Task DeclinePendingInvitationAsync(TresorId tresorId);

        /// <summary>
        /// Opens the folder share dialog.
        /// </summary>
        /// <param name="tresorId">The Tresor ID.</param>
        /// <param name="path">Optional. Blank on default</param>
        /// <param name="showInviteMembers">Optional. False on default.</param>
        Task OpenFolderShareDialogAsync(TresorId tresorId, string path = "", bool showInviteMembers = false);

        /// <summary>
        /// Asynchronous empty trash.
        /// </summary>
        /// <param name="tresorId">The Tresor ID.</param>
        /// <param name="metricsSource">Designates the page from where the dialog was opened.</param>
        Task EmptyTrashAsync(TresorId tresorId, MetricsSource metricsSource = MetricsSource.Unknown);

        /// <summary>
        /// Asynchronous open Activity Wall.
        /// </summary>
        /// <param name="tresorId">The Tresor ID.</param>
        Task OpenActivityWallAsync(TresorId tresorId);

        /// <summary>
        /// Asynchronous selective sync.
        /// </summary>
        /// <param name="tresorId">The Tresor ID.</param>
        Task SelectiveSyncAsync(TresorId tresorId);

        /// <summary>
        /// Sets the tresor's IsPinned property to the value given.
        /// </summary>
        /// <param name="tresorId">The id of the tresor.</param>
        /// <param name="isPinned">The value to set to the tresor IsPinnned property.</param>
        /// <returns>Whether the call completed successfully.</returns>
        Task SetIsPinnedAsync(TresorId tresorId, bool isPinned);

        /// <summary>
        /// Asynchronous ack transfer.
        /// </summary>
        /// <param name="tresorId">The Tresor ID.</param>
        Task AckTransferAsync(TresorId tresorId);

        /// <summary>
        /// Rename the Tresor
        /// </summary>
        /// <param name="tresorId">The Tresor ID.</param>
        Task RenameTresorAsync(TresorId tresorId);

        /// <summary>
        /// Removes a Tresor.Destroys container content with private key, closes namespaces which are not used by other containers, deletes records in container collection.
        /// </summary>
        Task RemoveTresorAsync(TresorId tresorId, MetricsSource metricsSource = MetricsSource.Unknown);

        /// <summary>
        /// Removes a Tresor.Destroys container content with private key, closes namespaces which are not used by other containers, deletes records in container collection.
        /// </summary>
        Task RemoveTresorSilentlyAsync(TresorId tresorId, bool deleteSyncPath = false, bool onlyIfEmpty = false);

        /// <summary>
        /// Shows the permanent deletion policy error dialog.
        /// </summary>
        Task ShowPermanentDeletionPolicyErrorDialogAsync(MetricsSource metricSource);

        /// <summary>
        /// Removes a Tresor a user from the tresor.
        /// </summary>
        Task LeaveTresorAsync(TresorId tresorId);

        /// <summary>
        /// Resolves characters in given tresor, that might cause sync issues.
        /// </summary>
        /// <param name="tresorId">The Tresor ID.</param>
        Task ResolveInvalidCharactersAsync(TresorId tresorId);

        /// <summary>
        /// Opens a tresor.
        /// </summary>
        Task OpenInFileExplorerAsync(TresorId tresorId);

        /// <summary>
        /// Shows syncissues.
        /// </summary>
        Task ShowSyncIssuesAsync(TresorId tresorId);

        /// <summary>
        /// Asynchronously creates root tresor when DMR is true
        /// </summary>
        Task CreateRootTresorIfNeededAsync();

        /// <summary>
        /// Creates dialog to restore Files and folders from trash
        /// </summary>
        Task AdvancedRestoreDeletedItemsAsync(TresorId id, MetricsSource metricsSource);

        /// <summary>
        ///  Closes SyncIssues Dialog if its open.
        /// </summary>
        /// <param name="tresorId">Id of Tresor, to close issue dialog if it is for a diiferent Tresor.</param>
        /// <param name="syncIssueCheck">Whether or not to check if there is precisely 1 sync issue or not. Default false.</param>
        /// <returns>Task.</returns>
        Task CloseSyncIssuesDialogAsync(TresorId tresorId, bool syncIssueCheck = false);

        /// <summary>
        /// Gets the OtherUploadsTresorId.
        /// </summary>
        TresorId GetOtherUploadsTresorId();

        /// <summary>
        /// Gets the RootTresorId.
        /// </summary>
        TresorId GetRootTresorId();

        /// <summary>
        /// Gets the subfolder parent folders.
        /// </summary>
        /// <returns>The subfolder parent folders as children.</returns>
        IEnumerable<SubfolderRootFolderViewModel> GetSubfolderParentFolders();

        /// <summary>
        /// Gets the subfolder parent children.
        /// </summary>
        /// <param name="containerId">The container ID.</param>
        /// <param name="relPath">The rel path.</param>
        /// <returns>The children.</returns>
        IEnumerable<ICloudBrowserItemViewModel> GetSubfolderParentChildren(string containerId, string relPath);

        /// <summary>
        /// Gets the subfolder parent tresors.
        /// </summary>
        /// <param name="containerId">The container ID.</param>
        /// <param name="relPath">The rel path.</param>
        /// <returns>The tresors.</returns>
        IEnumerable<ProtoWrapper<TresorState>> GetSubfolderParentTresors(string containerId, string relPath);
    }
}

namespace WinGuiV5.Services.Share
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Mail;
    using System.Threading.Tasks;
    using System.Windows.Documents;
    using Zenlavo.AsyncApi;
    using Zenlavo.AsyncApi.Messages;
    using Zenlavo.AsyncCore.ManagedWrapper;
    using WinGuiV5.Enums;
    using WinGuiV5.Model;
    using WinGuiV5.Utilities;
    using WinGuiV5.ViewModel;
    using WinGuiV5.ViewModel.Share;
    using WinGuiV5.ViewModel.Share.Refactor.Params;


    /// <summary>
    /// LiveLink service interface.
    /// </summary>
    public interface ILiveLinkService
    {
        /// <summary>
        /// Checks if the user can create sharebynail links.
        /// </summary>
        /// <returns>Returns whether the user can create links.</returns>
        bool CanCreateLiveLinks();

        /// <summary>
        /// Goes to the links page and selects the given link.
        /// </summary>
        /// <param name="linkId">The link ID to select.</param>
        /// <param name="type">Telling if it is a Subtresor .</param>
        /// <returns>An empty task.</returns>
        Task NavigateToLinksAsync(Id linkId, ZenlavoPathService.LiveLinkPathType type);

        /// <summary>
        /// Create/edit sharebynail link.
        /// </summary>
        /// <param name="tresorId">The Tresor ID.</param>
        /// <param name="relPath">The rel path.</param>
        /// <param name="source">Designates which page the ad originates from.</param>
        /// <returns>An empty task.</returns>
        Task CreateLiveLinkAsync(TresorId tresorId, string relPath = "", MetricsSource source = MetricsSource.Unknown);

        /// <summary>
        /// Create/edit sharebynail link primarily for integration.
        /// </summary>
        /// <param name="fsPath"> The file system path of the file, folder, or subTresor. </param>
        /// <param name="metricsSource"> Designates which page the ad originates from.</param>
        Task CreateLiveLinkAsync(string fsPath, MetricsSource metricsSource);

        /// <summary>
        /// Revokes the live link.
        /// </summary>
        /// <param name="liveLinkId">The live link ID.</param>
        /// <param name="source">Designates the page from where the dialog was opened.</param>
        /// <param name="isSilent">Don't show confirmation window, used during sign out.</param>
        /// <param name="isReactivate">Is it called during reactivation, I don't want to show the popup here because it is error prone and I could leave the state somewhat inconsistent.</param>
        /// <returns>True if revoke was successful.</returns>
        Task<bool> RevokeLiveLinkAsync(Id liveLinkId, MetricsSource source, bool isSilent = false, bool isReactivate = false);

        /// <summary>
        /// Copies the link to the clipboard.
        /// </summary>
        /// <param name="liveLinkId">The live link ID.</param>
        /// <param name="metricsSource">Metrics source.</param>
        /// <param name="showToast">If a ToastLogger message should be shown after.</param>
        /// <returns>An empty task.</returns>
        Task CopyLinkToClipboardAsync(Id liveLinkId, MetricsSource metricsSource, bool showToast = true);

        /// <summary>
        /// Copy link to clipboard and open mail app with the link in it.
        /// </summary>
        /// <param name="liveLinkId">Link id.</param>
        /// <param name="metricsSource">Designates the page from where the dialog was opened.</param>
        Task EmailLinkAsync(Id liveLinkId, MetricsSource metricsSource = MetricsSource.Unknown);

        /// <summary>
        /// Modifies live link.
        /// </summary>
        /// <param name="liveLinkId">The live link ID.</param>
        /// <param name="source">Designates which page the modification originates from.</param>
        /// <returns>An empty task.</returns>
        Task ModifyLiveLinkAsync(Id liveLinkId, MetricsSource source = MetricsSource.Unknown);

        /// <summary>
        /// Opens the access logs of the given link.
        /// </summary>
        /// <param name="liveLinkId">The live link ID.</param>
        /// <param name="source">Designates the page from where the dialog was opened.</param>
        /// <returns>An empty task.</returns>
        Task OpenAccessLogsAsync(Id liveLinkId, MetricsSource source = MetricsSource.Unknown);

        /// <summary>
        /// Gets default whitelist.
        /// Logged in user + Currently loaded tresor contacts.
        /// </summary>
        /// <param name="isDirectoryLink">Whether the link created for the item is a folder link.</param>
        /// <returns>The default living link whitelist.</returns>
        Task<List<string>> GetDefaultWhitelistAsync(bool isDirectoryLink);

        /// <summary>
        /// Gets whitelisted users that are not accessible for current users.
        /// </summary>
        /// <param name="link">The Live Link to revoke the access to.</param>
        /// <returns>List of emails  that are not accessible for current users.</returns>
        Task<List<string>> GetWhitelistedUsersNotAllowedCurrentlyAsync(ProtoWrapper<LiveLinkState> link);

        /// <summary>
        /// Gets LiveLink either active or not.
        /// </summary>
        /// <param name="fsPath">The specified path.</param>
        /// <returns>Null if live link not found.</returns>
        ProtoWrapper<LiveLinkState> GetExistingLiveLink(string fsPath);

        /// <summary>
        /// Gets active LiveLink at a certain path in a Tresor.
        /// </summary>
        /// <param name="tresorId">The Tresor id.</param>
        /// <param name="relPath">The item relative path.</param>
        /// <returns>Null if live link not found.</returns>
        ProtoWrapper<LiveLinkState> GetExistingActiveLiveLink(TresorId tresorId, string relPath = null);

        /// <summary>
        /// Determines whether the current user has an activated livelink for the specified path.
        /// </summary>
        /// <param name="fsPath">The specified path.</param>
        /// <returns>files or folders active link.</returns>
        bool HasActiveLiveLink(string fsPath);

        /// <summary>
        /// Determines whether the current user has an activated livelink for the specified path.
        /// </summary>
        /// <param name="tresorId">The Tresor id.</param>
        /// <param name="relPath">The rel path.</param>
        /// <returns>files or folders active link.</returns>
        bool HasActiveLiveLink(TresorId tresorId, string relPath);

        /// <summary>
        /// Determines whether the current user has an activated livelink for the specified path.
        /// </summary>
        /// <param name="tresorId">The Tresor id.</param>
        /// <param name="relPath">The rel path.</param>
        /// <param name="usages"> For which livelinkusages we want to look for. Empty shall check all usages.</param>
        /// <returns>files or folders active link.</returns>
        bool HasActiveLiveLinkInsideFolder(TresorId tresorId, string relPath, LiveLinkState.Types.LinkUsage[] usages = null);

        /// <summary>
        /// Show message box if user wants to delete/Edit file/folder with active live link.
        /// </summary>
        /// <param name="tresorId">TresorId.</param>
        /// <returns>EditFailReason enum value depending on user choice.</returns>
        EditFailReason CanEditLiveLinkWithWarningWindow(TresorId tresorId);

        /// <summary>
        /// Gets the Parent Folder with the closest at the folders to the file/folder as a live link.
        /// If current folder is not a live link also return null.
        /// </summary>
        /// <param name="tresorId">tresor id.</param>
        /// <param name="relPath">current folders rel path.</param>
        /// <returns>The parent folder where the closes match has been found.</returns>
        ProtoWrapper<LiveLinkState> GetClosestParentFolderLink(TresorId tresorId, string relPath);

        /// <summary>
        /// Gets updated live link email whitelist.
        /// </summary>
        /// <param name="parameter"> The update allow list parameter. </param>
        /// <returns>New emails compared to existing whitelist.</returns>
        Task<List<string>> GetUpdatedWhitelistAsync(UpdateAllowListParameter parameter);
    }
}

/*
 * Declares the main application model as one interface that joins model creation, disposal, login
 * and sync information, and property-change notification. It adds a content switcher, the current
 * user, the main window view model and a registration flag. Beside it sit the enums for sync
 * state, kickout sources, revoke failure reasons and where a proxy error came from.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Model
{
    public interface IMainModel : ZenlavoModel.ICreatableModel, IDisposable, IUserLoginInfo, INotifyPropertyChanged
    {

        AdditionalContentSwitcher ContentSwitcher { get; set; }
        ZenlavoModel.UserSpecificObjects CurrentUser { get; set; }

        MainWindowViewModel MainWindowVm { get; }
        bool FromRegistration { get; set; }
        void ResetToGlobalSelectedTresors();
        void RaiseSyncStateChanged();

        /// <summary>
        /// forcedSetFolderIcons has no default, so callers must choose it; setValueTo is false
        /// unless passed.
        /// </summary>
        Task RefreshOsSpecificStuffAsync(bool forcedSetFolderIcons, bool setValueTo = false);
    }

    /// <summary>
    /// Numbered from 1, so default(SyncStatus), which is 0, matches no named member.
    /// </summary>
    public enum SyncStatus
    {
        Idle = 1,
        Syncing = 2,
        Paused = 3
    }

    internal enum KickoutSourceType
    {
        PendingMember = 0,
        Member = 1,

        PendingLinkMember = 2,
        LinkMember = 3,

        PublicLink = 4
    }

    public enum RevokeFailReason
    {
        NoReason = 0,
        Permission = 1,
        OtherUserWarning = 2
    }

    public enum ProxyErrorSource
    {
        LoginProcess = 0,
        RegisterProcess = 1,
        None = 2
    }

    public interface IUserLoginInfo : INotifyPropertyChanged
    {
        ulong MaximumBytes { get; }

        ulong UsedBytes { get; }

        bool LoggedIn { get; }

        bool SyncEnabled { get; }

        /// <summary>
        /// This string property has the same name as the SyncStatus enum; the enum value itself is
        /// exposed as SyncState.
        /// </summary>
        string SyncStatus { get; }

        bool NetworkConnection { get; }
        SyncStatus SyncState { get; }

        /// <summary>
        /// Handlers receive the new SyncStatus value.
        /// </summary>
        event Action<SyncStatus> SyncStateChanged;

        Task EnableSyncAsync(bool isSleep);
        Task DisableSyncAsync(bool isSleep);
        void ShowInvitationInfoDialog(Zenlavo.AsyncCore.ManagedWrapper.TresorId id);
        Task ExitFromApplicationAsync();
    }
}

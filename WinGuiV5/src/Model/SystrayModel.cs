/*
 * Owns the tray icon and its menu view model. The constructor wires each menu command, and Prepare
 * creates the icon, hooks its click and menu events and registers this instance with
 * NotifyIconManager.Instance. SetUserDataLoginInfo attaches a logged-in user and subscribes to its
 * property changes, which drive the icon image, tooltip and status text. ResetSystray detaches the
 * user and restores the logged-out text. The menu content is refreshed each time the menu is about
 * to open. DisposeSystray unhooks events, resets, optionally closes windows and disposes the icon.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Controls;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Model
{
    public class SystrayModel
    {
        public NotifyIconManager NotifyIconManager;
        public IUserLoginInfo UserLoginInfo;
        private const int recentChangesCount = 10;

        /// <summary>
        /// Set by ExitCommand; once true, the open-window and proxy commands do nothing.
        /// </summary>
        private bool shuttingDown { get; set; }

        public SystrayNotViewModel SystrayNotVM { get; set; }
        internal IZenlavoNotifyIcon SystrayIcon { get; set; }

        public bool HasNetworkConnection { get; set; }
        public bool IsDrmNeedsFullReinstall { get; set; }

        public bool IsInvitationPresent { get; set; }

        /// <summary>
        /// Last sync state seen from the user, starting at Idle. The SyncState handler redraws the
        /// icon only when a new value differs from this one.
        /// </summary>
        private SyncStatus syncState = SyncStatus.Idle;

        public SystrayModel()
        {
            IsDrmNeedsFullReinstall = false;
            IsInvitationPresent = false;
            HasNetworkConnection = true;
            shuttingDown = false;

            SystrayNotVM = new SystrayNotViewModel
            {
                ExitCommand = new DelegateCommand(arg =>
                {
                    shuttingDown = true;
                    if (UserLoginInfo != null)
                    {
                        UserLoginInfo.ExitFromApplication();
                    }
                    else
                    {
                        App.Current.Global.ExitFromApplication();
                    }
                }),
                OpenZenlavoCommand = new DelegateCommand(arg =>
                {
                    if (shuttingDown)
                    {
                        return;
                    }
                        try
                        {
                            App.Current.MainWindow.ShowWindow();

                            // A minimized main window is restored to Normal before activation; any
                            // failure is logged, not rethrown.
                            if (App.Current.MainWindow.WindowState == WindowState.Minimized)
                            {
                                App.Current.MainWindow.WindowState = WindowState.Normal;
                            }

                            App.Current.MainWindow.Activate();
                        }
                        catch (Exception ex)
                        {
                            App.Current.Logger.LogError("Failed to open window from systray! ", ex);
                        }
                }),
                SetProxyCommand = new AsyncDelegateCommand(async arg =>
                {
                    if (shuttingDown)
                    {
                        return;
                    }
                    try
                    {
                        // No proxy dialog is opened while a modal dialog is already showing.
                        if (App.Current.ModalHost.IsModalDialogShowing())
                        {
                            return;
                        }
                        await ZenlavoModelBase.HandleProxyError(ZenlavoModelBase.ProxyErrorSource.None, true);
                    }
                    catch (Exception ex)
                    {
                        App.Current.Logger.LogError("Failed to open proxy window from systray! ", ex);
                    }
                }),
                ShowSettingsWindowCommand = new DelegateCommand(arg =>
                {
                    // Settings open only for an attached user; without one the command does
                    // nothing.
                    if (UserLoginInfo != null)
                    {
                        UserLoginInfo.OpenSettings();
                        App.Current.MainWindow.ShowWindow();
                        App.Current.MainWindow.Activate();
                    }
                }),
                PauseSyncingCommand = new DelegateCommand(arg =>
                {
                    if (UserLoginInfo != null)
                    {
                        UserLoginInfo.DisableSync();
                    }
                }),
                ResumeSyncingCommand = new DelegateCommand(arg =>
                {
                    if (UserLoginInfo != null)
                    {
                        UserLoginInfo.EnableSync();
                    }
                }),
                OpenInvitationCommand = new DelegateCommand(arg =>
                {
                    // Only a TresorId parameter opens the invitation dialog; any other argument is
                    // ignored.
                    if (UserLoginInfo != null && arg is TresorId)
                    {
                        UserLoginInfo.ShowInvitationInfoDialog((TresorId) arg);
                    }
                }),
            };

            // Runs after SystrayNotVM and all its commands are assigned, because Prepare uses the
            // view model and binds the double-click to its open command.
            Prepare();
        }

        internal void UpdateAllInvitations(PendingTresorModel[] invs)
        {
            // A null or empty array clears the invitation flag. The icon is then redrawn so its
            // invitation variant matches.
            IsInvitationPresent = invs != null && invs.Length != 0;
            SystrayNotVM?.UpdateInvitations(invs);
            refreshSystrayIcon();
        }

        private void HideAllWindows()
        {
            // Null entries are skipped; every other window is hidden, not closed.
            for (int i = App.Current.Windows.Count - 1; i >= 0; --i)
            {
                var window = App.Current.Windows[i];
                if (window == null)
                {
                    continue;
                }
                window.HideWindow();
            }
        }
        internal void CloseAllWindows()
        {
            // Closing a window removes it from App.Current.Windows, so walking from the last index
            // keeps the remaining indices valid. Exceptions from a single Close are swallowed so
            // the rest still close.
            for (int i = App.Current.Windows.Count - 1; i >= 0; --i)
            {
                try
                {
                    App.Current.Windows[i]?.Close();

                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Refreshes the menu data before it opens. Logged out, it zeroes storage figures and shows
        /// the logged-out menu. Logged in, it copies login, sync and storage values, loads recent
        /// changes and refreshes invitations.
        /// </summary>
        private async Task updateContextMenuContent()
        {
            if (UserLoginInfo == null)
            {
                SystrayNotVM.IsLoggedIn = false;
                SystrayNotVM.MaximumBytes = 0;
                SystrayNotVM.UsedBytes = 0;
                SystrayIcon.SetContextMenu(SystrayNotVM.LoggedOutContextMenu);
                return;
            }

            SystrayNotVM.IsLoggedIn = UserLoginInfo.LoggedIn;
            SystrayNotVM.IsSyncingPaused = !UserLoginInfo.SyncEnabled;
            SystrayNotVM.MaximumBytes = UserLoginInfo.MaximumBytes;
            SystrayNotVM.UsedBytes = UserLoginInfo.UsedBytes;

            RecentlyChangedFile[] recentChanges = null;
            try
            {
                if (UserLoginInfo != null)
                {
                    recentChanges = await UserLoginInfo.GetRecentChanges();
                }
            }
            catch (Exception e)
            {
                // When recent changes cannot be fetched, the error is logged and the menu keeps
                // its previous list.
                await App.Current.Logger.LogError("Cannot get recent changes!", e);
            }

            if (recentChanges != null)
            {
                foreach (var recentlyChangedFile in recentChanges)
                {
                    // Each file's icon is loaded before the list is handed to the view model.
                    recentlyChangedFile.LoadIconForFile();
                }
                SystrayNotVM.UpdateRecentChanges(recentChanges);
            }

            // The invitation refresh is queued on the GUI dispatcher; exceptions there are
            // ignored.
            RunOnGui(() =>
            {
                try
                {
                    if (UserLoginInfo != null)
                    {
                        UpdateAllInvitations(UserLoginInfo.GetPendingTresorList());
                    }
                } catch
                {
                    /// NOP, because user is already logged out
                }
            });
        }

        private void Prepare()
        {
            SystrayNotVM.InitSystrayMenus();
            SystrayNotVM.UpdateInvitations(null);

            NotifyIconManager = new NotifyIconManager();
            // The first icon depends on IsInvitationPresent, which is still false here, and the
            // tooltip starts as "Not logged in".
            SystrayIcon = new ZenlavoNotifyIcon(new System.Drawing.Icon(ContextEnvironment.GetSystrayNormal(IsInvitationPresent)), "Not logged in", App.Current.Dispatcher);
            SystrayIcon.SetContextMenu(SystrayNotVM.LoggedOutContextMenu);

            SystrayIcon.DoubleClick += SystrayNotVM.ExecuteOpenZenlavoCommand;
            SystrayIcon.LeftClick += SystrayIcon_LeftClick;
            SystrayIcon.IsVisible = true;

            // Registers this instance on the manager's shared instance, which is reached through
            // Instance rather than the field created just above.
            NotifyIconManager.Instance.SystrayModel = this;

            if (SystrayIcon != null)
            {
                SystrayIcon.BeforeContextMenuOpen += SystrayIcon_BeforeContextMenuOpen;
                SystrayIcon.ContextMenuClosed += SystrayIcon_ContextMenuClosed;
            }
            else
            {
                App.Current.Logger.LogError("Cannot reach SystrayIcon, unable to capture opening event. Data will be invalid on systray menu!");
            }
        }

        private void SystrayIcon_LeftClick(object sender, EventArgs e)
        {
            App.Current?.Global?.ReportUserInteractionForced();
        }

        private void SystrayIcon_ContextMenuClosed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// async void event handler: it reports user interaction first, then awaits the menu
        /// refresh.
        /// </summary>
        private async void SystrayIcon_BeforeContextMenuOpen(object sender, EventArgs e)
        {
            App.Current?.Global?.ReportUserInteractionForced();
            await updateContextMenuContent();
        }

        /// <summary>
        /// A null value just clears the user. A non-null one switches to the default menu, shows
        /// its current sync status and subscribes to its property changes.
        /// </summary>
        internal void SetUserDataLoginInfo(IUserLoginInfo uli)
        {
            UserLoginInfo = uli;
            if (UserLoginInfo != null)
            {
                SystrayNotVM.InitializeSystrayVM();
                SystrayIcon.SetContextMenu(SystrayNotVM.DefaultContextMenu);
                changeSystrayMessages(UserLoginInfo.SyncStatus);
                UserLoginInfo.PropertyChanged += UserLoginInfo_PropertyChanged;
            }
        }

        private void UserLoginInfo_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "NetworkConnection":
                    if (UserLoginInfo != null && SystrayNotVM != null)
                    {
                        HasNetworkConnection = UserLoginInfo.NetworkConnection;
                        // Losing the network shows the no-internet icon and message. Regaining it
                        // restores the normal icon for the current invitation flag and the user's
                        // sync status text.
                        SystrayIcon.ChangeIcon(new System.Drawing.Icon(HasNetworkConnection
                            ? ContextEnvironment.GetSystrayNormal(IsInvitationPresent)
                            : ContextEnvironment.GetSystrayNoInternet()));

                        if (!HasNetworkConnection)
                            changeSystrayMessages(Resources.Systray_NoInternet);
                        else
                            changeSystrayMessages(UserLoginInfo.SyncStatus);
                    }
                    break;


                case "DrmNeedsFullReinstall":
                    if (UserLoginInfo != null)
                    {
                        IsDrmNeedsFullReinstall = UserLoginInfo.DrmNeedsFullReinstall;
                        refreshSystrayIcon();
                        // Keeps only the tooltip part before the first " - ", or all of it when
                        // there is none, then re-adds the current error text. For example, "Idle -
                        // X" keeps "Idle".
                        string tooltipText = SystrayIcon.GetSystrayToolTipText();
                        int lastIndex = tooltipText.IndexOf(" - ");
                        if (lastIndex == -1)
                        {
                            lastIndex = tooltipText.Length;
                        }
                        SystrayIcon.ChangeToolTipText(tooltipText.Substring(0, lastIndex), getAllErrors());
                        // The balloon appears only when a reinstall is needed and its tooltip is
                        // enabled. Clicking it shows the main window and starts the DRM install if
                        // a user is still attached.
                        if (UserLoginInfo.DrmNeedsFullReinstall && UserLoginInfo.DrmFullReinstallToolTipEnabled)
                        {
                            NotifyIconManager.Instance.OnceShowBalloonTip(Resources.Systray_Drm_BalloonHeader,
                                Resources.Systray_Drm_BalloonBody,
                                () =>
                                {
                                    App.Current.MainWindow.ShowWindow();
                                    App.Current.MainWindow.Activate();
                                    if (UserLoginInfo != null)
                                    {
                                        UserLoginInfo.InstallDrm();
                                    }
                                }, BalloonIcon.Warning, false);
                        }
                    }
                    break;

                case "SyncState":
                    if (UserLoginInfo != null)
                    {
                        var previousState = syncState;
                        syncState = UserLoginInfo.SyncState;
                        if (previousState != syncState)
                        {
                            refreshSystrayIcon();
                        }
                    }
                    break;

                case "SyncStatus":
                    if (UserLoginInfo != null)
                    {
                        // While offline, sync status updates leave the no-internet message in
                        // place; with no user, the not-logged-in text is shown.
                        if (HasNetworkConnection)
                        {
                            changeSystrayMessages(UserLoginInfo.SyncStatus);
                        }
                    }
                    else
                    {
                        changeSystrayMessages();
                    }
                    break;
            }
        }

        /// <summary>
        /// Picks the icon image. With the network down it does nothing, so the no-internet icon
        /// stays. A needed DRM reinstall overrides the sync state. Otherwise Syncing, Idle and
        /// Paused each select their image with the invitation variant.
        /// </summary>
        private void refreshSystrayIcon()
        {
            if (UserLoginInfo != null && SystrayNotVM != null && HasNetworkConnection)
            {
                if (IsDrmNeedsFullReinstall)
                {
                    SystrayIcon.ChangeIcon(new System.Drawing.Icon(ContextEnvironment.GetSystrayWarning()));
                }
                else
                {
                    switch (UserLoginInfo.SyncState)
                    {
                        case SyncStatus.Syncing:
                            SystrayIcon.ChangeIcon(new System.Drawing.Icon(ContextEnvironment.GetSystraySyncing(IsInvitationPresent)));
                            break;

                        case SyncStatus.Idle:
                            SystrayIcon.ChangeIcon(new System.Drawing.Icon(ContextEnvironment.GetSystrayNormal(IsInvitationPresent)));
                            break;

                        case SyncStatus.Paused:
                            SystrayIcon.ChangeIcon(new System.Drawing.Icon(ContextEnvironment.GetSystrayPaused(IsInvitationPresent)));
                            break;
                        }
                }
            }
            else if (UserLoginInfo == null && SystrayNotVM != null && HasNetworkConnection)
            {
                try
                {
                    // Logged out, the normal icon is shown; a NullReferenceException here is
                    // swallowed.
                    SystrayIcon.ChangeIcon(new System.Drawing.Icon(ContextEnvironment.GetSystrayNormal(IsInvitationPresent)));
                }
                catch (NullReferenceException) { }
            }
        }

        /// <summary>
        /// A null message means logged out. An empty message becomes the logged-in-but-idle text.
        /// Any other text is used as is, together with the current error text for the tooltip.
        /// </summary>
        private void changeSystrayMessages(string message = null)
        {
            if (message == null)
            {
                SystrayNotVM.StatusMessage = Resources.Systray_NotLoggedIn;
                if (SystrayIcon != null)
                {
                    SystrayIcon.ChangeToolTipText(Resources.Systray_NotLoggedIn);
                }
            }
            else
            {
                if (message == "")
                {
                    message = Resources.Systray_LoggedInButIdle;
                }

                SystrayNotVM.StatusMessage = message;
                if (SystrayIcon != null)
                {
                    SystrayIcon.ChangeToolTipText(message, getAllErrors());
                }
            }
        }

        internal void SetUserSubscription(UserspaceState.Types.SubscriptionType subscriptionType)
        {
            // Only ProfessionalBusiness disables the upgrade item; other subscription types leave
            // the menu unchanged.
            if (subscriptionType == UserspaceState.Types.SubscriptionType.ProfessionalBusiness)
            {
                SystrayNotVM.DisableUpgradeMenuItem();
            }
        }

        private string getAllErrors()
        {
            // Returns the DRM text while a reinstall is needed, otherwise null, which is the only
            // error currently reported.
            if (IsDrmNeedsFullReinstall)
            {
                return Resources.Systray_DrmNotInstalled;
            }
            return null;
        }

        internal void ResetSystray()
        {
            try
            {
                if (UserLoginInfo != null)
                {
                    // The handler is removed before the reference is cleared, so later changes
                    // from that user no longer update the tray.
                    UserLoginInfo.PropertyChanged -= UserLoginInfo_PropertyChanged;
                }
            }
            catch
            {
                //Should not happen, but just in case
            }
            UserLoginInfo = null;
            changeSystrayMessages();
            SystrayNotVM?.Deinitialize();
        }

        /// <summary>
        /// Unhooks icon events and resets the user. When onGuiBlocking is true, closing windows is
        /// skipped. Then the view model and icon are disposed.
        /// </summary>
        internal void DisposeSystray(bool onGuiBlocking)
        {
            try
            {
                SystrayIcon.BeforeContextMenuOpen -= SystrayIcon_BeforeContextMenuOpen;
                SystrayIcon.ContextMenuClosed -= SystrayIcon_ContextMenuClosed;
                SystrayIcon.DoubleClick -= SystrayNotVM.ExecuteOpenZenlavoCommand;
            }
            catch
            {
                //Should not happen, but just in case
            }

            ResetSystray();

            if (!onGuiBlocking)
            {
                // we must use try catch because for unknown reason, we could not reach again the dispatcher, assume the dispatcher is locked
                try
                {
                    CloseAllWindows();
                }
                catch (System.InvalidOperationException)
                {
                    // After an InvalidOperationException the close is retried synchronously
                    // through the application dispatcher.
                    App.Current.Dispatcher.Invoke(CloseAllWindows);
                }
            }

            SystrayNotVM?.TryDisposeEverything();
            SystrayIcon?.Dispose();
        }

        public void RunOnGui(Action guiTask, DispatcherPriority prio = DispatcherPriority.ApplicationIdle)
        {
            // Queues the action without waiting for it, at ApplicationIdle unless another priority
            // is given.
            App.Current.Dispatcher.BeginInvoke(guiTask, prio);
        }
    }

    /// <summary>
    /// Data for one pending tresor invitation; arrays of it are passed to UpdateAllInvitations and
    /// on to the menu view model.
    /// </summary>
    public class PendingTresorModel
    {
        public TresorId Id { get; set; }
        public string TresorName { get; set; }

        public string UniqueId { get; set; }
        public string InviterEmail { get; set; }
        public string InviterName { get; set; }
        public TresorState.Types.State State { get; set; }
        public string ShareMessage { get; set; }

        public PendingTresorModel() { }

        public bool IsNewPendingTresor { get; set; }
    }
}

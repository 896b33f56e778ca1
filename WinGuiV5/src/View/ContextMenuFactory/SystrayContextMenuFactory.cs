/*
 * Builds the system tray menu from the cached session state each time it is requested.
 * BuildContextMenuAsync picks one of three layouts: signed out, signed in with the Edx product, or
 * the full signed-in workspace. Each layout replaces the shared _contextMenu field before the Add
 * helpers append sections to it, so those helpers rely on a build having just created the menu.
 * Menu commands are created once in the constructor and delegate to the systray service.
 * Invitation and recent-change entries get per-item commands that open the main window, act on the
 * item and log a metric.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Styles;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities;

namespace WinGuiV5.View.ContextMenuFactory
{
    /// <summary>
    /// Used by the Zenlavo Systray icon
    /// </summary>
    public class SystrayContextMenuFactory : ContextMenuFactoryBase
    {
        private readonly ICoreService _coreService;
        private readonly ISystrayService _systrayService;
        private readonly IIconService _iconService;
        private readonly ITresorService _tresorService;

        /// <summary>
        /// Replaced on every build, and GetContextMenuAsync returns whatever the latest build left
        /// here.
        /// </summary>
        private System.Windows.Controls.ContextMenu _contextMenu;

        public ICommand OpenZenlavoCommand { get; }
        public ICommand SetProxyCommand { get; }
        public ICommand UpgradeProCommand { get; }
        public ICommand PauseSyncingCommand { get; }
        public ICommand ResumeSyncingCommand { get; }
        public ICommand ShowSettingsWindowCommand { get; }
        public ICommand ShowEdxSettingsWindowCommand { get; }
        public ICommand ExitCommand { get; }

        public SystrayContextMenuFactory(ICoreService coreService, ISystrayService systrayService, IIconService iconService,
            ITresorService tresorService)
        {
            _coreService = coreService;
            _systrayService = systrayService;
            _iconService = iconService;
            _tresorService = tresorService;

            // Only opening the window is synchronous, and every other action awaits its service
            // call through AsyncDelegateCommand.
            OpenZenlavoCommand = new DelegateCommand(_ => _systrayService.OpenZenlavo());
            SetProxyCommand = new AsyncDelegateCommand(async _ => await _systrayService.SetProxyCommandAsync());
            UpgradeProCommand = new AsyncDelegateCommand(async _ => await _systrayService.UpgradeProAsync());
            PauseSyncingCommand = new AsyncDelegateCommand(async _ => await _systrayService.PauseSyncingAsync());
            ResumeSyncingCommand = new AsyncDelegateCommand(async _ => await _systrayService.ResumeSyncingAsync());
            ShowSettingsWindowCommand = new AsyncDelegateCommand(async _ => await _systrayService.ShowSettingsWindowAsync());
            ShowEdxSettingsWindowCommand = new AsyncDelegateCommand(async _ => await _systrayService.ShowEdxSettingsWindowAsync());
            ExitCommand = new AsyncDelegateCommand(async _ => await _systrayService.ExitAsync());
        }

        public async Task BuildContextMenuAsync()
        {
            // Edx is checked only for signed-in users, and any state other than LoggedIn gets the
            // signed-out layout.
            if (_coreService.Cache.UserspaceState.State == UserspaceState.Types.State.LoggedIn)
            {
                if (_coreService.Cache.UserspaceState.HasEdxProduct())
                {
                    BuildEdxLoggedInMenu();
                }
                else
                {
                    await BuildLoggedInWorkspaceMenuAsync();
                }
            }
            else
            {
                BuildNotLoggedInMenu();
            }
        }

        public async Task<System.Windows.Controls.ContextMenu> GetContextMenuAsync()
        {
            // Rebuilding on every request keeps invitations, storage, status and the pause flag
            // current.
            await BuildContextMenuAsync();
            return _contextMenu;
        }

        private async Task BuildLoggedInWorkspaceMenuAsync()
        {
            // Sections come in this order: invitations, bold Open, recent changes, storage and
            // status, Settings, upgrade, pause or resume, Exit. The optional sections go through
            // ErrorHandlerUtils wrappers while the fixed entries are added directly. The
            // invitation, recent-change and storage helpers end with their own separator.
            _contextMenu = CreateContextMenu(null, "LoggedInMenu");
            ErrorHandlerUtils.HandleExceptions(AddInvitationItems);

            _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_OpenZenlavo, OpenZenlavoCommand, automationId: "Open", isBold: true));

            // Awaited before continuing so that recent changes land above storage and status in
            // the menu.
            await ErrorHandlerUtils.HandleExceptionsAsync(AddRecentItemsAsync);
            ErrorHandlerUtils.HandleExceptions(AddStorageAndStatusItems);

            _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_Settings, ShowSettingsWindowCommand, automationId: "Settings"));
            ErrorHandlerUtils.HandleExceptions(AddUpgradeMenuItem);
            ErrorHandlerUtils.HandleExceptions(AddSyncPauseResumeMenuitem);
            _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_Exit, ExitCommand, automationId: "Exit"));
        }

        private void BuildEdxLoggedInMenu()
        {
            // The Edx layout has just Open, the Edx settings window and Exit.
            _contextMenu = CreateContextMenu(null, "LoggedInMenu");
            _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_OpenZenlavo, OpenZenlavoCommand, automationId: "Open", isBold: true));
            _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_Settings, ShowEdxSettingsWindowCommand, automationId: "Settings"));
            _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_Exit, ExitCommand, automationId: "Exit"));
        }

        private void AddUpgradeMenuItem()
        {
            // Every subscription type other than Pro gets the upgrade entry.
            if (_coreService.Cache.UserspaceState.SubscriptionType == UserspaceState.Types.SubscriptionType.Pro)
            {
                return;
            }

            _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_Upgrade, UpgradeProCommand, 
                automationId: "Exit"));
        }

        private void BuildNotLoggedInMenu()
        {
            _contextMenu = CreateContextMenu(null, "NotLoggedInMenu");
            _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_OpenZenlavo, OpenZenlavoCommand, automationId: "Open"));
            _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_SetProxy, SetProxyCommand, automationId: "SetProxy"));
            _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_Exit, ExitCommand, automationId: "Exit", foregroundBrushRes: "ZenlavoRed"));
        }

        private void AddInvitationItems()
        {
            // Only invitations that await approval and are not hidden are offered.
            var invs = _coreService.Cache.Tresors.Values
                .Where(x => x.Proto.State == TresorState.Types.State.ForApprovalInvitation)
                .Where(x => !x.Proto.IsHidden)
                .ToList();

            if (invs.Count == 0)
            {
                return;
            }

            // One invitation becomes a top-level entry, and two or more are grouped under a
            // submenu headed by the pending invitations resource. The header is the inviter name,
            // a space, then the invitation text formatted with the tresor name. The null argument
            // lets the command parameter fall back to Source, and the tresor name becomes the
            // automation id.
            if (invs.Count == 1)
            {
                var header = TresorStateExtensions.GetInviterName(invs[0].Proto) + " " + Smart.Format(Resources.Systray_Invitation, invs[0].Proto.Name);
                _contextMenu.Items.Add(CreateMenuItem(header, new AsyncDelegateCommand(async _ => await ShowInvitationAsync(invs[0].TresorId)), null, invs[0].Proto.Name));
            }
            else if (invs.Count > 1)
            {
                var firstLevelMenu = new List<System.Windows.Controls.MenuItem>();
                foreach (var invitationItem in invs)
                {
                    var header = TresorStateExtensions.GetInviterName(invitationItem.Proto) + " " + Smart.Format(Resources.Systray_Invitation, invitationItem.Proto.Name);
                    // Each lambda captures its own loop variable, so every entry opens its own
                    // invitation.
                    firstLevelMenu.Add(CreateMenuItem(header, new AsyncDelegateCommand(async _ => await ShowInvitationAsync(invitationItem.TresorId)), null, invitationItem.Proto.Name));
                }

                _contextMenu.Items.Add(CreateContextMenuItemWithChildren(Resources.Systray_PendingInvitations, firstLevelMenu, "PendingInvitation"));
            }

            // Reached only when at least one invitation was added, because an empty list returns
            // early.
            _contextMenu.Items.Add(CreateSeparator());

        }

        private async Task AddRecentItemsAsync()
        {
            var recentItems = await _systrayService.GetRecentChangesAsync();

            // A null or empty result shows a disabled placeholder instead of a submenu.
            if (recentItems != null && recentItems.Length != 0)
            {
                var firstLevelMenu = new List<System.Windows.Controls.MenuItem>();
                foreach (var recChF in recentItems)
                {
                    var mi = CreateMenuItem(recChF.TimestampAndName, new DelegateCommand(_ => ShowRecentItemLocation(recChF)));
                    // Icons are fetched one at a time by file name, so the menu waits for every
                    // icon before continuing.
                    ContextMenuItemDependencies.SetInnerIcon(mi, await _iconService.GetIconAsync(recChF.Name, ThirdParty.IconReader.IconSize.Small, false));

                    firstLevelMenu.Add(mi);
                }

                _contextMenu.Items.Add(CreateContextMenuItemWithChildren(Resources.Systray_RecentChangesOpenable, firstLevelMenu, "RecentChangesOpenable"));
            }
            else
            {
                _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_NoRecentChanges, isEnabled: false, automationId: "RecentChanges"));
            }

            // Added whether or not there were recent changes.
            _contextMenu.Items.Add(CreateSeparator());
        }

        private void AddStorageAndStatusItems()
        {
            var us = _coreService.Cache.UserspaceState;
            // Trash counts toward usage, so used plus trash storage is compared with the maximum.
            // An empty percentage text is replaced by the updating-storage message.
            var percentageText = CommonUtils.GetPercentageTextFromBytes(us.UsedStorage + us.TrashStorage, us.MaximumStorage);
            var text = string.IsNullOrEmpty(percentageText) ? Resources.Settings_UpdatingStorage : percentageText;
            // Both entries are disabled, so they show information without acting.
            _contextMenu.Items.Add(CreateMenuItem(text, isEnabled: false, automationId: "StorageInfo"));
            _contextMenu.Items.Add(CreateMenuItem(_systrayService.StatusMessage, isEnabled: false, automationId: "StatusMessage"));
            _contextMenu.Items.Add(CreateSeparator());
        }

        private void AddSyncPauseResumeMenuitem()
        {
            // The global pause flag decides which of the two entries appears, never both.
            if (CoreBase.GlobalState.PauseSync)
            {
                _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_ResumeSync, ResumeSyncingCommand, automationId: "Resume"));
            }
            else
            {
                _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_PauseSync, PauseSyncingCommand, automationId: "Pause"));
            }
        }

        private async Task ShowInvitationAsync(TresorId tresorId)
        {
            // The main window is brought up first, the invitation dialog is awaited, and the
            // metric is logged only after the dialog returns.
            SimpleIoc.Default.GetInstance<IWindowService>().OpenWindowFromSystray();
            await _tresorService.ShowMoreInvitationInfoDialogAsync(tresorId);
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.StatusBarMenuAction, new Dictionary<string, string>
            {
                { "action", "invitation" },
                { "is_logged_in", _coreService.Cache.UserspaceState.IsLoggedIn().ToMetricsBool() }
            });
        }

        private static void ShowRecentItemLocation(RecentlyChangedFile recChF)
        {
            SimpleIoc.Default.GetInstance<IWindowService>().OpenWindowFromSystray();
            // The item's own OpenCommand does the opening with a null parameter, and the metric
            // records the status menu as the source.
            recChF.OpenCommand.Execute(null);
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.RecentChangeItemClicked, new Dictionary<string, string> { { "source", "status_menu" } });
        }
    }
}

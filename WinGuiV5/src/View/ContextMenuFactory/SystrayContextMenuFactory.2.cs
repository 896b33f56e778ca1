/*
 * Builds the system-tray context menu, choosing a logged-in or a not-logged-in layout from the
 * cached userspace state. The constructor creates the command objects once, and each forwards to
 * the systray service. Each build assigns a new ContextMenu to _contextMenu, and the private Add*
 * helpers append to that field. They must therefore run only after it is created, and in the order
 * GetLoggedInMenuAsync calls them. GetContextMenuAsync rebuilds on every call, so invitations,
 * recent files, storage, status and pause state reflect the moment the menu is requested.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.ThirdParty.IconReader;
using WinGuiV5.Styles;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using SmartFormat;

namespace WinGuiV5.View.ContextMenuFactory
{
    public class SystrayContextMenuFactory : ContextMenuFactoryBase
    {
        private readonly ICoreService _coreService;
        private readonly ISystrayService _systrayService;
        private readonly IIconService _iconService;
        private readonly ITresorService _tresorService;

        /// <summary>
        /// These are public setters. A command assigned before the next build is what new items
        /// bind to, and items already built keep the old command.
        /// </summary>
        public ICommand OpenZenlavoCommand { get; set; }
        public ICommand SetProxyCommand { get; set; }
        public ICommand UpgradeProCommand { get; set; }
        public ICommand PauseSyncingCommand { get; set; }
        public ICommand ResumeSyncingCommand { get; set; }
        public ICommand ShowSettingsWindowCommand { get; set; }
        public ICommand ExitCommand { get; set; }

        /// <summary>
        /// Holds the menu under construction. It is replaced on every build, and all Add* helpers
        /// write into whichever menu it holds at that moment.
        /// </summary>
        private ContextMenu _contextMenu;

        public SystrayContextMenuFactory(ICoreService coreService, ISystrayService systrayService, IIconService iconService, ITresorService tresorService)
        {
            _coreService = coreService;
            _systrayService = systrayService;
            _iconService = iconService;
            _tresorService = tresorService;

            // Only opening the main window is synchronous. Every other action awaits the service
            // through an AsyncDelegateCommand.
            OpenZenlavoCommand = new DelegateCommand(_ => _systrayService.OpenZenlavo());
            SetProxyCommand = new AsyncDelegateCommand(async _ => await _systrayService.SetProxyCommandAsync());
            UpgradeProCommand = new AsyncDelegateCommand(async _ => await _systrayService.UpgradeProAsync());
            PauseSyncingCommand = new AsyncDelegateCommand(async _ => await _systrayService.PauseSyncingAsync());
            ResumeSyncingCommand = new AsyncDelegateCommand(async _ => await _systrayService.ResumeSyncingAsync());
            ShowSettingsWindowCommand = new AsyncDelegateCommand(async _ => await _systrayService.ShowSettingsWindowAsync());
            ExitCommand = new AsyncDelegateCommand(async _ => await _systrayService.ExitAsync());
        }       

        public async Task BuildContextMenuAsync()
        {
            // Only the Initialized state gets the full menu. Every other state falls back to the
            // short three-item menu.
            _contextMenu = _coreService.Cache.UserspaceState.State == UserspaceState.Types.State.Initialized
                ? await GetLoggedInMenuAsync()
                : await GetNotLoggedInMenuAsync();
        }

        public async Task<ContextMenu> GetContextMenuAsync()
        {
            // The menu is built fresh each time, so a caller never gets a stale instance from an
            // earlier request.
            await BuildContextMenuAsync();

            return _contextMenu;
        }

        private async Task<ContextMenu> GetLoggedInMenuAsync()
        {
            // The order of the calls below is the visual order: invitations on top, then the bold
            // Open entry, recent files, storage and status, settings, upgrade, pause/resume and
            // exit.
            _contextMenu = CreateContextMenu(null, "LoggedInMenu");

            AddInvitationItems();

            _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_OpenZenlavo, OpenZenlavoCommand, automationId: "Open", isBold: true));

            await AddRecentItemsAsync();

            AddStorageAndStatusItems();

            _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_Settings, ShowSettingsWindowCommand, automationId: "Settings"));

            AddUpgradeMenuItem();

            AddSyncPauseResumeMenuitem();

            _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_Exit, ExitCommand, automationId: "Exit"));

            return _contextMenu;
        }

        private void AddUpgradeMenuItem()
        {
            // Subscribers get no upgrade entry. Any other subscription type shows it.
            if (_coreService.Cache.UserspaceState.SubscriptionType == UserspaceState.Types.SubscriptionType.WithSubscription)
                return;

            _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_Upgrade, UpgradeProCommand, automationId: "Exit"));
        }

        private async Task<ContextMenu> GetNotLoggedInMenuAsync()
        {
            _contextMenu = CreateContextMenu(null, "NotLoggedInMenu");
            _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_OpenZenlavo, OpenZenlavoCommand, automationId: "Open"));
            _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_SetProxy, SetProxyCommand, automationId: "SetProxy"));
            _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_Exit, ExitCommand, automationId: "Exit", foregroundBrushRes: "ZenlavoRed"));
            // Task.FromResult wraps the synchronously built menu so both branches in
            // BuildContextMenuAsync have the same awaitable type.
            return await Task.FromResult(_contextMenu);
        }

        private void AddInvitationItems()
        {
            // Collects the tresors whose state is Invitation. ToList fixes the set, so the count
            // checks below all see the same items.
            var invs = _coreService.Cache.Tresors
            .Values.Where(x => x.Proto.State == TresorState.Types.State.Invitation).ToList();

            if (invs.Count == 0)
                return;

            if (invs.Count == 1)
            {
                // The text is the inviter's name followed by the Systray_Invitation resource, with
                // the tresor name filled in by SmartFormat.
                var invitationNotificationDisplayText = $"{invs[0].Proto.GetInviterName()} {Smart.Format(Resources.Systray_Invitation, invs[0].Proto.Name)}";
                _contextMenu.Items.Add(CreateMenuItem(
                    invitationNotificationDisplayText,
                    new AsyncDelegateCommand(async _ => await ShowInvitationAsync(invs[0].TresorId)),
                    automationId: invs[0].Proto.Name));

                _contextMenu.Items.Add(CreateSeparator());
            }

            // Two or more invitations are grouped under one Pending Invitations submenu instead of
            // crowding the top level.
            if (invs.Count > 1)
            {
                var mil = new List<MenuItem>();
                foreach (var invitationItem in invs)
                {
                    var invitationNotificationDisplayText = $"{invitationItem.Proto.GetInviterName()} {Smart.Format(Resources.Systray_Invitation, invitationItem.Proto.Name)}";
                    mil.Add(CreateMenuItem(
                        invitationNotificationDisplayText,
                        new AsyncDelegateCommand(async _ => await ShowInvitationAsync(invitationItem.TresorId)), 
                        automationId: invitationItem.Proto.Name 
                    ));
                }
                _contextMenu.Items.Add(CreateContextMenuItemWithChildren(Resources.Systray_PendingInvitations, mil, "PendingInvitation"));
            }

            _contextMenu.Items.Add(CreateSeparator());
        }

        private async Task AddRecentItemsAsync()
        {
            // A null or empty result takes the else branch and shows a disabled placeholder.
            RecentlyChangedFile[] arr = await _systrayService.GetRecentChangesAsync();

            if (arr != null && arr.Length != 0)
            {
                var mil = new List<MenuItem>();
                foreach (var recChF in arr)
                {
                    var mi = CreateMenuItem(recChF.TimestampAndName, new DelegateCommand(_ => ShowRecentItemLocation(recChF)));
                    // Icons are awaited one file at a time, so the menu is not ready until every
                    // icon lookup has finished.
                    ContextMenuItemDependencies.SetInnerIcon(mi, await _iconService.GetIconAsync(recChF.Name, IconSize.Large));
                    mil.Add(mi);
                }

                _contextMenu.Items.Add(CreateContextMenuItemWithChildren(Resources.Systray_RecentChangesOpenable, mil, automationId: "RecentChangesOpenable"));
            }
            else
            {
                _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_NoRecentChanges, isEnabled: false, automationId: "RecentChanges"));
            }

            _contextMenu.Items.Add(CreateSeparator());
        }

        private void AddStorageAndStatusItems()
        {
            var usedStorage = _coreService.Cache.UserspaceState.UsedStorage;
            var maxStorage = _coreService.Cache.UserspaceState.MaximumStorage;
            // An empty text from the percentage helper means the storage figures are not usable
            // yet, and the Updating Storage text is shown in its place.
            var messageText = CommonUtils.GetPercentageTextFromBytes(usedStorage, maxStorage);
            var storageMessage = string.IsNullOrEmpty(messageText) ? Resources.Settings_UpdatingStorage : messageText;
            _contextMenu.Items.Add(CreateMenuItem(storageMessage, isEnabled: false, automationId: "StorageInfo"));

            // The status text is read once at build time. It does not update while the menu stays
            // open.
            _contextMenu.Items.Add(CreateMenuItem(_systrayService.StatusMessage, isEnabled: false, automationId: "StatusMessage"));

            _contextMenu.Items.Add(CreateSeparator());
        }

        private void AddSyncPauseResumeMenuitem()
        {
            // The global pause flag decides which of the two entries appears, so exactly one of
            // Resume or Pause is added.
            if (CoreBase.GlobalState.PauseSync)
            {
                _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_ResumeSync, ResumeSyncingCommand, automationId: "Resume"));
                return;
            }

            _contextMenu.Items.Add(CreateMenuItem(Resources.Systray_PauseSync, PauseSyncingCommand, automationId: "Pause"));
        }

        private async Task ShowInvitationAsync(TresorId tresorId)
        {
            // The metric is logged only after the invitation dialog task completes, and it records
            // whether the user is logged in at that moment.
            await _tresorService.ShowMoreInvitationInfoDialogAsync(tresorId, true);

            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.StatusBarMenuAction,
                    new Dictionary<string, string>
                    {
                        {"action", "invitation"},
                        {"is_logged_in", _coreService.Cache.UserspaceState.IsLoggedIn().ToMetricsBool() }
                    });
        }

        private static void ShowRecentItemLocation(RecentlyChangedFile recChF)
        {
            // Runs the file's own open command first, then logs that the click came from the
            // status menu.
            recChF.OpenCommand.Execute(null);
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.RecentChangeItemClicked, new Dictionary<string, string>
            {
                {"source", "status_menu"}
            });
        }
    }
}

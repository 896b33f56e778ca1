/*
 * Owns the tray notification icon, keeps its image and tooltip in step with core state, and
 * carries out the tray menu actions. Initialize must run first: it creates the icon and subscribes
 * to userspace-state, global-state and language-change events, and each of these reruns
 * HandleEvents. HandleEvents picks one state by priority and updates both the tray icon and the
 * main window icon. Most menu actions log a StatusBarMenuAction metric and hand the work to the
 * main model or to the navigation, login or window services. Balloon tips share a single
 * click-action slot, and Dispose closes dialogs, removes the icon and unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Zenlavo.AsyncApi;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Windows;
using static Zenlavo.AsyncApi.Messages.GlobalState.Types;
using IDialogService = WinGuiV5.Services.IDialogService;
using WinGuiV5.ViewModel;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Utilities.WpfExtensions;
using System.Windows.Forms;
using static Zenlavo.AsyncApi.Messages.UserspaceState.Types;

namespace WinGuiV5.Services
{
	public class SystrayService : ISystrayService, IDisposable
	{
		private readonly ICoreService _coreService;

		private readonly INavigationService _navigationService;
		private readonly IDialogService _dialogService;
		private readonly ILoginService _loginService;
		private readonly IMainService _mainService;
		private readonly IWindowService _windowService;

		/// <summary>
		/// Null until Initialize runs; ShowTheBalloonTip returns false while it is null.
		/// </summary>
		private IZenlavoNotifyIcon SystrayIcon { get; set; }
		private bool _isDisposed;
		/// <summary>
		/// Only ExitAsync sets this, and nothing clears it, so shutdown mode lasts for the rest of
		/// the instance's life.
		/// </summary>
		private bool _isShuttingDown;

		private Boolean HasEdxProduct => _coreService.Cache.UserspaceState.HasEdxProduct();

		/// <summary>
		/// Any NetworkError value other than None counts as offline.
		/// </summary>
		private Boolean HasNetworkConnection => CoreBase.GlobalState.NetworkError == GlobalState.Types.NetworkError.None;

		/// <summary>
		/// False while there is no cache; otherwise true when any cached tresor is in the
		/// Invitation state. Used both to choose the tooltip and to pick the invitation variant of
		/// each tray image.
		/// </summary>
		private Boolean IsInvitationPresent
		{
			get {
				CoreCache cache = _coreService.Cache;
				if ( cache == null )
				{
					return false;
				}
				return cache.Tresors.Values.Any( tresor => tresor.Proto.State == TresorState.Types.State.Invitation );
			}
		}

		public SystrayService( ICoreService coreService,
							   INavigationService navigationService,
							   IDialogService dialogService,
							   ILoginService loginService,
							   IMainService mainService,
							   IWindowService windowService)
		{
			_coreService = coreService;

			_navigationService = navigationService;
			_dialogService = dialogService;
			_loginService = loginService;
			_mainService = mainService;
			_windowService = windowService;
		}

		public void Initialize()
		{
			// Starts with the non-invitation logged-out image and the not-logged-in tooltip; the
			// HandleEvents call at the end of this method replaces both.
			SystrayIcon = new ZenlavoNotifyIcon(new System.Drawing.Icon(ContextEnvironment.GetSystrayLoggedOut(false)), Resources.Systray_NotLoggedIn);
			SystrayIcon.TrayLeftMouseDown += SystrayIcon_TrayLeftMouseDown;
			SystrayIcon.ToolTipClicked += SystrayIcon_ToolTipClicked;

			_coreService.Core.UserspaceStateEvent += Core_UserspaceStateEvent;
			CoreBase.GlobalStateEvent += Core_GlobalStateEvent;

			LocalizedStrings.Current.PropertyChanged += OnLanguageChanged;

            if (this.SystrayIcon == null)
			{
				App.Current.Logger.LogErrorAsync("Cannot reach SystrayIcon, unable to capture opening event. Data will be invalid on systray menu!");
			}

			// Applies the current state at once instead of waiting for the first state event.
			HandleEvents();
		}

		public async Task ExitAsync()
		{
            // The metric reads Cache.UserspaceState, so the cache must exist when quitting from
            // the tray.
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.StatusBarMenuAction, new Dictionary<string, string>() { { "action", "quit" }, { "is_logged_in", _coreService.Cache.UserspaceState.IsLoggedIn().ToMetricsBool() } });

            // Set after the quit metric is logged; from here on OpenZenlavo and
            // SetProxyCommandAsync do nothing.
            _isShuttingDown = true;

			// The main model's exit path is used when a MainModel exists; otherwise the global
			// object's exit path is used.
			if (_mainService.MainModel != null)
				await _mainService.MainModel.ExitFromApplicationAsync();
			else
				await App.Current.Global.ExitFromApplicationAsync();
		}

		public void OpenZenlavo()
		{
			// With no main window, the click is ignored and no open_app metric is logged.
			if (_isShuttingDown || App.Current.MainWindow == null)
				return;

			UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.StatusBarMenuAction, new Dictionary<string, string>() { { "action", "open_app" }, { "is_logged_in", _coreService.Cache.UserspaceState.IsLoggedIn().ToMetricsBool() } });
            _windowService.OpenWindowFromSystray();
        }

		public async Task SetProxyCommandAsync()
		{
            if ( _isShuttingDown )
            {
                return;
            }

            try
			{
				// The window is shown before the modal check, so even when an open modal dialog
				// stops the proxy dialog, the click still brings the app forward.
				_windowService.OpenWindowFromSystray();

				if ( _dialogService.IsModalDialogShowing() )
				{
					return;
				}

				await _loginService.HandleProxyErrorAsync( ProxyErrorSource.None, true );
			}
			catch (Exception ex)
			{
				// Errors are logged and swallowed, so a failure does not escape the tray command.
				await App.Current.Logger.LogErrorAsync("Failed to open proxy window from systray! ", ex);
			}
        }

		public async Task ShowSettingsWindowAsync()
		{
			// The metric is logged only after OpenSettingsAsync completes, so if navigation
			// throws, nothing is logged and the window is not shown.
			await _navigationService.OpenSettingsAsync( MetricsSource.SystemMenu );
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.StatusBarMenuAction, new Dictionary<string, string>() { { "action", "preferences" }, { "is_logged_in", _coreService.Cache.UserspaceState.IsLoggedIn().ToMetricsBool() } });
			App.Current.MainWindow.ShowAndActivate();
		}

		public async Task ShowEdxSettingsWindowAsync()
		{
			// Logs the same "preferences" action as ShowSettingsWindowAsync.
			await _navigationService.OpenEdxSettingsAsync( MetricsSource.SystemMenu );
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.StatusBarMenuAction, new Dictionary<string, string>() { { "action", "preferences" }, { "is_logged_in", _coreService.Cache.UserspaceState.IsLoggedIn().ToMetricsBool() } });
			App.Current.MainWindow.ShowAndActivate();
		}

		public async Task PauseSyncingAsync()
		{
			// With no MainModel, sync is not paused, but the metric is still logged.
			if ( _mainService.MainModel != null )
			{
				await _mainService.MainModel.DisableSyncAsync();
			}
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.StatusBarMenuAction, new Dictionary<string, string>() { { "action", "pause_sync" }, { "is_logged_in", _coreService.Cache.UserspaceState.IsLoggedIn().ToMetricsBool() } });
        }

		public async Task ResumeSyncingAsync()
		{
			if ( _mainService.MainModel != null )
            {
                await _mainService.MainModel.EnableSyncAsync();
            }
			UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.StatusBarMenuAction, new Dictionary<string, string>() { { "action", "pause_sync" }, { "is_logged_in", _coreService.Cache.UserspaceState.IsLoggedIn().ToMetricsBool() } });
        }

		public async Task UpgradeProAsync()
		{
			// Logs no StatusBarMenuAction metric; the systray upgrade metric type goes to the
			// navigation helper instead.
			await CommonUtils.NavigateToUpgradeSiteAsync(App.Current.Global, UpgradeMetricsType.UpgradeMetrics_Menu_Systray);
		}

        /// <summary>
        /// All three state handlers ignore their arguments and recompute everything in
        /// HandleEvents, so the order in which events arrive does not matter.
        /// </summary>
        private void OnLanguageChanged(Object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			HandleEvents();
		}

		private void Core_GlobalStateEvent(GlobalState arg)
		{
			HandleEvents();
		}

		private void Core_UserspaceStateEvent(CoreBase core, ProtoWrapper<UserspaceState> arg)
		{
			HandleEvents();
		}

		private void SystrayIcon_TrayLeftMouseDown(Object sender, EventArgs e)
		{
			// A left click goes through OpenZenlavo, so it does nothing during shutdown or when
			// there is no main window.
			ErrorHandlerUtils.HandleExceptions(OpenZenlavo);
		}

		private void SystrayIcon_ToolTipClicked(Object sender, EventArgs e)
		{
			// Runs whatever click action the most recently shown balloon stored; if none is
			// stored, the click does nothing.
			ErrorHandlerUtils.HandleExceptions(() => BalloonTipClickAction?.Invoke());
		}

		/// <summary>
		/// Takes the first matching state in this order: no network, restriction, Edx product,
		/// pending invitation, logged-out states, paused, syncing, checking, then idle. For
		/// example, a logged-in user with sync paused while offline sees the no-internet icon,
		/// because the network check comes first.
		/// </summary>
		private void HandleEvents()
		{
			try
			{
				if (!HasNetworkConnection)
				{
					ChangeIcons(WindowTaskbarStates.NoInternet);
					ChangeTooltip(Resources.Systray_NoInternet);
				}
				else if (_coreService.Cache.UserspaceState.RestrictionState != UserspaceState.Types.RestrictionState.None)
				{
					// Any restriction state other than None shows the logged-out image with the
					// policy-conflict tooltip, even for a logged-in user.
					ChangeIcons(WindowTaskbarStates.LoggedOut);
					ChangeTooltip(Resources.Systray_PolicyConflict);
				}
				else if(HasEdxProduct)
				{
					ChangeIcons(WindowTaskbarStates.Default);
					ChangeTooltip(Resources.Global_EdxSystrayTooltip);
				}
				else if (IsInvitationPresent)
				{
					// Invitations keep the default icon; ChangeIcons picks the invitation variant
					// of the image through IsInvitationPresent.
					ChangeIcons(WindowTaskbarStates.Default);
					ChangeTooltip(Resources.MoreInvitationInfo_Header);
				}
				else if (_coreService.Cache.UserspaceState.State == UserspaceState.Types.State.Identity ||
						_coreService.Cache.UserspaceState.State == UserspaceState.Types.State.Login ||
						_coreService.Cache.UserspaceState.State == UserspaceState.Types.State.ResetPassword )
				{
					// Identity, Login and ResetPassword are the userspace states shown as logged
					// out.
					ChangeIcons(WindowTaskbarStates.LoggedOut);
					ChangeTooltip(Resources.Systray_NotLoggedIn);
				}
				else if (CoreBase.GlobalState.PauseSync)
				{
					ChangeIcons(WindowTaskbarStates.Paused);
					ChangeTooltip(Resources.Tresor_SyncPaused);
				}
				else if(CoreBase.GlobalState.SyncStatus?.SyncStats.State == TresorState.Types.SyncState.Syncing)
				{
					ChangeIcons(WindowTaskbarStates.Syncing);
					ChangeTooltip(Resources.GlobalSyncStatus_Syncing);
				}
				else if (CoreBase.GlobalState.SyncStatus?.SyncStats.State == TresorState.Types.SyncState.Checking)
				{
					ChangeIcons(WindowTaskbarStates.Default);
					ChangeTooltip(Resources.GlobalSyncStatus_CheckingFiles);
				}
				else
				{
					// Also reached when SyncStatus is null, because both null-conditional
					// comparisons above are then false.
					ChangeIcons(WindowTaskbarStates.Default);
					ChangeTooltip(Resources.Systray_LoggedInButIdle);
				}
			}
			catch ( Exception ex )
			{
				// Failures here, such as a null cache or an unlisted icon state, are logged
				// fire-and-forget instead of reaching the event source.
				TaskUtilities.FireAndForgetQuietAsync((SimpleIoc.Default.GetInstance<ILogger>().LogErrorAsync("failed to update systray state", ex)));
			}
		}

		/// <summary>
		/// A null or empty message shows the Edx tooltip text and leaves StatusMessage unchanged;
		/// any other message becomes the new StatusMessage.
		/// </summary>
		private void ChangeTooltip ( String message )
		{
			if( String.IsNullOrEmpty(message))
			{
				SystrayIcon?.ChangeToolTipText(Resources.Global_EdxSystrayTooltip);
				return;
			}
			StatusMessage = message;
			SystrayIcon?.ChangeToolTipText(StatusMessage);
		}

		private void ChangeIcons(WindowTaskbarStates state)
		{
			// Once application exit has begun, neither the window icon nor the tray icon is
			// updated.
			if ( App.Current.Global.IsExitInProgress )
			{
				return;
			}

			// The window icon change is queued on the dispatcher and applied only when the main
			// window is a WindowHost; the tray icon below changes on the calling thread.
			App.Current?.Dispatcher?.BeginInvoke(new Action(() =>
			{
				( App.Current?.MainWindow as WindowHost )?.ChangeIcon( state );
			}));

			switch (state)
			{
				// LoggingIn and Init share the normal image; only the normal, paused, logged-out
				// and syncing images vary with IsInvitationPresent.
				case WindowTaskbarStates.Default:
				case WindowTaskbarStates.LoggingIn:
				case WindowTaskbarStates.Init:
					SystrayIcon.ChangeIcon(new System.Drawing.Icon(ContextEnvironment.GetSystrayNormal(IsInvitationPresent)));
					break;
				case WindowTaskbarStates.Paused:
					SystrayIcon.ChangeIcon(new System.Drawing.Icon(ContextEnvironment.GetSystrayPaused(IsInvitationPresent)));
					break;
				case WindowTaskbarStates.NoInternet:
					SystrayIcon.ChangeIcon(new System.Drawing.Icon(ContextEnvironment.GetSystrayNoInternet()));
					break;
				case WindowTaskbarStates.LoggedOut:
					SystrayIcon.ChangeIcon(new System.Drawing.Icon(ContextEnvironment.GetSystrayLoggedOut(IsInvitationPresent)));
					break;
				case WindowTaskbarStates.Syncing:
					SystrayIcon.ChangeIcon(new System.Drawing.Icon(ContextEnvironment.GetSystraySyncing(IsInvitationPresent)));
					break;
				case WindowTaskbarStates.Warning:
					SystrayIcon.ChangeIcon(new System.Drawing.Icon(ContextEnvironment.GetSystrayWarning()));
					break;
				default:
					// Any state not listed throws, which HandleEvents catches and logs.
					throw new ArgumentOutOfRangeException("state", state, null);
			}
		}

		private void CloseAllWindows()
		{
			ErrorHandlerUtils.HandleExceptions(() =>
			{
				_dialogService.CloseAllDialogs();
				_dialogService.CloseHostWindow();
			});
		}

		public void Dispose()
		{
			// Later calls to Dispose do nothing.
			if ( _isDisposed ) return;
			_isDisposed = true;

			try
			{
				try
				{
					CloseAllWindows();
				}
				catch ( InvalidOperationException ) // Object in other thread
				{
					// When the first attempt throws InvalidOperationException, the close is
					// retried synchronously on the dispatcher thread.
					App.Current.Dispatcher.Invoke(CloseAllWindows);
				}

                SystrayIcon?.Dispose();
				// CoreBase.GlobalStateEvent is static, so until the handler is removed it keeps
				// this instance reachable; here it is removed only when Core is non-null.
				if ( _coreService.Core != null )
				{
					_coreService.Core.UserspaceStateEvent -= Core_UserspaceStateEvent;
					CoreBase.GlobalStateEvent -= Core_GlobalStateEvent;
				}
				if ( LocalizedStrings.Current != null)
					LocalizedStrings.Current.PropertyChanged -= OnLanguageChanged;

				SystrayIcon.TrayLeftMouseDown -= SystrayIcon_TrayLeftMouseDown;
            }
			catch ( Exception ex )
			{
				// Exceptions are logged, not rethrown; _isDisposed is already true, so a dispose
				// that failed is not retried.
				App.Current.Logger.LogErrorAsync("failed to dispose systray", ex);
			}
		}

		/// <summary>
		/// One slot shared by every balloon method: each tip shown overwrites it, and a tooltip
		/// click runs the most recent tip's action.
		/// </summary>
		public Action BalloonTipClickAction { get; set; }

        public void ShowBalloonTip(string header, string message, Action clickAction = null, int millisecondsDelay = -1, Boolean force = false, BalloonIcon type = BalloonIcon.Info )
		{
			// Delays of 1000 ms or more wait on a background task and then show the tip through
			// the dispatcher; -1 or any value up to 999 shows it at once. For example, 1500 waits
			// about 1.5 s and 500 is immediate. The click action is assigned only when the tip
			// appears, so during the wait the previous tip's action stays active.
			if ( millisecondsDelay != -1 && millisecondsDelay > 999 )
			{

				try
				{
					Task.Run(async () =>
					{
						await Task.Delay(millisecondsDelay);
						App.Current.Dispatcher.BeginInvoke(new Action(() =>
						{
							BalloonTipClickAction = clickAction;
							ShowTheBalloonTip(header, message, 7000, type, force);
						}));
					});
				}
				catch ( Exception )
				{
				}

			}
			else
			{
				BalloonTipClickAction = clickAction;
				ShowTheBalloonTip(header, message, 7000, type, force);
			}
		}

        public void ShowBalloonWarning(string header, string message, Action clickAction = null, Boolean force = false)
		{
			BalloonTipClickAction = clickAction;
			ShowTheBalloonTip(header, message, 7000, BalloonIcon.Warning, force);
		}

		/// <summary>
		/// Keys are header plus message concatenated, so "AB" with "C" and "A" with "BC" both give
		/// "ABC" and count as the same tip.
		/// </summary>
		HashSet<string> shownTipMessages = new HashSet<string>();

        public void OnceShowBalloonTip(string header, string message, Action clickAction = null, BalloonIcon icon = BalloonIcon.Info, Boolean force = false )
		{
			if (!shownTipMessages.Contains(header + message))
			{
				BalloonTipClickAction = clickAction;
				// Recorded whenever ShowTheBalloonTip returns true, including tips suppressed by
				// disabled notifications or a locked session, so those tips are never shown later.
				if (ShowTheBalloonTip(header, message, 7000, icon, force))
				{
					shownTipMessages.Add(header + message);
				}
			}
			// Once more than 1000 keys are stored, the whole set is cleared and earlier tips can
			// show again.
			if (shownTipMessages.Count>1000)
				shownTipMessages.Clear();
		}

        /// <summary>
        /// Returns false only when there is no icon or showing throws; suppressed tips return true.
        /// </summary>
        public Boolean ShowTheBalloonTip(string header, string message, Int32 showTime, BalloonIcon icon, Boolean force)
		{
			if ( SystrayIcon == null )
			{
				return false;
			}
            // force overrides the desktop-notification setting but not the session-lock check
            // below.
            if ( !force && App.Current != null && App.Current.Global != null && App.Current.Global.GlobalSpecificData != null && !App.Current.Global.GlobalSpecificData.EnableDesktopNotifications )
            {
                return true;
            }
            // A locked session suppresses every tip, forced or not.
            if ( (App.Current?.Global?.ComputerStatusChecker?.IsSessionLocked) == true)
            {
                return true;
            }
            try
			{
				SystrayIcon.ShowBalloonTip(header, message, showTime, icon);
				return true;
			}
			catch ( Exception ex )
			{
				App.Current.Logger.LogErrorAsync("Failed to show balloon tip. ", ex);
				return false;
			}
		}

		/// <summary>
		/// Last non-empty tooltip text passed to ChangeTooltip; null until the first one.
		/// </summary>
		public String StatusMessage { get; private set; }

        public async Task<RecentlyChangedFile[]> GetRecentChangesAsync()
		{
			try
			{
				// Changes whose tresor is not in the cache are dropped, and the rest are joined
				// with their tresor for the full path under its non-UNC sync path and for the
				// tresor name. Any failure logs a warning and returns an empty array, never null.
				return ( await _coreService.Core.GetRecentChangeStatesAsync() )
					.Where( x => _coreService.Cache.Tresors.ContainsKey( x.TresorId ) )
					.Select( x =>
					{
						var tresor = _coreService.Cache.Tresors[ x.TresorId ];
                        var fullPath = MyPath.Combine( true, tresor.Proto.SyncPathNonUnc(), x.Proto.RelPath );
						return new RecentlyChangedFile( MyPath.GetFileName( x.Proto.RelPath ), fullPath, x.Proto.Type )
															{ChangeTimestamp = x.Proto.Timestamp.ToDateTime(), TresorId = x.TresorId, TresorName = tresor.Proto.Name}; 
					} )
					.ToArray();
			}
			catch ( Exception ex )
			{
				await App.Current.Logger.LogAsync("GetRecentChangesAsync", ex, Log.Types.Severity.Warning);
				return new RecentlyChangedFile[] { };
			}
		}
	}
}

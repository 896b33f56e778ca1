/*
 * Handles the tray menu actions: quitting, opening the main window, the proxy dialog, settings,
 * pausing and resuming sync, upgrading, and listing recently changed files. Most actions log a
 * StatusBarMenuAction metric tagged with the action and whether the user is logged in. Quitting
 * sets ShuttingDown before awaiting the exit, and the open and proxy handlers return early while
 * it is set. Calls that need the main model check it for null first, and then either skip the
 * model step or fall back to the global exit path.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

using WinGuiV5.Model;
using WinGuiV5.Api;
using System.Collections.Generic;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Common;
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncApi.Messages.Event;
using GalaSoft.MvvmLight.Messaging;
using WinGuiV5.Dto;
using WinGuiV5.MessageRequests;
using WinGuiV5.View.Controls;
using WinGuiV5.View;
using WinGuiV5.Mvvm;
using WinGuiV5.View.Dialogs;
using System.Windows.Controls;
using System.Windows.Shell;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.WpfExtensions;
using Zenlavo.AsyncCore.ManagedWrapper.Exceptions;

namespace WinGuiV5.Services
{
	public class SystrayService : ISystrayService
	{
		private readonly ICoreService _coreService;
		private readonly INavigationService _navigationService;
		private readonly IDialogService _dialogService;
		private readonly ILoginService _loginService;
		private readonly IMainService _mainService;
		
		/// <summary>
		/// Becomes true once ExitAsync runs and is never reset in this class.
		/// </summary>
		public bool ShuttingDown { get; private set; }

		public string StatusMessage { get; set; }

		public SystrayService(ICoreService coreService, INavigationService navigationService, IDialogService dialogService, ILoginService loginService, IMainService mainService)
		{
			_coreService = coreService;
			_navigationService = navigationService;
			_dialogService = dialogService;
			_loginService = loginService;
			_mainService = mainService;

			ShuttingDown = false;
		}

		public async Task ExitAsync()
		{
			UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.StatusBarMenuAction, new Dictionary<string, string>
			{
				{"action", "quit" },
				{"is_logged_in", _coreService.Cache.UserspaceState.IsLoggedIn().ToMetricsBool() }
			});

			// Set before the exit call is awaited so that tray clicks arriving during shutdown are
			// ignored by OpenZenlavo and SetProxyCommandAsync.
			ShuttingDown = true;
			// Without a main model, exit goes through the global application object instead.
			if (_mainService.MainModel != null)
			{
				await _mainService.MainModel.ExitFromApplicationAsync(false);
			}
			else
			{
				await App.Current.Global.ExitFromApplicationAsync(false);
			}
		}

		public void OpenZenlavo()
		{
			// Nothing to show while exiting or before a main window exists.
			if (ShuttingDown || App.Current.MainWindow == null)
			{
				return;
			}

			UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.StatusBarMenuAction, new Dictionary<string, string>
			{
				{"action", "open_app" },
				{"is_logged_in", _coreService.Cache.UserspaceState.IsLoggedIn().ToMetricsBool() }
			});

			try
			{
				App.Current.MainWindow.ShowWindow();
				// A minimized window is restored to normal before activation.
				if (App.Current.MainWindow.WindowState == WindowState.Minimized)
				{
					App.Current.MainWindow.WindowState = WindowState.Normal;
				}
				App.Current.MainWindow.Activate();
			}
			catch (Exception ex)
			{
				// Failures are logged and swallowed, so a tray click never throws out of here.
				App.Current.Logger.LogErrorAsync("Failed to open window from systray! ", ex);
			}
		}

		public async Task SetProxyCommandAsync()
		{
			if (ShuttingDown)
			{
				return;
			}

			try
			{
				// No proxy dialog is opened on top of another modal dialog.
				if (_dialogService.IsModalDialogShowing())
				{
					return;
				}

				await _loginService.HandleProxyErrorAsync(ProxyErrorSource.None, true);
			}
			catch (Exception ex)
			{
				await App.Current.Logger.LogErrorAsync("Failed to open proxy window from systray! ", ex);
			}
		}

		public async Task ShowSettingsWindowAsync()
		{
			// Settings are opened first; only then is the metric logged and the main window shown
			// and activated.
			await _navigationService.OpenSettingsAsync(MetricsSource.SystemMenu, false);

			UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.StatusBarMenuAction, new Dictionary<string, string>
			{
				{"action", "preferences" },
				{"is_logged_in", _coreService.Cache.UserspaceState.IsLoggedIn().ToMetricsBool() }
			});

			// Assumes MainWindow is not null, unlike OpenZenlavo, which checks for it.
			App.Current.MainWindow.ShowAndActivate();
		}

		public async Task PauseSyncingAsync()
		{
			// Without a main model the sync step is skipped, but the metric is still logged.
			if (_mainService.MainModel != null)
			{
				await _mainService.MainModel.DisableSyncAsync(false);
			}

			UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.StatusBarMenuAction, new Dictionary<string, string>
			{
				{"action", "pause_sync" },
				{"is_logged_in", _coreService.Cache.UserspaceState.IsLoggedIn().ToMetricsBool() }
			});
		}

		public async Task ResumeSyncingAsync()
		{
			if (_mainService.MainModel != null)
			{
				await _mainService.MainModel.EnableSyncAsync(false);
			}

			UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.StatusBarMenuAction, new Dictionary<string, string>
			{
				{"action", "pause_sync" },
				{"is_logged_in", _coreService.Cache.UserspaceState.IsLoggedIn().ToMetricsBool() }
			});
		}

		public async Task UpgradeProAsync()
		{
			await App.Current.Global.NavigateToUpgradeSiteAsync(UpgradeMetricsType.UpgradeMetrics_Menu_Systray);
		}

		public async Task<RecentlyChangedFile[]> GetRecentChangesAsync()
		{
			try
			{
				// Changes whose tresor is missing from the cache are dropped first, so the indexer
				// in the projection always finds its tresor.
				return (await _coreService.Core.GetRecentChangeStatesAsync())
					.Where(x => _coreService.Cache.Tresors.ContainsKey(x.TresorId))
					.Select(x =>
				{
					var tresorState = _coreService.Cache.Tresors[x.TresorId];
					// The display name is the file name of the relative path; the full path joins
					// the tresor's sync path with that relative path.
					return new RecentlyChangedFile(x.Proto.RelPath.GetFileName(), MyPath.Combine(true, tresorState.Proto.SyncPathNonUnc(), x.Proto.RelPath), x.Proto.Type)
					{
						ChangeTimestamp = x.Proto.Timestamp.ToDateTime(),
						TresorId = x.TresorId,
						TresorName = tresorState.Proto.Name
					};
				}).ToArray();
			}
			catch (Exception ex)
			{
				// Any failure, in the core call or in the mapping, yields an empty array rather
				// than an exception.
				await App.Current.Logger.LogAsync("GetRecentChangesAsync", ex, Log.Types.Severity.Error);
				return new RecentlyChangedFile[]{};
			}
		}

	}
}

/*
 * Keeps the tresor list pane in step with the core's tresor and transfer events, and wires every
 * command that the tresor list view model exposes. Initialize creates the event aggregator and
 * assigns the command handlers. It subscribes to the core events after a delay and then loads the
 * initial states. Tresor events are queued in tresorStateChangeQueue and drained on the GUI by
 * HandleCollectedTresorChanges, which builds, updates or replaces view models through
 * addNewTresor. Transfer events reach a tresor only through groupIdToTresor, which is filled when
 * a tresor reports a sync transfer group id. tresorsList and TresorsVM.TresorList hold the same
 * view models and are changed together.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using SmartFormat;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using Garrimex.Asyncapi.Messages.Error.Types;
using Garrimex.Asyncapi.Messages.SelectiveSyncRules.Types;
using Garrimex.Asyncapi.Messages.TresorMemberState.Types;
using Garrimex.Asyncapi.Messages.TresorState.Types;
using Garrimex.Asyncapi.Messages.TransferGroupState.Types;
using Garrimex.Asyncapi.Messages.TransferState.Types;
using Garrimex.Asyncapi.Messages.UserspaceState.Types;
using WinGuiV5.CloudbrowserTutorial;
using WinGuiV5.Controls;
using WinGuiV5.DRM;
using WinGuiV5.Shell;
using WinGuiV5.Tracking;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Timed;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;

namespace WinGuiV5.Model
{
	/// <summary>
	/// Model behind the tresor list; as ISelectedContentHost it pushes the chosen tresor out
	/// through SelectionChanged, and all of its state changes come either from core events or from
	/// the commands wired in Initialize.
	/// </summary>
	internal class TresorsModel : ZenlavoModelBase, ISelectedContentHost, ICreatableModel, IDisposable
	{
		/// <summary>
		/// Tresor id to the view model currently shown for it. When a tresor moves into another
		/// state group, its entry is replaced with a new object rather than changed in place (see
		/// viewModelCanRemain), and every add or removal here is mirrored in TresorsVM.TresorList.
		/// </summary>
		private readonly Dictionary<TresorId, CommonTresorViewModel> tresorsList = new Dictionary<TresorId, CommonTresorViewModel>();
		/// <summary>
		/// Holds the tresor that OpenZenlavoPath is navigating to, only for the duration of that
		/// call; the SelectedTresor handler compares against it so the selection made by
		/// OpenZenlavoPath does not also fire the cloud browser command.
		/// </summary>
		private TresorId? tresorIdToExecuteZenlavoPathOn = default(TresorId);

		public TresorsViewModel TresorsVM { get; set; }
		public MainModel HostModel { get; set; }
		public UserSpecificObjects CurrentUser { get; set; }
		public FileOpener FileOpener { get; set; }

		/// <summary>
		/// State groups used by viewModelCanRemain: a change inside one group keeps the existing
		/// view model, and a change across groups rebuilds it. WIPEPENDING and WIPED count as
		/// normal here, although addNewTresor creates no view model for them.
		/// </summary>
		public static readonly IList<TresorState.Types.State> Normals = new ReadOnlyCollection<TresorState.Types.State>(new List<TresorState.Types.State>()
		{
			TresorState.Types.State.NORMAL,
			TresorState.Types.State.NORMALPRIVILEGED,
			TresorState.Types.State.WIPEPENDING,
			TresorState.Types.State.WIPED,
		});
		/// <summary>
		/// Invitation states; addNewTresor maps all four to InvitationTresorViewModel, so moving
		/// between them keeps the invitation entry.
		/// </summary>
		public static readonly IList<TresorState.Types.State> Pendings = new ReadOnlyCollection<TresorState.Types.State>(new List<TresorState.Types.State>()
		{
			TresorState.Types.State.INVITATIONPENDING,
			TresorState.Types.State.INVITATIONPENDING_WITHPENDINGUSER,
			TresorState.Types.State.ACCEPTPENDING,
			TresorState.Types.State.DECLINEPENDING,
		});
		/// <summary>
		/// FIRED is in both FODs and Deleteds. Because viewModelCanRemain checks Deleteds first, a
		/// FIRED state never takes the FODs branch, and TRASHOFFIRED is only in Deleteds.
		/// </summary>
		public static readonly IList<TresorState.Types.State> FODs = new ReadOnlyCollection<TresorState.Types.State>(new List<TresorState.Types.State>()
		{
			TresorState.Types.State.FIRED,
			TresorState.Types.State.ORPHAN,
			TresorState.Types.State.TRASHOFORPHAN,
		});
		public static readonly IList<TresorState.Types.State> Deleteds = new ReadOnlyCollection<TresorState.Types.State>(new List<TresorState.Types.State>()
		{
			TresorState.Types.State.FIRED,
			TresorState.Types.State.TRASHOFFIRED,
		});

		/// <summary>
		/// Only the view model is taken here; the user, the host and every command are set in
		/// Initialize, so the model cannot be used until Initialize has run.
		/// </summary>
		public TresorsModel(MainWindowViewModel mwvm)
		{
			TresorsVM = mwvm.TresorsVM;
		}

		public event Action<ISelectedContentOperator> SelectionChanged;

		public ISelectedContentOperator GetSelectedContent()
		{
			throw new NotImplementedException();
		}

		public object GetViewModel()
		{
			return TresorsVM;
		}

		/// <summary>
		/// Returns early, leaving everything unwired, unless given TresorsModelInputParameters. The
		/// aggregator is created and enabled before the core events are subscribed, because the
		/// tresor event handlers call tresorChangeAggregator.Handle and need it to exist.
		/// </summary>
		public void Initialize(IModelInputParameters parameters)
		{
			var inpParams = parameters as TresorsModelInputParameters;
			if (inpParams == null)
			{
				return;
			}
			CurrentUser = inpParams.CurrentUser;
			HostModel = inpParams.Host;
			// Collects bursts of tresor events into calls of HandleCollectedTresorChanges. It runs
			// as a scheduler task; if the scheduler refuses it, this is only logged and setup
			// continues.
			tresorChangeAggregator = new EventAggregator("MainModelTresorAggregator", 100);
			if (!CurrentUser.Global.Scheduler.TryAddTask(tresorChangeAggregator))
			{
				App.Current.Logger.LogError("Could not add cloud browser event aggregator task");
			}
			tresorChangeAggregator.OnChanged += HandleCollectedTresorChanges;
			tresorChangeAggregator.IsEnabled = true;
			// The async lambda makes this a Task whose body ends at its first await, and nothing
			// waits for it. Subscriptions are attached 750 ms later, then InitTresorsAsync runs
			// through RunOnGuiAsyncTask. Added and changed tresors share one handler, because the
			// queue drain decides between add and update by whether the id is already in
			// tresorsList.
			new Task(async () =>
			{
				await Task.Delay(750);
				TheCore.TresorAddedEvent += TheCore_TresorStateEvent;
				TheCore.TresorStateEvent += TheCore_TresorStateEvent;
				TheCore.TresorRemovedEvent += TheCore_TresorRemovedEvent;

				TheCore.TransferGroupAddedEvent += TheCore_TransferGroupAddedEvent;
				TheCore.TransferGroupRemovedEvent += TheCore_TransferGroupRemovedEvent;
				TheCore.TransferAddedEvent += TheCore_TransferAddedEvent;
				TheCore.TransferRemovedEvent += TheCore_TransferRemovedEvent;
				TheCore.TransferStateEvent += TheCore_TransferStateEvent;

				await RunOnGuiAsyncTask(async () =>
				{
					await InitTresorsAsync();
				});
			}).Start();

			// Runs on every SelectedTresor change. A selection that is not in TresorList is reset
			// to null and nothing else happens; this includes null itself unless the list holds a
			// null entry.
			TresorsVM.OnDangerousPropertyChanged(x => TresorsVM.SelectedTresor, () =>
			{
				// Clears both highlight flags on every entry; entries with neither flag set are
				// skipped so their properties are not written again.
				Action unHighLight = () =>
				{
					foreach (var item in TresorsVM.TresorList)
					{
						var i = item;
						if (i == null)
							continue;
						if (!(i.IsNormalHighlighted || i.IsFadingHighlighted))
							continue;

						i.IsNormalHighlighted = false;
						i.IsFadingHighlighted = false;
					}
				};

				if (!TresorsVM.TresorList.Contains(TresorsVM.SelectedTresor))
				{
					TresorsVM.SelectedTresor = null;
					return;
				}

				if (TresorsVM.SelectedTresor != null)
				{
					// Only these kinds raise SelectionChanged, move the highlight and may open the
					// cloud browser; selecting any other TresorVmType leaves the highlights as
					// they are.
					if (TresorsVM.SelectedTresor.TresorVmType == TresorVmType.Normal ||
						TresorsVM.SelectedTresor.TresorVmType == TresorVmType.None ||
						TresorsVM.SelectedTresor.TresorVmType == TresorVmType.NormalYou ||
						TresorsVM.SelectedTresor.TresorVmType == TresorVmType.NormalSharedWithYou ||
						TresorsVM.SelectedTresor.TresorVmType == TresorVmType.Pinned)
					{
						var sel = TresorsVM.SelectedTresor;
						SelectionChanged?.Invoke(sel);
						unHighLight();
						sel.IsNormalHighlighted = true;

						// Does not open the cloud browser for a synced tresor whose local folder
						// is missing, or for the tresor an Zenlavo path is currently opening, since
						// OpenZenlavoPath navigates there itself.
						if (sel is TresorViewModel && ((TresorViewModel) sel).IsSyncOn && !Directory.Exists(sel.Path) ||
							(executingZenlavoPathCommand && sel.Id.Equals(tresorIdToExecuteZenlavoPathOn)))
						{
							return;
						}
						sel.CloudBrowserCommand.Execute(sel);
					}
				}
			});

			// Opens the cloud browser at the tresor root; arguments that are not a TresorViewModel
			// are ignored.
			TresorsVM.CloudBrowserCommand =
				new AsyncDelegateCommand(async arg =>
				{
					var tresorVm = arg as TresorViewModel;
					if (tresorVm == null)
					{
						return;
					}

					await OpenCloudBrowser(tresorVm.Id, tresorVm);

				});

			// The argument pairs a tresor id with a relative path, which is split into the folder
			// to open and the item to highlight. The view model may be null when the id is not a
			// TresorViewModel, and OpenCloudBrowser then looks it up itself. The returned task is
			// not awaited, so the command returns at once.
			TresorsVM.OpenCloudBrowserAndSelectFileCommand =
				new DelegateCommand(arg =>
				{
					var data = arg as Tuple<TresorId, string>;
					if (data == null)
					{
						return;
					}

					var vm = TresorsVM.GetTresorById(data.Item1) as TresorViewModel;
					// ReSharper disable once UnusedVariable
					var unUsedTaskAsync = OpenCloudBrowser(data.Item1, vm, MyPath.GetDirectoryName(data.Item2), MyPath.GetFileName(data.Item2));
				});

			// The limit check is inclusive: with MaximumTresorCount 3 and TresorCount 3, creation
			// is blocked. Any subscription that is not canceled gets an upgrade offer; a canceled
			// one gets a plain error. A SYNCPOLICY result from CanCreateTresor also blocks
			// creation. Only after both checks does CreateNewTresor start, and it is not awaited.
			TresorsVM.NewTresor =
				new AsyncDelegateCommand(async arg =>
				{
					UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_NewTresorDefault);
					if (CurrentUser.UserspaceState.MaximumTresorCount <= CurrentUser.UserspaceState.TresorCount)
					{
						if (CurrentUser.UserspaceState.SubscriptionType != SubscriptionType.CANCELED)
						{
							if (await MessageBoxShows.ShowUpgradeToProDialog(
								Smart.Format(Properties.Resources.Tresor_LimitReached,
								CurrentUser.UserspaceState.MaximumTresorCount),
								Properties.Resources.Tresor_LimitReached_Upgrade,
								Properties.Resources.MessageBox_Upgrade,
								Properties.Resources.MessageBox_Later))
							{
								CommonUtils.NavigateToUpgradeSite(CurrentUser.Global, UpgradeMetricsType.UpgradeMetrics_TresorLimit);
							}
						}
						else
						{
							MessageBoxShows.ShowUnknownErrorDialog(Smart.Format(Properties.Resources.Tresor_LimitReached,
								CurrentUser.UserspaceState.MaximumTresorCount),
								Properties.Resources.MessageBox_OK,
								MessageBoxIconTypes.Error);
						}
						return;
					}

					if (CurrentUser.UserspaceState.CanCreateTresor == Error.Types.ErrorCode.SYNCPOLICY)
					{
						await MessageBoxShows.ShowUnknownErrorDialogAsync(
							Properties.Resources.Tresor_Create_PolicyConflict,
							Properties.Resources.MessageBox_OK,
							MessageBoxIconTypes.Error,
							false,
							Properties.Resources.Tresor_Create_PolicyConflictDesc);
						return;
					}
					CreateNewTresor();
				});

			// Reads the existing rules first; a previous config counts only if it has at least one
			// rule. Loading the root starts before the modal dialog is shown, and the old config
			// is applied only after the root has loaded, while the dialog is already open. The
			// command completes when the dialog closes.
			TresorsVM.SelectiveSyncCommand =
				new AsyncDelegateCommand(async arg =>
				{
					var tre = arg as TresorViewModel;
					if (tre == null)
					{
						return;
					}

					UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_SelectiveSync_WindowOpened);
					var getResult = await TheCore.GetSelectiveSyncRulesAsync(tre.Id);
					var oldConfig = getResult.Result;
					var hasConfig = oldConfig != null && oldConfig.Rule != null && oldConfig.Rule.Count > 0;

					IModelInputParameters inputParams = new SelectiveSyncModelInputParameters
					{
						CurrentUser = CurrentUser,
						TresorId = tre.Id,
						HasPreviousConfig = hasConfig,
						PreviousConfig = hasConfig ? oldConfig : null,
						PreviouslySyncWasOn = tre.IsSyncOn
					};
					var selSy = new ModelCreator<SelectiveSyncWindow, SelectiveSyncModel>().CreateModelWindow(inputParams);
					var initRootTask = selSy.Model.LoadTheRoot();
					var resTusk = App.Current.ModalHost.ShowModalDialogQuestionAsync(selSy.Window);
					if (hasConfig)
					{
						await initRootTask;
						selSy.Model.LoadConfig(oldConfig, true);
					}
					await resTusk;
				});

			// Only invitation entries are accepted; the metric is logged just for them, and
			// AcceptTheInvitation is started without awaiting its result.
			TresorsVM.AcceptInvitationCommand =
				new DelegateCommand(arg =>
				{
					if (arg is InvitationTresorViewModel)
					{
						UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Invitation_Accept);
						AcceptTheInvitation((arg as InvitationTresorViewModel).Id);
					}
				});

			// The metric is logged before the type check, so it counts clicks on any argument.
			// Protection removal starts with an empty folder path.
			TresorsVM.RemoveDrmProtectionCommand =
				new DelegateCommand(sender =>
				{
					UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_RemoveDrmProtection);
					if (!(sender is TresorViewModel))
					{
						return;
					}
					var tres = sender as TresorViewModel;
					removeProtection(tres, "");
				});

			TresorsVM.DeclineInvitationCommand =
				new DelegateCommand(arg =>
				{
					if (arg is InvitationTresorViewModel)
					{
						UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Invitation_Decline);
						declinePendingInvitation(arg as InvitationTresorViewModel);
					}
				});

			// Uses the fired-or-deleted confirmation texts of leaveTresor and keeps the local sync
			// folder (deleteSyncPath false). It logs the same metric as declining an invitation.
			TresorsVM.LeaveBecauseOfFireOrDeleteTresor =
				new DelegateCommand(arg =>
				{
					if (arg is CommonTresorViewModel)
					{
						UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Invitation_Decline);
						leaveTresor(arg as CommonTresorViewModel, false, true);
					}
				});

			// FileInfoLoadInvoked is set before the first await, so repeated invocations for the
			// same result while the query runs return at once. A link counts only when the wrapper
			// has a value above 0; a missing or non-positive id clears HasLink and LinkUrl.
			TresorsVM.LoadFileInfoCommand =
				new AsyncDelegateCommand(async arg =>
				{
					var result = arg as FileSearchResultViewModel;
					if (result == null)
					{
						return;
					}
					if (result.FileInfoLoadInvoked)
					{
						return;
					}
					result.FileInfoLoadInvoked = true;

					var info = await TheCore.GetRelPathInfoAsync(result.TresorId, result.RelPath, result.IsInTrash);
					result.Date = info.Result.ModificationDate.ToDateTime();
					result.CreationDate = info.Result.CreationDate.ToDateTime();
					result.SizeInBytes = info.Result.FileSize;
					result.IsSubjectToDrm = info.Result.IsSubjectToDrm;
					if (info.Result.LiveLinkIdWrapper.HasValue)
					{
						if (info.Result.LiveLinkIdWrapper.Value > 0)
						{
							var getLinkState = await TheCore.GetLiveLinkStateAsync(info.Result.LiveLinkIdWrapper);
							result.HasLink = true;
							result.LinkUrl = getLinkState.Proto.Url;
						}
						else
						{
							result.HasLink = false;
							result.LinkUrl = null;
						}
					}
					else
					{
						result.HasLink = false;
						result.LinkUrl = null;
					}
					result.LoadFileBigFileImages();
				});

			// Invitation entries are excluded. For a DRM tresor the three-way dialog maps Yes to
			// removing protection (the tresor stays), OK to deleting it, and anything else to
			// doing nothing. Other tresors get a plain confirm-then-delete.
			TresorsVM.RemoveTresor =
				new AsyncDelegateCommand(async sender =>
				{
					UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_DeleteTresor);
					if (sender is CommonTresorViewModel && !(sender is InvitationTresorViewModel))
					{
						if (sender is TresorViewModel && (sender as TresorViewModel).IsRmsEnabled)
						{
							var result =
								await MessageBoxShows.ShowSomeLinkButtonQuestionDialogAsync(
									Smart.Format(Properties.Resources.Tresor_DeleteConfirm, (sender as CommonTresorViewModel).Name),
									Properties.Resources.Tresor_DrmDeleteConfirm_Delete,
									Properties.Resources.Tresor_DrmDeleteConfirm_RemoveProtection,
									Properties.Resources.ELC_Cancel,
									MessageBoxIconTypes.Warning,
									Properties.Resources.Tresor_DrmDeleteConfirm);
							if (result == ModalDialogResult.Yes)
							{
								UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_DRM_DeleteTresor_RemoveProtection);
								removeProtection(sender as TresorViewModel, "");
							}
							else if (result == ModalDialogResult.OK)
							{
								removeTresor(sender as TresorViewModel, false);
							}
							else
							{
								return;
							}
						}
						else if (
							await
							MessageBoxShows.ShowSomeQuestionDialogAsync(
								Smart.Format(Properties.Resources.Tresor_DeleteConfirm, (sender as CommonTresorViewModel).Name),
								Properties.Resources.Tresor_DeleteConfirmButton,
								Properties.Resources.MessageBox_Cancel,
								MessageBoxIconTypes.Warning,
								Properties.Resources.Tresor_LeaveConfirmDescription))
						{
							removeTresor(sender as TresorViewModel, false);
						}
					}
					return;
				});

			// Leaving through this command always keeps the local sync folder and uses the normal
			// leave confirmation.
			TresorsVM.LeaveTresor =
				new AsyncDelegateCommand(async sender =>
				{
					UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_LeaveTresor);
					if (!(sender is CommonTresorViewModel))
						return;
					await leaveTresor(sender as CommonTresorViewModel, false, false);
				});

			// IsPinning is reset in finally, so it clears even when the core call throws. A
			// CoreException without an Error counts as UNKNOWN; any other exception leaves the
			// handler after finally has run. IsPinned ends true only when the code is not an
			// error, and only then are the toast, the re-sort and the scroll shown.
			TresorsVM.IsPinnedCommand =
				new AsyncDelegateCommand(async arg =>
				{
					UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_Pin);
					var tresor = arg as TresorViewModel;
					if (tresor == null)
					{
						return;
					}
					var code = Error.Types.ErrorCode.AOK;
					try
					{
						tresor.IsPinning = true;
						var res = await TheCore.SetTresorPinStatusAsync(tresor.Id, true);
						code = res.Error != null ? res.Error.Code : Error.Types.ErrorCode.AOK;
					}
					catch (CoreException e)
					{
						code = e.Error != null ? e.Error.Code : Error.Types.ErrorCode.UNKNOWN;
					}
					finally
					{
						tresor.IsPinning = false;
					}
					tresor.IsPinned = !code.IsError();
					if (code.IsError())
					{
						MessageBoxShows.ShowUnknownErrorDialog("Failed to pin tresor.", Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error);
						tresor.IsPinned = false;
					}
					else
					{
						ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.Toast_TresorPinned, tresor.Name), MessageBoxIconTypes.Success);
						await afterPinChanged(tresor);
					}
				});

			// Mirror of pinning: on success IsPinned ends false, and on any error code it ends
			// true again, next to the error dialog.
			TresorsVM.IsPinnedRemovedCommand =
				new AsyncDelegateCommand(async arg =>
				{
					UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_Unpin);
					var tresor = arg as TresorViewModel;
					if (tresor == null)
					{
						return;
					}
					var code = Error.Types.ErrorCode.AOK;
					try
					{
						tresor.IsPinning = true;
						var res = await TheCore.SetTresorPinStatusAsync(tresor.Id, false);
						code = res.Error != null ? res.Error.Code : Error.Types.ErrorCode.AOK;
					}
					catch (CoreException e)
					{
						code = e.Error != null ? e.Error.Code : Error.Types.ErrorCode.UNKNOWN;
					}
					finally
					{
						tresor.IsPinning = false;
					}
					tresor.IsPinned = code.IsError();
					if (code.IsError())
					{
						MessageBoxShows.ShowUnknownErrorDialog("Failed to unpin tresor.", Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error);
						tresor.IsPinned = true;
					}
					else
					{
						ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.Toast_TresorUnpinned, tresor.Name), MessageBoxIconTypes.Success);
						await afterPinChanged(tresor);
					}
				});

			// Starts the sync-on flow with the dialog; its result is discarded because the flow
			// reports errors itself.
			TresorsVM.ConnectSyncCommand =
				new AsyncDelegateCommand(async arg =>
				{
					UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_SyncOn);
					var tres = arg as TresorViewModel;
					// ReSharper disable once UnusedVariable
					var autoConnected = await connectTresorWithNewTresorDialog(tres);
				});

			// The argument must be a tuple of tresor and relative folder path, and both parts must
			// be non-null. The sync-this-folder metric records "success" only when syncing
			// actually started; every other outcome, cancel or error, is sent as "cancel".
			TresorsVM.MountTresorAndSelectiveSyncFolderCommand =
				new AsyncDelegateCommand(async arg =>
				{
					UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_SyncOn);
					var args = arg as Tuple<TresorViewModel, string>;
					TresorViewModel tres;
					string relPath;
					if ((tres = args.Item1) != null && (relPath = args.Item2) != null)
					{
						var autoConnectedByOs = await connectTresorWithNewTresorDialog(tres, false, relPath);
						UserSessionLogger.Helper.UpdateProperty(MetricsFlow.SyncThisFolderFlow, "result", autoConnectedByOs ? "success" : "cancel");
						UserSessionLogger.Helper.SendMetrics(MetricsFlow.SyncThisFolderFlow, ExtendedMetricsType.SyncThisFolder);
					}
				});

			// A selectively synced tresor is sent to the selective sync dialog instead of being
			// stopped. Otherwise the path is captured before stopping, so the folder icon is reset
			// on the folder that was synced. A failed stop is only logged, and the sync-off metric
			// is sent either way.
			TresorsVM.DisconnectSyncCommand =
				new AsyncDelegateCommand(async arg =>
				{
					var tresor = arg as TresorViewModel;
					if (tresor.IsSelectivelySynced)
					{
						TresorsVM.SelectiveSyncCommand.Execute(tresor);
					}
					else
					{
						var oldPath = tresor.Path;
						var nwnd = new StopSyncWindow
						{
							HostWindow = App.Current.ModalHost,
							TresorName = tresor.Name
						};
						if (!(await App.Current.ModalHost.ShowModalDialogQuestionAsync(nwnd)).IsTrue()) return;
						var alsoDeleteLocal = nwnd.deleteCheck.IsChecked == true;
						try
						{
							await TheCore.StopSyncingAsync(tresor.Id, alsoDeleteLocal);
							CurrentUser.OsManager.SetFolderTresorIcon(oldPath, true);
						}
						catch (Exception e)
						{
							App.Current.Logger.LogError("Failed to turn off sync.", e);
						}
						UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_SyncOff, new Dictionary<string, string>() { { "deleteLocalFiles", alsoDeleteLocal ? "y" : "n" } });
					}
				});

			TresorsVM.SyncNowCommand =
				new AsyncDelegateCommand(async arg =>
				{
					UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_SyncNow);
					if (arg is TresorViewModel)
					{
						var tvm = arg as TresorViewModel;
						await TheCore.SyncNowAsync(tvm.Id);
					}
				});

			// Strips the long-path prefix: the check matches the first three characters and
			// Substring(4) also drops the separator after them, so "\\?\C:\T" becomes "C:\T". A
			// missing folder goes to solvePathNotFound; when the user chooses to do nothing there,
			// the cloud browser opens instead.
			TresorsVM.OpenTresorInExplorer =
				new AsyncDelegateCommand(async arg =>
				{
					var tresor = arg as TresorViewModel;
					var path = tresor.Path;
					if (path.StartsWith(@"\\?"))
					{
						path = path.Substring(4);
					}
					if (Directory.Exists(path))
					{
						path.ProcessStart();
					}
					else if (!await solvePathNotFound(tresor, path))
					{
						await OpenCloudBrowser(tresor.Id, tresor);
					}
				});

			TresorsVM.CopyTresorPathLinkCommand =
				new DelegateCommand(async sender =>
				{
					if (!(sender is CommonTresorViewModel))
						return;

					UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_CopyPathClicked,
						new Dictionary<string, string>()
						{
							{"type", "tresor"},
							{"location", "context_menu"}
						});

					await CopyTresorPathLink((sender as CommonTresorViewModel).Id);
				});

			// For a shared tresor (MemberCount above 1) an extra sentence is appended to the
			// confirmation text. After confirmation it waits 300 ms before showing the progress
			// dialog. Model_EmptyingTrash tracks the progress on the tresor entry and detaches
			// itself when emptying ends.
			TresorsVM.EmptyTrashCommand =
				new AsyncDelegateCommand(async sender =>
				{
					if (!(sender is TresorViewModel))
					{
						return;
					}
					var tresor = sender as TresorViewModel;
					// ReSharper disable once UnusedVariable
					var trSize = tresor.TrashSize;
					var cb = "";
					if (tresor.MemberCount > 1)
					{
						cb = " " + Properties.Resources.Trash_EmptyTrashConfirm_DescriptionAdditionIfShared;
					}

					if (!await
						MessageBoxShows.ShowSomeQuestionDialogAsync(
							Smart.Format(Properties.Resources.Trash_EmptyTrashConfirm_Header, tresor.Name),
							Properties.Resources.Trash_EmptyTrashConfirm_ApplyButton,
							Properties.Resources.MessageBox_Cancel,
							MessageBoxIconTypes.Warning,
							Smart.Format(Properties.Resources.Trash_EmptyTrashConfirm_Description, tresor.Name) + cb))
					{
						return;
					}
					await Task.Delay(300);

					IModelInputParameters inpParams = new ConfirmAndProgressModelInputParameters()
					{
						CurrentUser = CurrentUser,
						Items = null,
						SourceDirRelPath = "",
						TresorId = tresor.Id,
						OperationType = ConfirmAndProgressOperationType.EmptyTrash
					};
					var m = new ModelCreator<DeleteConfirmWindow, ConfirmAndProgressModel>().CreateModelWindow(inpParams);
					m.Model.EmptyingTrash += Model_EmptyingTrash;
					await App.Current.ModalHost.ShowModalDialogQuestionAsync(m.Window);

				});

			// A non-empty filter unloads the content area before searching. FileSearchCommand is
			// assigned only after this handler, which works because the property is read when the
			// filter changes, not when the handler is registered.
			TresorsVM.OnDangerousPropertyChanged(x => x.TresorNameFilter, () =>
			{
				if (!string.IsNullOrEmpty(TresorsVM.TresorNameFilter))
				{
					HostModel.ContentSwitcher.UnloadContent(false, 10000);
				}
				TresorsVM.FileSearchCommand.Execute(null);
			});

			// At most one FileSearcher is alive: the previous one is disposed first, even when the
			// new filter is empty and no search follows. A leading '!' searches the trash, so
			// "!report" searches "report" with isTrashSelected true, and "!" alone searches an
			// empty fragment. All of this runs at ApplicationIdle priority.
			TresorsVM.FileSearchCommand =
				new DelegateCommand(arg =>
				{
					RunOnGui(() =>
					{
						if (FileSearcher.oldFileSearcher != null)
						{
							FileSearcher.oldFileSearcher.Dispose();
						}
						FileSearcher.oldFileSearcher = null;
						var trimmedFilter = TresorsVM.TresorNameFilter;
						var isTrashSelected = false;
						if (!string.IsNullOrEmpty(TresorsVM.TresorNameFilter) && TresorsVM.TresorNameFilter.First() == '!')
						{
							trimmedFilter = TresorsVM.TresorNameFilter.Substring(1);
							isTrashSelected = true;
						}
						else if (string.IsNullOrEmpty(TresorsVM.TresorNameFilter))
						{
							return;
						}
						UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_FileSearch_CharacterCount, trimmedFilter.Length);
						(FileSearcher.oldFileSearcher = new FileSearcher(this, CurrentUser, FileOpener)).LazySearchFragment(trimmedFilter, isTrashSelected, CurrentUser.IsTrashView);
					}, DispatcherPriority.ApplicationIdle);
				});

			TresorsVM.ScrolledToEnd += () => { };

			TresorsVM.RenameTresorCommand = new AsyncDelegateCommand(async sender =>
			{
				UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_Rename);
				if (!(sender is TresorViewModel))
				{
					return;
				}
				await renameTresor(sender as TresorViewModel);
			});

			// The activity wall gets a navigation callback that opens the cloud browser at the
			// item's folder, highlights the item and passes along whether it is in the trash.
			TresorsVM.ActivityWallCommand =
				new AsyncDelegateCommand(async sender =>
				{
					UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_ActivityScreen);
					if (!(sender is TresorViewModel))
					{
						return;
					}
					var tvm = sender as TresorViewModel;
					IModelInputParameters inpParams = new ActivityWallModelInputParameters
					{
						CurrentUser = CurrentUser,
						TresorId = tvm.Id,
						NavToRelPath = async (s, isTrash) =>
						{
							await OpenCloudBrowser(tvm.Id, tvm, MyPath.GetDirectoryName(s), MyPath.GetFileName(s), false, false, isTrash);
						},
						FileOpener = HostModel.FileOpener
					};
					await new ModelCreator<ActivityWallWindow, ActivityWallModel>().ShowModalDialog(inpParams);
				});

			// Both share commands open the same dialog without invite mode; InviteMembersCommand
			// opens it with the invite section.
			TresorsVM.ShareTresorCommand =
				new AsyncDelegateCommand(async sender =>
				{
					await ShowShareForTresor(sender as TresorViewModel);
				});
			TresorsVM.ShareTresorTrueCommand =
				new AsyncDelegateCommand(async sender =>
				{
					await ShowShareForTresor(sender as TresorViewModel);
				});

			TresorsVM.InviteMembersCommand =
				new AsyncDelegateCommand(async sender =>
				{
					await ShowShareForTresor(sender as TresorViewModel, showInviteMembers: true);
				});

			TresorsVM.MoreInvitationInfoCommand =
				new DelegateCommand(async sender =>
				{
					await showMoreInvitationInfoDialog(sender as InvitationTresorViewModel);
				});

			// Works only for tresors known to CurrentUser.Tresors, and readers only get an upgrade
			// prompt. An expired link is revoked and a fresh tresor link is offered; if the
			// revocation is declined or fails, the command stops. Any exception on the expired
			// path is swallowed, and control then falls through to the normal link creation below.
			TresorsVM.ShareTresorGetLinkCommand =
				new DelegateCommand(async sender =>
				{
					if (!(sender is TresorViewModel))
					{
						return;
					}
					var tres = sender as TresorViewModel;
					if (!CurrentUser.Tresors.ContainsKey(tres.Id))
					{
						return;
					}
					if (CurrentUser.IsReader)
					{
						if (await MessageBoxShows.ShowUpgradeToProDialog(Properties.Resources.ELC_CantCreateEncryptedLinksWithReader, Properties.Resources.ELC_UpgradeYourPlan, Properties.Resources.MessageBox_Upgrade, Properties.Resources.MessageBox_Later))
						{
							await CommonUtils.NavigateToUpgradeSite(CurrentUser.Global, UpgradeMetricsType.UpgradeMetrics_General);
						}
						return;
					}
					if (tres.LinkIsExpired)
					{
						try
						{
							var state = await TheCore.GetLiveLinkStateAsync(tres.LinkId);
							// Both flags only feed the revocation metrics. For example,
							// OpenLimitSet with OpenCount 5 and OpenLimit 5 gives openLimit true;
							// a missing state gives false for both.
							bool pwBadLimit =
								state != null && state.Proto?.IsPasswordProtected == true && state.Proto?.IsBadPasswordLimitExceeded == true;
							bool openLimit =
								state != null && state.Proto?.IsOpenLimitSet == true && state?.Proto?.OpenCount >= state?.Proto?.OpenLimit;
							UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkRevoked,
								MetricsSource.Share);
							UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "type", "tresor");
							UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "expired", "yes");
							UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "reactivate", "yes");
							UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "other_uploads", "no");
							UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "bad_password_limit_exceeded",
								(pwBadLimit ? "yes" : "no"));
							UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "open_limit_exceeded",
								(openLimit ? "yes" : "no"));
							UserSessionLogger.Helper.SendMetrics(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkRevoked);

							if (!await RevokeSharedFile(state, CurrentUser))
							{
								return;
							}
							await Task.Delay(100);
							UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow, ExtendedMetricsType.LinkCreated, MetricsSource.Share);
							UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "tresor", "yes");

							ModelCreator<ShareWindow, ShareModel> createShareTresorModel = new ModelCreator<ShareWindow, ShareModel>();
							await createShareTresorModel.ShowModalDialogQuestion(new CreateLiveLinksModelInputParameters()
							{
								TresorId = tres.Id,
								CanInviteSomeone = async (s, p) =>
								{
									try
									{
										var startSel = await TheCore.CanInviteTresorMemberAsync(tres.Id, s, p);
										var canStartSel = startSel?.Error?.Code;
										return (canStartSel ?? Error.Types.ErrorCode.AOK) == Error.Types.ErrorCode.AOK;
									}
									catch (CoreException e)
									{
										await App.Current.Logger.LogError("Cannot invite", e);
										return false;
									}
								},
								CurrentUser = CurrentUser,
								IsLocal = false,
								RelOrFullPaths = new string[] { "" },
								IsFolderLink = true,
								IsTresorLink = true
							});
							return;
						}
						catch
						{
							//
						}
					}

					var nwnd = new CreateLiveLinksModelInputParameters()
					{
						TresorId = tres.Id,
						CurrentUser = CurrentUser,
						IsLocal = false,
						CanInviteSomeone = async (s, p) =>
						{
							try
							{
								var startSel = await TheCore.CanInviteTresorMemberAsync(tres.Id, s, p);
								var canStartSel = startSel?.Error?.Code;
								return (canStartSel ?? Error.Types.ErrorCode.AOK) == Error.Types.ErrorCode.AOK;
							}
							catch (CoreException e)
							{
								await App.Current.Logger.LogError("Cannot invite", e);
								return false;
							}
						},
						RelOrFullPaths = new string[] { "" },
						IsFolderLink = true,
						IsTresorLink = true
					};
					var createShareModel = new ModelCreator<ShareWindow, ShareModel>();
					var host = createShareModel.CreateModelWindow(nwnd);

					// The dialog task is handed over unawaited, so handleShareLink can read the
					// model once the dialog closes.
					var resTusk = createShareModel.ShowModalDialogQuestion(host);
					await handleShareLink(resTusk, host.Model);
				});

			// A default LinkId means the tresor has no link, and nothing opens. A failure while
			// reading the link state also ends the command without a message.
			TresorsVM.GetLinkCommand =
				new AsyncDelegateCommand(async sender =>
				{
					if (!(sender is TresorViewModel))
					{
						return;
					}
					var tres = sender as TresorViewModel;
					if (tres.LinkId == default(Id))
					{
						return;
					}
					LiveLinkState state;
					try
					{
						var rp = await TheCore.GetLiveLinkStateAsync(tres.LinkId);
						state = rp.Proto;
					}
					catch
					{
						return;
					}
					var wnd = new ModelCreator<ShareWindow, ShareModel>();
					await wnd.ShowModalDialogQuestion(new EmailLinkInputParameters()
					{
						CurrentUser = CurrentUser,
						LinkVM = new LiveLinkViewModel(state, null, tres.Id, tres.LinkId)
					});
				});

			// The link state is read without checking LinkId first; if the read fails, the command
			// ends without a message.
			TresorsVM.EditLinkCommand =
				new AsyncDelegateCommand(async arg =>
				{
					UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_SSEL_ModifyClicked);
					var tres = arg as TresorViewModel;
					if (tres == null)
					{
						return;
					}
					ProtoWrapper<LiveLinkState> state;
					try
					{
						state = await TheCore.GetLiveLinkStateAsync(tres.LinkId);
					}
					catch
					{
						return;
					}
					var nwnd = new EditLiveLinksModelInputParameters()
					{
						CurrentUser = CurrentUser,
						LinkState = state
					};
					await new ModelCreator<ShareWindow, ShareModel>().ShowModalDialogQuestion(nwnd);
				});

			// Revocation failures are swallowed, and RevokeSharedFile's own result is not used
			// here.
			TresorsVM.RevokeLinkCommand =
				new AsyncDelegateCommand(async arg =>
				{
					var tres = arg as TresorViewModel;
					if (tres == null)
					{
						return;
					}
					try
					{
						var state = await TheCore.GetLiveLinkStateAsync(tres.LinkId);
						await RevokeSharedFile(state, CurrentUser);
					}
					catch
					{
						//
					}
				});

			// Expects the tresor to have an InvalidRelPath error group; First throws when there is
			// none. After the dialog closes, the error total is recomputed, because resolving
			// names may have emptied that group.
			TresorsVM.ResolveInvalidCharactersCommand =
				new AsyncDelegateCommand(async arg =>
				{
					var tres = arg as TresorViewModel;

					// ReSharper disable once PossibleNullReferenceException
					var invalids =
						tres.SyncErrorFiles.First(x => x.ErrorCode == KnownSyncFilesInErrorTypes.InvalidRelPath);
					var nwInputParams = new ResolveInvalidNamesModelInputParameters()
					{
						CurrentUser = CurrentUser,
						Invalids = invalids,
						TresorId = tres.Id,
						RealInvalidItemCount = invalids.ErrorFileCount
					};

					var mod = new ModelCreator<ResolveInvalidNamesWindow, ResolveInvalidNamesModel>().CreateModelWindow(nwInputParams);
					await App.Current.ModalHost.ShowModalDialogQuestionAsync(mod.Window);
					tres.UpdateSyncErrorSum();
				});
		}

		/// <summary>
		/// Both a true result and No count as the dialog finishing with a link step. The first-link
		/// tutorial is shown only once, because its flag is cleared before the tutorial starts.
		/// </summary>
		private async Task handleShareLink(Task<ModalDialogResult> tsk, ShareModel mod)
		{
			var res = await tsk;
			if (res.IsTrue() || res == ModalDialogResult.No)
			{
				if (mod.isLinkCreationSucceeded && CurrentUser.Global.GlobalSpecificData.IsFirstCloudBrowserLink)
				{
					CurrentUser.Global.GlobalSpecificData.IsFirstCloudBrowserLink = false;
					CurrentUser.OtherUploadsTutorial = new OtherUploadsTutorial(App.Current.MainWindow as Windows.WindowHost, HostModel);
					CurrentUser.OtherUploadsTutorial.ShowLinksTab(() =>
					{
						TresorsVM.Host.EncryptedLinksSelected = true;
					});
				}
			}
		}

		/// <summary>
		/// The 500 ms wait between re-sorting and scrolling lets the list settle into the new order
		/// before the pinned or unpinned entry is scrolled into view.
		/// </summary>
		private async Task afterPinChanged(CommonTresorViewModel tresor)
		{
			TresorsVM.ReSort();
			await Task.Delay(500);
			TresorsVM.ScrollToTresor(tresor);
		}

		/// <summary>
		/// Sets the emptying flag on the tresor entry while the trash is being emptied. When the
		/// flag turns false, the handler detaches from that dialog model. The id must be in
		/// tresorsList, or the indexer throws KeyNotFoundException.
		/// </summary>
		private void Model_EmptyingTrash(TresorId arg1, bool arg2, ConfirmAndProgressModel sender)
		{
			tresorsList[arg1].EmptyingTrash = arg2;
			if (!arg2)
			{
				sender.EmptyingTrash -= Model_EmptyingTrash;
			}
		}

		/// <summary>
		/// Refuses, with an error dialog, when DRM is broken on the tresor, not initialized, or
		/// when the main window reports a network error. Otherwise it opens the remover window with
		/// its file list visible; any exception raised while starting it is shown with its message.
		/// </summary>
		private async Task removeProtection(TresorViewModel tvm, string possibleFolderInternalRelPath)
		{
			if (tvm.IsRmsEnabledButBroken || !HostModel.RmsModel.IsDrmInitializedSuccessfully)
			{
				MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.RemoveDrm_NotInstalled, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error);
				return;
			}
			if (HostModel.MainWindowVM.NetworkError)
			{
				MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.DrmRemover_NoNet, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error);
				return;
			}

			try
			{
				var ndr = new DrmRemoverModel(CurrentUser, HostModel.RmsModel, tvm.Id, possibleFolderInternalRelPath);
				var wnd = new DrmRemoverWindow();
				wnd.DataContext = ndr.DrmRemoverVM;
				ndr.DrmRemoverVM.FilesShown = true;
				wnd.ShowEx();
			}
			catch (Exception e)
			{
				MessageBoxShows.ShowUnknownErrorDialog(Smart.Format(Properties.Resources.DrmRemover_FailedToStart, e.Message), Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
			}
		}

		/// <summary>
		/// Looks the tresor up by id; a missing id throws KeyNotFoundException, and an entry that
		/// is not an invitation arrives as null, so only the metric is logged.
		/// </summary>
		internal async Task ShowMoreInvitationInfoDialog(TresorId tresor)
		{
			await showMoreInvitationInfoDialog(tresorsList[tresor] as InvitationTresorViewModel);
		}

		/// <summary>
		/// When an invitation is both expired and revoked, restState is false, so the revoked
		/// wording wins. A No result, which a failed accept also produces through Close(No), leads
		/// to the decline confirmation 250 ms later.
		/// </summary>
		private async Task showMoreInvitationInfoDialog(InvitationTresorViewModel tresor)
		{
			UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Invitation_Info);

			if (tresor != null)
			{
				var tId = tresor.Id;
				var tresorState = CurrentUser.Tresors[tId];
				if (tresor.IsExpired || tresor.IsRevoked)
				{
					var restState = tresor.IsExpired && !tresor.IsRevoked;
					await expiredRevokedInvitationError(tresor, restState);
				}
				else
				{
					bool isExpired = tresor.IsExpired;
					var nwnd = new MoreInvitationInfoWindow()
					{
						HostWindow = App.Current.ModalHost
					};
					bool isClosed = false;
					var nmvm = new MoreInvitationInfoViewModel(
						tresor.Name, tresor.InviterName, tresorState.InviterEmail,
						ShareModel.RoleFromPermission(tresorState.Permission),
						tresorState.InviteMessage, !isExpired, tresorState.State);
					// Closes the dialog as soon as accepting finishes; finally closes it with No
					// if accepting threw first. After a successful accept, it polls every 250 ms
					// until tresorsList holds a TresorViewModel for the id, because the invitation
					// entry is replaced only when its state leaves the pending group. It then
					// starts the sync dialog without awaiting it.
					nmvm.AcceptCommand = new AsyncDelegateCommand(async val =>
					{
						try
						{
							nmvm.IsAccepting = true;
							UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Invitation_Accept);
							var accepted = await AcceptTheInvitation(tId);
							nwnd.Close(accepted ? ModalDialogResult.Yes : ModalDialogResult.No);
							isClosed = true;
							if (accepted)
							{
								TresorViewModel inner = null;
								while (inner == null)
								{
									await Task.Delay(250);
									inner = tresorsList[tId] as TresorViewModel;
								}
								// ReSharper disable once UnusedVariable
								var f = connectTresorWithNewTresorDialog(inner, true);
							}
						}
						finally
						{
							nmvm.IsAccepting = false;
							if (!isClosed)
							{
								nwnd.Close(ModalDialogResult.No);
							}
						}
					});
					nwnd.DataContext = nmvm;
					var resWnd = await App.Current.ModalHost.ShowModalDialogQuestionAsync(nwnd);
					if (resWnd == ModalDialogResult.No)
					{
						UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Invitation_Decline);
						await Task.Delay(250);
						declinePendingInvitation(tresor);
					}
				}
			}
		}

		/// <summary>
		/// Acts only when the event code and the userspace state agree: both SYNCPOLICY to schedule
		/// unmounting, both AOK to cancel it. Any other combination does nothing.
		/// </summary>
		private async void HandleSyncPolicyChange(Error.Types.ErrorCode canSync)
		{
			if (canSync == Error.Types.ErrorCode.SYNCPOLICY && CurrentUser.UserspaceState.CanSyncTresors == Error.Types.ErrorCode.SYNCPOLICY)
			{
				// CompareExchange lets only the caller that moves syncPolicyLock from 0 to 1
				// schedule the unmount task; later calls return until the AOK branch resets the
				// lock.
				var entered = Interlocked.CompareExchange(ref syncPolicyLock, 1, 0);
				if (entered == 1)
				{
					return;
				}
				if (entered == 0)
				{
					// The action stops syncing on every tresor that currently syncs, blocking on
					// each result and logging failures, then sets ran so later runs of the same
					// task do nothing. It is created with 600000 ms (10 * 60 * 1000) and a delayed
					// start, and its next run is brought forward by 4000 ms.
					unmEvr = new TimedLongAction(() =>
					{
						if (ran)
						{
							return;
						}

						foreach (var val in CurrentUser.Tresors.ToArray())
						{
							if (val.Value != null && val.Value.SyncIsOn())
							{
								try
								{
									var result = TheCore.StopSyncingAsync(val.Key).Result;
								}
								catch (Exception e)
								{
									App.Current.Logger.LogError("Failed to unmount tresor when sync policy was hit!", e);
								}
							}
						}

						ran = true;
					}, 10 * 60 * 1000, "UnmountEverythingTask_uniquename", persist: false, startDelayed: true);
					// ReSharper disable once ArgumentsStyleLiteral
					unmEvr.BringForwardNextRun(4 * 1000);
					var addResult = CurrentUser.AddCustomUserTask(unmEvr);
					// The warning is shown at most once per policy episode, only when the task was
					// actually added, and never while the host comes from registration. BASIC
					// subscribers get an upgrade offer; all others are told that their tresors
					// were unmounted.
					if (!isSyncPolicyOffWarningShown && addResult && !HostModel.FromRegistration)
					{
						isSyncPolicyOffWarningShown = true;
						RunOnGui(async () =>
						{
							App.Current.MainWindow.ShowWindow();
							App.Current.MainWindow.Activate();
							if (CurrentUser.UserspaceState.SubscriptionType == SubscriptionType.BASIC)
							{
								if (await MessageBoxShows.ShowUpgradeToProDialog(
									Properties.Resources.SyncPolicy_CannotSyncBasicHeader,
									Properties.Resources.SyncPolicy_CannotSyncBasicBody,
									Properties.Resources.MessageBox_Upgrade,
									Properties.Resources.MessageBox_Later))
								{
									await CommonUtils.NavigateToUpgradeSite(CurrentUser.Global, UpgradeMetricsType.UpgradeMetrics_General);
								}
							}
							else
							{
								// ReSharper disable once RedundantArgumentDefaultValue
								await MessageBoxShows.ShowUnknownErrorDialogAsync(Properties.Resources.SyncPolicy_TresorsUnmountedHeader,
									Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, false,
									Properties.Resources.SyncPolicy_TresorsUnmountedBody);
							}
						});
					}
				}
			}
			else if (canSync == Error.Types.ErrorCode.AOK && CurrentUser.UserspaceState.CanSyncTresors == Error.Types.ErrorCode.AOK)
			{
				// Resets the warning flag and the lock, and clears ran before removing the task,
				// so the next SYNCPOLICY episode schedules a fresh unmount pass. Errors here are
				// swallowed.
				try
				{
					isSyncPolicyOffWarningShown = false;
					Interlocked.Exchange(ref syncPolicyLock, 0);
					if (unmEvr != null)
					{
						ran = false;
						CurrentUser.RemoveCustomTask(unmEvr);
					}
				}
				catch
				{
					//
				}
			}
		}

		/// <summary>
		/// Offers to remove an expired or revoked invitation, which leaves the tresor when
		/// accepted. The first await yields the task produced by the lambda, and the second waits
		/// for it. A CoreException shows the decline error on the GUI, and the lambda returns null.
		/// </summary>
		private async Task expiredRevokedInvitationError(InvitationTresorViewModel itvm, bool isExpired)
		{
			var tId = itvm.Id;
			var tresor = CurrentUser.Tresors[tId];

			bool decline = false;
			if (isExpired)
			{
				decline = await MessageBoxShows.ShowSomeQuestionDialogAsync(
					Properties.Resources.TresorInvitation_ExpiredErrorHeader,
					Properties.Resources.MessageBox_Remove,
					Properties.Resources.MessageBox_Later,
					MessageBoxIconTypes.Warning,
					Smart.Format(Properties.Resources.TresorInvitation_ExpiredErrorDescription, itvm.Name, itvm.InviterName ?? Properties.Resources.TresorInvitation_ExpiredErrorDefaultInviter),
					false,
					false);
			}
			else
			{
				decline = await MessageBoxShows.ShowSomeQuestionDialogAsync(
					Properties.Resources.TresorInvitation_RevokedErrorHeader,
					Properties.Resources.MessageBox_Remove,
					Properties.Resources.MessageBox_Later,
					MessageBoxIconTypes.Warning,
					Smart.Format(Properties.Resources.TresorInvitation_RevokedErrorDescription, itvm.Name, itvm.InviterName ?? Properties.Resources.TresorInvitation_ExpiredErrorDefaultInviter),
					false,
					false);
			}
			if (decline)
			{
				await await DoTaskAsync(async () =>
				{
					try
					{
						var inv = await TheCore.LeaveTresorAsync(tId);
						return inv;
					}
					catch (CoreException)
					{
						RunOnGui(() =>
						{
							MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.Invitation_DeclineFailed,
							Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
						});
					}
					return null;
				});
			}
		}

		/// <summary>
		/// The confirmation texts depend on isFiredOrDeleted. releaseTresor runs before the core
		/// call, so open content and the selection are dropped even if leaving fails. If leaving
		/// throws, deleting the tresor is tried as a fallback, and a success toast appears for
		/// whichever call returns no error.
		/// </summary>
		private async Task leaveTresor(CommonTresorViewModel leavingTresor, bool deleteSyncPath, bool isFiredOrDeleted)
		{
			if (isFiredOrDeleted)
			{
				if (!(await MessageBoxShows.ShowSomeQuestionDialogAsync(
					Smart.Format(Properties.Resources.Tresor_FiredOrDeleted_LeaveConfirm, leavingTresor.Name) + ".",
					Properties.Resources.MessageBox_Remove,
					Properties.Resources.MessageBox_Cancel,
					MessageBoxIconTypes.Warning,
					Properties.Resources.Tresor_FiredOrDeleted_RemoveConfirmDescription)))
				{
					return;
				}
			}
			else
			{
				if (!(await MessageBoxShows.ShowSomeQuestionDialogAsync(
					Smart.Format(Properties.Resources.Tresor_LeaveConfirm, leavingTresor.Name),
					Properties.Resources.Tresor_Leave,
					Properties.Resources.MessageBox_Cancel,
					MessageBoxIconTypes.Warning,
					Properties.Resources.Tresor_LeaveConfirmDescription)))
				{
					return;
				}
			}
			try
			{
				releaseTresor(leavingTresor.Id);
			}
			catch (Exception e)
			{
				App.Current.Logger.LogError("Failed to leave tresor.", e);
			}
			try
			{
				var o = await TheCore.LeaveTresorAsync(leavingTresor.Id, deleteSyncPath);
				if (!o.Error.IsError())
				{
					ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.Toast_TresorLeave, leavingTresor.Name), MessageBoxIconTypes.Success);
				}
			}
			catch (Exception e)
			{
				App.Current.Logger.LogError("Failed to leave tresor (or fired or deleted).", e);
				try
				{
					var d = await TheCore.DeleteTresorAsync(leavingTresor.Id, deleteSyncPath);
					if (!d.Error.IsError())
					{
						ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.Toast_TresorLeave, leavingTresor.Name), MessageBoxIconTypes.Success);
					}
				}
				catch (Exception e1)
				{
					App.Current.Logger.LogError("Failed to leave (but remove-fallback) tresor.", e1);
				}
			}
		}

		/// <summary>
		/// Releases the tresor's UI state first, then deletes it. Only a CoreException is caught;
		/// it shows an error and logs the error code.
		/// </summary>
		private async Task removeTresor(TresorViewModel tresorVm, bool deleteSyncPath)
		{
			try
			{
				releaseTresor(tresorVm.Id);
				var resp = await TheCore.DeleteTresorAsync(tresorVm.Id, deleteSyncPath);
				if (!resp.Error.IsError())
				{
					ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.Toast_TresorDeleted, tresorVm.Name), MessageBoxIconTypes.Success);
				}
			}
			catch (CoreException e)
			{
				MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.Tresor_RemoveFailed,
				Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
				App.Current.Logger.LogError("Failed to remove tresor, reason: " + e.Error.Code);
			}
		}

		/// <summary>
		/// Unloads the content area if it shows this tresor and clears the selection if it is this
		/// tresor. It then drops every transfer group mapped to the tresor, so later transfer
		/// events for those groups are ignored. Keys are collected first and removed afterwards;
		/// errors in this step are swallowed.
		/// </summary>
		private void releaseTresor(TresorId tresorId)
		{
			if (HostModel.ContentSwitcher.IsTresorAffected(tresorId))
			{
				HostModel.ContentSwitcher.LoadedContent?.Dispose();
				HostModel.ContentSwitcher.UnloadContent(true, 10000);
				HostModel.ResetToGlobalSelectedTresors();
			}
			if (TresorsVM.SelectedTresor?.Id == tresorId)
			{
				HostModel.ResetToGlobalSelectedTresors();
				TresorsVM.SelectedTresor = null;
			}
			HostModel.RefreshOsSpecificStuff(false, false);
			try
			{
				if (groupIdToTresor.Values.Any(x => x.Value == tresorId.Value))
				{
					var lst = new List<Id>();
					foreach (var val in groupIdToTresor)
					{
						if (val.Value.Value == tresorId.Value)
						{
							lst.Add(val.Key);
						}
					}
					foreach (var v in lst.ToArray())
					{
						TresorId dumped;
						// ReSharper disable once UnusedVariable
						var remRes = groupIdToTresor.TryRemove(v, out dumped);
					}
				}
			}
			catch
			{
			}

			HostModel.RaiseSyncStateChanged();
		}

		/// <summary>
		/// Returns true as soon as the core accepts; the toast reads the name from
		/// CurrentUser.Tresors, so the id must be present there. The follow-up runs 1.5 s later:
		/// scroll, open the cloud browser, initialize DRM for DRM tresors, and update the systray
		/// list. The systray update is made outside RunOnGui. A TRESORLIMIT error offers an
		/// upgrade; every failure returns false.
		/// </summary>
		private async Task<bool> AcceptTheInvitation(TresorId tresorId)
		{
			try
			{
				await TheCore.AcceptInvitationAsync(tresorId);
				ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.Toast_TresorInvitationAccept, CurrentUser.Tresors[tresorId].Name), MessageBoxIconTypes.Success);
				Task.Run(async () =>
				{
					await Task.Delay(1500);
					RunOnGui(() =>
					{
						TresorsVM.ScrollToTresorId(tresorId);
						OpenCloudBrowser(tresorId);
						if (CurrentUser.Tresors.ContainsKey(tresorId) && CurrentUser.Tresors[tresorId].IsDrm)
						{
							HostModel.RmsModel.CheckAndInitRms(false);
						}
					});
					CurrentUser.Global.Systray.UpdateAllInvitations(HostModel.GetPendingTresorList());
				});
				return true;
			}
			catch (CoreException e)
			{
				App.Current.Logger.LogError("Failed to accept invitation", e);
				if (e.Error.Code == Error.Types.ErrorCode.TRESORLIMIT)
				{
					if (await MessageBoxShows.ShowSomeQuestionDialogAsync(
						Properties.Resources.Invitation_AcceptFailed_TresorLimit,
						Properties.Resources.MessageBox_Upgrade,
						Properties.Resources.MessageBox_Later,
						MessageBoxIconTypes.Error))
					{
						CommonUtils.NavigateToUpgradeSite(CurrentUser.Global, UpgradeMetricsType.UpgradeMetrics_TresorLimit);
					}
					return false;
				}
				MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.Invitation_AcceptFailed,
				Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
				return false;
			}
			catch (Exception e)
			{
				App.Current.Logger.LogError("Failed to accept invitation", e);
				MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.Invitation_AcceptFailed,
				Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
				return false;
			}
		}

		/// <summary>
		/// Sets IsBusy while leaving. After a successful decline, the systray invitation list is
		/// refreshed 500 ms later.
		/// </summary>
		private async Task declinePendingInvitation(InvitationTresorViewModel tresorVm)
		{
			if (!await MessageBoxShows.ShowSomeQuestionDialogAsync(
				Properties.Resources.Invitation_DeclineConfirm,
				Properties.Resources.Invitation_DeclineConfirmButton,
				Properties.Resources.Invitation_DeclineConfirmCancel,
				MessageBoxIconTypes.Warning))
			{
				return;
			}
			try
			{
				tresorVm.IsBusy = true;
				await TheCore.LeaveTresorAsync(tresorVm.Id);
				tresorVm.IsBusy = false;
				await Task.Delay(500);
				CurrentUser.Global.Systray.UpdateAllInvitations(HostModel.GetPendingTresorList());
			}
			catch (CoreException e)
			{
				ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.Toast_TresorInvitationDecline, tresorVm.Name), MessageBoxIconTypes.Success);
				App.Current.Logger.LogError("Failed to decline invitation, reason: " + e.Error.Code);
				MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.Invitation_DeclineFailed,
				Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
			}
			catch (Exception)
			{
				MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.Invitation_DeclineFailed,
				Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
			}
		}

		/// <summary>
		/// Opens the new-tresor dialog in interactive mode with no preset folder. DRM is offered as
		/// on unless the user turned it off, and the subscription and user flags come from the
		/// userspace state and the RMS model.
		/// </summary>
		internal async Task CreateNewTresor()
		{
			bool turnedOff = await CurrentUser.UserSpecificData.GetDrmTurnedOffByUser();
			var nwInputParams = new NewTresorModelInputParameters()
			{
				CurrentUser = CurrentUser,
				IsRmsSettingOn = !turnedOff,
				IsRmsSubscription = CurrentUser.UserspaceState.CanCreateDrmTresor,
				IsRmsUser = HostModel.RmsModel.IsDrmUser,
				FileOpener = FileOpener,
				IsSilentMode = false,
				ScrollToTresor = TresorsVM.ScrollToTresorIdAndSelect
			};
			await new ModelCreator<NewNewTresorDialog, NewNewTresorModel>().ShowModalDialogQuestion(nwInputParams);
		}

		/// <summary>
		/// Same dialog, run in silent mode for a given local folder. The folder path has its
		/// illegal characters removed first, and isCreateAndShare is passed through.
		/// </summary>
		internal async Task CreateNewTresorFromLocal(string folderPath, bool isCreateAndShare)
		{
			bool turnedOff = await CurrentUser.UserSpecificData.GetDrmTurnedOffByUser();
			var nwInputParams = new NewTresorModelInputParameters()
			{
				CurrentUser = CurrentUser,
				IsRmsSettingOn = !turnedOff,
				IsRmsSubscription = CurrentUser.UserspaceState.CanCreateDrmTresor,
				IsRmsUser = HostModel.RmsModel.IsDrmUser,
				FolderPathIfDropOrShell = CommonUtils.RemoveIllegalCharsFromLocalFullPath(folderPath),
				FileOpener = FileOpener,
				IsSilentMode = true,
				IsCreateAndShare = isCreateAndShare,
				ScrollToTresor = TresorsVM.ScrollToTresorIdAndSelect
			};
			await new ModelCreator<NewNewTresorDialog, NewNewTresorModel>().ShowModalDialogQuestion(nwInputParams);
		}

		/// <summary>
		/// Both follow-ups cannot run together: when both withFileVersions and withCreateLink are
		/// set, only the link is created. Without a view model, the tresor must be a
		/// TresorViewModel in tresorsList, or the call logs an error and returns.
		/// </summary>
		public async Task OpenCloudBrowser(TresorId tresorId, TresorViewModel usingViewModel = null, string atDirectory = "", string highlightItem = "", bool withFileVersions = false, bool withCreateLink = false, bool isTrashed = false)
		{
			UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_CloudBrowserScreen);

			var finalAtDirectory = atDirectory;
			var finalHighlightItem = highlightItem;
			var tvm = usingViewModel;
			var fileVersions = withFileVersions;
			var createLink = withCreateLink;
			if (fileVersions && createLink)
			{
				fileVersions = false;
			}

			if (tvm == null)
			{
				if (!tresorsList.ContainsKey(tresorId) || !(tresorsList[tresorId] is TresorViewModel))
				{
					App.Current.Logger.LogError("Could not find tresor VM to use with cloud browser");
					return;
				}
				tvm = tresorsList[tresorId] as TresorViewModel;
			}
			try
			{
				// If the requested folder is not a directory, or its info is missing, navigation
				// falls back to the tresor root and both follow-ups are cancelled. If the lookup
				// throws, the error is only logged and the requested folder is still used.
				if (!string.IsNullOrEmpty(atDirectory))
				{
					var info = await TheCore.GetRelPathInfoAsync(tresorId, finalAtDirectory);
					if (info?.Result?.IsDirectory != true)
					{
						finalAtDirectory = finalHighlightItem = "";
						fileVersions = createLink = false;
						App.Current.Logger.LogError("The directory doesn't exist");
					}
				}
			}
			catch (Exception e)
			{
				App.Current.Logger.LogError("GetRelPathInfoAsync error", e);
			}

			// Scrolling and the selection event are queued at ApplicationIdle priority, so they
			// run after the current work and do not block the browser from opening.
			RunOnGui(() => TresorsVM.ScrollToTresor(tvm), DispatcherPriority.ApplicationIdle);
			RunOnGui(() => SelectionChanged?.Invoke(tvm), DispatcherPriority.ApplicationIdle);
			// A trashed item cannot be highlighted in the normal view, so the user is asked
			// whether to switch to the trash view; declining keeps the current view.
			if (isTrashed && !CurrentUser.IsTrashView)
			{
				var getResult = await MessageBoxShows.ShowSomeQuestionDialogAsync(
					Properties.Resources.ActivityWall_TrashedItem_WarningHeader,
					Properties.Resources.MessageBox_OK,
					Properties.Resources.MessageBox_Cancel,
					MessageBoxIconTypes.Warning,
					Properties.Resources.ActivityWall_TrashedItem_WarningDescription);
				if (getResult)
				{
					CurrentUser.IsTrashView = true;
				}
			}

			var cloudbrowserModel = new ModelCreator<CloudBrowser, CloudBrowserModel>().CreateModelWindow(new CloudBrowserModelInputParameters
			{
				CurrentUser = CurrentUser,
				TresorId = tresorId,
				ContentSwitcher = HostModel.ContentSwitcher,
				HostTresorViewModel = tvm,
				RelPath = finalAtDirectory,
				ItemToHighlight = finalHighlightItem,
				ItemToHighlightIsInTrash = isTrashed,
				RemoveDrmFromFolder = removeProtection,
				GenerateOtherUploadsTutorial = () => new OtherUploadsTutorial((App.Current.MainWindow) as WindowHost, HostModel),
				NavigateToLinksTab = () => { HostModel.MainWindowVM.EncryptedLinksSelected = true; }
			});
			HostModel.ContentSwitcher.SwitchContent(cloudbrowserModel.Model, cloudbrowserModel.Window, tresorId);
			// When the folder was reset to the root, the path combines two empty parts, so the
			// follow-ups below work on the root.
			var fileName = MyPath.Combine(false, finalAtDirectory, finalHighlightItem);
			// A directory gets the folder share command and anything else gets a file link. If the
			// lookup throws, the item is reported as not found.
			if (createLink)
			{
				var fileNotFound = false;
				try
				{
					var shouldBeDirectory = await TheCore.GetRelPathInfoAsync(tresorId, fileName);
					if (shouldBeDirectory.Result?.IsDirectory == true)
					{
						cloudbrowserModel.Model.CloudBrowserVM.ShareFolderTrueCommand.Execute(fileName);
					}
					else
					{
						cloudbrowserModel.Model.CloudBrowserVM.CreateEncryptedLinkForFileCommand.Execute(fileName);
					}
				}
				catch
				{
					fileNotFound = true;
				}
				if (fileNotFound)
				{
					await MessageBoxShows.ShowUnknownErrorDialogAsync(Properties.Resources.ELC_General_FileNotFound,
						Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, false);
				}
			}
			else if (fileVersions)
			{
				// Polls up to 20 times, 50 ms apart (about one second in total), for the file
				// entry to appear in the freshly loaded browser. An InvalidOperationException
				// raised by enumerating the entries while they change is ignored for that attempt.
				for (int i = 0; i < 20; i++)
				{
					try
					{
						var match = cloudbrowserModel.Model.CloudBrowserVM?.ActualFsEntries?.FirstOrDefault(x => CommonUtils.RelPathEquals(x.RelPath, fileName, false));
						var fMatch = match as FsFileViewModel;
						if (fMatch != null)
						{
							cloudbrowserModel.Model.CloudBrowserVM.SeeVersionsForFileCommand.Execute(fMatch);
							break;
						}
					}
					catch (InvalidOperationException)
					{
						//
					}
					await Task.Delay(50);
				}
			}
		}

		/// <summary>
		/// Returns true only when StartSyncingAsync reports no error. Readers get an upgrade
		/// prompt, and a SYNCPOLICY state blocks syncing, both returning false. The tresor's
		/// previous sync folder, if any, becomes the suggested folder.
		/// </summary>
		private async Task<bool> connectTresorWithNewTresorDialog(TresorViewModel tresor, bool isAcceptedInvitation = false, string selectiveSyncRelPath = "")
		{
			if (CurrentUser.IsReader)
			{
				if (await MessageBoxShows.ShowUpgradeToProDialog(
					Properties.Resources.SyncPolicy_CannotSyncBasicHeader,
					Properties.Resources.SyncPolicy_CannotSyncBasicBody,
					Properties.Resources.MessageBox_Upgrade,
					Properties.Resources.MessageBox_Later))
				{
					await CommonUtils.NavigateToUpgradeSite(CurrentUser.Global, UpgradeMetricsType.UpgradeMetrics_General);
				}
				return false;
			}
			if (CurrentUser.UserspaceState.CanSyncTresors == Error.Types.ErrorCode.SYNCPOLICY)
			{
				MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.SyncPolicy_CannotSyncHeader,
				Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, false, Properties.Resources.SyncPolicy_CannotSyncBody);
				return false;
			}
			var defaultMountPath = ContextEnvironment.DefaultTresorPath.FixPath();
			var previousFolderPath = "";
			if (CurrentUser.Tresors.ContainsKey(tresor.Id))
			{
				previousFolderPath = CurrentUser.Tresors[tresor.Id].SyncPathNonUnc();
			}
			string suggestedFolderPath = string.IsNullOrEmpty(previousFolderPath) ? null : previousFolderPath;

			// Started without await. The connect dialog applies this suggestion only when there is
			// no previous folder and the task has not yet finished when the dialog opens.
			var maybeBetterPath = suggestMountPath(tresor.Id, defaultMountPath, tresor.Name);

			var resultOfDialogesWithDirCreated = await showConnectTresorDialog(tresor.Name, defaultMountPath, tresor.Id, suggestedFolderPath, maybeBetterPath, isAcceptedInvitation, selectiveSyncRelPath);
			var resultOfNewTresorDialog = resultOfDialogesWithDirCreated.Item1;

			if (!resultOfNewTresorDialog.IsDialogAccepted) return false;

			bool directoryCreated = resultOfDialogesWithDirCreated.Item2;
			try
			{
				// A network folder needs an extra confirmation. Exceptions from the path check are
				// swallowed, and syncing goes ahead.
				if (CommonUtils.IsNetworkPath(resultOfNewTresorDialog.ChosenFolderPath))
				{
					await Task.Delay(250);
					bool goAhead = await MessageBoxShows.ShowSomeQuestionDialogAsync(
						Properties.Resources.Tresor_SyncOn_NetworkWarning,
						Properties.Resources.Tresor_SyncOn_NetworkWarningButton,
						Properties.Resources.Tresor_SyncOn_NetworkWarningCancelButton,
						MessageBoxIconTypes.Warning);
					if (!goAhead)
					{
						return false;
					}
				}
			}
			catch { }
			bool shouldGo = true;
			// A non-empty existing folder needs confirmation only when the tresor has more than
			// one member; if the member lookup fails, syncing goes ahead.
			if (!directoryCreated && !CommonUtils.IsZenlavoEmptyFolder(resultOfNewTresorDialog.ChosenFolderPath))
			{
				try
				{
					List<ProtoWrapper<TresorMemberState>> members = await TheCore.GetTresorMemberStatesAsync(tresor.Id);
					if (members.Count > 1)
					{
						shouldGo = await MessageBoxShows.ShowSomeQuestionDialogAsync(
							Properties.Resources.Tresor_SyncOn_SelectedFolderNotEmptyTresorIsShared,
							Properties.Resources.MessageBox_OK,
							Properties.Resources.MessageBox_Cancel,
							MessageBoxIconTypes.Warning);
					}
					else
					{
						shouldGo = true;
					}
				}
				catch
				{
					shouldGo = true;
				}
			}
			if (!shouldGo)
			{
				return false;
			}

			bool ret = false;
			await Task.Run(async () =>
			{
				// Selective sync for one folder is written as two rules: the root excluded and the
				// folder included. For "Photos/Trips" that gives ("", excluded) and
				// ("Photos/Trips", included). Failure to set the rules is ignored and syncing
				// starts anyway.
				if (!string.IsNullOrEmpty(selectiveSyncRelPath))
				{
					List<Rule> fs = new List<Rule>();
					fs.Add(new Rule { RelPath = "", IsDirectory = true, IsIncluded = false });
					fs.Add(new Rule { RelPath = selectiveSyncRelPath, IsDirectory = true, IsIncluded = true });
					try
					{
						await TheCore.SetSelectiveSyncRulesAsync(tresor.Id, fs);
					}
					catch
					{
						//
					}
				}

				tresor.TurningSyncOnOff = true;

				StartSyncingResult startSyncingResult = null;
				try
				{
					// On success, the chosen folder updates the default tresor base path, which is
					// then stored. A CoreException is turned into a StartSyncingResult so the same
					// error switch below handles it; any other exception is only logged and shows
					// no toast.
					startSyncingResult = await TheCore.StartSyncingAsync(tresor.Id, resultOfNewTresorDialog.ChosenFolderPath);
					if (!startSyncingResult.Error.IsError())
					{
						ret = true;
						ContextEnvironment.UpdateDefaultTresorPathFromMountPath(resultOfNewTresorDialog.ChosenFolderPath);
						await CurrentUser.UserSpecificData.SetLastTresorBasePath(ContextEnvironment.DefaultTresorPath);
					}
				}
				catch (CoreException e)
				{
					startSyncingResult = new StartSyncingResult
					{
						Query = new FSPath { Path = resultOfNewTresorDialog.ChosenFolderPath },
						Error = e.Error,
						Result = null
					};
				}
				catch (Exception e)
				{
					await App.Current.Logger.Log("Start syncing or favorites updating failed", e);
				}
				finally
				{
					tresor.TurningSyncOnOff = false;
				}

				if (startSyncingResult != null && startSyncingResult.Error.IsError())
				{
					await App.Current.Logger.LogError("StartSyncingResult error", startSyncingResult.Error);
					switch (startSyncingResult.Error.Code)
					{
						case Error.Types.ErrorCode.AOK:
							break;
						case Error.Types.ErrorCode.FILESYSTEMERROR:
							ToastManager.Instance.ShowToastNotification(Properties.Resources.StartSyncErrorToast_FileSystemError, MessageBoxIconTypes.Error);
							break;
						default:
							ToastManager.Instance.ShowToastNotification(Properties.Resources.StartSyncErrorToast_GeneralError, MessageBoxIconTypes.Error);
							break;
					}
				}
			});
			return ret;
		}

		/// <summary>
		/// First throws InvalidOperationException when no tresor is marked as the other-uploads
		/// tresor; the first-other-uploads flag is then cleared instead of opening anything.
		/// </summary>
		public async Task ScrollToOtherUploadsTresor()
		{
			try
			{
				var kp = tresorsList.First(x => x.Value is TresorViewModel && (x.Value as TresorViewModel).IsOtherUploadsTresor);
				await OpenCloudBrowser(kp.Value.Id, kp.Value as TresorViewModel);
			}
			catch (InvalidOperationException)
			{
				CurrentUser.Global.GlobalSpecificData.IsFirstOtherUploadsLink = false;
			}
		}

		/// <summary>
		/// Returns false only when the user chooses to do nothing, which makes the caller open the
		/// cloud browser instead. Disconnecting stops sync. Reconnecting stops sync and, if that
		/// worked, reopens the sync dialog without awaiting it.
		/// </summary>
		private async Task<bool> solvePathNotFound(TresorViewModel tresVm, string path)
		{
			var vm = new PathLostViewModel(path, tresVm.Name);
			var wnd = new PathLostWindow { DataContext = vm, HostWindow = App.Current.ModalHost };
			await App.Current.ModalHost.ShowModalDialogQuestionAsync(wnd);

			// On success this clears the warning, the overlay and the busy flag. A CoreException
			// shows an error and returns false.
			Func<Task<bool>> stopSync = async () =>
			{
				tresVm.TurningSyncOnOff = true;
				try
				{
					await TheCore.StopSyncingAsync(tresVm.Id);
				}
				catch (CoreException)
				{
					MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.Tresor_SyncOffFailed,
					Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
					return false;
				}

				tresVm.InWarning = false;
				tresVm.Overlay = TresorIconOverlayTypes.None;
				tresVm.TurningSyncOnOff = false;
				return true;
			};

			switch (vm.CommandResult)
			{
				case PathLostResult.DisconnectTresor:
					await stopSync();
					break;
				case PathLostResult.ReconnectTresor:
					// Stop sync, show sync start dialog
					if (await stopSync())
					{
						// ReSharper disable once UnusedVariable
						var unused = connectTresorWithNewTresorDialog(tresVm);
					}
					break;
				case PathLostResult.DoNothing:
					return false;
			}
			return true;
		}

		/// <summary>
		/// Item2 of the result reports whether the chosen folder was created by this call. It tells
		/// the caller whether the not-empty-folder check must run.
		/// </summary>
		private async Task<Tuple<NewTresorDialogResult_OLD, bool>> showConnectTresorDialog(
			string tresorName,
			string initialTresorPath,
			TresorId tresorId,
			string suggestedMountPath = null,
			Task<Tuple<bool, string>> maybeBetterPath = null,
			bool isAcceptedInvitation = false,
			string selectiveSyncRelPath = "")
		{
			var directoryCreated = false;
			var shouldUpdate = maybeBetterPath != null && suggestedMountPath == null;

			var ntvm = new ConnectTresorViewModel(tresorId,
				CurrentUser.UserspaceState.SubscriptionType == SubscriptionType.BASIC, initialTresorPath,
				tresorName, false, true, false, suggestedMountPath, selectiveSyncRelPath)
			{
				HeaderText = string.IsNullOrEmpty(selectiveSyncRelPath)
					? Properties.Resources.Tresor_SyncOn
					: Smart.Format(
						Properties.Resources.SelectiveSyncThisFolderModalHeader,
						"\"" + MyPath.GetFileName(selectiveSyncRelPath) + "\""),
				OkMainText = Properties.Resources.Tresor_SyncOnButton,
				IsInvitationEnabled = false,
				SuggestedMountPath = suggestedMountPath,
				IsSelectiveSyncAvailable = false,
				IsFromAcceptedInvitation = isAcceptedInvitation
			};
			await ntvm.FixTresorName(tresorName);
			var wnd = new ConnectTresorDialog
			{
				DataContext = ntvm,
				HostWindow = App.Current.ModalHost
			};

			var resultOfNewTresorDialogTask = App.Current.ModalHost.ShowModalDialogQuestionAsync(wnd);

			// An async method's task reports WaitingForActivation until it completes, so only a
			// suggestion still pending at this point is awaited and applied. Item1 true means a
			// numbered alternative was found. Its backslashes become forward slashes, and it is
			// set from a background task 150 ms later, followed by a folder check.
			if (shouldUpdate && maybeBetterPath.Status == TaskStatus.WaitingForActivation)
			{
				var suggestedPath = await maybeBetterPath;
				if (suggestedPath.Item1)
				{
					var newPath = suggestedPath.Item2;
					newPath = newPath.Replace('\\', '/');
					if (!string.IsNullOrEmpty(newPath))
					{
						Task.Run(async () =>
						{
							await Task.Delay(150);
							ntvm.FolderPath = newPath;
							ntvm.CheckFolderNow();
						});
					}
				}
			}
			var resultOfNewTresorDialog = await resultOfNewTresorDialogTask;

			try
			{
				if (Directory.Exists(ntvm.TheFinalFolderPath))
				{
					UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_NewTresor_Location_ExistingFolderSelected);
				}
			}
			catch
			{
				//
			}
			// A folder is created for any non-empty final path; directoryCreated is set only when
			// the folder did not exist before and creation succeeded.
			if (!string.IsNullOrEmpty(ntvm.TheFinalFolderPath))
			{
				var existedBefore = Directory.Exists(ntvm.TheFinalFolderPath);
				try
				{
					Directory.CreateDirectory(ntvm.TheFinalFolderPath);
					directoryCreated = !existedBefore;
					UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_NewTresor_Location_FolderCreated);
				}
				catch (Exception e)
				{
					await App.Current.Logger.LogError("Failed to create folder for new tresor!", e);
				}
			}
			return new Tuple<NewTresorDialogResult_OLD, bool>(new NewTresorDialogResult_OLD(ntvm.TheFinalFolderPath, false,
										  ntvm.TresorName, resultOfNewTresorDialog.IsTrue(), ntvm.TresorCreationEnabled),
				directoryCreated);
		}

		/// <summary>
		/// Tries the base path and then "base (2)" up to "base (9)", returning the first one the
		/// core accepts with NONE. If only "(2)" is free, the result is (true, base + " (2)"). When
		/// none is free, or validation throws, the result is (false, base). An exception while
		/// building the base path returns null.
		/// </summary>
		private async Task<Tuple<bool, string>> suggestMountPath(TresorId id, string localPath, string tresorName)
		{
			try
			{
				var baseSuggestedPath = MyPath.Combine(true, localPath, tresorName);

				// ReSharper disable once ExceptionNotDocumentedOptional
				try
				{
					Func<int, string> nextSuggestedPath = (count) =>
						(count == 1 ? baseSuggestedPath : baseSuggestedPath + " (" + count + ")");

					for (var i = 1; i < 10; i++)
					{
						var currentSuggestedPath = nextSuggestedPath(i);
						// ReSharper disable once ExceptionNotDocumentedOptional
						var pathResult = await TheCore.ValidateSyncPathAsync(id, currentSuggestedPath);
						if (pathResult.Result.Result == ValidateSyncPathResultInner.Types.SyncPathResult.NONE)
						{
							return new Tuple<bool, string>(i > 1, currentSuggestedPath);
						}
					}
				}
				catch (Exception e)
				{
					App.Current.Logger.LogError("Failed to suggest mount path.", e);
				}
				return new Tuple<bool, string>(false, baseSuggestedPath);
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Needs a non-null state for the id in CurrentUser.Tresors and a non-empty link built from
		/// its container id and name. Only then is the link copied to the clipboard; every other
		/// case shows the failure toast.
		/// </summary>
		public async Task CopyTresorPathLink(TresorId id)
		{
			if (!CurrentUser.Tresors.ContainsKey(id))
			{
				ToastManager.Instance.ShowToastNotification(Properties.Resources.Toast_FailedToCopyTresorPath, MessageBoxIconTypes.Success);
				// ReSharper disable once ExceptionNotDocumentedOptional
				await App.Current.Logger.LogError("No tresor with ID to copy zenlavo path");
				return;
			}
			var tres = CurrentUser.Tresors[id];
			if (tres == null)
			{
				ToastManager.Instance.ShowToastNotification(Properties.Resources.Toast_FailedToCopyTresorPath, MessageBoxIconTypes.Success);
				return;
			}
			var uri = CommonUtils.CreateTresorPathLink(tres.ContainerId, tres.Name);
			if (string.IsNullOrEmpty(uri))
			{
				ToastManager.Instance.ShowToastNotification(Properties.Resources.Toast_FailedToCopyTresorPath, MessageBoxIconTypes.Success);
			}
			else
			{
				Clipboard.SetDataObject(uri);
				ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.Toast_TresorPathCopied, "'" + tres.Name + "'"), MessageBoxIconTypes.Success);
			}
		}

		/// <summary>
		/// Finds the first tresor whose sync folder equals the given path. When none matches, the
		/// default key is passed on.
		/// </summary>
		public async Task CopyTresorPathLink(string fullTresorPath)
		{
			// ReSharper disable once PossibleNullReferenceException
			var match = CurrentUser.Tresors.FirstOrDefault(x => CommonUtils.FullPathEquals(fullTresorPath, x.Value.SyncPathNonUnc()));
			await CopyTresorPathLink(match.Key);
		}

		/// <summary>
		/// The tresor-relative path is split on both separator kinds, with empty parts dropped, so
		/// "a\b/c.txt" yields "a", "b" and "c.txt". The clipboard write and the toast go through
		/// RunOnGui.
		/// </summary>
		public async Task CopyFileOrFolderZenlavoPathLink(string fullPath)
		{
			var tidItemPath = await IsFileInSyncedTresor(fullPath);
			var tres = CurrentUser.Tresors[tidItemPath.Item1];
			var path = tidItemPath.Item2;
			var itemName = MyPath.GetFileName(fullPath, true);
			var pathSegments = path.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries).ToList();
			var tresorName = tres.Name;
			var containerId = tres.ContainerId;

			var uri = CommonUtils.CreateTresorPathLink(containerId, tresorName, pathSegments?.ToArray());
			if (string.IsNullOrEmpty(uri))
			{
				ToastManager.Instance.ShowToastNotification(Properties.Resources.Toast_FailedToCopyFilePath, MessageBoxIconTypes.Success);
				return;
			}

			RunOnGui(() =>
			{
				Clipboard.SetDataObject(uri);
				ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.Toast_FilePathCopied, "'" + itemName + "'"), MessageBoxIconTypes.Success);
			});
		}

		/// <summary>
		/// Null returns quietly. The link state is read only when the tresor has a link, and only a
		/// successful read adds the link id and state to the dialog input.
		/// </summary>
		public async Task ShowShareForTresor(TresorViewModel tresor, bool showInviteMembers = false)
		{
			if (tresor == null)
			{
				return;
			}
			ProtoWrapper<LiveLinkState> linkInfo = null;
			if (tresor.HasLink)
			{
				linkInfo = await TheCore.GetLiveLinkStateAsync(tresor.LinkId);
			}
			var inp = new ShareMainModelInputParameters()
			{
				TresorId = tresor.Id,
				CurrentUser = CurrentUser,
				ShareWithInvite = showInviteMembers
			};
			if (linkInfo != null)
			{
				inp.LinkId = linkInfo.Id;
				inp.LinkState = linkInfo;
			}
			await new ModelCreator<ShareWindow, ShareModel>().ShowModalDialogQuestion(inp);
		}

		/// <summary>
		/// Matches the first tresor whose sync folder equals the path and opens its share dialog
		/// through tresorsList.
		/// </summary>
		internal async Task ShowShareForTresor(string fullPath, bool forceOpenLinkCreation = false)
		{
			// ReSharper disable once PossibleNullReferenceException
			var match = CurrentUser.Tresors.FirstOrDefault(x => CommonUtils.FullPathEquals(fullPath, x.Value.SyncPathNonUnc()));
			await ShowShareForTresor(tresorsList[match.Key] as TresorViewModel);
		}

		/// <summary>
		/// Counts invited plus ready members; for example 1 ready and 1 invited gives 2, so the
		/// tresor counts as shared. Renaming for all, or renaming an unshared tresor, calls
		/// RenameTresorAsync; renaming a shared tresor otherwise calls AliasTresorAsync. An empty
		/// name is rejected before any core call.
		/// </summary>
		private async Task renameTresor(TresorViewModel tresorViewModel)
		{
			if (!CurrentUser.Tresors.ContainsKey(tresorViewModel.Id))
			{
				// ReSharper disable once ExceptionNotDocumentedOptional
				await App.Current.Logger.LogError("No tresor with id to rename!");
				return;
			}
			var tRes = CurrentUser.Tresors[tresorViewModel.Id];
			if (tRes == null)
			{
				// ReSharper disable once ExceptionNotDocumentedOptional
				await App.Current.Logger.LogError("Tresor with id was null to rename!");
				return;
			}
			var permission = tRes?.Permission ?? TresorMemberState.Types.Permission.NONE;
			bool isShared = (tRes != null ? tRes.InvitedMemberCount + tRes.ReadyMemberCount : 0) > 1;
			var rtvm = new RenameTresorViewModel(tresorViewModel.Name, permission, isShared);
			var wnd = new RenameTresorDialog { DataContext = rtvm, HostWindow = App.Current.ModalHost };
			if (!(await App.Current.ModalHost.ShowModalDialogQuestionAsync(wnd)).IsTrue())
			{
				return;
			}
			var newName = rtvm.NewTresorName;
			var forAll = rtvm.RenameForAll;
			if (string.IsNullOrEmpty(newName))
			{
				// ReSharper disable once RedundantArgumentDefaultValue
				await MessageBoxShows.ShowUnknownErrorDialogAsync(Properties.Resources.Tresor_Rename_EmptyName,
					Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, false);
				return;
			}
			try
			{
				if (forAll)
				{
					await TheCore.RenameTresorAsync(tresorViewModel.Id, newName);
				}
				else
				{
					if (isShared)
					{
						await TheCore.AliasTresorAsync(tresorViewModel.Id, newName);
					}
					else
					{
						await TheCore.RenameTresorAsync(tresorViewModel.Id, newName);
					}
				}
				ToastManager.Instance.ShowToastNotification(Smart.Format(Properties.Resources.Toast_TresorRename, tresorViewModel.Name), MessageBoxIconTypes.Success);
				RunOnGui(() =>
				{
					TresorsVM.ScrollToTresor(tresorViewModel);
					HostModel.RefreshOsSpecificStuff(false, false);
				}, DispatcherPriority.ApplicationIdle);
			}
			catch (Exception e)
			{
				await MessageBoxShows.ShowUnknownErrorDialogAsync(Properties.Resources.Tresor_Rename_UnknownError,
					Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
				await App.Current.Logger.LogError("Rename tresor error", e);
			}
		}

		/// <summary>
		/// Checks the core state in CurrentUser.Tresors, not the view models.
		/// </summary>
		internal bool HasTresorWithContainerId(string containerId)
		{
			// ReSharper disable once PossibleNullReferenceException
			return CurrentUser.Tresors.Any(x => x.Value.ContainerId == containerId);
		}

		/// <summary>
		/// Uses an exact, case-sensitive match on the view models' names.
		/// </summary>
		internal bool HasTresorWithTresorName(string tresorName)
		{
			return tresorsList.Any(t => t.Value.Name.Equals(tresorName));
		}

		/// <summary>
		/// Matches by container id when one is given and otherwise by name, taking the first match.
		/// With no match, Value is null, which fails the TresorViewModel test and shows the
		/// content-not-found message.
		/// </summary>
		internal async Task<LinkTypes?> OpenZenlavoPath(string tresorName, string relPath, string containerId = "")
		{
			// ReSharper disable once PossibleNullReferenceException
			var match = tresorsList.FirstOrDefault(x => !string.IsNullOrEmpty(containerId) ? x.Value.ContainerId.Equals(containerId) : x.Value.Name.Equals(tresorName));

			if (match.Value is InvitationTresorViewModel)
			{
				await showMoreInvitationInfoDialog(match.Value as InvitationTresorViewModel);
				return null;
			}
			if (!(match.Value is TresorViewModel))
			{
				RunOnGui(() =>
				{
					MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.ZenlavoPath_ContentNotFoundTitle,
						Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Warning, false,
						Smart.Format(Properties.Resources.ZenlavoPath_ContentNotFoundDesc, relPath, tresorName));
				}, DispatcherPriority.ApplicationIdle);

				return null;
			}
			try
			{
				var tresorId = match.Key;
				// These two fields tell the SelectedTresor handler to skip opening the browser for
				// this selection, since navigation happens below. finally resets them on every
				// exit path.
				tresorIdToExecuteZenlavoPathOn = tresorId;
				executingZenlavoPathCommand = true;
				TresorsVM.SelectedTresor = match.Value;

				// An empty path opens the root and returns TresorLink. Otherwise a file gives
				// FileLink and a folder gives FolderLink. If the path lookup fails, the root is
				// opened and null is returned.
				if (string.IsNullOrEmpty(relPath))
				{
					await FileOpener.ShowCloudBrowser(tresorId, "");
					return LinkTypes.TresorLink;
				}
				bool? isDirectory = null;
				try
				{
					var res = await TheCore.GetRelPathInfoAsync(tresorId, relPath);
					isDirectory = res.Result.IsDirectory;
				}
				catch
				{
					//
				}
				if (isDirectory != null)
				{
					switch ((bool)isDirectory)
					{
						case false:
							await FileOpener.ShowFileInCloudBrowser(tresorId, relPath, false);
							return LinkTypes.FileLink;
						case true:
							await FileOpener.ShowCloudBrowser(tresorId, relPath);
							return LinkTypes.FolderLink;
					}
				}
				else
				{
					await FileOpener.ShowCloudBrowser(tresorId, "");
				}

				return null;
			}
			finally
			{
				tresorIdToExecuteZenlavoPathOn = null;
				executingZenlavoPathCommand = false;
			}
		}

		/// <summary>
		/// Resolves the container id through the core state; returns null when no tresor has it.
		/// </summary>
		internal async Task<LinkTypes?> OpenZenlavoPathWithContainerId(string containerId, string relPath)
		{
			// ReSharper disable once PossibleNullReferenceException
			var nwc = CurrentUser.Tresors.Values.FirstOrDefault(x => x.ContainerId == containerId);
			if (nwc == null)
			{
				return null;
			}
			return await OpenZenlavoPath(nwc.Name, relPath, containerId);
		}

		/// <summary>
		/// Builds the view model that fits the state category. States outside the listed cases are
		/// logged and throw ArgumentOutOfRangeException; the wipe states produce no entry.
		/// </summary>
		private void addNewTresor(TresorId tresorId, TresorState state)
		{
			CommonTresorViewModel newTresorViewModel;
			switch (state.State)
			{
				case TresorState.Types.State.NORMAL:
				case TresorState.Types.State.NORMALPRIVILEGED:
					newTresorViewModel = new TresorViewModel(tresorId, state, TresorsVM) { IsPinned = state.IsPinned };
					// ReSharper disable once ExceptionNotDocumentedOptional
					if (state.SyncIsOn())
					{
						// ReSharper disable once ExceptionNotDocumentedOptional
						CurrentUser.OsManager.SetFolderTresorIcon(state.SyncPathNonUnc(), false);
					}
					// Each normal tresor gets an ad-hoc status timer. A positive sync transfer
					// group id is mapped to the tresor in the background, and its transfer states
					// are fetched once to fill the sync error files. A non-positive id only
					// removes any mapping stored under that id.
					initAdhocFlow(tresorId);
					var newGrId = state.SyncTransferGroupId;
					if (newGrId > 0)
					{
						// ReSharper disable once UnusedVariable
						var forget = Task.Run(async () =>
						{
							tresorSyncTransfer(tresorId, (Id)newGrId);
							if (!(newTresorViewModel as TresorViewModel).SyncErrorFilesInitialized)
							{
								// ReSharper disable once ExceptionNotDocumentedOptional
								await TheCore.GetTransferStatesAsync(tresorId, (Id)newGrId);
								(newTresorViewModel as TresorViewModel).SyncErrorFilesInitialized = true;
							}
						});
					}
					else if (newGrId <= 0)
					{
						TresorId dumped;
						// ReSharper disable once UnusedVariable
						var presenceOfKey = groupIdToTresor.TryRemove((Id)newGrId, out dumped);
					}
					updateTresorErrorState(newTresorViewModel as TresorViewModel, state);
					if (state.IsDrm)
					{
						// ReSharper disable once ExceptionNotDocumentedOptional
						HostModel.RmsModel.CheckAndInitRms(false);
					}
					break;

				case TresorState.Types.State.INVITATIONPENDING:
				case TresorState.Types.State.INVITATIONPENDING_WITHPENDINGUSER:
				case TresorState.Types.State.ACCEPTPENDING:
				case TresorState.Types.State.DECLINEPENDING:
					newTresorViewModel = new InvitationTresorViewModel(tresorId, state, TresorsVM);
					// The invitation balloon and the systray update happen only when the inviter's
					// first name is set. Clicking the balloon brings the main window forward and
					// opens the invitation details.
					if (!string.IsNullOrWhiteSpace(state.InviterFirstName))
					{
						// ReSharper disable once ExceptionNotDocumentedOptional
						NotifyIconManager.Instance.OnceShowBalloonTip(Properties.Resources.Invitation_BalloonHeader,
							Smart.Format(Properties.Resources.Invitation_BalloonBody,
							state.InviterFirstName + " " + state.InviterLastName, state.Name), () =>
							{
								App.Current.MainWindow.ShowWindow();
								App.Current.MainWindow.Activate();
								// ReSharper disable once UnusedVariable
								var forget = ShowMoreInvitationInfoDialog(tresorId);
							});
						// ReSharper disable once PossibleNullReferenceException
						CurrentUser.Global.Systray.UpdateAllInvitations(HostModel.GetPendingTresorList());
					}
					break;

				case TresorState.Types.State.TRASHOFFIRED:
				case TresorState.Types.State.FIRED:
				case TresorState.Types.State.ORPHAN:
				case TresorState.Types.State.TRASHOFORPHAN:
					newTresorViewModel = new FiredOrDeletedTresorViewModel(tresorId, state, TresorsVM)
					{
						Overlay = TresorIconOverlayTypes.Alert,
						InSpecialState = true,
						StateString = Properties.Resources.Tresor_State_FiredOrDeleted,
						Enabled = true
					};
					// A fired, orphaned or trashed tresor that still syncs gets its folder icon
					// set with the true flag, and the sync state is raised.
					if (state.SyncIsOn())
					{
						// ReSharper disable once ExceptionNotDocumentedOptional
						CurrentUser.OsManager.SetFolderTresorIcon(state.SyncPathNonUnc(), true);
						HostModel.RaiseSyncStateChanged();
					}
					break;
				case TresorState.Types.State.WIPEPENDING:
				case TresorState.Types.State.WIPED:
					newTresorViewModel = null;
					break;
				default:
					// ReSharper disable once UnusedVariable
					var forgettable =
						App.Current.Logger.LogError("Unhandled tresor state! " + state.State).ConfigureAwait(false);
					throw new ArgumentOutOfRangeException();
			}

			if (newTresorViewModel != null)
			{
				// tret is the view being replaced, or null for a first add, so this DRM re-check
				// runs only on replacement. Link and owner data are always loaded for the new view
				// model.
				Action<CommonTresorViewModel> viewModelUpdate = tret =>
				{
					if (tret is TresorViewModel && state.IsDrm)
					{
						try
						{
							HostModel.RmsModel.CheckAndInitRms(false);
						}
						catch { }
					}
					try
					{
						handleLinkAndOwner(newTresorViewModel as TresorViewModel, state, tresorId);
					}
					catch { }
				};
				// An existing entry that compares equal to the new one is kept as it is, and only
				// its link and owner are refreshed. Any other entry is replaced in both
				// collections, and the new view is appended at the end of TresorList.
				if (tresorsList.ContainsKey(tresorId))
				{
					var existingVm = tresorsList[tresorId];
					if (newTresorViewModel.CompareTo(existingVm) == 0)
					{
						viewModelUpdate(existingVm);
						return;
					}
				}
				tresorsList[tresorId] = newTresorViewModel;
				var viewToRemove = TresorsVM.TresorList.FirstOrDefault(x => x.Id == tresorId);
				if (viewToRemove == null)
				{
					// ReSharper disable once PossibleNullReferenceException
					TresorsVM.TresorList.Add(newTresorViewModel);
				}
				else
				{
					// ReSharper disable once PossibleNullReferenceException
					TresorsVM.TresorList.Remove(viewToRemove);
					TresorsVM.TresorList.Add(newTresorViewModel);
				}
				viewModelUpdate(viewToRemove);
			}
		}

		/// <summary>
		/// With no sync error, a syncing tresor reports AOK to the policy handler, which can cancel
		/// a pending unmount. A syncing tresor on a network drive gets a warning; anything else has
		/// its error cleared. A SYNCPOLICY error goes to the policy handler and leaves the overlay
		/// unchanged. Other errors show an alert that carries the cause message.
		/// </summary>
		private void updateTresorErrorState(TresorViewModel tresorViewModel, TresorState state)
		{
			if (!state.SyncError.IsError())
			{
				if (state.SyncIsOn())
				{
					HandleSyncPolicyChange(Error.Types.ErrorCode.AOK);
				}
				if (state.SyncIsOn() && tresorViewModel.IsNetworkDriveTresor)
				{
					tresorViewModel.AddTresorSyncError(KnownSyncFilesInErrorTypes.NetworkPathDetected);
					tresorViewModel.InWarning = true;
					tresorViewModel.Overlay = TresorIconOverlayTypes.Warning;
				}
				else
				{
					tresorViewModel.RemoveTresorSyncError();
					tresorViewModel.InWarning = false;
					tresorViewModel.Overlay = TresorIconOverlayTypes.None;
				}
			}
			else
			{
				if (state.SyncError.Code == Error.Types.ErrorCode.SYNCPOLICY)
				{
					HandleSyncPolicyChange(state.SyncError.Code);
				}
				else
				{
					string byString = null;
					if (state?.SyncError != null)
					{
						byString = state.SyncError.Cause?.Message;
					}
					tresorViewModel.AddTresorSyncError(state.SyncError.Code, byString ?? "");
					tresorViewModel.InWarning = true;
					tresorViewModel.Overlay = TresorIconOverlayTypes.Alert;
				}
			}
		}

		/// <summary>
		/// Its only caller passes the old state first and the new state second. So an old FIRED or
		/// TRASHOFFIRED state always rebuilds the view. NORMAL to WIPED stays, because both are in
		/// Normals. INVITATIONPENDING to NORMAL rebuilds, since the states sit in different groups.
		/// </summary>
		private static bool viewModelCanRemain(TresorState.Types.State currentState, TresorState.Types.State previousState)
		{
			if (Deleteds.Contains(currentState)) return false;
			if (Normals.Contains(currentState) && Normals.Contains(previousState)) return true;
			if (Pendings.Contains(currentState) && Pendings.Contains(previousState)) return true;
			if (FODs.Contains(currentState) && FODs.Contains(previousState)) return true;
			return false;
		}

		/// <summary>
		/// Holds TresorState wrappers for added or changed tresors and Empty wrappers for removed
		/// ones, in arrival order. It is filled on the core's event threads and drained only by
		/// HandleCollectedTresorChanges.
		/// </summary>
		private readonly ConcurrentQueue<object> tresorStateChangeQueue = new ConcurrentQueue<object>();

		/// <summary>
		/// Queues the state and nudges the aggregator; the state is processed later in a batch on
		/// the GUI, not in this call.
		/// </summary>
		private void TheCore_TresorStateEvent(CoreBase core, ProtoWrapper<TresorState> enqueuedArg)
		{
			tresorStateChangeQueue.Enqueue(enqueuedArg);
			tresorChangeAggregator.Handle();
		}

		/// <summary>
		/// The systray invitation list is refreshed at event time, before the queued removal has
		/// been processed.
		/// </summary>
		private void TheCore_TresorRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
		{
			tresorStateChangeQueue.Enqueue(arg);
			tresorChangeAggregator.Handle();
			// ReSharper disable once PossibleNullReferenceException
			CurrentUser.Global.Systray.UpdateAllInvitations(HostModel.GetPendingTresorList());
		}

		/// <summary>
		/// Drains the queue on the GUI at ApplicationIdle. A failed TryDequeue waits 500 ms and
		/// tries again; on the fourth failure it nudges the aggregator and stops, so the rest is
		/// handled in a later pass.
		/// </summary>
		private void HandleCollectedTresorChanges()
		{
			RunOnGui(async () =>
			{
				int failTries = 0;
				while (!tresorStateChangeQueue.IsEmpty)
				{
					object stateChangeObject = null;
					if (!tresorStateChangeQueue.TryDequeue(out stateChangeObject))
					{
						failTries += 1;
						if (failTries > 3)
						{
							tresorChangeAggregator.Handle();
							return;
						}
						await Task.Delay(500);
						continue;
					}
					// A removal drops the entry from both collections and disposes it. A removal
					// for an unknown id is skipped.
					if (stateChangeObject is ProtoWrapper<Empty>)
					{
						var tresorArg = stateChangeObject as ProtoWrapper<Empty>;
						// ReSharper disable once PossibleNullReferenceException
						if (tresorsList.ContainsKey(tresorArg.TresorId))
						{
							var removable = tresorsList[tresorArg.TresorId];
							tresorsList.Remove(tresorArg.TresorId);
							TresorsVM.TresorList.Remove(removable);
							removable.Dispose();
						}
						continue;
					}
					if (stateChangeObject is ProtoWrapper<TresorState>)
					{
						var tresorArg = stateChangeObject as ProtoWrapper<TresorState>;
						var newState = tresorArg.Proto.State;
						// An unknown id gets a new view model and nothing else. For a known id, a
						// change from invitation to non-invitation refreshes the systray
						// invitation list.
						if (!tresorsList.ContainsKey(tresorArg.TresorId))
						{
							addNewTresor(tresorArg.TresorId, tresorArg.Proto);
							continue;
						}
						else
						{
							bool wasPending = tresorsList[tresorArg.TresorId].IsInvitation();
							bool nowNot = tresorArg.Proto.IsInvitation();
							// ReSharper disable once PossibleNullReferenceException
							if (wasPending && !nowNot)
							{
								CurrentUser.Global.Systray.UpdateAllInvitations(HostModel.GetPendingTresorList());
							}
						}
						var oldContext = tresorsList[tresorArg.TresorId];
						var previousState = oldContext.State;
						if (oldContext is TresorViewModel)
						{
							var tvmIt = oldContext as TresorViewModel;
							var wasItSynced = tvmIt?.IsSyncOn;
							// ReSharper disable once UnusedVariable
							var oldGrId = tvmIt.SyncTransferGroupId;
							var newGrId = tresorArg.Proto.SyncTransferGroupId;

							// Same group handling as in addNewTresor: a positive id is mapped and
							// its transfer states are fetched once, and a non-positive id only
							// removes the mapping under that id.
							if (newGrId > 0)
							{
								// ReSharper disable once UnusedVariable
								var forget = Task.Run(async () =>
								{
									tresorSyncTransfer(tresorArg.TresorId, (Id)newGrId);
									if (!tvmIt.SyncErrorFilesInitialized)
									{
										// ReSharper disable once ExceptionNotDocumentedOptional
										await TheCore.GetTransferStatesAsync(tresorArg.TresorId, (Id)newGrId);
										tvmIt.SyncErrorFilesInitialized = true;
									}
								});
							}
							else if (newGrId <= 0)
							{
								TresorId dumped;
								// ReSharper disable once UnusedVariable
								var presenceOfKey = groupIdToTresor.TryRemove((Id)newGrId, out dumped);
							}

							// True only when the new state syncs and the view model did not sync
							// before, that is on an off-to-on switch. The OS integration and the
							// folder icon are refreshed then.
							if (tresorArg.Proto.SyncIsOn() &&
								!(bool)tresorArg.Proto.SyncIsOn().Equals(wasItSynced))
							{
								// ReSharper disable once ExceptionNotDocumentedOptional
								HostModel.RefreshOsSpecificStuff(false, false);
								// ReSharper disable once ExceptionNotDocumentedOptional
								CurrentUser.OsManager.SetFolderTresorIcon(tresorArg.Proto.SyncPathNonUnc(), false);
							}
							updateTresorErrorState(tvmIt, tresorArg.Proto);

							// oldPin holds the previous name. A change of the pin flag or of the
							// name, compared with the invariant culture, queues a delayed re-sort.
							var oldPin = tvmIt.Name;
							var oldIsPinned = tvmIt.IsPinned;
							tvmIt.IsPinned = tresorArg.Proto.IsPinned;
							if (oldIsPinned != tresorArg.Proto.IsPinned || !oldPin.Equals(tresorArg.Proto.Name, StringComparison.InvariantCulture))
							{
								RunOnGui(TresorsVM.DelayedReSort, DispatcherPriority.ApplicationIdle);
							}

							// While a DRM tresor is not yet ready, it shows the permission-setting
							// state. When it becomes ready after having been in that state, the
							// special state is cleared. Non-DRM states leave these flags
							// untouched.
							bool wasItDrm = tvmIt.IsRmsEnabledButSettingPermission;
							if (tresorArg.Proto.IsDrm)
							{
								// ReSharper disable once ExceptionNotDocumentedOptional
								tvmIt.IsRmsEnabledButSettingPermission = !tresorArg.Proto.IsDrmReady;
								if (tvmIt.IsRmsEnabledButSettingPermission)
								{
									tvmIt.InSpecialState = true;
									tvmIt.StateString = Properties.Resources.Tresor_State_RmsPermissionSetting;
								}
								else if (!tvmIt.IsRmsEnabledButSettingPermission)
								{
									if (wasItDrm)
									{
										tvmIt.InSpecialState = false;
										tvmIt.StateString = string.Empty;
									}
								}
							}
						} // end of if is tresorviewmodel
						oldContext.UpdateInnerItem(tresorArg.Proto);
						handleLinkAndOwner(oldContext as TresorViewModel, tresorArg.Proto, tresorArg.TresorId);

						// Copying the core tresor dictionary can throw ArgumentException while it
						// is being changed. The same event is then queued again, and every step
						// above runs once more for it later, after a 50 ms pause.
						TresorState[] coreTresorList = null;
						var errorCount = 0;
						try
						{
							// ReSharper disable once ExceptionNotDocumentedOptional
							coreTresorList = CurrentUser.Tresors.Values.ToArray();
						}
						catch (ArgumentException)
						{
							errorCount += 1;
						}
						if (errorCount > 0)
						{
							// ReSharper disable once ExceptionNotDocumentedOptional
							tresorStateChangeQueue.Enqueue(stateChangeObject);
							await Task.Delay(50);
						}
						else
						{
							// ReSharper disable once PossibleNullReferenceException
							HostModel.MainWindowVM.SyncInProgress = coreTresorList.Any(x => x.SyncStats != null && x.SyncStats.Active);
							HostModel.MainWindowVM.UpdateStatusBar();
							// Only after the shared updates does a category change replace the
							// view model. The old one is removed from both collections and
							// disposed, and addNewTresor builds the new one from the same state.
							if (!viewModelCanRemain(previousState, newState))
							{
								tresorsList.Remove(tresorArg.TresorId);
								var viewToRem = TresorsVM.TresorList.FirstOrDefault(x => x.Id == tresorArg.TresorId);
								if (viewToRem != null)
								{
									TresorsVM.TresorList.Remove(viewToRem);
								}
								oldContext.Dispose();
								addNewTresor(tresorArg.TresorId, tresorArg.Proto);
							}
						}
					}
				}
			}, DispatcherPriority.ApplicationIdle);
		}

		/// <summary>
		/// Maps a transfer group to its tresor; a later call with the same group id overwrites the
		/// earlier tresor.
		/// </summary>
		private void tresorSyncTransfer(TresorId tresorId, Id transferGroupId)
		{
			groupIdToTresor[transferGroupId] = tresorId;
		}

		/// <summary>
		/// The event's Id is used as the group key; transfers of unmapped groups are ignored. The
		/// view update itself is marshalled through RunOnGui.
		/// </summary>
		private void TheCore_TransferStateEvent(CoreBase core, ProtoWrapper<TransferState> arg)
		{
			if (!groupIdToTresor.ContainsKey(arg.Id))
			{
				return;
			}
			var tres = groupIdToTresor[arg.Id];
			var tresVm = tresorsList[tres] as TresorViewModel;
			if (tresVm != null)
			{
				updateTresorBasedOnTransfer(tresVm, arg);
			}
		}

		/// <summary>
		/// Removal events use the same group lookup as state events before the view update.
		/// </summary>
		private void TheCore_TransferRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
		{
			if (!groupIdToTresor.ContainsKey(arg.Id))
			{
				return;
			}
			var tres = groupIdToTresor[arg.Id];
			var tresVm = tresorsList[tres] as TresorViewModel;
			if (tresVm != null)
			{
				removeTresorBasedOnTransfer(tresVm, arg);
			}
		}

		/// <summary>
		/// Same lookup as for state events, but an added transfer also raises the sync state
		/// change.
		/// </summary>
		private void TheCore_TransferAddedEvent(CoreBase core, ProtoWrapper<TransferState> arg)
		{
			if (!groupIdToTresor.ContainsKey(arg.Id))
			{
				return;
			}
			var tres = groupIdToTresor[arg.Id];
			var tresVm = tresorsList[tres] as TresorViewModel;
			if (tresVm != null)
			{
				updateTresorBasedOnTransfer(tresVm, arg, true);
			}
		}

		/// <summary>
		/// An error-free transfer updates the status of the syncing file with the same relative
		/// path, or adds it unless its Id2 was already recorded as removed. That keeps a late state
		/// event from bringing back a finished file. An errored transfer goes to AddAnError, whose
		/// result decides whether the error total is recomputed.
		/// </summary>
		private void updateTresorBasedOnTransfer(TresorViewModel tres, ProtoWrapper<TransferState> transfer, bool shouldUpdateSyncStatus = false)
		{
			RunOnGui(() =>
			{
				bool errorChange = false;
				SyncingFile theFile = null;
				if (!transfer.Proto.Error.IsError())
				{
					theFile = SyncingFile.Create(transfer);
				}
				else
				{
					string byString = null;
					if (transfer.Proto.Error != null)
					{
						byString = transfer.Proto.Error.Cause?.Message;
					}
					// ReSharper disable once PossibleInvalidOperationException
					errorChange = tres.AddAnError(transfer.Proto.Error.Code, byString ?? "", transfer.Proto.RelPath,
						transfer.Id2, transfer.Proto.IsDirectory, transfer.Proto.ValidationErrors);
				}
				if (theFile != null)
				{
					if (tres.SyncingFiles.Any(x => x.RelPath == theFile.RelPath))
					{
						var es = tres.SyncingFiles.FirstOrDefault(x => x.RelPath == theFile.RelPath);
						if (es != null)
						{
							es.Status = theFile.Status;
						}
					}
					else if (!tres.RemovedSyncingFiles.Contains(theFile.Id2.Value))
					{
						tres.SyncingFiles.Add(theFile);
					}
				}
				if (errorChange)
				{
					tres.UpdateSyncErrorSum();
				}
				if (shouldUpdateSyncStatus)
				{
					HostModel.RaiseSyncStateChanged();
				}
			}, DispatcherPriority.ApplicationIdle);
		}

		/// <summary>
		/// Records the removed Id2 before dropping the syncing file, so later state events for it
		/// are not added again. Error groups that the removal left empty are collected first and
		/// removed afterwards, because SyncErrorFiles cannot be changed while it is being
		/// enumerated.
		/// </summary>
		private void removeTresorBasedOnTransfer(TresorViewModel tres, ProtoWrapper<Empty> transfer)
		{
			RunOnGui(() =>
			{
				bool somethingChanged = false;
				var removingId2 = transfer.Id2;


				if (tres.SyncingFiles.Any(x => x.Id2.Value == removingId2.Value))
				{
					var fuf = tres.SyncingFiles.FirstOrDefault(x => x.Id2.Value == removingId2.Value);
					tres.RemovedSyncingFiles.Add(fuf.Id2.Value);
					tres.SyncingFiles.Remove(fuf);
					somethingChanged = true;
				}

				bool tSecond = false;
				if (tres.SyncErrorFiles.Any(x => x.ContainsKey(removingId2)))
				{
					var emptyness = new List<FilesInErrorType>();

					foreach (var i in tres.SyncErrorFiles)
					{
						if (i.RemoveBasedOnId2(removingId2))
						{
							emptyness.Add(i);
						}
					}

					foreach (var errorType in emptyness.ToArray())
					{
						tSecond = true;
						tres.SyncErrorFiles.Remove(errorType);
					}
				}

				if (tSecond)
				{
					tres.UpdateSyncErrorSum();
				}
				if (somethingChanged)
				{
					HostModel.RaiseSyncStateChanged();
				}
			}, DispatcherPriority.ApplicationIdle);
		}

		/// <summary>
		/// Link info is loaded when LiveLinkId is above 0 and cleared otherwise. The owner is the
		/// first member with OWNER permission; with no such member, the old Owner value stays.
		/// </summary>
		private async Task handleLinkAndOwner(TresorViewModel it, TresorState tresor, TresorId id)
		{
			if (it == null || tresor == null)
			{
				return;
			}
			if (tresor.LiveLinkId > 0)
			{
				// ReSharper disable once ExceptionNotDocumentedOptional
				var state = await TheCore.GetLiveLinkStateAsync(tresor.LiveLinkIdWrapper);
				it.LoadLinkInfo(state.Proto, state.Id);
			}
			else
			{
				it.NullOutLinkInfo();
			}
			if (CurrentUser?.TresorMembers != null && CurrentUser.TresorMembers.ContainsKey(id))
			{
				// ReSharper disable once ExceptionNotDocumentedOptional
				var owner = CurrentUser.TresorMembers[id]?.FirstOrDefault(x => x.Proto.Permission == TresorMemberState.Types.Permission.OWNER);
				if (owner != null)
				{
					it.Owner = owner;
				}
			}
		}

		/// <summary>
		/// One ad-hoc timer per normal tresor, plus a count of the tresor's open non-local transfer
		/// groups. The group events start the timer and stop it when the count reaches zero.
		/// </summary>
		private readonly Dictionary<TresorId, DispatcherTimer> adhocTimers = new Dictionary<TresorId, DispatcherTimer>();
		private readonly Dictionary<TresorId, int> tresorGroups = new Dictionary<TresorId, int>();

		/// <summary>
		/// The DispatcherTimer constructor that takes a callback starts the timer, so it is stopped
		/// at once. Each 500 ms tick at ApplicationIdle refreshes the tresor's ad-hoc status, and a
		/// second call for the same id adds nothing.
		/// </summary>
		private void initAdhocFlow(TresorId id)
		{
			if (!adhocTimers.ContainsKey(id))
			{
				var nTimer = new DispatcherTimer(TimeSpan.FromMilliseconds(500), DispatcherPriority.ApplicationIdle, (sender, args) =>
				{
					// ReSharper disable once UnusedVariable
					var tsck = getTresorAdhocInfo(id);
				}, App.Current.Dispatcher);
				nTimer.Stop();
				adhocTimers.Add(id, nTimer);
			}
		}

		/// <summary>
		/// Clears the tresor's ad-hoc fields, then recomputes the window-wide flag from all tresors
		/// so that other active tresors keep it on.
		/// </summary>
		private void emptyTresorAdhocInfo(TresorId id)
		{
			if (!tresorsList.ContainsKey(id))
			{
				return;
			}
			var tVm = tresorsList[id] as TresorViewModel;
			if (tVm == null)
			{
				return;
			}

			tVm.AdhocSyncDownHappening = false;
			tVm.AdhocSyncUpHappening = false;
			tVm.AdhocSyncHappening = false;
			tVm.AdhocSyncingFileCount = 0;
			tVm.AdhocSyncStatus = "";
			HostModel.MainWindowVM.AdhocSyncInProgress = tresorsList.Any(x => (x.Value as TresorViewModel)?.AdhocSyncHappening ?? false);
			HostModel.MainWindowVM.UpdateStatusBar();
		}

		/// <summary>
		/// Finished groups that can be removed are removed and skipped. Only error-free upload-type
		/// transfers add status lines. isDown and isUp follow the group type and stay set for later
		/// groups, so the verb on later lines depends on earlier groups too.
		/// </summary>
		private async Task getTresorAdhocInfo(TresorId id)
		{
			var allGroups = await TheCore.GetTransferGroupStatesAsync(id);
			var res = "";
			bool isUp = false, isDown = false;
			ulong remaining = 0;
			foreach (var group in allGroups)
			{
				if (group.Proto.State == TransferGroupState.Types.State.FINISHED && group.Proto.CanRemove)
				{
					// ReSharper disable once ExceptionNotDocumentedOptional
					try
					{
						await TheCore.RemoveTransferGroupAsync(group.Id);
					}
					catch
					{
						//
					}
					continue;
				}
				var allFiles = await TheCore.GetTransferStatesAsync(id, group.Id);
				bool isGroupJustStarted = true;
				foreach (var tr in allFiles)
				{
					if (!tr.Proto.Error.IsError())
					{
						if (tr.Proto.Type != TransferState.Types.Type.Upload)
						{
							isGroupJustStarted = false;
							continue;
						}
						if (group.Proto.Type == TransferGroupState.Types.Type.CloudDrain || group.Proto.Type == TransferGroupState.Types.Type.CloudFlush)
						{
							isDown = true;
						}
						if (group.Proto.Type == TransferGroupState.Types.Type.CloudFeed)
						{
							isUp = true;
						}
						res += CommonUtils.Percentage(tr.Proto.Progress) + " " + (isDown
									? Properties.Resources.SyncStatus_Downloaded
									: Properties.Resources.SyncStatus_Uploaded)
							   + " " + ParamTextBlockHelpers.SurroundWithBold(MyPath.GetFileName(tr.Proto.RelPath ?? "a file"));
						res += Environment.NewLine;
					}
				}
				// Remaining items are counted only for groups with no error-free non-upload
				// transfer. With AllItems 0, transfers below full progress are counted; otherwise
				// AllItems minus CompletedItems is added when positive, so 10 and 4 add 6.
				if (isGroupJustStarted)
				{
					if (group.Proto.AllItems == 0)
					{
						// ReSharper disable once PossibleNullReferenceException
						remaining += (ulong)allFiles.Where(x => x.Proto.Progress < 1).Count();
					}
					else
					{
						var ni = group.Proto.AllItems - group.Proto.CompletedItems;
						if (ni > 0)
						{
							remaining += ni;
						}
					}
				}
			}
			// Each line ends with a newline, so the last one is cut off, turning "50% Uploaded x"
			// plus a newline into just the text.
			if (!string.IsNullOrWhiteSpace(res))
			{
				var ls = res.Length - Environment.NewLine.Length;
				if (ls > 0)
				{
					res = res.Substring(0, ls);
				}
			}
			(tresorsList[id] as TresorViewModel).AdhocSyncDownHappening = isDown;
			(tresorsList[id] as TresorViewModel).AdhocSyncUpHappening = isUp;
			(tresorsList[id] as TresorViewModel).AdhocSyncHappening = isDown || isUp;
			(tresorsList[id] as TresorViewModel).AdhocSyncStatus = res;
			(tresorsList[id] as TresorViewModel).AdhocSyncingFileCount = remaining;
			HostModel.MainWindowVM.AdhocSyncInProgress = tresorsList.Any(x => (x.Value as TresorViewModel)?.AdhocSyncHappening ?? false);
			HostModel.MainWindowVM.UpdateStatusBar();
		}

		/// <summary>
		/// Ignores local-operation groups and tresor id 0. It counts the group and starts the
		/// tresor's timer. A tresor without a timer throws inside the try and is ignored after its
		/// count was raised.
		/// </summary>
		private void TheCore_TransferGroupAddedEvent(CoreBase core, ProtoWrapper<TransferGroupState> arg)
		{
			if (arg.Proto.Type == TransferGroupState.Types.Type.LocalOp || arg.TresorId.Value == 0)
			{
				return;
			}
			try
			{
				if (!tresorGroups.ContainsKey(arg.TresorId))
				{
					tresorGroups.Add(arg.TresorId, 0);
				}
				// ReSharper disable once PossibleNullReferenceException
				tresorGroups[arg.TresorId] += 1;
				if (!adhocTimers[arg.TresorId].IsEnabled)
				{
					adhocTimers[arg.TresorId].Start();
				}
			}
			catch
			{
				//
			}
		}

		/// <summary>
		/// When the count drops to zero or below while the timer runs, it stops the timer, clears
		/// the ad-hoc display and forgets the count. Errors are swallowed.
		/// </summary>
		private void TheCore_TransferGroupRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
		{
			try
			{
				if (!tresorGroups.ContainsKey(arg.TresorId) || arg.TresorId.Value == 0)
				{
					return;
				}
				// ReSharper disable once PossibleNullReferenceException
				tresorGroups[arg.TresorId] -= 1;
				if (tresorGroups[arg.TresorId] <= 0 && adhocTimers[arg.TresorId].IsEnabled)
				{
					// ReSharper disable once PossibleNullReferenceException
					adhocTimers[arg.TresorId].Stop();
					emptyTresorAdhocInfo(arg.TresorId);
					tresorGroups.Remove(arg.TresorId);
				}
			}
			catch
			{
				//
			}
		}

		/// <summary>
		/// Empties both collections and shows the loading state. The states requested from the core
		/// are not read here; the lists are refilled only through the queued tresor events. The
		/// loading flag is cleared one second after the request returns.
		/// </summary>
		private async Task InitTresorsAsync()
		{
			TresorsVM.TresorList.Clear();
			tresorsList.Clear();
			TresorsVM.IsTresorListLoading = true;
			HostModel.MainWindowVM.UpdateStatusBar();
			await TheCore.GetTresorStatesAsync();
			await Task.Delay(1000);
			TresorsVM.IsTresorListLoading = false;
			HostModel.MainWindowVM.UpdateStatusBar();
		}

		/// <summary>
		/// True only for a known, non-null core state whose sync is on.
		/// </summary>
		public bool IsSyncOn(TresorId key)
		{
			if (CurrentUser.Tresors.ContainsKey(key)
				// ReSharper disable once PossibleNullReferenceException
				&& CurrentUser.Tresors[key] != null && (bool)CurrentUser.Tresors[key].SyncIsOn())
			{
				return true;
			}
			return false;
		}

		// ReSharper disable once UnusedMember.Global
		public async Task CreateTresorSilent(string path)
		{
			bool turnedOff = await CurrentUser.UserSpecificData.GetDrmTurnedOffByUser();
			var nwInputParams = new NewTresorModelInputParameters()
			{
				CurrentUser = CurrentUser,
				FolderPathIfDropOrShell = CommonUtils.RemoveIllegalCharsFromLocalFullPath(path),
				IsRmsSettingOn = !turnedOff,
				IsRmsSubscription = CurrentUser.UserspaceState.CanCreateDrmTresor,
				IsRmsUser = HostModel.RmsModel.IsDrmUser,
				IsSilentMode = true,
				FileOpener = FileOpener,
				ScrollToTresor = TresorsVM.ScrollToTresorIdAndSelect
			};
			await new ModelCreator<NewNewTresorDialog, NewNewTresorModel>().ShowModalDialogQuestion(nwInputParams);
		}


		/// <summary>
		/// Created in Initialize and reused for the whole session; the tresor event handlers need
		/// it to be set before they run.
		/// </summary>
		private EventAggregator tresorChangeAggregator;

		/// <summary>
		/// Detaches the tresor and transfer-state handlers and the aggregator callback, then
		/// removes the aggregator task from the global scheduler.
		/// </summary>
		public void Dispose()
		{
			TheCore.TresorAddedEvent -= TheCore_TresorStateEvent;
			TheCore.TresorStateEvent -= TheCore_TresorStateEvent;
			TheCore.TresorRemovedEvent -= TheCore_TresorRemovedEvent;
			TheCore.TransferAddedEvent -= TheCore_TransferAddedEvent;
			TheCore.TransferRemovedEvent -= TheCore_TransferRemovedEvent;
			TheCore.TransferStateEvent -= TheCore_TransferStateEvent;
			tresorChangeAggregator.OnChanged -= HandleCollectedTresorChanges;
			App.Current.Global.Scheduler.TryRemoveTask(tresorChangeAggregator);
		}

		#region Syncing

		/// <summary>
		/// 0 when no unmount is scheduled and 1 after HandleSyncPolicyChange claims it; only the
		/// AOK branch sets it back to 0.
		/// </summary>
		private int syncPolicyLock = 0;
		/// <summary>
		/// Set after the unmount pass has run once, so later runs of the same task do nothing;
		/// reset when sync becomes allowed again.
		/// </summary>
		private bool ran = false;
		/// <summary>
		/// The scheduled unmount task. It is replaced on each new SYNCPOLICY episode and removed
		/// from the user tasks on AOK.
		/// </summary>
		private TimedLongAction unmEvr = null;
		private bool isSyncPolicyOffWarningShown = false;
		/// <summary>
		/// Written from background tasks and read from core event handlers, hence the concurrent
		/// dictionary. Several groups may map to the same tresor.
		/// </summary>
		private readonly ConcurrentDictionary<Id, TresorId> groupIdToTresor = new ConcurrentDictionary<Id, TresorId>();
		/// <summary>
		/// True only while OpenZenlavoPath runs, together with tresorIdToExecuteZenlavoPathOn.
		/// </summary>
		private bool executingZenlavoPathCommand;

		#endregion
	}
}

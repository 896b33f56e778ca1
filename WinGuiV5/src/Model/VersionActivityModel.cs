/*
 * Backs the version history view of one file in a tresor. Initialize stores its inputs and builds
 * the view model, then works in the background: it resolves the file, fills the email-to-name map
 * from the tresor's members, subscribes to FileVersionsChangeEvent and asks the core to watch the
 * file's versions. Each change event adds new version entries and removes deleted ones on the GUI
 * thread, then updates the loading flags. The download command saves a chosen version and selects
 * it in Explorer. Dispose unsubscribes, starts an unwatch request without waiting for it, and
 * clears the view model.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Google.Protobuf.Collections;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Properties;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using static Garrimex.Asyncapi.Messages.GetRelPathInfoResult.Types;
using static Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types;

namespace WinGuiV5.Model
{
	internal class VersionActivityModelInputParameters : CurrentUserInputParameters
	{
		public ProtoWrapper<TresorState> TresorProto { get; set; }
		public string RelPath { get; set; }
		public ImageSource SmallFileImage { get; set; }

	}
	internal class VersionActivityModel : ZenlavoModelBase, ICreatableModel
	{

		private ProtoWrapper<TresorState> tresor;

		public UserSpecificObjects CurrentUser { get; private set; }
		internal VersionActivityViewModel VersionActivityVM { get; set; }
		private RelPathInfo file;

		public string RelPath { get; protected set; }

		public object GetViewModel()
		{
			return VersionActivityVM;
		}
		private ImageSource theSmallFileImage;

		public void Initialize(IModelInputParameters parameters)
		{
			// Any other parameter type leaves the model uninitialized, with VersionActivityVM
			// still null.
			if ((parameters is VersionActivityModelInputParameters p))
			{

				CurrentUser = p.CurrentUser;
				RelPath = p.RelPath;
				tresor = p.TresorProto;
				theSmallFileImage = p.SmallFileImage;

				VersionActivityVM = new VersionActivityViewModel();
				VersionActivityVM.InitializeActivityWall(RelPath, CurrentUser.Email, !CurrentUser.IsBusiness);
				VersionActivityVM.VersionCount = -1;

				DoTaskAsync(async () =>
				{
					try
					{
						file = (await TheCore.GetRelPathInfoAsync(tresor.TresorId, RelPath, false)).Result;

						// A null result is turned into an exception so it follows the same logging
						// and error-dialog path as a failed call. The steps after the catch still
						// run either way.
						if (file == null)
						{
							throw new Exception($"File cannot be accessed for version activity model, it is null!");
						}
					}
					catch (Exception e)
					{
						await App.Current.Logger.LogError("Failed to get file for version activity!", e);
						RunOnGui(() =>
						{
							MessageBoxShows.ShowUnknownErrorDialog(Resources.VersionActivity_FailedToGetFile, Resources.MessageBox_OK, MessageBoxIconTypes.Error);
						}, DispatcherPriority.ApplicationIdle);
					}

					// Member names are filled in only when the user's member map contains this
					// tresor.
					if (CurrentUser.TresorMembers.ContainsKey(tresor.TresorId))
					{
						foreach (var member in CurrentUser.TresorMembers[tresor.TresorId])
						{
							VersionActivityVM.EmailNames.Add(member.Proto.User.Email, member.Proto.User.GetName());
						}
					}

					// The handler is attached before the watch starts, so events raised as soon as
					// watching begins reach it.
					TheCore.FileVersionsChangeEvent += TheCore_FileVersionsChangeEvent;

					try
					{
						await TheCore.WatchFileVersionsAsync(tresor.TresorId, RelPath, isAbsolutePath: false);
					}
					catch (Exception e)
					{
						await App.Current.Logger.LogError($"GetFileVersionsAsync", e);
					}
				});
				VersionActivityVM.DownloadCommand = new DelegateCommand((fileObj) =>
				{
					// Any parameter other than a FileVersionActivityViewModel is ignored.
					if (!(fileObj is FileVersionActivityViewModel fileVM))
						return;
					fileVM.Downloading = true;

					DoTaskAsync(async () =>
					{
						try
						{
							// The target name is built from the path, the timestamp, the version
							// as invariant-culture text, and the modifier's email.
							var saveToTarget = CommonUtils.GetDownloadFullName(fileVM.FileRelPath, fileVM.Timestamp, (fileVM.Version.ToString(CultureInfo.InvariantCulture)), fileVM.ModifierUserEmail);
							try
							{
								var result = await TheCore.DownloadFileAsync(tresor.TresorId, fileVM.FileRelPath, false, saveToTarget, fileVM.Version);
								// Waits until the transfer for the download's group reports a
								// result. Explorer opens only on success with a non-empty target.
								var resultEvent = await WaitTransferResultSlim(tresor.TresorId, result.Result.GroupId_);

								if (!resultEvent.IsError())
								{
									if (!string.IsNullOrEmpty(saveToTarget))
									{
										CommonUtils.OpenExplorerAndSelectFile(saveToTarget);
									}
								}
							}
							catch (Exception)
							{
								// Any failure in the download or the wait shows one generic
								// dialog, and the exception is not logged.
								MessageBoxShows.ShowUnknownErrorDialog(Resources.VersionActivity_DownloadFailed, Resources.MessageBox_OK, MessageBoxIconTypes.Error);
							}
						}
						finally
						{
							// Downloading is cleared in finally, whatever the outcome.
							fileVM.Downloading = false;
						}
					});
				});
			}
		}

		private void handleChanges(RepeatedField<FileVersion> changes)
		{
			RunOnGui(() =>
			{
				foreach (var m in changes)
				{
					// Each change becomes one entry with a single-object activity group, dated at
					// the modification date and placed in a time frame. A missing modifier becomes
					// an empty User.
					var vm = new FileVersionActivityViewModel(VersionActivityVM, m, RelPath, theSmallFileImage, new ActivityGroup()
					{
						Action = m.Action.ToActivity(),
						DifferentObjectCount = 1,
						EndDate = m.ModificationDate,
						SubjectUser = m.Modifier ?? new User()
					})
					{ TimeFrameValue = RecentsViewModel.GetTimeFrame(m.ModificationDate.ToDateTime()) };
					VersionActivityVM.ExtendActivityListWithMoreHistory(vm);
				};
			}, DispatcherPriority.ApplicationIdle);
		}

		private void handleRemoved(RepeatedField<FileVersion.Types.FileVersionId> removed)
		{
			RunOnGui(() =>
			{
				foreach (var m in removed)
				{
					VersionActivityVM.RemoveFileVersion(m);
				};
			}, DispatcherPriority.ApplicationIdle);
		}

		private void TheCore_FileVersionsChangeEvent(CoreBase core, ProtoWrapper<FileVersionsChange> arg)
		{
			handleChanges(arg.Proto.Changed);
			handleRemoved(arg.Proto.RemovedVersion);
			// setState runs on the event's own thread, unlike the two handlers before it, which
			// are queued to the GUI.
			setState(arg.Proto.State);
		}

		private void setState(GetFileVersionsResultInner.Types.State newState)
		{
			// For these three states exactly one flag is true; any other state clears all three.
			VersionActivityVM.LoadingHistory = (newState == State.LoadingHistory);
			VersionActivityVM.IsFinishedLoading = (newState == State.Finished);
			VersionActivityVM.LimitReached = (newState == State.LimitReached);
		}

		public void Dispose()
		{
			TheCore.FileVersionsChangeEvent -= TheCore_FileVersionsChangeEvent;
			try
			{
				// The unwatch runs as a fire-and-forget task. Its errors, and any error from
				// starting it, are discarded so that Dispose still clears the view model.
				var watcher = new System.Threading.Tasks.Task(async () => { try { await TheCore.UnwatchFileVersionsAsync(tresor.TresorId, RelPath, false); } catch { } });
				watcher.Start();
			}
			catch
			{
			}

			VersionActivityVM.ClearEverything();
		}
	}
}

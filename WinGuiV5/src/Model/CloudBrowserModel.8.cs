/*
 * Handles two cloud browser actions: opening a file's version activity dialog and moving dropped
 * items into a folder. Both look up path details through TheCore for the current tresorId before
 * acting. Opening first needs the tresor state, because its id feeds the path lookup and it is
 * passed to the dialog. A drop builds a view model for each dropped path and hands them to the
 * user's MoveCopyStore as a move candidate, logs a metric, and then starts the move into the
 * target folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Windows;
using WinGuiV5.Properties;

namespace WinGuiV5.Model
{
	internal partial class CloudBrowserModel : ZenlavoModelBase, ICreatableModel, IDisposable, ISelectedContentHost
	{
		/// <summary>
		/// The sender is either a file view model or a relative path string, and any other type
		/// ends the method with no action; for a string, the file view model is found among
		/// ActualFsEntries so its image can go to the dialog.
		/// </summary>
		public async Task OnFileActivatedToOpen(object sender, EventArgs e)
		{
			FsFileViewModel file = null;
			string relPath;
			if (sender is FsFileViewModel)
			{
				file = sender as FsFileViewModel;
				relPath = (sender as FsFileViewModel).RelPath;
			}
			else if (sender is string)
			{
				relPath = sender as string;
				file = CloudBrowserVM.ActualFsEntries.First(x => x.RelPath == relPath) as FsFileViewModel;
			}
			else
			{
				return;
			}

			ProtoWrapper<TresorState> tresorProto = null;
			// Lookup failures are swallowed and leave tresorProto null, so the check below returns
			// without any message.
			try
			{
				tresorProto = await TheCore.GetTresorStateAsync(tresorId);
			}
			catch
			{
			}


			if (tresorProto?.Proto == null)
			{
				return;
			}

			GetRelPathInfoResult pathInfo = null;
			try
			{
				pathInfo = await TheCore.GetRelPathInfoAsync(tresorProto.TresorId, relPath);
			}
			catch
			{
			}

			// The error dialog appears when the lookup threw, reported an error, or gave any
			// status other than Exists, such as for an item deleted after the list was shown.
			if (pathInfo == null || pathInfo.Error?.IsError() == true
			                     || pathInfo.Result?.Status != RelPathInfo.Types.Status.Exists)
			{
				await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.ELC_GetFileFailedDeleted, Resources.MessageBox_OK);
			}
			else
			{
				await new ModelCreator<ActivityWallWindow, VersionActivityModel>().ShowModalDialog(
					new VersionActivityModelInputParameters
					{
						CurrentUser = CurrentUser,
						RelPath = relPath,
						TresorProto = tresorProto,
						SmallFileImage = file?.FileImage
					});
			}
		}

		private async Task UploadDropEvent(object sender)
		{
			// The sender must be a tuple of the target folder and the dropped relative paths;
			// anything else is ignored.
			var o = sender as Tuple<FsDirectoryViewModel, string[]>;
			if (o == null)
			{
				return;
			}

			if (o.Item1.IsTrashed)
			{
				ToastManager.Instance.ShowToastNotification(Resources.Toast_CannotUploadIntoTrash, MessageBoxIconTypes.Error);
				return;
			}

			// This flag is set when a dropped item has the target folder's name, and it only leads
			// to a toast when no other item was accepted.
			var selfDrag = false;
			var fsEntries = new List<FsEntryViewModel>();
			foreach (var item in o.Item2)
			{
				try
				{
					// Each path is looked up on its own, so a failure is logged and only that item
					// is skipped.
					var pathInfo = await TheCore.GetRelPathInfoAsync(tresorId, item);

					if (pathInfo?.Result?.Name != null)
					{
						if (pathInfo?.Result?.Name.Equals(o.Item1.Name) == true)
						{
							selfDrag = true;
							continue;
						}

						if (pathInfo.Result.IsDirectory)
						{
							fsEntries.Add(new FsDirectoryViewModel(CloudBrowserVM, pathInfo.Result,
								pathInfo.Result.Name, item));
						}
						else
						{
							fsEntries.Add(new FsFileViewModel(CloudBrowserVM, pathInfo.Result, pathInfo.Result.Name,
								item, true));
						}
					}
					else
					{
						await App.Current.Logger.LogError("Dropped item: rel path info result was null",
							pathInfo?.Error);
					}
				}
				catch (Exception ex)
				{
					await App.Current.Logger.LogError("Dropped item: failed to get rel path info", ex);
				}
			}

			if (fsEntries.Count > 0)
			{
				// The candidate takes the folder being browsed as its source; it must be prepared
				// before GetCandidate below starts the move into the dropped-on folder.
				CurrentUser.MoveCopyStore.PrepareCandidate(tresorId, actualBrowsingItem.RelPath, fsEntries.ToArray(),
					MoveCopyOperation.Move);
				var fileNames = "";
				foreach (var fsEntry in fsEntries)
				{
					fileNames += fsEntry + "/";
				}

				fileNames = fileNames.Substring(0, fileNames.Length - 1);
				// Two files and one folder, for example, give "files" = "2" and "folders" = "1".
				Dictionary<string, string> parameters = new Dictionary<string, string>
					{{"source", "drag_and_drop"}, {"files", fsEntries.Count(x => !x.IsDirectory).ToString()}, {"folders", fsEntries.Count(x => x.IsDirectory).ToString()}};
				UserSessionLogger.Instance.LogMetricAlways(
					ExtendedMetricsType
						.ExtendedMetrics_MoveCopyRename_MoveClicked, parameters);
				CurrentUser.MoveCopyStore.GetCandidate().StartOperation(tresorId, o.Item1.RelPath);
			}
			else if (selfDrag)
			{
				ToastManager.Instance.ShowToastNotification(Resources.Toast_MoveFolderIntoItself, MessageBoxIconTypes.Error);
			}
		}
	}
}

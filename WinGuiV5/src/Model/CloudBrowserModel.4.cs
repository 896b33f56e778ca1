/*
 * Holds the cloud browser model's selective-sync rules, its dictionary of known entries and a
 * queue of directory-children changes, and tears them down on disposal. Dispose clears the view
 * model, marks the model inactive, detaches the core and user event handlers and stops the
 * thumbnail worker. It then unwatches the browsed directory on a background task and removes the
 * change aggregator from the global scheduler. Selection queries go to the view model's selected
 * item.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Exceptions;
using WinGuiV5.Properties;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;
using RelPathInfo = Garrimex.Asyncapi.Messages.RelPathInfo;

namespace WinGuiV5.Model
{
	internal partial class CloudBrowserModel : ZenlavoModelBase, ICreatableModel, IDisposable, ISelectedContentHost
	{
		private Dictionary<string, bool> selectiveSyncRulesDict = new Dictionary<string, bool>();

		private object lockActualDictionary = new object();

		private ConcurrentDictionary<GuiRelPath, RelPathInfo> actualDictionary = new ConcurrentDictionary<GuiRelPath, RelPathInfo>();

		/// <summary>
		/// Thread-safe first-in, first-out queue of wrapped directory-children change messages.
		/// </summary>
		private readonly ConcurrentQueue<ProtoWrapper<DirectoryChildrenChange>> changeQueue = new ConcurrentQueue<ProtoWrapper<DirectoryChildrenChange>>();

		/// <summary>
		/// Cleared as one of Dispose's first steps, right after the view model is emptied.
		/// </summary>
		private bool isActive = true;

		public void Dispose()
		{
			CloudBrowserVM.Clear();
			isActive = false;
			TheCore.TresorStateEvent -= TheCore_TresorStateEvent;
			CurrentUser.SelectiveSyncRulesChangedForTresor -= CurrentUser_SelectiveSyncRulesChangedForTresor;
			try
			{
				TheCore.DirectoryChildrenChangeEvent -= TheCore_DirectoryChildrenChangeEvent;
			}
			catch
			{
			}
			try
			{
				CloudBrowserVM.ThumbnailWorker.Clear();
				CloudBrowserVM.ThumbnailWorker.Dispose();
			}
			catch
			{
			}
			try
			{
				// Dispose does not await this task, so it returns before unwatching and clearing
				// finish.
				Task.Run(async delegate
				{
					// A stored watch (path plus with-children flag) takes precedence; otherwise
					// only the browsed item's own path is unwatched, without children.
					if (actualBrowsingItem != null && watchedDirectory != null)
					{
						await TheCore.UnwatchDirectoryAsync(tresorId, watchedDirectory.Item1, watchedDirectory.Item2, 0u, default(CancellationToken));
					}
					else if (actualBrowsingItem != null)
					{
						await TheCore.UnwatchDirectoryAsync(tresorId, actualBrowsingItem.RelPath, isWithChildren: false, 0u, default(CancellationToken));
					}
					try
					{
						actualBrowsingItem = null;
						actualDictionary.Clear();
					}
					catch
					{
					}
				});
			}
			catch
			{
			}
			directoryChangeAggregator.OnChanged -= DirectoryChangeShouldRun;
			App.Current.Global.Scheduler.TryRemoveTask(directoryChangeAggregator);
			// The user is cleared only after its rules-changed handler has been detached above.
			CurrentUser = null;
		}

		public ISelectedContentOperator GetSelectedContent()
		{
			return CloudBrowserVM.MySelectedItem;
		}

		public event Action<ISelectedContentOperator> SelectionChanged;
	}
}

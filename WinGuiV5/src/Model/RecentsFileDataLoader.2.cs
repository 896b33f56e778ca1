/*
 * Keeps one recent-file view model in step with the core. StartLoadingData ends any earlier
 * directory watch, stores the tresor, parent path, file name and view model, watches the parent
 * directory, and fetches the file's current info once. Change events from the core are narrowed to
 * the entry whose name equals the stored file name. That entry and the first fetch both go through
 * updateItem, which sets size, version count and share state on the GUI thread and starts a
 * background thumbnail load when a thumbnail exists. Dispose unsubscribes and ends the watch in
 * the background.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WinGuiV5.ViewModel;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Model
{
    internal class RecentsFileDataLoader : ZenlavoModelBase, IDisposable
    {
        TresorId tresorId;
        string parentRelPath;
        string fileName;
        RecentItemViewModel item;

        public RecentsFileDataLoader()
        {
            // The handler is attached for the object's whole life, so events that arrive before
            // StartLoadingData compare names against a null fileName.
            TheCore.DirectoryChildrenChangeEvent += TheCore_DirectoryChildrenChangeEvent;
        }

        public async Task StopLoadingData()
        {
            try
            {
                // No watch has been started yet, so the first StartLoadingData call returns here
                // without calling the core.
                if (tresorId == default(TresorId) || String.IsNullOrEmpty(parentRelPath))
                    return;

                await TheCore.UnwatchDirectoryAsync(tresorId, parentRelPath);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogError("UnwatchDirectoryAsync exception", ex);
            }
        }

        public async Task StartLoadingData(TresorId tid, string prp, string fn, RecentItemViewModel vm)
        {
            // The previous directory is unwatched while the old fields still hold its tresor and
            // path, because the assignments below overwrite them.
            await StopLoadingData();

            tresorId = tid;
            parentRelPath = prp;
            fileName = fn;
            item = vm;

            try
            {
                // A failed watch is only logged, and the one-time info fetch below still runs.
                await TheCore.WatchDirectoryAsync(tresorId, parentRelPath);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogError("WatchDirectoryAsync exception", ex);
            }

            try
            {
                var res = await TheCore.GetRelPathInfoAsync(tresorId, vm.RelPath, vm.IsTrashed);
                updateItem(res.Result);
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogError("Failed to get info for file in recents!", ex);
            }
        }

        private void TheCore_DirectoryChildrenChangeEvent(CoreBase core, ProtoWrapper<Garrimex.Asyncapi.Messages.DirectoryChildrenChange> arg)
        {
            if (arg == null || arg.Proto == null || arg.Proto.Changed == null || arg.Proto.Changed.Count == 0)
                return;

            // The first changed entry with exactly the stored name is taken, and the others are
            // ignored.
            var dt = arg.Proto.Changed.FirstOrDefault(x => x.Name == fileName);

            if (dt == null)
                return;

            updateItem(dt);
        }

        private void updateItem(Garrimex.Asyncapi.Messages.RelPathInfo data)
        {
            // The view model properties are set through RunOnGui, while the thumbnail check below
            // runs on the calling thread.
            RunOnGui(() =>
            {
                item.FileSizeInBytes = data.FileSize;
                item.VersionCount = (int)data.FileVersion;
                // Any nonzero live link id counts as shared.
                item.IsShared = data.LiveLinkId != 0;
            });

            // Every presence value other than NoThumbnail starts a load, so a load can start again
            // on each change event for the file.
            if (data.HasThumbnail != Garrimex.Asyncapi.Messages.RelPathInfo.Types.ThumbnailPresence.NoThumbnail)
            {
                tryToLoadThumbnail();
            }
        }

        /// <summary>
        /// The async lambda given to new Task runs as a fire-and-forget delegate, so Start returns
        /// at once and nothing awaits the load. Errors surface only in the log.
        /// </summary>
        private void tryToLoadThumbnail()
        {
            (new Task(async () =>
            {
                try
                {
                    var res = await TheCore.GetThumbnailAsync(item.TresorId, item.RelPath);
                    if (res == null || res.Result == null || res.Result.Thumbnail_ == null)
                    {
                        await App.Current.Logger.LogError("GetThumbnailAsync return null as thumbnail!");
                        return;
                    }
                    RunOnGui(() =>
                    {
                        item.BigFileImage = Utilities.CommonUtils.GetImageFromByteArray(res.Result.Thumbnail_.ToByteArray(), res.Result.Orientation, res.Result.OriginalWidth, res.Result.OriginalHeight);
                        item.HasThumbnail = true;
                    });
                }
                catch (Exception ex)
                {
                    await App.Current.Logger.LogError("Error while loading recent file thumbnail!", ex);
                }
            })).Start();
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Unsubscribing first stops further event updates, and the unwatch then runs as an
            // unawaited background task.
            TheCore.DirectoryChildrenChangeEvent -= TheCore_DirectoryChildrenChangeEvent;

            (new Task(async () =>
            {
                await StopLoadingData();
            })).Start();
        }

        #endregion
    }
}

/*
 * Fills a RecentItemViewModel with one recent file's details: tresor permissions, size, version
 * count, creation date, share state, an optional thumbnail and, for files with a live link, the
 * link URL. StartLoadingDataAsync fetches the tresor state and path info and hands them to
 * UpdateItemAsync. That method loads any thumbnail on a worker thread, then writes the other
 * properties on the GUI thread at idle priority. Failures are logged and never thrown to the
 * caller.
 */
using GalaSoft.MvvmLight.Ioc;
using Google.Protobuf;
using System;
using System.Threading.Tasks;
using System.Windows.Threading;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Model
{
    class RecentsFileDataLoader : ZenlavoModelBase
    {
        public static async Task StartLoadingDataAsync(TresorId tresorId, string prp, string fn, RecentItemViewModel vm)
        {
            try
            {
                var tr = await TheCore.GetTresorStateAsync(tresorId);

                GetRelPathInfoResult it;
                // If the lookup with the item's trash flag throws, it is retried with the flag
                // flipped, so an item moved into or out of the trash still resolves; an exception
                // from the retry goes to the outer catch.
                try
                {
                    it = await TheCore.GetRelPathInfoAsync(tresorId, vm.RelPath, vm.IsTrashed);
                }
                catch
                {
                    it = await TheCore.GetRelPathInfoAsync(tresorId, vm.RelPath, !vm.IsTrashed);
                }

                // A null result is turned into an exception so the outer catch logs it.
                if (it == null)
                    throw new ArgumentNullException(nameof(it), "No trashed or non-trashed file");

                await UpdateItemAsync(vm, it.Result, tr.Proto);
                // A LiveLinkId of 0 means there is no link, so loading stops without fetching link
                // state.
                if (it.Result.LiveLinkId == 0)
                {
                    return;
                }

                var il = await TheCore.GetLiveLinkStateAsync(it.Result.LiveLinkIdWrapper);
                await UpdateLinkAsync(vm, tresorId, prp, fn, il.Proto);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to get info for file in recents!", ex);
            }
        }

        static async Task UpdateItemAsync(RecentItemViewModel item, RelPathInfo data, TresorState tr = null)
        {
            if (data.HasThumbnail != Zenlavo.AsyncApi.Messages.RelPathInfo.Types.ThumbnailPresence.NoThumbnail)
            {
                await TryToLoadThumbnailAsync(item);
            }

            await DispatcherExtensions.RunOnGuiAsync(() =>
            {
                if (tr != null)
                {
                    // Permanent delete is allowed for both NoError and UnreportableNotAllowed. The
                    // edit right drives both CanRestore and the inverse IsReader, and a nonzero
                    // SyncTransferGroupId marks the item as synced locally.
                    item.CanPermanentlyDelete = tr.CanDelete == Error.Types.ErrorCode.NoError || tr.CanDelete == Error.Types.ErrorCode.UnreportableNotAllowed;
                    item.CanRestore = tr.CanEdit;
                    item.IsReader = !tr.CanEdit;
                    item.IsSyncedLocally = tr.SyncTransferGroupId != 0;
                    item.IsSharedTresor = tr.IsThisShared();
                }

                item.FileSizeInBytes = data.FileSize;
                item.VersionCount = (int) data.FileVersion;
                item.IsShared = data.LiveLinkId != 0;
                // The remaining fields come from the path info alone and are set even when no
                // tresor state was passed.
                item.CreationDate = data.CreationDate.ToDateTime(false);
                item.LinkIdActiveOrExpired = data.LiveLinkIdWrapper;
                item.IsAvailable = true;
            }, DispatcherPriority.ApplicationIdle);
        }

        static async Task UpdateLinkAsync(RecentItemViewModel item, TresorId tid, string prp, string fn,
            LiveLinkState l)
        {
            // Skips the update when the item's tresor or relative path differs from the tresor and
            // the combined prp and fn path used for this load.
            if (item.TresorId != tid || !item.RelPath.Equals(MyPath.Combine(false, prp, fn)))
                return;

            await DispatcherExtensions.RunOnGuiAsync(() => { item.LinkUrl = l.Url; }, DispatcherPriority.ApplicationIdle);
        }

        static async Task TryToLoadThumbnailAsync(RecentItemViewModel item)
        {
            // The thumbnail fetch and image decoding run on a thread-pool thread; a missing
            // thumbnail or an error is logged and leaves HasThumbnail unchanged.
            await Task.Run(async () =>
            {
                try
                {
                    var x = await TheCore.GetThumbnailAsync(item.TresorId, item.RelPath);
                    if (x?.Result?.Thumbnail_ == null)
                    {
                        await App.Current.Logger.LogErrorAsync("GetThumbnailAsync return null as thumbnail!");
                        return;
                    }

                    item.BigFileImage = CommonUtils.GetImageFromByteArray(x.Result.Thumbnail_.ToByteArray(),
                        x.Result.Orientation, x.Result.OriginalWidth, x.Result.OriginalHeight);

                    item.HasThumbnail = true;
                }
                catch (Exception ex)
                {
                    await App.Current.Logger.LogErrorAsync("Error while loading recent file thumbnail!", ex);
                }
            });
        }
    }
}

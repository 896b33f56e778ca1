/*
 * Picks the sync status item model for a transfer group by the group's type: ad hoc downloads, ad
 * hoc uploads and simple tresor operations, or background tresor sync.
 */
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ViewModel.GlobalSyncStatusViewModels;

namespace WinGuiV5.Model
{
    internal class SyncStatusItemFactory
    {
        public static AGlobalSyncStatusItemModel Create(ProtoWrapper<TransferGroupState> transferGroup, TresorState tresor, ISyncStatusUpdater ssu, IRefreshUpdater host)
        {
            switch (transferGroup.Proto.Type)
            {
                case TransferGroupState.Types.Type.AdhocDownload:
                // Both cancelling variants use the same model as a plain download.
                case TransferGroupState.Types.Type.AdhocDownloadCancellingWithNotify:
                case TransferGroupState.Types.Type.AdhocDownloadCancellingWithoutNotify:
                    return new AdhocGlobalSyncStatusItemModel(transferGroup, tresor, ssu);
                case TransferGroupState.Types.Type.AdhocUpload:
                case TransferGroupState.Types.Type.AdhocUploadCancellingWithNotify:
                case TransferGroupState.Types.Type.AdhocUploadCancellingWithoutNotify:
                // Tresor rename, create and sharing move use the same simple model as uploads.
                case TransferGroupState.Types.Type.AdhocTresorRename:
                case TransferGroupState.Types.Type.AdhocTresorCreate:
                case TransferGroupState.Types.Type.AdhocSharingMove:
                    return new AdhocSimpleTresorGlobalSyncStatusItemModel(transferGroup, tresor, ssu);
                case TransferGroupState.Types.Type.SyncTresor:
                    return new SyncTresorGlobalSyncStatusItemModel(transferGroup, tresor, ssu);
                // Any other type yields null, so callers must check the result before using it.
                default:
                    return null;
            }
        }
    }
}

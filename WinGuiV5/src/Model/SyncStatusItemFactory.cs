/*
 * Picks which global sync status item model represents a transfer group, based on the group's
 * type. Upload kinds get the adhoc upload model. Other adhoc operations such as download, move,
 * delete, rename and restore share a simpler tresor model. Tresor sync groups get the sync model.
 */
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ViewModel.GlobalSyncStatusViewModels;
namespace WinGuiV5.Model
{
    class SyncStatusItemFactory
    {
        public static AGlobalSyncStatusItemModel Create(ProtoWrapper<TransferGroupState> transferGroup, TresorState tresor,
            ISyncStatusUpdater ssu, IRefreshUpdater host)
        {
            // The host argument is not passed to any model created here.
            switch (transferGroup.Proto.Type)
            {
                case TransferGroupState.Types.Type.AdhocUpload:
                case TransferGroupState.Types.Type.AdhocUploadForce:
                case TransferGroupState.Types.Type.AdhocUploadInplace:
                    return new AdhocGlobalSyncStatusItemModel(transferGroup, tresor, ssu);

                case TransferGroupState.Types.Type.AdhocDownload:
                case TransferGroupState.Types.Type.AdhocMove:
                case TransferGroupState.Types.Type.AdhocDelete:
                case TransferGroupState.Types.Type.AdhocRename:
                case TransferGroupState.Types.Type.AdhocRestore:
                case TransferGroupState.Types.Type.AdhocDeletePermanently:

                    return new AdhocSimpleTresorGlobalSyncStatusItemModel(transferGroup, tresor, ssu);

                case TransferGroupState.Types.Type.SyncTresor:
                    return new SyncTresorGlobalSyncStatusItemModel(transferGroup, tresor, ssu);
                // Any type not listed yields null, so callers must check the result before using
                // it.
                default:
                    return null;
            }
        }


    }
}

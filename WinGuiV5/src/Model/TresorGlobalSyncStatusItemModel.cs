/*
 * Base for status items tied to one tresor's transfer group; stores the tresor id and requests its
 * transfer states on init.
 */
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Model
{
    internal abstract class TresorGlobalSyncStatusItemModel : AGlobalSyncStatusItemModel
    {
        public string TresorName { get; set; }

        public TresorId TresorId { get; set; }

        protected TresorGlobalSyncStatusItemModel(TresorId tresorId, Id transferGroupId, ISyncStatusUpdater ssu, bool subscribe = true) : base(transferGroupId, ssu, subscribe)
        {
            TresorId = tresorId;
        }

        public override async Task InitAsync()
        {
            // When not Subscribed, InitAsync requests nothing.
            if (Subscribed)
            {
                await TheCore.GetTransferStatesAsync(TresorId, Id);
            }
        }
    }
}

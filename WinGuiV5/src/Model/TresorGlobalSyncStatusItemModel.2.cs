/*
 * Base for status items tied to one tresor and one transfer group; InitAsync asks the core for
 * that group's transfer states, but only if the item subscribed to events.
 */
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Model
{
    /// <summary>
    /// This is a status item for tresor sync-ups.
    /// </summary>
    internal abstract class TresorGlobalSyncStatusItemModel : AGlobalSyncStatusItemModel
    {
        public string TresorName { get; set; }

        public TresorId TresorId { get; set; }


        /// <summary>
        /// subscribe defaults to true and is handed on to the base.
        /// </summary>
        protected TresorGlobalSyncStatusItemModel(TresorId tresorId, Id transferGroupId, ISyncStatusUpdater ssu, bool subscribe = true) : base(transferGroupId, ssu, subscribe)
        {
            TresorId = tresorId;
        }


        public override async Task InitAsync()
        {
            if (Subscribed)
            {
                await TheCore.GetTransferStatesAsync(TresorId, Id);
            }
        }
    }
}

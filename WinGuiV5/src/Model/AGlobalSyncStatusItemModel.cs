/*
 * Base for status items tied to one transfer group. When asked, it subscribes to five core events:
 * transfer added, transfer state, transfer removed, group state and group removed. It ignores any
 * event whose id differs from Id and passes the rest to abstract handlers in subclasses. Group
 * events reach their handlers on whatever thread raised them. Single-transfer events are queued
 * onto the GUI at ApplicationIdle priority and are not awaited. Dispose detaches all five
 * handlers, and a subscribed instance stays reachable from the core until it is disposed.
 */
using System.Threading.Tasks;
using System.Windows.Threading;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;

namespace WinGuiV5.Model
{
    /// <summary>
    /// Kell minden, ami magahoz huzza a progressbart a footerben e hogy statictic avagy adhoc.
    /// </summary>
    internal abstract class AGlobalSyncStatusItemModel : AGlobalGenericSyncStatusItemModel
    {
        #region Properties

        public Id Id { get; set; }

        /// <summary>
        /// Records the constructor choice; Dispose detaches the handlers whether or not this is
        /// set.
        /// </summary>
        protected bool Subscribed { get; }

        #endregion

        #region Constructors and destructors

        /// <param name="transferGroupId"></param>
        /// <param name="ssu"></param>
        /// <param name="subscribe">
        /// If true, you must unregister (Dispose), or you will stay in memory because of eventhandler closure
        /// </param>
        internal AGlobalSyncStatusItemModel(Id transferGroupId, ISyncStatusUpdater ssu, bool subscribe) : base(ssu)
        {
            Subscribed = subscribe;

            if (subscribe)
            {
                TheCore.TransferAddedEvent += TheCore_TransferAddedEvent;
                TheCore.TransferStateEvent += TheCore_TransferStateEvent;
                TheCore.TransferRemovedEvent += TheCore_TransferRemovedEvent;
                TheCore.TransferGroupStateEvent += TheCore_TransferGroupStateEvent;
                TheCore.TransferGroupRemovedEvent += TheCore_TransferGroupRemovedEvent;
            }

            // Id is assigned after the handlers are attached, and every handler compares against
            // this property.
            Id = transferGroupId;
        }

        #endregion

        /// <summary>
        /// Replaces the random base id with the transfer group id, so GetId and the event filters
        /// refer to the same group.
        /// </summary>
        public override ulong GetId() => Id.Value;

        private void TheCore_TransferGroupStateEvent(CoreBase core, ProtoWrapper<TransferGroupState> arg)
        {
            // The core raises these events for every group, so each instance keeps only the ones
            // for its own group.
            if (!Id.Equals(arg.Id))
            {
                return;
            }
            HandleTransferGroupChangedEvent(arg);
        }

        private void TheCore_TransferGroupRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            if (!Id.Equals(arg.Id))
            {
                return;
            }
            HandleTransferGroupRemovedEvent(arg);
        }

        private async Task HandleTransferAddedEventAsync(ProtoWrapper<TransferState> arg)
        {
            if (!Id.Equals(arg.Id))
            {
                return;
            }

            // Subclass handlers for single transfers touch view-model collections, so they run on
            // the GUI at idle priority rather than on the raising thread.
            await RunOnGuiAsync(() => { HandleAddedEvent(arg); }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// The handler starts the task and returns at once without awaiting it, so the core's
        /// raising thread is not held up by the GUI dispatch.
        /// </summary>
        private void TheCore_TransferAddedEvent(CoreBase core, ProtoWrapper<TransferState> arg)
            => HandleTransferAddedEventAsync(arg).FireAndForgetQuietAsync();

        private async Task HandleTransferStateEventAsync(ProtoWrapper<TransferState> arg)
        {
            if (!Id.Equals(arg.Id))
            {
                return;
            }

            await RunOnGuiAsync(() => { HandleChangedEvent(arg); }, DispatcherPriority.ApplicationIdle);
        }

        private void TheCore_TransferStateEvent(CoreBase core, ProtoWrapper<TransferState> arg)
            => HandleTransferStateEventAsync(arg).FireAndForgetQuietAsync();

        private async Task HandleTransferRemovedEventAsync(ProtoWrapper<Empty> arg)
        {
            if (!Id.Equals(arg.Id))
            {
                return;
            }
    
            await RunOnGuiAsync(() => { HandleRemovedEvent(arg); }, DispatcherPriority.ApplicationIdle);            
        }

        private void TheCore_TransferRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
            => HandleTransferRemovedEventAsync(arg).FireAndForgetQuietAsync();        

        /// <summary>
        /// Detaches exactly the five handlers attached in the constructor, so the core no longer
        /// references this instance.
        /// </summary>
        public override void Dispose()
        {
            TheCore.TransferAddedEvent -= TheCore_TransferAddedEvent;
            TheCore.TransferStateEvent -= TheCore_TransferStateEvent;
            TheCore.TransferRemovedEvent -= TheCore_TransferRemovedEvent;
            TheCore.TransferGroupStateEvent -= TheCore_TransferGroupStateEvent;
            TheCore.TransferGroupRemovedEvent -= TheCore_TransferGroupRemovedEvent;
        }

        /// <summary>
        /// One-time setup that subclasses can await after construction, kept separate because
        /// constructors cannot await.
        /// </summary>
        public abstract Task InitAsync();
        protected abstract void HandleTransferGroupChangedEvent(ProtoWrapper<TransferGroupState> arg);

        protected abstract void HandleTransferGroupRemovedEvent(ProtoWrapper<Empty> arg);

        protected abstract void HandleAddedEvent(ProtoWrapper<TransferState> arg);
        protected abstract void HandleChangedEvent(ProtoWrapper<TransferState> arg);
        protected abstract void HandleRemovedEvent(ProtoWrapper<Empty> arg);
    }
}

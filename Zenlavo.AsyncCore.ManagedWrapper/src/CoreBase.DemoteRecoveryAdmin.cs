using System;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using System.Threading;
using Google.Protobuf.Collections;
using MESSAGE_TYPE = Zenlavo.AsyncApi.Messages;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public partial class CoreBase
    {
        #region DemoteRecoveryAdmin

        /// <summary>
        /// Demote recovery admin.
        /// 
        /// Demotes a Super admin.
        /// The target super admin will be downgraded to regular user.
        /// The request is Async only.
        /// - This means that a push message with possible target acknowledgment request can be sent out.
        /// - It contains a SuperadminModification message with action DEMOTE_SUPERADMIN and the target's userspace will be in affected field.
        /// 
        /// The caller Superadmin has to re-encrypt all existing objects in the recovery domain (tresor keys, dsek versions) or at least deny to complete the recovery process of the target user.
        /// </summary>
        /// <param name="id">The target recovery admin id. It can't be the caller's but can be an inactive id </param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task DemoteRecoveryAdminAsync(Id id, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Demoting a recovery admin needs a logged-in caller.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
                throw new InvalidOperationException("userspaceId");
            // The target id must be nonzero. That it is not the caller's own id is not checked
            // here.
            if (!id.HasValue || id.Value == 0)
                throw new ArgumentOutOfRangeException("id");
            // Only an EmptyResult comes back. Demotion is announced to others through a push
            // message, so the caller still has to re-encrypt the recovery domain objects or deny
            // the target's recovery.
            return SendMessageAsync<MESSAGE_TYPE.EmptyResult>(MESSAGE_TYPE.Topic.Types.Type.DemoteRecoveryAdmin, MESSAGE_TYPE.Topic.Types.Type.DemoteRecoveryAdminResult, UserspaceId.Value, default(TresorId), id, default(Id2), null, null, cancellationToken, nameof(DemoteRecoveryAdminAsync));
        }

        #endregion
    }
}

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
        #region DeleteTresor

        /// <summary>
        /// Request to unshare and remove all tresors that are identified by the given id.
        /// Depending on the deletion criteria the operation is done recursively in the tresor tree (the given tresor is the root of the tree).
        /// If the current user created any of the tresors in the tree the user must set the creator_userspace_id in the stop syncing info
        /// (unless the user is an instance user and the root tresor is created by the same user, in which case the creator id is not mandatory).
        /// </summary>
        /// <param name="tresorId">The id of the tresor</param>
        /// <param name="message"></param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task<MESSAGE_TYPE.DeleteTresorResult> DeleteTresorAsync(TresorId tresorId, MESSAGE_TYPE.DeleteTresor message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Deleting a tresor requires a userspace login.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
                throw new InvalidOperationException("userspaceId");
            // A zero tresor id is rejected because the given tresor is the root of the tree to be
            // unshared and removed.
            if (!tresorId.HasValue || tresorId.Value == 0)
                throw new ArgumentOutOfRangeException("tresor_id");
            // Whether the deletion recurses through the tree depends on the criteria in the
            // message, not on this call.
            return SendMessageAsync<MESSAGE_TYPE.DeleteTresorResult>(MESSAGE_TYPE.Topic.Types.Type.DeleteTresor, MESSAGE_TYPE.Topic.Types.Type.DeleteTresorResult, UserspaceId.Value, tresorId, default(Id), default(Id2), null, message, cancellationToken, nameof(DeleteTresorAsync));
        }

        /// <summary>
        /// Request to unshare and remove all tresors that are identified by the given id.
        /// Depending on the deletion criteria the operation is done recursively in the tresor tree (the given tresor is the root of the tree).
        /// If the current user created any of the tresors in the tree the user must set the creator_userspace_id in the stop syncing info
        /// (unless the user is an instance user and the root tresor is created by the same user, in which case the creator id is not mandatory).
        /// </summary>
        /// <param name="tresorId">The id of the tresor</param>
        /// <param name="stopSyncing">Stop syncing info.</param>
        /// <param name="criteria">The deletion criteria applied on the tresor tree.</param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task<MESSAGE_TYPE.DeleteTresorResult> DeleteTresorAsync(TresorId tresorId, MESSAGE_TYPE.StopSyncing stopSyncing = null, MESSAGE_TYPE.DeleteTresor.Types.DeletionCritera criteria = MESSAGE_TYPE.DeleteTresor.Types.DeletionCritera.Always, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Criteria defaults to Always. StopSyncing may be null, but the server requires
            // creator_userspace_id in it when the user created any tresor in the tree, except in
            // the instance-user case.
            var message = new MESSAGE_TYPE.DeleteTresor
            {
                StopSyncing = stopSyncing,
                Criteria = criteria
            };
            // Delegates to the message overload, which does the checks.
            return DeleteTresorAsync(tresorId, message, cancellationToken);
        }

        #endregion
    }
}

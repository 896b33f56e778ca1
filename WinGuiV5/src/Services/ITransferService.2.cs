/*
 * Declares waiting on a transfer group identified by tresor id and group id, with optional
 * callbacks for progress of single transfers and of the group. The full variant returns the group
 * state with a list of transfer states. The Slim variants reduce that to one Error or a list of
 * Errors, in the same shapes as GetError and GetErrors.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Services
{
    public interface ITransferService
    {
        Error GetError(Tuple<TransferGroupState, System.Collections.Generic.List<TransferState>> errorTuple);
        List<Error> GetErrors(Tuple<TransferGroupState, System.Collections.Generic.List<TransferState>> errorTuple);
        /// <summary>
        /// Both progress callbacks default to null, so callers can wait without watching progress.
        /// </summary>
        Task<Tuple<TransferGroupState, List<TransferState>>> WaitTransferResultAsync(TresorId tresorId, Id groupId, Action<ProtoWrapper<TransferState>> progressAct = null, Action<ProtoWrapper<TransferGroupState>> groupProgressAct = null);
        Task<Error> WaitTransferResultSlimAsync(TresorId tresorId, Id groupId, Action<ProtoWrapper<TransferState>> progressAct = null, Action<ProtoWrapper<TransferGroupState>> groupProgressAct = null);
        Task<List<Error>> WaitTransferResultsSlimAsync(TresorId tresorId, Id groupId, Action<ProtoWrapper<TransferState>> progressAct = null, Action<ProtoWrapper<TransferGroupState>> groupProgressAct = null);
    }
}

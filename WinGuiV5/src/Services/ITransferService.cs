namespace WinGuiV5.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Zenlavo.AsyncApi;
    using Zenlavo.AsyncApi.Messages;
    using Zenlavo.AsyncCore.ManagedWrapper;

    /// <summary>
    /// Transfer service for common transfer util methods.
    /// </summary>
    public interface ITransferService
    {
        /// <summary>
        /// Gets first error string from error tuple.
        /// </summary>
        /// <param name="errorTuple">Transfer action error tuple.</param>
        /// <returns> The first error. </returns>
        Error GetError(Tuple<TransferGroupState, List<TransferState>> errorTuple);

        /// <summary>
        /// Gets errors and their file path from error tuple.
        /// </summary>
        /// <param name="errorTuple">Transfer action error tuple.</param>
        /// <returns>Errors and their file paths. Can be null, if there are no file errors besides the group error.</returns>
        Dictionary<string, Error> GetErrors(Tuple<TransferGroupState, List<TransferState>> errorTuple);

        /// <summary>
        /// Waits for a the transfer result.
        /// </summary>
        /// <param name="tresorId">Tresor id.</param>
        /// <param name="groupId">Transfer group id.</param>
        /// <param name="progressAct">Transfer progress action.</param>
        /// <param name="groupProgressAct">Transfer group progress action.</param>
        /// <param name="returnTransferStates">Return the tresor.TransferState.</param>
        /// <returns>Transfer success or not.</returns>
        Task<Tuple<TransferGroupState, List<TransferState>>> WaitTransferResultAsync(
            TresorId tresorId,
            Id groupId,
            Action<ProtoWrapper<TransferState>> progressAct = null,
            Action<ProtoWrapper<TransferGroupState>> groupProgressAct = null,
            bool returnTransferStates = false);

        /// <summary>
        /// WaitTransferResult.
        /// </summary>
        /// <param name="tresorId"> targetTresorId. </param>
        /// <param name="groupId"> groupId. </param>
        /// <param name="progressAct"> progressAct. </param>
        /// <param name="groupProgressAct"> groupProgressAct. </param>
        /// <returns> Single error. </returns>
        Task<Error> WaitTransferResultSlimAsync(
            TresorId tresorId,
            Id groupId,
            Action<ProtoWrapper<TransferState>> progressAct = null,
            Action<ProtoWrapper<TransferGroupState>> groupProgressAct = null);

        /// <summary>
        /// WaitTransferResult.
        /// </summary>
        /// <param name="tresorId"> targetTresorId. </param>
        /// <param name="groupId"> groupId. </param>
        /// <param name="progressAct"> progressAct. </param>
        /// <param name="groupProgressAct"> groupProgressAct. </param>
        /// <returns> Error, and the paths of the failed files. </returns>
        Task<Dictionary<string, Error>> WaitTransferResultsSlimAsync(
            TresorId tresorId,
            Id groupId,
            Action<ProtoWrapper<TransferState>> progressAct = null,
            Action<ProtoWrapper<TransferGroupState>> groupProgressAct = null);
    }
}

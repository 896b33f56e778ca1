/*
 * Declares an internal handler that awaits a transfer result. The result comes in full, as group
 * state plus a list of transfer states, or reduced to one Error or a list of Errors. It also picks
 * errors out of such results.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Services
{
    internal interface ITransferHandler
    {
        Task<System.Tuple<TransferGroupState, List<TransferState>>> WaitTransferResultAsync();
        Task<Error> WaitTransferResultLightAsync();
        Task<List<Error>> WaitTransferResultsLightAsync();

        /// <summary>
        /// Picks one Error from a list of transfer states, and the next method does the same from a
        /// full result tuple.
        /// </summary>
        Error GetFirstError(List<TransferState> errorList);
        Error GetError(System.Tuple<TransferGroupState, System.Collections.Generic.List<TransferState>> errorTuple);
    }
}

namespace WinGuiV5.Services
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Zenlavo.AsyncApi.Messages;

    /// <summary>
    /// ITransferService.
    /// </summary>
    internal interface ITransferHandler
    {
        /// <summary>
        /// WaitTransferResult.
        /// </summary>
        /// <returns>WaitTransferResult.</returns>
        Task<Tuple<TransferGroupState, List<TransferState>>>
            WaitTransferResultAsync();

        /// <summary>
        /// GetFirstError.
        /// </summary>
        /// <param name="errorList">errorList.</param>
        /// <returns>Error.</returns>
        Error GetFirstError(List<TransferState> errorList);

        /// <summary>
        /// GetError.
        /// </summary>
        /// <param name="errorTuple">errorTuple.</param>
        /// <returns>Error.</returns>
        Error GetError(Tuple<TransferGroupState, List<TransferState>> errorTuple);

        /// <summary>
        /// This will only return the group error, and only the first file error.
        /// </summary>
        /// <returns> The first error. </returns>
        Task<Error> WaitTransferResultLightAsync();

        /// <summary>
        /// this will return the group error and all the file errors.
        /// </summary>
        /// <returns> The first error. </returns>
        Task<List<Error>> WaitTransferResultsLightAsync();
    }
}

/*
 * Exception that carries the list of transfer states that failed, for handlers to inspect.
 */
using System.Collections.Generic;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Model
{
    internal class TransferException : System.Exception
    {
        public List<TransferState> Errors { get; set; }

        public TransferException(List<TransferState> li)
        {
            Errors = li;
        }
    }
}

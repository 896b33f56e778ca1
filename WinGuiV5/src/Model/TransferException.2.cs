/*
 * An exception that carries a list of TransferState errors; the constructor stores the given list
 * reference and passes no message to Exception.
 */
using System;
using System.Collections.Generic;
using Garrimex.Asyncapi.Messages;

namespace WinGuiV5.Model
{
    class TransferException : Exception
    {
        public List<TransferState> Errors { get; set; }

        public TransferException(List<TransferState> li)
        {
            Errors = li;
        }
    }
}

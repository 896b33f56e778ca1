/*
 * Plain data holder for an error report: item counts, an error code, display texts, a locking
 * process, a file name and a transfer-state type.
 */
using System;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Model
{
    public class ErrorModel
    {
        /// <summary>
        /// Nothing here keeps FaultedItems at or below AllItems.
        /// </summary>
        public int AllItems { get; set; }
        public int FaultedItems { get; set; }
        public Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode ErrorCode { get; set; }
        public string Title{ get; set; }
        public string Description { get; set; }
        public string ErrorDescription { get; set; }
        public string ErrorLockingProcess { get; set; }
        public string FileName { get; set; }
        public Zenlavo.AsyncApi.Messages.TransferState.Types.Type Type { get; set; }
    }
}

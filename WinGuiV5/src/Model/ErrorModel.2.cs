/*
 * Plain settable model describing a failed operation: counts of all and faulted items, the core's
 * error code and transfer type, and text for title, descriptions, locking process and file name.
 */
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Model
{
    public class ErrorModel
    {
        public int AllItems { get; set; }
        public int FaultedItems { get; set; }
        public Error.Types.ErrorCode ErrorCode { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string ErrorDescription { get; set; }
        public string ErrorLockingProcess { get; set; }
        public string FileName { get; set; }
        public TransferState.Types.Type Type { get; set; }
    }
}

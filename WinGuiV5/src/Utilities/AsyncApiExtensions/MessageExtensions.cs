using System;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Utilities
{
    public static class MessageExtensions
    {
        /// <summary>
        /// A tresor is synced when it has a sync path.
        /// </summary>
        public static bool SyncIsOn(this TresorState tresor) => !string.IsNullOrEmpty(tresor.SyncPath);

        /// <summary>
        /// The engine's error code of a CoreException; Success for any other exception or none.
        /// </summary>
        public static Error.Types.ErrorCode GetErrorCodeOrNoError(this Exception ex) =>
            (ex as CoreException)?.Error?.Code ?? Error.Types.ErrorCode.Success;
    }
}

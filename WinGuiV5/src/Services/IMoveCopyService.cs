/*
 * Declares copying and moving named items under a parent path. It covers clipboard cut, copy and
 * paste, and direct copy and move either within one tresor or from a source tresor to a target
 * tresor and path. MoveSilentlyAsync moves a single item under its own target name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;

namespace WinGuiV5.Services
{
    public interface IMoveCopyService
    {
        Task CopyToClipboardAsync(TresorId tresorId, string parentRelPath, List<string> itemNames, MetricsSource source);

        Task CutToClipboardAsync(TresorId tresorId, string parentRelPath, List<string> itemNames, MetricsSource source);

        Task PasteFromClipboardAsync(TresorId tresorId, string targetPath, MetricsSource source);

        /// <summary>
        /// This overload has no target arguments, only the source tresor, parent path and names.
        /// </summary>
        Task CopyAsync(TresorId tresorId, string sourceParentRelPath, List<string> sourceNames, MetricsSource source);
        
        Task CopyAsync(TresorId sourceTresorId, string sourceParentRelPath, List<string> sourceNames, TresorId targetTresorId, string targetPath, MetricsSource source);

        Task MoveAsync(TresorId tresorId, string sourceParentRelPath, List<string> sourceNames, MetricsSource source);
        
        Task MoveAsync(TresorId sourceTresorId, string sourceParentRelPath, List<string> sourceNames, TresorId targetTresorId, string targetPath, MetricsSource source);

        /// <summary>
        /// Returns an Error rather than a plain Task, so the caller can inspect the outcome.
        /// </summary>
        Task<Error> MoveSilentlyAsync(TresorId sourceTresorId, string sourceParentRelPath, string sourceItemName, TresorId targetTresorId, string targetPath, string targetItemName, MetricsSource source);
    }
}

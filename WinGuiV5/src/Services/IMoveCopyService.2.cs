/*
 * Declares clipboard copy, cut and paste, plus copy and move within one tresor or across tresors.
 * Each operation is tagged with a MetricsSource. Sources are given as a parent path and a list of
 * item names.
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
        /// This overload takes only source arguments, and the target-taking overload below adds a
        /// target tresor and path.
        /// </summary>
        Task CopyAsync(TresorId tresorId, string sourceParentRelPath, List<string> sourceNames, MetricsSource source);
        Task CopyAsync(TresorId sourceTresorId, string sourceParentRelPath, List<string> sourceNames, TresorId targetTresorId, string targetPath, MetricsSource source);
        /// <summary>
        /// As with CopyAsync, this overload names no target, while the next one gives a target
        /// tresor and path.
        /// </summary>
        Task MoveAsync(TresorId tresorId, string sourceParentRelPath, List<string> sourceNames, MetricsSource source);
        Task MoveAsync(TresorId sourceTresorId, string sourceParentRelPath, List<string> sourceNames, TresorId targetTresorId, string targetPath, MetricsSource source);
        /// <summary>
        /// Moves a single item under a target name and returns an Error instead of a bare Task.
        /// </summary>
        Task<Error> MoveSilentlyAsync(TresorId sourceTresorId, string sourceParentRelPath, string sourceItemName, TresorId targetTresorId, string targetPath, string targetItemName, MetricsSource source);
    }
}

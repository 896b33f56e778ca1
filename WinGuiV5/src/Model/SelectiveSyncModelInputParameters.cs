/*
 * Carries a tresor's selective sync context: whether an earlier configuration exists, whether sync
 * was on before, and the previous rules themselves.
 */
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Model
{
    internal class SelectiveSyncModelInputParameters : CurrentUserInputParameters
    {
        public TresorId TresorId { get; set; }
        public bool HasPreviousConfig { get; set; }
        public bool PreviouslySyncWasOn { get; set; }
        public SelectiveSyncRules PreviousConfig { get; set; }
    }
}

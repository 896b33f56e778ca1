/*
 * Holds the inputs for selective sync: a TresorId, a flag and a sync-on setting for earlier state,
 * and earlier rules, alongside the current-user inputs.
 */
using Zenlavo.AsyncCore.ManagedWrapper;
using Newtonsoft.Json;

namespace WinGuiV5.Model
{
    class SelectiveSyncModelInputParameters : CurrentUserInputParameters
    {
        public TresorId TresorId { get; set; }

        public bool HasPreviousConfig { get; set; }

        public bool PreviouslySyncWasOn { get; set; }

        public Garrimex.Asyncapi.Messages.SelectiveSyncRules PreviousConfig { get; set; }
    }
}

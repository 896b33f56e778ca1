/*
 * Carries the tresor id, link id, live link state and source string handed to a model when it is
 * initialized.
 */
using System.Windows;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Model
{
    class AccessLogsModelInputParameters : IModelInputParameters
    {
        public TresorId TresorId { get; set; }
        public Id LinkId { get; set; }
        public LiveLinkState LinkState { get; set; }
        public string Source { get; set; }
    }
}

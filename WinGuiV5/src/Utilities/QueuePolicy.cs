using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Utilities
{
    /// <summary>
    /// How a load request behaves while another loading operation is in progress.
    /// </summary>
    public enum QueuePolicy
    {
        /// <summary>
        /// Will wait until any given loading operation finishes
        /// </summary>
        Wait = 0,

        /// <summary>
        /// Will cancel attempts while a loading operation is actively doing something
        /// </summary>
        SkipIfBusy = 1,

        /// <summary>
        /// Default is an alias of Wait, not a third policy.
        /// </summary>
        Default = Wait
    };
}

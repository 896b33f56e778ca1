using Stateless;
using WinGuiV5.Enums.Share;

namespace WinGuiV5.ViewModel.Share.Refactor
{
    static class Extensions
    {
        /// <summary>
        /// every view has two default transitions: error trigger and cancel trigger
        /// the cancel state cancels the current view and closes the dialog
        /// </summary>
        /// <param name="this">state configuration</param>
        /// <returns>the extended state configuration</returns>
        internal static StateMachine<ShareStates, ShareTriggers>.StateConfiguration PermitDefault(this StateMachine<ShareStates, ShareTriggers>.StateConfiguration @this)
        {
            // The Error state doesn't use this, so from Error only Cancel is permitted and a
            // second error trigger is just logged.
            return @this.
                Permit(ShareTriggers.ErrorTrigger, ShareStates.Error).
                Permit(ShareTriggers.CancelTrigger, ShareStates.Cancel);
        }
    }
}

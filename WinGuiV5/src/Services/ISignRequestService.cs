/*
 * Declares sign request actions: navigating to and selecting a link, and showing the create dialog
 * for cloud or local sources. It also has a check that warns about a too-large PDF, and purchase,
 * assign, request-access and request-signatures actions.
 */
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ViewModel.SignRequest;

namespace WinGuiV5.Services
{
    public interface ISignRequestService
    {
        void NavigateAndSelectItem(Id linkId, SourceNavigation source = SourceNavigation.Unknown);
        /// <summary>
        /// tresorId defaults to the zero TresorId, both paths to empty strings and source to
        /// Unknown.
        /// </summary>
        Task ShowCreateDialogAsync(TresorId tresorId = new TresorId(), string relPathCloudSource = "", string relPathLocalSource = "", SourceCreate source = SourceCreate.Unknown);
        /// <summary>
        /// size defaults to 0 and ignoreCheck to false.
        /// </summary>
        Task<bool> CheckForTooLargePdfAndShowWarningAsync(ulong size = 0, bool ignoreCheck = false);
        Task PurchaseActionAsync();
        Task AssignActionAsync();

        void RequestAccessAction();
        void RequestSignaturesAction();
    }
}

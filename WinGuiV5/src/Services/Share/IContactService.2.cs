/*
 * Declares email checks that return an EmailOrDomainValidationResult, either for the live-link
 * allow list or for sharing a given tresor. It adds an awaitable bool check for allow-listing an
 * email or domain, and two synchronous contact lists of CompletingUserViewModel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services.Share
{
    public interface IContactService
    {
        Task<EmailOrDomainValidationResult> ValidateEmailForLiveLinkAllowListAsync(string email);

        Task<EmailOrDomainValidationResult> ValidateEmailForTresorShareAsync(TresorId tresorId, string email);

        Task<bool> CanSetEmailWhitelistAsync(string emailOrDomain);

        IEnumerable<CompletingUserViewModel> GetContactsForLiveLinkWhitelist();

        IEnumerable<CompletingUserViewModel> GetContactsForTresorShare();
    }
}

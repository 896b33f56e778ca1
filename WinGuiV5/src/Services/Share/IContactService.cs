namespace WinGuiV5.Services.Share
{
    using System.Collections.Generic;
    using System.Net.Mail;
    using System.Threading.Tasks;
    using Zenlavo.AsyncApi.Messages;
    using Zenlavo.AsyncCore.ManagedWrapper;
    using WinGuiV5.Enums;
    using WinGuiV5.ViewModel;

    /// <summary>
    /// Interface for Contact Service.
    /// </summary>
    public interface IContactService
    {
        /// <summary>
        /// Determines whether point operation error, where plan doesnt support it.
        /// </summary>
        /// <param name="email">Email or Domain.</param>
        /// <returns>EmailOrDomainValidationResult.</returns>
        Task<EmailOrDomainValidationResult> ValidateEmailForLiveLinkAllowListAsync(string email);

        /// <summary>
        /// Validates whether the email or domain can be added as a member of the Tresor share.
        /// </summary>
        /// <param name="tresorId">The Tresor id.</param>
        /// <param name="email">The email or domain.</param>
        /// <param name="permission">The permission of the share recepient.</param>
        /// <param name="relPath">The relative path.</param>
        /// <returns>EmailOrDomainValidationResult.</returns>
        Task<EmailOrDomainValidationResult> ValidateEmailForTresorShareAsync(TresorId tresorId, string email, TresorMemberState.Types.Permission permission, string relPath = "");

        /// <summary>
        /// Determines whether this contact can be added to the live link whitelist.
        /// If PlanSupport is V2, User does not need to be a contact
        /// If PlanSupport is V3, we can whitelist only existing contacts.
        /// </summary>
        /// <param name="emailOrDomain">Email or Domain as string.</param>
        /// <returns>True if we can whitelist this contact.</returns>
        Task<bool> CanSetEmailWhitelistAsync(string emailOrDomain);

        /// <summary>
        /// Gets the contacts available for live link.
        /// </summary>
        /// <returns>List of CompletingUserViewModel objects.</returns>
        IEnumerable<CompletingUserViewModel> GetContactsForLiveLinkWhitelist();

        /// <summary>
        /// Gets the contacts available for tresor share multiplowheel component.
        /// </summary>
        /// <returns>List of CompletingUserViewModel objects.</returns>
        IEnumerable<CompletingUserViewModel> GetContactsForTresorShare();
    }
}

/*
 * Validates an email address or domain for two sharing flows, live-link allow lists and tresor
 * member invites, and lists cached contacts as suggestions for each flow. Both validators first
 * normalise the input and check its format with the core's email validator. They then apply the
 * userspace sharing policy read from the core service cache, either by asking the core whether the
 * address may be used or by matching it against contacts sourced from the domain. The listing
 * methods filter the cached contacts by the source flag that matches the current policy and wrap
 * each one as a view model.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services.Share
{
    public class ContactService : IContactService
    {
        /// <summary>
        /// Gives access to the core API calls and to the cache holding the userspace state and the
        /// contacts.
        /// </summary>
        private readonly ICoreService _coreService;

        public ContactService(ICoreService coreService)
        {
            _coreService = coreService;
        }

        public async Task<EmailOrDomainValidationResult> ValidateEmailForLiveLinkAllowListAsync(string emailOrDomain)
        {
            var email = emailOrDomain;
            try
            {
                // If trimming throws, for example on null, the input is passed on unchanged.
                email = email.Trim();
                email = (email.StartsWith("@")) ? "x" + email : email;
            }
            catch { }

            if (!await IsEmailFormatValidAsync(email))
            {
                return EmailOrDomainValidationResult.InvalidFormat;
            }

            if (_coreService.Cache.UserspaceState.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.Whitelist &&
                !await CanSetEmailWhitelistAsync(email))
            {
                return EmailOrDomainValidationResult.NotAllowedByPolicy;
            }

            return EmailOrDomainValidationResult.Valid;
        }

        public async Task<EmailOrDomainValidationResult> ValidateEmailForTresorShareAsync(TresorId tresorId,
            string email, TresorMemberState.Types.Permission permission, string relPath = "")
        {
            // Same normalisation as for live links.
            try
            {
                email = email.Trim();
                email = (email.StartsWith("@")) ? "x" + email : email;
            }
            catch { }

            if (!await IsEmailFormatValidAsync(email))
            {
                return EmailOrDomainValidationResult.InvalidFormat;
            }

            // The core's verdict comes first: NotAllowedByPolicy or CannotInvite is returned as
            // is, before any domain check.
            var result = await CanInviteAsync(tresorId, email, permission, relPath);
            if (result != EmailOrDomainValidationResult.Valid)
            {
                return result;
            }

            // Only the Domainlimited policy adds the local domain match.
            if (_coreService.Cache.UserspaceState.TresorSharingPolicy !=
                UserspaceState.Types.SharingPolicy.Domainlimited)
            {
                return EmailOrDomainValidationResult.Valid;
            }

            return (IsEmailValidInDomain(email))
                ? EmailOrDomainValidationResult.Valid
                : EmailOrDomainValidationResult.NotAllowedByPolicy;
        }

        private bool IsEmailValidInDomain(string email)
        {
            // While the domain status is not Valid, no address is restricted.
            if (_coreService.Cache.UserspaceState.DomainStatus != UserspaceState.Types.DomainStatus.Valid)
                return true;

            // Collects the address or domain of every cached contact whose sources include Domain.
            var emailsAndDomains = _coreService.Cache.Contacts
                .Where((x) => x.Value.Proto.Source.Contains(ContactState.Types.Source.Domain))
                .Select(x => x.Value.Proto.EmailOrDomain).ToList();

            // With no domain-sourced contacts there is nothing to restrict against.
            if (emailsAndDomains.Count == 0)
                return true;

            return emailsAndDomains.Any(emailOrDomain => emailOrDomain.StartsWith("@")
                    ? email.EndsWith(emailOrDomain)
                    : email.Equals(emailOrDomain, System.StringComparison.OrdinalIgnoreCase));
        }

        private async Task<bool> IsEmailFormatValidAsync(string email)
        {
            try
            {
                // A null response, a null result or an exception all count as invalid.
                var validateResult = await CoreBase.ValidateEmailAsync(email);
                return validateResult?.Result?.IsValid_ ?? false;
            }
            catch
            {
                return false;
            }
        }

        public async Task<bool> CanSetEmailWhitelistAsync(string emailOrDomain)
        {
            try
            {
                // The core reports a refusal by throwing, so any exception maps to false.
                await _coreService.Core.CanSetEmailWhitelistAsync(emailOrDomain);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private async Task<EmailOrDomainValidationResult> CanInviteAsync(TresorId tresorId, string email,
            TresorMemberState.Types.Permission permission, string relPath)
        {
            try
            {
                await _coreService.Core.CanInviteTresorMemberAsync(tresorId, email, permission, relPath);
                return EmailOrDomainValidationResult.Valid;
            }
            catch (CoreException e)
            {
                // Only EmailSharingUnpermitted is reported as a policy refusal. Every other core
                // error, and any other exception, becomes CannotInvite.
                if (e.Error.Code == Error.Types.ErrorCode.EmailSharingUnpermitted)
                {
                    return EmailOrDomainValidationResult.NotAllowedByPolicy;
                }
                return EmailOrDomainValidationResult.CannotInvite;
            }
            catch
            {
                return EmailOrDomainValidationResult.CannotInvite;
            }
        }

        // Returns all contacts from the contact cache, based on the current Live link sharing policy
        public IEnumerable<CompletingUserViewModel> GetContactsForLiveLinkWhitelist()
        {
            // Every policy other than Whitelist and Domainlimited leaves all cached contacts in
            // the list. The query is deferred, so the cache is read when the caller enumerates it.
            IEnumerable<ProtoWrapper<ContactState>> contactsWhitelist = _coreService.Cache.Contacts.Values;
            var policy = _coreService.Cache.UserspaceState;

            if (policy.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.Whitelist)
            {
                contactsWhitelist =
                    contactsWhitelist.Where(x => x.Proto.Source.Contains(ContactState.Types.Source.Whitelist));
            }
            else if (policy.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.Domainlimited)
            {
                contactsWhitelist =
                    contactsWhitelist.Where(x => x.Proto.Source.Contains(ContactState.Types.Source.Domain));
            }
            return contactsWhitelist.Select(ContactToVm);
        }
        
        // Returns all contacts from the contact cache, based on the current Tresor sharing policy
        // If the email or domain starts with '@' the it's surely a domain not an email, so don't let it set
        public IEnumerable<CompletingUserViewModel> GetContactsForTresorShare()
        {
            IEnumerable<ProtoWrapper<ContactState>> contactsWhitelist =
                _coreService.Cache.Contacts.Values.Where((ProtoWrapper<ContactState> contact) =>
                    !contact.Proto.EmailOrDomain.StartsWith("@"));
            var policy = _coreService.Cache.UserspaceState;
            
            if (policy.TresorSharingPolicy == UserspaceState.Types.SharingPolicy.Whitelist)
            {
                // Tresor sharing filters on the Sharewhitelisted source, not the Whitelist source
                // that live links use.
                contactsWhitelist =
                    contactsWhitelist.Where(x => x.Proto.Source.Contains(ContactState.Types.Source.Sharewhitelisted));
            }
            else if (policy.TresorSharingPolicy == UserspaceState.Types.SharingPolicy.Domainlimited)
            {
                contactsWhitelist =
                    contactsWhitelist.Where(x => x.Proto.Source.Contains(ContactState.Types.Source.Domain));
            }
            return contactsWhitelist.Select(ContactToVm);
        }

        /// <summary>
        /// Passed as a method group to Select, so each contact is wrapped only when the result is
        /// enumerated.
        /// </summary>
        private static CompletingUserViewModel ContactToVm(ProtoWrapper<ContactState> contact)
        {
            return new CompletingUserViewModel(contact.Proto);
        }
    }
}

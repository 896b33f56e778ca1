/*
 * Decides whether an email or domain the user typed may be used for a live-link allowlist or a
 * tresor share, and supplies matching contact suggestions for each. Validation first normalises
 * the input and checks its format through CoreBase, then asks the core whether the action is
 * permitted, then applies sharing-policy rules read from the cached userspace state. Suggestion
 * lists are filtered from the cached contacts by source, chosen by the current sharing policy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;
using WinGuiV5.ViewModel;
using static Zenlavo.AsyncApi.Messages.ContactState.Types;
using static Zenlavo.AsyncApi.Messages.TresorMemberState.Types;
using static Zenlavo.AsyncApi.Messages.UserspaceState.Types;

namespace WinGuiV5.Services.Share
{
    public class ContactService : IContactService
    {
        /// <summary>
        /// Source of both the core API calls and the cached userspace state and contacts that every
        /// check here reads.
        /// </summary>
        private readonly ICoreService _coreService;

        public ContactService(ICoreService coreService)
        {
            _coreService = coreService;
        }

        // Step 1: validate if the entered value is an email or an email domain - this is needed to decide where endpoints to call next
        // Step 2: validate if email or email domain is valid in policy's definition
        public async Task<EmailOrDomainValidationResult> ValidateEmailForLiveLinkAllowListAsync(string emailOrDomain)
        {
            var email = emailOrDomain;
            try { email = email.Trim(); email = email.StartsWith("@") ? "x" + email : email; } catch { }

            if (!await IsEmailFormatValidAsync(email))
            {
                return EmailOrDomainValidationResult.InvalidFormat;
            }

            // The core is only asked about the allowlist when the policy restricts live links to
            // the org domain plus allowlisted domains; under any other policy a well-formed value
            // is accepted.
            if (_coreService.Cache.UserspaceState.LiveLinkSharingPolicy == SharingPolicy.OrgDomainOnlyAndAllowlistedDomains && !await CanSetEmailWhitelistAsync(email))
            {
                return EmailOrDomainValidationResult.NotAllowedByPolicy;
            }

            return EmailOrDomainValidationResult.Valid;
        }

        // Step 1: validate if the entered value is a valid email - this is needed to decide where endpoints to call next
        // Step 2: validate if the email can be invited
        // Step 3: validate if email is valid in policy's definition
        public async Task<EmailOrDomainValidationResult> ValidateEmailForTresorShareAsync(TresorId tresorId, string email)
        {
            try { email = email.Trim(); email = email.StartsWith("@") ? "x" + email : email; } catch { }

            if (!await IsEmailFormatValidAsync(email))
            {
                return EmailOrDomainValidationResult.InvalidFormat;
            }

            // The core's invite check runs before the policy check, so its specific result wins
            // over NotAllowedByPolicy.
            var inviteResult = await CanInviteAsync(tresorId, email);

            if (inviteResult != EmailOrDomainValidationResult.Valid)
            {
                return inviteResult;
            }

            if (_coreService.Cache.UserspaceState.TresorSharingPolicy != SharingPolicy.WhitelistedDomains)
            {
                return EmailOrDomainValidationResult.Valid;
            }

            // Only the WhitelistedDomains policy reaches the org-contact match below.
            return IsEmailValidInDomain(email) ? EmailOrDomainValidationResult.Valid : EmailOrDomainValidationResult.NotAllowedByPolicy;
        }

        private bool IsEmailValidInDomain(string email)
        {
            // If not org-managed then keep it default
            if (_coreService.Cache.UserspaceState.DomainStatus != DomainStatus.OrgOrAdmin)
                return true;

            // Organisation contacts hold either full addresses or domains written with a leading
            // "@".
            var entries = _coreService.Cache.Contacts.Where(x => x.Value.Proto.Source.Contains(Source.Organization)).Select(x => x.Value.Proto.EmailOrDomain).ToList();

            // If no contacts from org available then keep allow email invite
            if (entries.Count == 0)
                return true;

            return entries.Any(emailOrDomain => emailOrDomain.StartsWith("@") ? email.EndsWith(emailOrDomain, StringComparison.OrdinalIgnoreCase) : email.Equals(emailOrDomain, StringComparison.OrdinalIgnoreCase));
        }

        private async Task<bool> IsEmailFormatValidAsync(string email)
        {
            try
            {
                var emailValidationResult = await CoreBase.ValidateEmailAsync(email, default);
                // A missing response or result counts as an invalid format.
                return emailValidationResult?.Result?.IsValid_ ?? false;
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
                // The call returns no verdict; completing without an exception means the value is
                // allowed, and any exception means it is not.
                await _coreService.Core.CanSetEmailWhitelistAsync(emailOrDomain, default);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private async Task<EmailOrDomainValidationResult> CanInviteAsync(TresorId tresorId, string email)
        {
            try
            {
                // The probe always asks for Editor permission, whatever role the member will later
                // receive.
                await _coreService.Core.CanInviteTresorMemberAsync(tresorId, email, TresorMemberState.Types.Permission.Editor, default);
                return EmailOrDomainValidationResult.Valid;
            }
            catch (CoreException ex)
            {
                // An account that is not paying is reported as a policy refusal; every other core
                // error becomes CannotInvite.
                if (ex.Error.Code == Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.AccountIsNotPaying)
                {
                    return EmailOrDomainValidationResult.NotAllowedByPolicy;
                }
                else
                {
                    return EmailOrDomainValidationResult.CannotInvite;
                }
            }
            catch
            {
                return EmailOrDomainValidationResult.CannotInvite;
            }
        }

        public IEnumerable<CompletingUserViewModel> GetContactsForLiveLinkWhitelist()
        {
            var contacts = _coreService.Cache.Contacts.Values;
            var userspaceState = _coreService.Cache.UserspaceState;
            // Under the allowlist policy only contacts from the live-link allowlist are offered,
            // under WhitelistedDomains only organisation contacts, and under any other policy
            // every cached contact.
            if (userspaceState.LiveLinkSharingPolicy == SharingPolicy.OrgDomainOnlyAndAllowlistedDomains)
            {
                contacts = contacts.Where(x => x.Proto.Source.Contains(Source.LiveLinkWhitelist));
            }
            else if (userspaceState.LiveLinkSharingPolicy == SharingPolicy.WhitelistedDomains)
            {
                contacts = contacts.Where(x => x.Proto.Source.Contains(Source.Organization));
            }

            // Where and Select are deferred, so the cache is read when the caller enumerates the
            // result, not when this method returns.
            return contacts.Select(ContactToVm);
        }

        public IEnumerable<CompletingUserViewModel> GetContactsForTresorShare()
        {
            var contacts = _coreService.Cache.Contacts.Values;
            var userspaceState = _coreService.Cache.UserspaceState;
            if (userspaceState.TresorSharingPolicy == SharingPolicy.OrgDomainOnlyAndAllowlistedDomains)
            {
                // Unlike the live-link list, tresor sharing draws on the internal allowlist source
                // under this policy.
                contacts = contacts.Where(x => x.Proto.Source.Contains(Source.InternalWhitelist));
            }
            else if (userspaceState.TresorSharingPolicy == SharingPolicy.WhitelistedDomains)
            {
                contacts = contacts.Where(x => x.Proto.Source.Contains(Source.Organization));
            }

            return contacts.Select(ContactToVm);
        }

        /// <summary>
        /// Method-group target for Select in both suggestion lists, wrapping each contact's proto
        /// in a view model.
        /// </summary>
        private static CompletingUserViewModel ContactToVm(ProtoWrapper<ContactState> contact)
        {
            return new CompletingUserViewModel(contact.Proto);
        }
    }
}

/*
 * Wraps request types as virtual async methods that send a request of one message Type and await a
 * reply of its paired result Type. Each method that takes a prebuilt message first snapshots and
 * checks UserspaceId, checks any required tresor or item id, then hands everything to
 * SendMessageAsync in one fixed slot order: userspace, tresor, id, id2, query id, payload,
 * cancellation token, and the method's own name as a string. Overloads that take plain values only
 * build the protobuf payload and call the message overload, so all checks stay in one place. Calls
 * that expect no reply data use EmptyResult and return a plain Task.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Zenlavo.AsyncApi.Messages;
using Type = Zenlavo.AsyncApi.Messages.Topic.Types.Type;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public abstract partial class CoreBase
    {
        /// <summary>
        /// The tresorId parameter is optional here and is not checked; when omitted, its default is
        /// forwarded as is, while the id must be set and nonzero.
        /// </summary>
        public virtual Task RevokeFileRequestLinkAsync(Id id, TresorId tresorId = default, CancellationToken cancellationToken = default)
        {
            // UserspaceId is read once into a local, so the check and the send below use the same
            // value even if the property changes in between.
            var userspaceId = UserspaceId;
            // The value is nested: outer HasValue, inner HasValue, then the raw number. All three
            // must pass, so an absent outer value, an empty inner one or a zero all throw. The
            // missing userspace is object state, not a bad argument, hence
            // InvalidOperationException rather than an argument exception.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));

            // This runs after the userspace check, so a call with id 0 and no userspace throws
            // InvalidOperationException, not ArgumentOutOfRangeException.
            if (!id.HasValue || id.Value == 0) throw new ArgumentOutOfRangeException(nameof(id));



            // EmptyResult as the type argument lets the call return a plain Task; message: default
            // sends no payload, with only the id carrying the request.
            return SendMessageAsync<EmptyResult>(Type.RevokeFileRequestLink, Type.RevokeFileRequestLinkResult, userspaceId.Value, tresorId, id, id2 : default, queryId: default, message: default, cancellationToken, "RevokeFileRequestLinkAsync");
        }
        public virtual Task<SearchPathResult> SearchPathAsync(SearchPathQuery message, CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));






            // Every slot but userspace is defaulted here; any tresor scope travels inside the
            // SearchPathQuery payload, not in the tresorId slot.
            return SendMessageAsync<SearchPathResult>(Type.SearchPath, Type.SearchPathResult, userspaceId.Value, tresorId: default, id: default, id2 : default, queryId: default, message, cancellationToken, "SearchPathAsync");
        }

        /// <summary>
        /// All parameters are optional, so a bare call sends a query with an empty pattern, a zero
        /// result limit and every flag false. Note that tresorId here is a plain ulong written into
        /// the message, not the TresorId routing value used by other methods.
        /// </summary>
        public virtual Task<SearchPathResult> SearchPathAsync(string pattern = default, uint resultLimit = default, bool searchInTrash = default, ulong tresorId = default, string parentRelpath = default, bool returnFileStats = default, bool includeTresors = default, bool hideRootTresorName = default, CancellationToken cancellationToken = default)
        {
            // Google.Protobuf string setters reject null, and the string parameters default to
            // null, so pattern and parentRelpath pass through ToProtobufString before assignment.
            var message = new SearchPathQuery
            {
                Pattern = pattern.ToProtobufString(),
                ResultLimit = resultLimit,
                SearchInTrash = searchInTrash,
                TresorId = tresorId,
                ParentRelpath = parentRelpath.ToProtobufString(),
                ReturnFileStats = returnFileStats,
                IncludeTresors = includeTresors,
                HideRootTresorName = hideRootTresorName
            };
            // Delegating to the message overload means the userspace check runs there, not here.
            return SearchPathAsync(message, cancellationToken);
        }
        public virtual Task<SendABTestEventResult> SendABTestEventAsync(SendABTestEvent message, CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            // Same three-part userspace check as elsewhere; this request carries nothing in the
            // tresor or id slots, so it is the only check.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));







            // The A/B test and event name reach the receiver only through the SendABTestEvent
            // payload.
            return SendMessageAsync<SendABTestEventResult>(Type.SendABTestEvent, Type.SendABTestEventResult, userspaceId.Value, tresorId: default, id: default, id2 : default, queryId: default, message, cancellationToken, "SendABTestEventAsync");
        }

        public virtual Task<SendABTestEventResult> SendABTestEventAsync(UserspaceState.Types.ABTest abTest = default, string @event = default, CancellationToken cancellationToken = default)
        {
            var message = new SendABTestEvent
            {
                AbTest = abTest,
                Event = @event.ToProtobufString()
            };
            // No checks are done on abTest or the event name before sending; only the userspace is
            // checked in the overload.
            return SendABTestEventAsync(message, cancellationToken);
        }
        public virtual Task SendDeletionEmailAsync(CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            // The request needs no arguments, so this check is the only thing that can fail before
            // the send.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));








            // No payload and no ids: the request type together with the userspace says all there
            // is to say.
            return SendMessageAsync<EmptyResult>(Type.SendDeletionEmail, Type.SendDeletionEmailResult, userspaceId.Value, tresorId: default, id: default, id2 : default, queryId: default, message: default, cancellationToken, "SendDeletionEmailAsync");
        }
        public virtual Task SendDownloadReminderEmailAsync(CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));








            // Like the deletion email call, this sends only the request type and userspace, with
            // EmptyResult as the expected reply.
            return SendMessageAsync<EmptyResult>(Type.SendDownloadReminderEmail, Type.SendDownloadReminderEmailResult, userspaceId.Value, tresorId: default, id: default, id2 : default, queryId: default, message: default, cancellationToken, "SendDownloadReminderEmailAsync");
        }
        public virtual Task<SendTestQualifiedDocumentSigningTransactionStatusResult> SendTestQualifiedDocumentSigningTransactionStatusAsync(TresorId tresorId, SendTestQualifiedDocumentSigningTransactionStatus message, CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));

            // The name reported in the exception is the literal "tresor_id" rather than
            // nameof(tresorId), so it differs in form from the "id" name used for item ids.
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");







            // Here tresorId goes into the tresor slot and the status details go in the payload;
            // the id slots stay empty.
            return SendMessageAsync<SendTestQualifiedDocumentSigningTransactionStatusResult>(Type.SendTestQualifiedDocumentSigningTransactionStatus, Type.SendTestQualifiedDocumentSigningTransactionStatusResult, userspaceId.Value, tresorId, id: default, id2 : default, queryId: default, message, cancellationToken, "SendTestQualifiedDocumentSigningTransactionStatusAsync");
        }

        /// <summary>
        /// tresorId has no default and is required, while the status defaults to Pending, so a call
        /// giving only a tresor sends a Pending status with empty transaction id and reject reason.
        /// </summary>
        public virtual Task<SendTestQualifiedDocumentSigningTransactionStatusResult> SendTestQualifiedDocumentSigningTransactionStatusAsync(TresorId tresorId, string providerTransactionId = default, LiveLinkBrowserState.Types.QualifiedDocumentSigningTransactionStatus transactionStatus = LiveLinkBrowserState.Types.QualifiedDocumentSigningTransactionStatus.Pending, string rejectReason = default, CancellationToken cancellationToken = default)
        {
            var message = new SendTestQualifiedDocumentSigningTransactionStatus
            {
                ProviderTransactionId = providerTransactionId.ToProtobufString(),
                TransactionStatus = transactionStatus,
                RejectReason = rejectReason.ToProtobufString()
            };
            // The tresor check happens in the message overload this forwards to.
            return SendTestQualifiedDocumentSigningTransactionStatusAsync(tresorId, message, cancellationToken);
        }
        public virtual Task SendUserRestartEmailAsync(CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            // Same userspace check; as with the other email requests nothing else is checked.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));








            return SendMessageAsync<EmptyResult>(Type.SendUserRestartEmail, Type.SendUserRestartEmailResult, userspaceId.Value, tresorId: default, id: default, id2 : default, queryId: default, message: default, cancellationToken, "SendUserRestartEmailAsync");
        }
        public virtual Task<SendVerificationEmailForFileRequestLinkResult> SendVerificationEmailForFileRequestLinkAsync(Id id, Email message, CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));

            // The file request link is addressed by id, so a zero or unset id is refused before
            // any message is built into a request.
            if (!id.HasValue || id.Value == 0) throw new ArgumentOutOfRangeException(nameof(id));







            // Unlike the live link variant, this passes the target in the id slot and leaves the
            // tresor slot empty.
            return SendMessageAsync<SendVerificationEmailForFileRequestLinkResult>(Type.SendVerificationEmailForFileRequestLink, Type.SendVerificationEmailForFileRequestLinkResult, userspaceId.Value, tresorId: default, id, id2 : default, queryId: default, message, cancellationToken, "SendVerificationEmailForFileRequestLinkAsync");
        }

        /// <summary>
        /// The email string is wrapped in an Email message; its property is Email_ because a member
        /// cannot share its enclosing type's name.
        /// </summary>
        public virtual Task<SendVerificationEmailForFileRequestLinkResult> SendVerificationEmailForFileRequestLinkAsync(Id id, string email = default, CancellationToken cancellationToken = default)
        {
            var message = new Email
            {
                Email_ = email.ToProtobufString()
            };
            return SendVerificationEmailForFileRequestLinkAsync(id, message, cancellationToken);
        }
        public virtual Task<SendVerificationEmailForLiveLinkResult> SendVerificationEmailForLiveLinkAsync(TresorId tresorId, Email message, CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            // For live links the tresor, not an item id, identifies the target, so the tresor
            // check below replaces the id check.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));

            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");







            // Routing goes through the tresorId slot, with the Email payload carrying the address.
            return SendMessageAsync<SendVerificationEmailForLiveLinkResult>(Type.SendVerificationEmailForLiveLink, Type.SendVerificationEmailForLiveLinkResult, userspaceId.Value, tresorId, id: default, id2 : default, queryId: default, message, cancellationToken, "SendVerificationEmailForLiveLinkAsync");
        }

        /// <summary>
        /// Builds the same Email wrapper as the file request link overload, then forwards with the
        /// tresor id.
        /// </summary>
        public virtual Task<SendVerificationEmailForLiveLinkResult> SendVerificationEmailForLiveLinkAsync(TresorId tresorId, string email = default, CancellationToken cancellationToken = default)
        {
            var message = new Email
            {
                Email_ = email.ToProtobufString()
            };
            return SendVerificationEmailForLiveLinkAsync(tresorId, message, cancellationToken);
        }
        public virtual Task<SetCustomSubdomainResult> SetCustomSubdomainAsync(CustomSubdomain message, CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            // Only the userspace is checked; the hostname itself is not checked before sending.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));










            // The whole request rides in the CustomSubdomain payload with every id slot defaulted.
            return SendMessageAsync<SetCustomSubdomainResult>(Type.SetCustomSubdomain, Type.SetCustomSubdomainResult, userspaceId.Value, tresorId: default, id: default, id2 : default, queryId: default, message, cancellationToken, "SetCustomSubdomainAsync");
        }

        /// <summary>
        /// hostname defaults to null and becomes a protobuf string, so a bare call sends an empty
        /// hostname.
        /// </summary>
        public virtual Task<SetCustomSubdomainResult> SetCustomSubdomainAsync(string hostname = default, CancellationToken cancellationToken = default)
        {
            var message = new CustomSubdomain
            {
                Hostname = hostname.ToProtobufString()
            };
            return SetCustomSubdomainAsync(message, cancellationToken);
        }
        public virtual Task<SetDataRoomStateResult> SetDataRoomStateAsync(TresorId tresorId, SetDataRoomState message, CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));

            // A tresor id of 0 or an unset one is refused, since the data room state applies to
            // one specific tresor.
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");










            return SendMessageAsync<SetDataRoomStateResult>(Type.SetDataRoomState, Type.SetDataRoomStateResult, userspaceId.Value, tresorId, id: default, id2 : default, queryId: default, message, cancellationToken, "SetDataRoomStateAsync");
        }

        /// <summary>
        /// state defaults to NotApplicable, so a call giving only tresorId sends that value rather
        /// than leaving the field unset.
        /// </summary>
        public virtual Task<SetDataRoomStateResult> SetDataRoomStateAsync(TresorId tresorId, TresorState.Types.DataRoomState state = TresorState.Types.DataRoomState.NotApplicable, CancellationToken cancellationToken = default)
        {
            var message = new SetDataRoomState
            {
                State = state
            };
            return SetDataRoomStateAsync(tresorId, message, cancellationToken);
        }
        public virtual Task<SetDefaultTwoFactorOptionResult> SetDefaultTwoFactorOptionAsync(SetDefaultTwoFactorOption message, CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            // No tresor or id is involved; the setting applies at userspace level.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));






            return SendMessageAsync<SetDefaultTwoFactorOptionResult>(Type.SetDefaultTwoFactorOption, Type.SetDefaultTwoFactorOptionResult, userspaceId.Value, tresorId: default, id: default, id2 : default, queryId: default, message, cancellationToken, "SetDefaultTwoFactorOptionAsync");
        }

        /// <summary>
        /// type defaults to Invalid, and that value is sent as is when the caller omits it; this
        /// method does not reject it.
        /// </summary>
        public virtual Task<SetDefaultTwoFactorOptionResult> SetDefaultTwoFactorOptionAsync(TwoFactorOption.Types.Type type = TwoFactorOption.Types.Type.Invalid, CancellationToken cancellationToken = default)
        {
            var message = new SetDefaultTwoFactorOption
            {
                Type = type
            };
            return SetDefaultTwoFactorOptionAsync(message, cancellationToken);
        }
        public virtual Task<SetExcludedRecentsActionsResult> SetExcludedRecentsActionsAsync(SetExcludedRecentsActions message, CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            // Same userspace check; the excluded action list is not checked here.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));






            return SendMessageAsync<SetExcludedRecentsActionsResult>(Type.SetExcludedRecentsActions, Type.SetExcludedRecentsActionsResult, userspaceId.Value, tresorId: default, id: default, id2 : default, queryId: default, message, cancellationToken, "SetExcludedRecentsActionsAsync");
        }

        /// <summary>
        /// excludedActions defaults to null; a repeated field cannot be assigned in an object
        /// initializer, so the message is built empty and filled afterwards.
        /// </summary>
        public virtual Task<SetExcludedRecentsActionsResult> SetExcludedRecentsActionsAsync(IEnumerable<ActivityGroup.Types.Action> excludedActions = default, CancellationToken cancellationToken = default)
        {
            var message = new SetExcludedRecentsActions();
            // The sequence is handed to SafeAddRange as given, including a null default, and
            // appended to the new message's empty ExcludedAction list.
            message.ExcludedAction.SafeAddRange(excludedActions);
            return SetExcludedRecentsActionsAsync(message, cancellationToken);
        }
        public virtual Task<SetFileLockResult> SetFileLockAsync(TresorId tresorId, SetFileLock message, CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));

            // A file lock is tied to one tresor, so a zero or unset tresor id throws before the
            // request is built.
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");










            // The tresor goes in the tresor slot while the path and expiry travel in the
            // SetFileLock payload.
            return SendMessageAsync<SetFileLockResult>(Type.SetFileLock, Type.SetFileLockResult, userspaceId.Value, tresorId, id: default, id2 : default, queryId: default, message, cancellationToken, "SetFileLockAsync");
        }

        /// <summary>
        /// expirationDate defaults to 0 and is copied into the message unchanged; relPath defaults
        /// to null and is converted like the other strings.
        /// </summary>
        public virtual Task<SetFileLockResult> SetFileLockAsync(TresorId tresorId, string relPath = default, long expirationDate = default, CancellationToken cancellationToken = default)
        {
            var message = new SetFileLock
            {
                RelPath = relPath.ToProtobufString(),
                ExpirationDate = expirationDate
            };
            return SetFileLockAsync(tresorId, message, cancellationToken);
        }
        public virtual Task<SetLanguageForTestUserResult> SetLanguageForTestUserAsync(SetLanguage message, CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            // The language is set through the current userspace, so this is the only check made.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));






            // Reply type is SetLanguageForTestUserResult while the payload type is SetLanguage, so
            // the request and payload names differ here.
            return SendMessageAsync<SetLanguageForTestUserResult>(Type.SetLanguageForTestUser, Type.SetLanguageForTestUserResult, userspaceId.Value, tresorId: default, id: default, id2 : default, queryId: default, message, cancellationToken, "SetLanguageForTestUserAsync");
        }

        public virtual Task<SetLanguageForTestUserResult> SetLanguageForTestUserAsync(string languageCode = default, CancellationToken cancellationToken = default)
        {
            var message = new SetLanguage
            {
                LanguageCode = languageCode.ToProtobufString()
            };
            return SetLanguageForTestUserAsync(message, cancellationToken);
        }
        public virtual Task<SetPolicyAllowedDataCentersResult> SetPolicyAllowedDataCentersAsync(SetPolicyAllowedDataCenters message, CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            // Only the userspace is checked; the data center list may be empty.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));






            return SendMessageAsync<SetPolicyAllowedDataCentersResult>(Type.SetPolicyAllowedDataCenters, Type.SetPolicyAllowedDataCentersResult, userspaceId.Value, tresorId: default, id: default, id2 : default, queryId: default, message, cancellationToken, "SetPolicyAllowedDataCentersAsync");
        }

        /// <summary>
        /// Like the excluded actions overload, the repeated DatacenterId field is filled after
        /// construction rather than in an initializer.
        /// </summary>
        public virtual Task<SetPolicyAllowedDataCentersResult> SetPolicyAllowedDataCentersAsync(IEnumerable<string> datacenterIds = default, CancellationToken cancellationToken = default)
        {
            var message = new SetPolicyAllowedDataCenters();
            // datacenterIds is passed to SafeAddRange unchanged, null default included.
            message.DatacenterId.SafeAddRange(datacenterIds);
            return SetPolicyAllowedDataCentersAsync(message, cancellationToken);
        }
        public virtual Task<SetPolicyCanUseRememberMeResult> SetPolicyCanUseRememberMeAsync(SetPolicyCanUseRememberMe message, CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            // Same userspace check as the other policy setters; the flag itself needs none.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));






            return SendMessageAsync<SetPolicyCanUseRememberMeResult>(Type.SetPolicyCanUseRememberMe, Type.SetPolicyCanUseRememberMeResult, userspaceId.Value, tresorId: default, id: default, id2 : default, queryId: default, message, cancellationToken, "SetPolicyCanUseRememberMeAsync");
        }

        /// <summary>
        /// canUseRememberMe defaults to false, so a bare call sends false, not an unset value.
        /// </summary>
        public virtual Task<SetPolicyCanUseRememberMeResult> SetPolicyCanUseRememberMeAsync(bool canUseRememberMe = default, CancellationToken cancellationToken = default)
        {
            var message = new SetPolicyCanUseRememberMe
            {
                CanUseRememberMe = canUseRememberMe
            };
            return SetPolicyCanUseRememberMeAsync(message, cancellationToken);
        }
        public virtual Task<SetPolicyDesktopOutlookPluginInstallResult> SetPolicyDesktopOutlookPluginInstallAsync(SetPolicyDesktopOutlookPluginInstall message, CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            // Only the userspace is checked before the policy payload is sent.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));






            // Follows the same slot order as every other call here: userspace value, then
            // defaulted tresor, id, id2 and query id, then the payload.
            return SendMessageAsync<SetPolicyDesktopOutlookPluginInstallResult>(Type.SetPolicyDesktopOutlookPluginInstall, Type.SetPolicyDesktopOutlookPluginInstallResult, userspaceId.Value, tresorId: default, id: default, id2 : default, queryId: default, message, cancellationToken, "SetPolicyDesktopOutlookPluginInstallAsync");
        }

    }
}

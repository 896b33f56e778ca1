/*
 * Client-side wrappers for a set of request kinds, each sent through SendMessageAsync with a
 * paired request and result topic type. Most kinds come as two overloads. The first takes a ready
 * message, checks the UserspaceId property and, where needed, the tresor or other id, then sends.
 * The second builds that message from plain arguments and calls the first through virtual
 * dispatch, so an override of the first also covers the second. Kinds with no payload send no
 * message and return a plain Task, typed internally as EmptyResult.
 */
using Google.Protobuf;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Type = Zenlavo.AsyncApi.Messages.Topic.Types.Type;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public abstract partial class CoreBase
    {
        /// <summary>
        /// Sends a TestLongTransaction request. Only the userspace is checked; tresorId is
        /// optional, and its default passes through to SendMessageAsync unchecked.
        /// </summary>
        public virtual Task<TestLongTransactionResult> TestLongTransactionAsync(TestLongTransaction message, TresorId tresorId = default(TresorId), CancellationToken cancellationToken = default(CancellationToken)) {
            // The ?? throw covers a null UserspaceId. The next line covers a present holder with
            // no value or a value of 0. All three cases give InvalidOperationException. Because
            // the method is not async, the exception is thrown to the caller at once rather than
            // stored in the returned Task.
            var userspaceId = UserspaceId ?? throw new InvalidOperationException("userspaceId");
            // The userspace check comes before any argument check. A call with both a missing
            // userspace and a zero tresor id therefore reports InvalidOperationException, not
            // ArgumentOutOfRangeException.
            if (!userspaceId.HasValue || userspaceId.Value == 0) throw new InvalidOperationException("userspaceId");

            // The first topic type names the request and the second names the result expected
            // back. callerMemberName carries this method's name into SendMessageAsync.
            return SendMessageAsync<TestLongTransactionResult>(Type.TestLongTransaction, Type.TestLongTransactionResult, userspaceId, tresorId, message: message, cancellationToken: cancellationToken, callerMemberName: nameof(TestLongTransactionAsync));
        }

        /// <summary>
        /// Convenience overload: a timeout left at its default puts 0 in the message.
        /// </summary>
        public virtual Task<TestLongTransactionResult> TestLongTransactionAsync(TresorId tresorId = default(TresorId), uint timeout = default(uint), CancellationToken cancellationToken = default(CancellationToken)) {
            var message = new TestLongTransaction {
                Timeout = timeout,
            };
            return this.TestLongTransactionAsync(message, tresorId, cancellationToken);
        }

        /// <summary>
        /// Unlike TestLongTransactionAsync, this path requires a nonzero tresor id.
        /// </summary>
        public virtual Task<UpdateLiveLinkConsumptionEventResult> UpdateLiveLinkConsumptionEventAsync(TresorId tresorId, UpdateLiveLinkConsumptionEvent message, CancellationToken cancellationToken = default(CancellationToken)) {
            var userspaceId = UserspaceId ?? throw new InvalidOperationException("userspaceId");
            if (!userspaceId.HasValue || userspaceId.Value == 0) throw new InvalidOperationException("userspaceId");
            // A tresor id with no value or a value of 0 throws ArgumentOutOfRangeException named
            // "tresor_id". This happens synchronously, after the userspace check.
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");

            return SendMessageAsync<UpdateLiveLinkConsumptionEventResult>(Type.UpdateLiveLinkConsumptionEvent, Type.UpdateLiveLinkConsumptionEventResult, userspaceId, tresorId, message: message, cancellationToken: cancellationToken, callerMemberName: nameof(UpdateLiveLinkConsumptionEventAsync));
        }

        /// <summary>
        /// Builds the message from a tracking id and tracking data. Both default to null; the
        /// string goes through ToProtobufString before it is assigned.
        /// </summary>
        public virtual Task<UpdateLiveLinkConsumptionEventResult> UpdateLiveLinkConsumptionEventAsync(TresorId tresorId, string uniqueTrackingId = null, LiveLinkAccessLogItem.Types.LiveLinkConsumptionTrackingData data = null, CancellationToken cancellationToken = default(CancellationToken)) {
            var message = new UpdateLiveLinkConsumptionEvent {
                UniqueTrackingId = uniqueTrackingId.ToProtobufString(),
                Data = data,
            };
            return this.UpdateLiveLinkConsumptionEventAsync(tresorId, message, cancellationToken);
        }

        /// <summary>
        /// The RelPathWithTrash message names the path and whether it lies in the trash. The tresor
        /// id must be nonzero.
        /// </summary>
        public virtual Task<UnwatchFileVersionsResult> UnwatchFileVersionsAsync(TresorId tresorId, RelPathWithTrash message, CancellationToken cancellationToken = default(CancellationToken)) {
            var userspaceId = UserspaceId ?? throw new InvalidOperationException("userspaceId");
            if (!userspaceId.HasValue || userspaceId.Value == 0) throw new InvalidOperationException("userspaceId");
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");

            return SendMessageAsync<UnwatchFileVersionsResult>(Type.UnwatchFileVersions, Type.UnwatchFileVersionsResult, userspaceId, tresorId, message: message, cancellationToken: cancellationToken, callerMemberName: nameof(UnwatchFileVersionsAsync));
        }

        /// <summary>
        /// With no arguments beyond tresorId, the message carries the ToProtobufString form of a
        /// null path and IsTrash false.
        /// </summary>
        public virtual Task<UnwatchFileVersionsResult> UnwatchFileVersionsAsync(TresorId tresorId, string relPath = null, bool isTrash = false, CancellationToken cancellationToken = default(CancellationToken)) {
            var message = new RelPathWithTrash {
                RelPath = relPath.ToProtobufString(),
                IsTrash = isTrash,
            };
            return this.UnwatchFileVersionsAsync(tresorId, message, cancellationToken);
        }

        /// <summary>
        /// Requires both a userspace and a nonzero tresor id before sending.
        /// </summary>
        public virtual Task<TransferTresorMembershipResult> TransferTresorMembershipAsync(TresorId tresorId, TransferTresorMembership message, CancellationToken cancellationToken = default(CancellationToken)) {
            var userspaceId = UserspaceId ?? throw new InvalidOperationException("userspaceId");
            if (!userspaceId.HasValue || userspaceId.Value == 0) throw new InvalidOperationException("userspaceId");
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");

            return SendMessageAsync<TransferTresorMembershipResult>(Type.TransferTresorMembership, Type.TransferTresorMembershipResult, userspaceId, tresorId, message: message, cancellationToken: cancellationToken, callerMemberName: nameof(TransferTresorMembershipAsync));
        }

        /// <summary>
        /// targetUserspaceId defaults to 0 and is placed in the message without any check here.
        /// Only the tresorId argument is validated, in the overload this call reaches. The
        /// StopSyncing sub-message may stay null.
        /// </summary>
        public virtual Task<TransferTresorMembershipResult> TransferTresorMembershipAsync(TresorId tresorId, ulong targetUserspaceId = default(ulong), StopSyncing stopSyncing = null, CancellationToken cancellationToken = default(CancellationToken)) {
            var message = new TransferTresorMembership {
                TargetUserspaceId = targetUserspaceId,
                StopSyncing = stopSyncing,
            };
            return this.TransferTresorMembershipAsync(tresorId, message, cancellationToken);
        }

        /// <summary>
        /// Builds the message from a subdomain and an auto-assignment rule, whose default is
        /// AutoAssignmentRule.Default. It then hands off to the overload that takes the message, so
        /// any checks are whatever that overload applies.
        /// </summary>
        public virtual Task<SetVerifiedEmailDomainForTestDomainResult> SetVerifiedEmailDomainForTestDomainAsync(string subdomain = null, SetVerifiedEmailDomainForTestDomain.Types.AutoAssignmentRule autoAssignmentRule = SetVerifiedEmailDomainForTestDomain.Types.AutoAssignmentRule.Default, CancellationToken cancellationToken = default(CancellationToken)) {
            var message = new SetVerifiedEmailDomainForTestDomain {
                Subdomain = subdomain.ToProtobufString(),
                AutoAssignmentRule = autoAssignmentRule,
            };
            return this.SetVerifiedEmailDomainForTestDomainAsync(message, cancellationToken);
        }

        /// <summary>
        /// Addressed by a generic Id rather than a TresorId. That id is passed to SendMessageAsync
        /// as the named id argument, not in the tresor slot.
        /// </summary>
        public virtual Task<TakeOverTresorResult> TakeOverTresorAsync(Id id, TakeOverTresor message, CancellationToken cancellationToken = default(CancellationToken)) {
            var userspaceId = UserspaceId ?? throw new InvalidOperationException("userspaceId");
            if (!userspaceId.HasValue || userspaceId.Value == 0) throw new InvalidOperationException("userspaceId");
            // A missing or zero id throws ArgumentOutOfRangeException named "id".
            if (!id.HasValue || id.Value == 0) throw new ArgumentOutOfRangeException("id");

            return SendMessageAsync<TakeOverTresorResult>(Type.TakeOverTresor, Type.TakeOverTresorResult, userspaceId, id: id, message: message, cancellationToken: cancellationToken, callerMemberName: nameof(TakeOverTresorAsync));
        }

        /// <summary>
        /// The TresorId and NewOwnerId fields here are raw ulong values inside the message,
        /// separate from the id argument. A default of 0 for either is sent as given.
        /// </summary>
        public virtual Task<TakeOverTresorResult> TakeOverTresorAsync(Id id, ulong tresorId = default(ulong), ulong newOwnerId = default(ulong), CancellationToken cancellationToken = default(CancellationToken)) {
            var message = new TakeOverTresor {
                TresorId = tresorId,
                NewOwnerId = newOwnerId,
            };
            return this.TakeOverTresorAsync(id, message, cancellationToken);
        }

        /// <summary>
        /// Has no payload and no typed result. The returned Task only signals completion of the
        /// SyncNow exchange.
        /// </summary>
        public virtual Task SyncNowAsync(TresorId tresorId, CancellationToken cancellationToken = default(CancellationToken)) {
            var userspaceId = UserspaceId ?? throw new InvalidOperationException("userspaceId");
            if (!userspaceId.HasValue || userspaceId.Value == 0) throw new InvalidOperationException("userspaceId");
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");

            // EmptyResult is used as the type argument, while SyncNowResult is still named as the
            // expected result topic.
            return SendMessageAsync<EmptyResult>(Type.SyncNow, Type.SyncNowResult, userspaceId, tresorId, cancellationToken: cancellationToken, callerMemberName: nameof(SyncNowAsync));
        }

        /// <summary>
        /// StopSyncing is the same message type that TransferTresorMembershipAsync can embed as its
        /// StopSyncing field.
        /// </summary>
        public virtual Task<StopSyncingResult> StopSyncingAsync(TresorId tresorId, StopSyncing message, CancellationToken cancellationToken = default(CancellationToken)) {
            var userspaceId = UserspaceId ?? throw new InvalidOperationException("userspaceId");
            if (!userspaceId.HasValue || userspaceId.Value == 0) throw new InvalidOperationException("userspaceId");
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");

            return SendMessageAsync<StopSyncingResult>(Type.StopSyncing, Type.StopSyncingResult, userspaceId, tresorId, message: message, cancellationToken: cancellationToken, callerMemberName: nameof(StopSyncingAsync));
        }

        /// <summary>
        /// deleteSyncPath defaults to false, so the plain call leaves the sync path in place as far
        /// as this message states.
        /// </summary>
        public virtual Task<StopSyncingResult> StopSyncingAsync(TresorId tresorId, bool deleteSyncPath = false, CancellationToken cancellationToken = default(CancellationToken)) {
            var message = new StopSyncing {
                DeleteSyncPath = deleteSyncPath,
            };
            return this.StopSyncingAsync(tresorId, message, cancellationToken);
        }

        /// <summary>
        /// Takes no tresor or id and sends no message. Only the userspace check applies.
        /// </summary>
        public virtual Task StopElevatedSessionAsync(CancellationToken cancellationToken = default(CancellationToken)) {
            var userspaceId = UserspaceId ?? throw new InvalidOperationException("userspaceId");
            if (!userspaceId.HasValue || userspaceId.Value == 0) throw new InvalidOperationException("userspaceId");

            return SendMessageAsync<EmptyResult>(Type.StopElevatedSession, Type.StopElevatedSessionResult, userspaceId, cancellationToken: cancellationToken, callerMemberName: nameof(StopElevatedSessionAsync));
        }

        /// <summary>
        /// The FSPath message carries the local path to sync. The tresor id must be nonzero.
        /// </summary>
        public virtual Task<StartSyncingResult> StartSyncingAsync(TresorId tresorId, FSPath message, CancellationToken cancellationToken = default(CancellationToken)) {
            var userspaceId = UserspaceId ?? throw new InvalidOperationException("userspaceId");
            if (!userspaceId.HasValue || userspaceId.Value == 0) throw new InvalidOperationException("userspaceId");
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");

            return SendMessageAsync<StartSyncingResult>(Type.StartSyncing, Type.StartSyncingResult, userspaceId, tresorId, message: message, cancellationToken: cancellationToken, callerMemberName: nameof(StartSyncingAsync));
        }

        /// <summary>
        /// The path string goes through ToProtobufString, as every optional string field in this
        /// file does.
        /// </summary>
        public virtual Task<StartSyncingResult> StartSyncingAsync(TresorId tresorId, string path = null, CancellationToken cancellationToken = default(CancellationToken)) {
            var message = new FSPath {
                Path = path.ToProtobufString(),
            };
            return this.StartSyncingAsync(tresorId, message, cancellationToken);
        }

        /// <summary>
        /// Userspace-level request with no tresor or id argument.
        /// </summary>
        public virtual Task<StartElevatedSessionResult> StartElevatedSessionAsync(StartElevatedSession message, CancellationToken cancellationToken = default(CancellationToken)) {
            var userspaceId = UserspaceId ?? throw new InvalidOperationException("userspaceId");
            if (!userspaceId.HasValue || userspaceId.Value == 0) throw new InvalidOperationException("userspaceId");

            return SendMessageAsync<StartElevatedSessionResult>(Type.StartElevatedSession, Type.StartElevatedSessionResult, userspaceId, message: message, cancellationToken: cancellationToken, callerMemberName: nameof(StartElevatedSessionAsync));
        }

        /// <summary>
        /// Each credential string is converted with ToProtobufString. twoFactorType defaults to
        /// TwoFactorOption.Types.Type.Invalid, so a call that gives no two-factor data sends that
        /// value.
        /// </summary>
        public virtual Task<StartElevatedSessionResult> StartElevatedSessionAsync(string password = null, string personalRecoveryCode = null, TwoFactorOption.Types.Type twoFactorType = TwoFactorOption.Types.Type.Invalid, string twoFactorResponse = null, CancellationToken cancellationToken = default(CancellationToken)) {
            var message = new StartElevatedSession {
                Password = password.ToProtobufString(),
                PersonalRecoveryCode = personalRecoveryCode.ToProtobufString(),
                TwoFactorType = twoFactorType,
                TwoFactorResponse = twoFactorResponse.ToProtobufString(),
            };
            return this.StartElevatedSessionAsync(message, cancellationToken);
        }

        /// <summary>
        /// Requires a nonzero tresor id. The message carries the signer details and checkbox
        /// states.
        /// </summary>
        public virtual Task<SignLiveLinkDocumentResult> SignLiveLinkDocumentAsync(TresorId tresorId, SignLiveLinkDocument message, CancellationToken cancellationToken = default(CancellationToken)) {
            var userspaceId = UserspaceId ?? throw new InvalidOperationException("userspaceId");
            if (!userspaceId.HasValue || userspaceId.Value == 0) throw new InvalidOperationException("userspaceId");
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");

            return SendMessageAsync<SignLiveLinkDocumentResult>(Type.SignLiveLinkDocument, Type.SignLiveLinkDocumentResult, userspaceId, tresorId, message: message, cancellationToken: cancellationToken, callerMemberName: nameof(SignLiveLinkDocumentAsync));
        }

        /// <summary>
        /// Every scalar string field is set in the initializer. The repeated checkbox field is
        /// filled separately afterwards.
        /// </summary>
        public virtual Task<SignLiveLinkDocumentResult> SignLiveLinkDocumentAsync(TresorId tresorId, string name = null, string initials = null, string signatureFont = null, IEnumerable<SignLiveLinkDocument.Types.Checkbox> checkboxes = null, string qualifiedDescription = null, string qualifiedEmail = null, string qualifiedPhone = null, CancellationToken cancellationToken = default(CancellationToken)) {
            var message = new SignLiveLinkDocument {
                Name = name.ToProtobufString(),
                Initials = initials.ToProtobufString(),
                SignatureFont = signatureFont.ToProtobufString(),
                QualifiedDescription = qualifiedDescription.ToProtobufString(),
                QualifiedEmail = qualifiedEmail.ToProtobufString(),
                QualifiedPhone = qualifiedPhone.ToProtobufString()
            };
            // Google.Protobuf repeated fields have no setter, so they cannot be assigned in the
            // object initializer above. They must be filled through the collection after
            // construction.
            message.Checkbox.SafeAddRange(checkboxes);
            return this.SignLiveLinkDocumentAsync(tresorId, message, cancellationToken);
        }

        /// <summary>
        /// Payload-free counterpart to the other unwatch calls. It sends only the userspace and
        /// tresor ids.
        /// </summary>
        public virtual Task UnwatchTresorActivityAsync(TresorId tresorId, CancellationToken cancellationToken = default(CancellationToken)) {
            var userspaceId = UserspaceId ?? throw new InvalidOperationException("userspaceId");
            if (!userspaceId.HasValue || userspaceId.Value == 0) throw new InvalidOperationException("userspaceId");
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");

            return SendMessageAsync<EmptyResult>(Type.UnwatchTresorActivity, Type.UnwatchTresorActivityResult, userspaceId, tresorId, cancellationToken: cancellationToken, callerMemberName: nameof(UnwatchTresorActivityAsync));
        }

        /// <summary>
        /// Addressed by a generic Id, which must be nonzero. The tresor slot is not used.
        /// </summary>
        public virtual Task<SubmitDomainGroupPoliciesResult> SubmitDomainGroupPoliciesAsync(Id id, SubmitDomainGroupPolicies message, CancellationToken cancellationToken = default(CancellationToken)) {
            var userspaceId = UserspaceId ?? throw new InvalidOperationException("userspaceId");
            if (!userspaceId.HasValue || userspaceId.Value == 0) throw new InvalidOperationException("userspaceId");
            if (!id.HasValue || id.Value == 0) throw new ArgumentOutOfRangeException("id");

            return SendMessageAsync<SubmitDomainGroupPoliciesResult>(Type.SubmitDomainGroupPolicies, Type.SubmitDomainGroupPoliciesResult, userspaceId, id: id, message: message, cancellationToken: cancellationToken, callerMemberName: nameof(SubmitDomainGroupPoliciesAsync));
        }

        /// <summary>
        /// forced defaults to false.
        /// </summary>
        public virtual Task<SubmitDomainGroupPoliciesResult> SubmitDomainGroupPoliciesAsync(Id id, bool forced = false, CancellationToken cancellationToken = default(CancellationToken)) {
            var message = new SubmitDomainGroupPolicies {
                Forced = forced,
            };
            return this.SubmitDomainGroupPoliciesAsync(id, message, cancellationToken);
        }

        /// <summary>
        /// The id is required and checked. tresorId is optional and not checked, so a default
        /// TresorId is forwarded as given.
        /// </summary>
        public virtual Task UnwatchLiveLinkAccessLogAsync(Id id, TresorId tresorId = default(TresorId), CancellationToken cancellationToken = default(CancellationToken)) {
            var userspaceId = UserspaceId ?? throw new InvalidOperationException("userspaceId");
            if (!userspaceId.HasValue || userspaceId.Value == 0) throw new InvalidOperationException("userspaceId");
            if (!id.HasValue || id.Value == 0) throw new ArgumentOutOfRangeException("id");

            // Both tresorId and id are passed by name, unlike the tresor-only calls, which pass
            // tresorId by position.
            return SendMessageAsync<EmptyResult>(Type.UnwatchLiveLinkAccessLog, Type.UnwatchLiveLinkAccessLogResult, userspaceId, tresorId: tresorId, id: id, cancellationToken: cancellationToken, callerMemberName: nameof(UnwatchLiveLinkAccessLogAsync));
        }

        /// <summary>
        /// Reuses the WatchDirectory message type as its payload, so an unwatch request carries the
        /// same path, trash flag and priority fields as a watch request.
        /// </summary>
        public virtual Task<UnwatchDirectoryResult> UnwatchDirectoryAsync(TresorId tresorId, WatchDirectory message, CancellationToken cancellationToken = default(CancellationToken)) {
            var userspaceId = UserspaceId ?? throw new InvalidOperationException("userspaceId");
            if (!userspaceId.HasValue || userspaceId.Value == 0) throw new InvalidOperationException("userspaceId");
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");

            return SendMessageAsync<UnwatchDirectoryResult>(Type.UnwatchDirectory, Type.UnwatchDirectoryResult, userspaceId, tresorId, message: message, cancellationToken: cancellationToken, callerMemberName: nameof(UnwatchDirectoryAsync));
        }

        /// <summary>
        /// priority defaults to 0 and includeTrash to false. These values are copied into the
        /// WatchDirectory message unchanged.
        /// </summary>
        public virtual Task<UnwatchDirectoryResult> UnwatchDirectoryAsync(TresorId tresorId, string relPath = null, bool includeTrash = false, uint priority = default(uint), CancellationToken cancellationToken = default(CancellationToken)) {
            var message = new WatchDirectory {
                RelPath = relPath.ToProtobufString(),
                IncludeTrash = includeTrash,
                Priority = priority,
            };
            return this.UnwatchDirectoryAsync(tresorId, message, cancellationToken);
        }

        /// <summary>
        /// Userspace-level request with no tresor or id argument.
        /// </summary>
        public virtual Task<SubmitTestUserPoliciesResult> SubmitTestUserPoliciesAsync(SubmitTestUserPolicies message, CancellationToken cancellationToken = default(CancellationToken)) {
            var userspaceId = UserspaceId ?? throw new InvalidOperationException("userspaceId");
            if (!userspaceId.HasValue || userspaceId.Value == 0) throw new InvalidOperationException("userspaceId");

            return SendMessageAsync<SubmitTestUserPoliciesResult>(Type.SubmitTestUserPolicies, Type.SubmitTestUserPoliciesResult, userspaceId, message: message, cancellationToken: cancellationToken, callerMemberName: nameof(SubmitTestUserPoliciesAsync));
        }

        /// <summary>
        /// invalidateSessions defaults to false. The email string is converted with
        /// ToProtobufString.
        /// </summary>
        public virtual Task<SubmitTestUserPoliciesResult> SubmitTestUserPoliciesAsync(bool invalidateSessions = false, string email = null, CancellationToken cancellationToken = default(CancellationToken)) {
            var message = new SubmitTestUserPolicies {
                InvalidateSessions = invalidateSessions,
                Email = email.ToProtobufString(),
            };
            return this.SubmitTestUserPoliciesAsync(message, cancellationToken);
        }

        /// <summary>
        /// Payload-free request addressed by a nonzero Id. A zero or missing id throws
        /// ArgumentOutOfRangeException named "id" before anything is sent.
        /// </summary>
        public virtual Task UnwatchDomainDevicesAsync(Id id, CancellationToken cancellationToken = default(CancellationToken)) {
            var userspaceId = UserspaceId ?? throw new InvalidOperationException("userspaceId");
            if (!userspaceId.HasValue || userspaceId.Value == 0) throw new InvalidOperationException("userspaceId");
            if (!id.HasValue || id.Value == 0) throw new ArgumentOutOfRangeException("id");

            // The id goes in by name, and no tresor id is given, so the tresor slot of
            // SendMessageAsync keeps its default.
            return SendMessageAsync<EmptyResult>(Type.UnwatchDomainDevices, Type.UnwatchDomainDevicesResult, userspaceId, id: id, cancellationToken: cancellationToken, callerMemberName: nameof(UnwatchDomainDevicesAsync));
        }
    }
}

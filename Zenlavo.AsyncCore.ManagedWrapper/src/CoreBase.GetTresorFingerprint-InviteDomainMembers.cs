using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;

using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public abstract partial class CoreBase
    {
        /* GENERATED CODE BEGIN */
        /* DO NOT CHANGE MANUALLY, CHANGES WILL BE OVERWRITTEN BY CODE GENERATOR */

        /// <summary>
        /// Returns the fingerprint of the encryption key of a tresor. The fingerprint identifies this 
        /// specific clientspace and encryption key, and can be used to validate the exchange of the said
        /// encryption key between clientspaces.
        /// </summary>
        public virtual Task<GetTresorFingerprintResult> GetTresorFingerprintAsync(TresorId tresorId, RelPath message, CancellationToken cancellationToken = default)
        {
            // The userspace must be set, have a value, and be non-zero; zero counts as unset. This
            // check throws before anything is sent, so no request leaves the client without a
            // userspace.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            // A missing or zero tresor id is rejected here, before sending. The exception names
            // the message field "tresor_id" rather than the C# parameter.
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");
            return SendMessageAsync<GetTresorFingerprintResult>(
                Topic.Types.Type.GetTresorFingerprint,
                Topic.Types.Type.GetTresorFingerprintResult,
                UserspaceId.Value,
                tresorId,
                default,
                default,
                null,
                message, cancellationToken);
        }

        /// <summary>
        /// Returns the fingerprint of the encryption key of a tresor. The fingerprint identifies this 
        /// specific clientspace and encryption key, and can be used to validate the exchange of the said
        /// encryption key between clientspaces.
        /// </summary>
        public virtual Task<GetTresorFingerprintResult> GetTresorFingerprintAsync(TresorId tresorId, string path = default, CancellationToken cancellationToken = default)
        {
            // Protobuf string fields throw on null, so the optional path goes through
            // ToProtobufString instead of being assigned directly.
            var request = new RelPath
            {
                Path = path.ToProtobufString(),
            };
            // Validation happens only in the message overload, so this overload and the message
            // overload behave the same on a missing userspace or tresor id.
            return GetTresorFingerprintAsync(tresorId, request, cancellationToken);
        }

        /// <summary>
        /// Returns information about a specific tresor member account.  returns data only for tresors the current userspace has
        /// access to, and returns info about tresors that the user has no access to.
        /// to execute this action, the process has to run as a member of the tresor (or as the owner of that)
        /// </summary>
        public virtual Task<ProtoWrapper<TresorMemberState>> GetTresorMemberStateAsync(Id id, TresorId tresorId = default, CancellationToken cancellationToken = default)
        {
            // The userspace is checked before the member id, so a missing userspace is reported
            // even when the id is also missing.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            // The single-member form requires a non-zero member id. The tresor id may stay default
            // and is passed through unchecked.
            if (!id.HasValue || id.Value == 0) throw new ArgumentOutOfRangeException("id");
            // This sends the same three numbers as GetTresorMemberStatesAsync and reduces the list
            // result with SingleAsync. The two methods must keep the same numbers to stay one
            // request.
            return
            SendMessageAsync<TresorMemberState, EmptyResult>(
                Topic.Types.Type.GetTresorMemberState,
                Topic.Types.Type.TresorMemberStateUpdate,
                Topic.Types.Type.GetTresorMemberStateResult,
                UserspaceId.Value,
                tresorId,
                id,
                default,
                null,
                null,
                cancellationToken).SingleAsync();
        }

        /// <summary>
        /// Returns information about all tresor member accounts.  returns data only for tresors the current userspace has
        /// access to,  in the case of access via a group membership multiple items will be returned, one item for each membership.
        /// to execute this action, the process has to run as a member of the tresor (or as the owner of that)
        /// </summary>
        public virtual Task<List<ProtoWrapper<TresorMemberState>>> GetTresorMemberStatesAsync(TresorId tresorId = default, Id id = default, CancellationToken cancellationToken = default)
        {
            // No id or tresor id check here. A default value for either is passed through so the
            // request is not narrowed by that field, and the result may hold several items.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            // The argument order here is tresorId then id, while the parameter order is the
            // reverse. Keep the positional order matching the single-member form.
            return SendMessageAsync<TresorMemberState, EmptyResult>(
            Topic.Types.Type.GetTresorMemberState,
            Topic.Types.Type.TresorMemberStateUpdate,
            Topic.Types.Type.GetTresorMemberStateResult,
                UserspaceId.Value,
                tresorId,
                id,
                default,
                null,
                null,
                cancellationToken);
        }

        /// <summary>
        /// Returns the state of a tresor and returns whether the tresor was archived. 
        /// All non-failed notifications related to the message are read when executed.
        /// </summary>
        public virtual Task<ProtoWrapper<TresorState>> GetTresorStateAsync(TresorId tresorId, CancellationToken cancellationToken = default)
        {
            // A tresor id is required for the single-state form. The plural form accepts a default
            // one.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");
            // This uses the same numbers as GetTresorStatesAsync, with the list reduced by
            // SingleAsync to one state.
            return
            SendMessageAsync<TresorState, EmptyResult>(
                Topic.Types.Type.GetTresorState,
                Topic.Types.Type.TresorStateUpdate,
                Topic.Types.Type.GetTresorStateResult,
                UserspaceId.Value,
                tresorId,
                default,
                default,
                null,
                null,
                cancellationToken).SingleAsync();
        }

        /// <summary>
        /// Returns the state of tresors and returns whether the tresor was archived. 
        /// All non-failed notifications related to the message are read when executed.
        /// </summary>
        public virtual Task<List<ProtoWrapper<TresorState>>> GetTresorStatesAsync(TresorId tresorId = default, CancellationToken cancellationToken = default)
        {
            // Only the userspace is required. A default tresor id is sent as is rather than
            // rejected.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            return SendMessageAsync<TresorState, EmptyResult>(
            Topic.Types.Type.GetTresorState,
            Topic.Types.Type.TresorStateUpdate,
            Topic.Types.Type.GetTresorStateResult,
                UserspaceId.Value,
                tresorId,
                default,
                default,
                null,
                null,
                cancellationToken);
        }

        /// <summary>
        /// Reads the variables of a user space in the given tresor.  These
        /// are variables that can be set by the client space and are associated to a single tresor.
        /// It is also possible to read variables of all tresors that the userspace has access to.
        /// to execute this action, the process has to run as the owner of the userspace
        /// </summary>
        public virtual Task<GetTresorVariableResult> GetTresorVariableAsync(TresorId tresorId, GetVariable message, CancellationToken cancellationToken = default)
        {
            // A tresor id is required even though the summary also mentions reading across all
            // tresors. The guard rejects zero.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");
            return SendMessageAsync<GetTresorVariableResult>(
                Topic.Types.Type.GetTresorVariable,
                Topic.Types.Type.GetTresorVariableResult,
                UserspaceId.Value,
                tresorId,
                default,
                default,
                null,
                message, cancellationToken);
        }

        /// <summary>
        /// Reads the variables of a user space in the given tresor.  These
        /// are variables that can be set by the client space and are associated to a single tresor.
        /// It is also possible to read variables of all tresors that the userspace has access to.
        /// to execute this action, the process has to run as the owner of the userspace
        /// </summary>
        public virtual Task<GetTresorVariableResult> GetTresorVariableAsync(TresorId tresorId, string name= default, bool useLegacyVersion= default, CancellationToken cancellationToken = default)
        {
            // UseLegacyVersion defaults to false, and the name goes through ToProtobufString
            // because protobuf string setters reject null.
            var request = new GetVariable
            {
                Name = name.ToProtobufString(),
                UseLegacyVersion = useLegacyVersion,
            };
            return GetTresorVariableAsync(tresorId, request, cancellationToken);
        }

        /// <summary>
        /// Retrieves the twofactor authentication key from the server for a specified two factor type.  This is required if the user
        /// wants to configure the two factor setting.  In this case the client creates a new empty userspace id, and sets the twofactor setting
        /// for that userspace.  The new userspace does not even have to be a real one (no userspaceid or tokens are set for that instance).  This
        /// is only used to store the twofactor setting itself. to execute this action, the process has to run as the owner of the userspace
        /// </summary>
        public virtual Task<GetTwoFactorKeyResult> GetTwoFactorKeyAsync(GetTwoFactorKey message, CancellationToken cancellationToken = default)
        {
            // A userspace id is still required here, although the two-factor setting may belong to
            // an otherwise empty userspace.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            return SendMessageAsync<GetTwoFactorKeyResult>(
                Topic.Types.Type.GetTwoFactorKey,
                Topic.Types.Type.GetTwoFactorKeyResult,
                UserspaceId.Value,
                default,
                default,
                default,
                null,
                message, cancellationToken);
        }

        /// <summary>
        /// Retrieves the twofactor authentication key from the server for a specified two factor type.  This is required if the user
        /// wants to configure the two factor setting.  In this case the client creates a new empty userspace id, and sets the twofactor setting
        /// for that userspace.  The new userspace does not even have to be a real one (no userspaceid or tokens are set for that instance).  This
        /// is only used to store the twofactor setting itself. to execute this action, the process has to run as the owner of the userspace
        /// </summary>
        public virtual Task<GetTwoFactorKeyResult> GetTwoFactorKeyAsync(TwoFactorOption.Types.Type type= TwoFactorOption.Types.Type.Invalid, CancellationToken cancellationToken = default)
        {
            // The type defaults to Invalid, so callers that omit it send an Invalid type rather
            // than a chosen one.
            var request = new GetTwoFactorKey
            {
                Type = type,
            };
            return GetTwoFactorKeyAsync(request, cancellationToken);
        }

        /// <summary>
        /// Returns the fingerprint of the public key of the specified user account.
        /// </summary>
        public virtual Task<GetUserPublicKeyFingerprintResult> GetUserPublicKeyFingerprintAsync(Email message, CancellationToken cancellationToken = default)
        {
            // Only the userspace is checked. The email inside the message is not validated on the
            // client side.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            return SendMessageAsync<GetUserPublicKeyFingerprintResult>(
                Topic.Types.Type.GetUserPublicKeyFingerprint,
                Topic.Types.Type.GetUserPublicKeyFingerprintResult,
                UserspaceId.Value,
                default,
                default,
                default,
                null,
                message, cancellationToken);
        }

        /// <summary>
        /// Returns the fingerprint of the public key of the specified user account.
        /// </summary>
        public virtual Task<GetUserPublicKeyFingerprintResult> GetUserPublicKeyFingerprintAsync(string email= default, CancellationToken cancellationToken = default)
        {
            // The property is Email_ because the message type is also named Email, and a member
            // cannot share its type's name.
            var request = new Email
            {
                Email_ = email.ToProtobufString(),
            };
            return GetUserPublicKeyFingerprintAsync(request, cancellationToken);
        }

        /// <summary>
        /// Returns the state of a userspace. 
        /// All non-failed notifications related to the message are read when executed.
        /// </summary>
        public virtual Task<ProtoWrapper<UserspaceState>> GetUserspaceStateAsync(CancellationToken cancellationToken = default)
        {
            // Only the current userspace is used; no tresor or id is sent. The list reply is
            // reduced to one item with SingleAsync.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            return
            SendMessageAsync<UserspaceState, EmptyResult>(
                Topic.Types.Type.GetUserspaceState,
                Topic.Types.Type.UserspaceStateUpdate,
                Topic.Types.Type.GetUserspaceStateResult,
                UserspaceId.Value,
                default,
                default,
                default,
                null,
                null,
                cancellationToken).SingleAsync();
        }

        /// <summary>
        /// Reads the variables of a userspace.  These
        /// are variables that can be set by the client space and do not belong to a tresor.
        /// to execute this action, the process has to run as the owner of the userspace
        /// </summary>
        public virtual Task<GetUserVariableResult> GetUserVariableAsync(GetVariable message, CancellationToken cancellationToken = default)
        {
            // This is the same check as the tresor variable form, but no tresor id is sent. These
            // variables are not tied to a tresor.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            return SendMessageAsync<GetUserVariableResult>(
                Topic.Types.Type.GetUserVariable,
                Topic.Types.Type.GetUserVariableResult,
                UserspaceId.Value,
                default,
                default,
                default,
                null,
                message, cancellationToken);
        }

        /// <summary>
        /// Reads the variables of a userspace.  These
        /// are variables that can be set by the client space and do not belong to a tresor.
        /// to execute this action, the process has to run as the owner of the userspace
        /// </summary>
        public virtual Task<GetUserVariableResult> GetUserVariableAsync(string name= default, bool useLegacyVersion= default, CancellationToken cancellationToken = default)
        {
            // This builds the same GetVariable message as GetTresorVariableAsync, so the variable
            // fields stay in step between the two.
            var request = new GetVariable
            {
                Name = name.ToProtobufString(),
                UseLegacyVersion = useLegacyVersion,
            };
            return GetUserVariableAsync(request, cancellationToken);
        }

        /// <summary>
        /// Imports the Settings in a json file
        /// </summary>
        public virtual Task<ImportSyncSettingsResult> ImportSyncSettingsAsync(FSPath message, CancellationToken cancellationToken = default)
        {
            // The path in the message is not checked here; only the userspace is required.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            return SendMessageAsync<ImportSyncSettingsResult>(
                Topic.Types.Type.ImportSyncSettings,
                Topic.Types.Type.ImportSyncSettingsResult,
                UserspaceId.Value,
                default,
                default,
                default,
                null,
                message, cancellationToken);
        }

        /// <summary>
        /// Imports the Settings in a json file
        /// </summary>
        public virtual Task<ImportSyncSettingsResult> ImportSyncSettingsAsync(string path= default, CancellationToken cancellationToken = default)
        {
            // The path is wrapped with ToProtobufString because protobuf string setters reject
            // null.
            var request = new FSPath
            {
                Path = path.ToProtobufString(),
            };
            return ImportSyncSettingsAsync(request, cancellationToken);
        }

        /// <summary>
        /// Inactivates a live link. Deleted all states and sessions.
        /// </summary>
        public virtual Task InactivateLiveLinkAsync(Id id, TresorId tresorId = default, CancellationToken cancellationToken = default)
        {
            // The link id is required and the tresor id is optional. The two are sent in the
            // tresor and id slots, in that order.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            // A zero link id is rejected before sending.
            if (!id.HasValue || id.Value == 0) throw new ArgumentOutOfRangeException("id");
            // The reply type is EmptyResult and the method returns a plain Task, so callers get
            // completion or an exception, not data.
            return SendMessageAsync<EmptyResult>(
                Topic.Types.Type.InactivateLiveLink,
                Topic.Types.Type.InactivateLiveLinkResult,
                UserspaceId.Value,
                tresorId,
                id,
                default,
                null,
                null,
                cancellationToken);
        }

        /// <summary>
        /// Initializes a document from a local file and then creates a live link forwarded to the Web Application
        /// This function is deprecated use InitAndCreateDocumentSigningLiveLinkFromPreparedDocument instead. The work is the same
        /// </summary>
        public virtual Task<InitAndCreateDocumentSigningLiveLinkFromLocalResult> InitAndCreateDocumentSigningLiveLinkFromLocalAsync(TresorId tresorId, InitAndCreateDocumentSigningLiveLinkFromLocal message, CancellationToken cancellationToken = default)
        {
            // A tresor id is required for the target of the signing link.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");
            return SendMessageAsync<InitAndCreateDocumentSigningLiveLinkFromLocalResult>(
                Topic.Types.Type.InitAndCreateDocumentSigningLiveLinkFromLocal,
                Topic.Types.Type.InitAndCreateDocumentSigningLiveLinkFromLocalResult,
                UserspaceId.Value,
                tresorId,
                default,
                default,
                null,
                message, cancellationToken);
        }

        /// <summary>
        /// Initializes a document from a local file and then creates a live link forwarded to the Web Application
        /// This function is deprecated use InitAndCreateDocumentSigningLiveLinkFromPreparedDocument instead. The work is the same
        /// </summary>
        public virtual Task<InitAndCreateDocumentSigningLiveLinkFromLocalResult> InitAndCreateDocumentSigningLiveLinkFromLocalAsync(TresorId tresorId, string originalPath= default, string normalizedPath= default, string targetDirectory= default, bool doNotUploadOriginalFile= default, IEnumerable<DocumentSigningSigner> signers= default, bool isExpirationDateSet= default, long expirationDate= default, LiveLinkState.Types.EsignType esignType= LiveLinkState.Types.EsignType.Simple, CancellationToken cancellationToken = default)
        {
            // The expiration flag and date are copied independently; the client does not tie one
            // to the other. EsignType defaults to Simple.
            var request = new InitAndCreateDocumentSigningLiveLinkFromLocal
            {
                OriginalPath = originalPath.ToProtobufString(),
                NormalizedPath = normalizedPath.ToProtobufString(),
                TargetDirectory = targetDirectory.ToProtobufString(),
                DoNotUploadOriginalFile = doNotUploadOriginalFile,
                IsExpirationDateSet = isExpirationDateSet,
                ExpirationDate = expirationDate,
                EsignType = esignType,
            };
            // Repeated protobuf fields have no setter, so signers are added after construction.
            // SafeAddRange is used because signers defaults to null, and RepeatedField.AddRange
            // throws on a null sequence.
            request.Signer.SafeAddRange(signers);
            return InitAndCreateDocumentSigningLiveLinkFromLocalAsync(tresorId, request, cancellationToken);
        }

        /// <summary>
        /// Initializes a document from a locally prepared temporary file and then creates a live link forwarded to the Web Application
        /// </summary>
        public virtual Task<InitAndCreateDocumentSigningLiveLinkFromPreparedDocumentResult> InitAndCreateDocumentSigningLiveLinkFromPreparedDocumentAsync(TresorId tresorId, InitAndCreateDocumentSigningLiveLinkFromPreparedDocument message, CancellationToken cancellationToken = default)
        {
            // The same userspace and tresor guards apply as in the local-file form.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");
            return SendMessageAsync<InitAndCreateDocumentSigningLiveLinkFromPreparedDocumentResult>(
                Topic.Types.Type.InitAndCreateDocumentSigningLiveLinkFromPreparedDocument,
                Topic.Types.Type.InitAndCreateDocumentSigningLiveLinkFromPreparedDocumentResult,
                UserspaceId.Value,
                tresorId,
                default,
                default,
                null,
                message, cancellationToken);
        }

        /// <summary>
        /// Initializes a document from a locally prepared temporary file and then creates a live link forwarded to the Web Application
        /// </summary>
        public virtual Task<InitAndCreateDocumentSigningLiveLinkFromPreparedDocumentResult> InitAndCreateDocumentSigningLiveLinkFromPreparedDocumentAsync(TresorId tresorId, string originalFileName= default, string signatureDescriptor= default, InitAndCreateDocumentSigningLiveLinkFromLocal initFromLocalQuery= default, CancellationToken cancellationToken = default)
        {
            // initFromLocalQuery is assigned as given. The nested message may be default, and then
            // the field is left unset.
            var request = new InitAndCreateDocumentSigningLiveLinkFromPreparedDocument
            {
                OriginalFileName = originalFileName.ToProtobufString(),
                SignatureDescriptor = signatureDescriptor.ToProtobufString(),
                InitFromLocalQuery = initFromLocalQuery,
            };
            return InitAndCreateDocumentSigningLiveLinkFromPreparedDocumentAsync(tresorId, request, cancellationToken);
        }

        /// <summary>
        /// Initializes a file or a folder from the cloud and creates a live link out of that
        /// </summary>
        public virtual Task<InitLiveLinkFromCloudResult> InitLiveLinkFromCloudAsync(TresorId tresorId, InitLiveLinkFromCloud message, CancellationToken cancellationToken = default)
        {
            // A tresor id is required because the cloud path is resolved inside that tresor.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");
            return SendMessageAsync<InitLiveLinkFromCloudResult>(
                Topic.Types.Type.InitLiveLinkFromCloud,
                Topic.Types.Type.InitLiveLinkFromCloudResult,
                UserspaceId.Value,
                tresorId,
                default,
                default,
                null,
                message, cancellationToken);
        }

        /// <summary>
        /// Initializes a file or a folder from the cloud and creates a live link out of that
        /// </summary>
        public virtual Task<InitLiveLinkFromCloudResult> InitLiveLinkFromCloudAsync(TresorId tresorId, string path= default, LiveLinkState.Types.LinkUsage usage= LiveLinkState.Types.LinkUsage.NormalLink, CancellationToken cancellationToken = default)
        {
            // Usage defaults to NormalLink when the caller does not choose one.
            var request = new InitLiveLinkFromCloud
            {
                Path = path.ToProtobufString(),
                Usage = usage,
            };
            return InitLiveLinkFromCloudAsync(tresorId, request, cancellationToken);
        }

        /// <summary>
        /// Initializes files or folders from the local state
        /// </summary>
        public virtual Task<InitLiveLinkFromLocalResult> InitLiveLinkFromLocalAsync(InitLiveLinkFromLocal message, CancellationToken cancellationToken = default)
        {
            // No tresor id is sent; the paths in the message select what is shared.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            return SendMessageAsync<InitLiveLinkFromLocalResult>(
                Topic.Types.Type.InitLiveLinkFromLocal,
                Topic.Types.Type.InitLiveLinkFromLocalResult,
                UserspaceId.Value,
                default,
                default,
                default,
                null,
                message, cancellationToken);
        }

        /// <summary>
        /// Initializes files or folders from the local state
        /// </summary>
        public virtual Task<InitLiveLinkFromLocalResult> InitLiveLinkFromLocalAsync(IEnumerable<string> paths= default, bool initEvenIfAllSyncedInSameTresor= default, string titlePrefix= default, LiveLinkState.Types.LinkUsage usage= LiveLinkState.Types.LinkUsage.NormalLink, CancellationToken cancellationToken = default)
        {
            // Scalar fields are set in the initializer. The repeated Path field is filled
            // afterwards because it has no setter.
            var request = new InitLiveLinkFromLocal
            {
                InitEvenIfAllSyncedInSameTresor = initEvenIfAllSyncedInSameTresor,
                TitlePrefix = titlePrefix.ToProtobufString(),
                Usage = usage,
            };
            // paths defaults to null, which SafeAddRange accepts where RepeatedField.AddRange
            // would throw.
            request.Path.SafeAddRange(paths);
            return InitLiveLinkFromLocalAsync(request, cancellationToken);
        }

        /// <summary>
        /// Invite members to a domain
        /// </summary>
        public virtual Task<InviteDomainMembersResult> InviteDomainMembersAsync(InviteDomainMembers message, CancellationToken cancellationToken = default)
        {
            // Only the userspace is checked; the email list may be empty when it reaches this
            // send.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            return SendMessageAsync<InviteDomainMembersResult>(
                Topic.Types.Type.InviteDomainMembers,
                Topic.Types.Type.InviteDomainMembersResult,
                UserspaceId.Value,
                default,
                default,
                default,
                null,
                message, cancellationToken);
        }

        /// <summary>
        /// Invite members to a domain
        /// </summary>
        public virtual Task<InviteDomainMembersResult> InviteDomainMembersAsync(IEnumerable<string> emails= default, bool doNotSendEmail= default, CancellationToken cancellationToken = default)
        {
            // doNotSendEmail defaults to false, so invitations go out unless the caller opts out.
            var request = new InviteDomainMembers
            {
                DoNotSendEmail = doNotSendEmail,
            };
            // emails defaults to null, so SafeAddRange is used instead of AddRange on the
            // read-only repeated field.
            request.Email.SafeAddRange(emails);
            return InviteDomainMembersAsync(request, cancellationToken);
        }

        /* GENERATED CODE END */
    }
}

namespace Zenlavo.AsyncCore.ManagedWrapper {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Zenlavo.AsyncCore.ManagedWrapper.Native;

    /// <summary>
    /// This class can be used to access all avaliable operations exposed by Zenlavo's AsyncCore API.
    /// </summary>
    public abstract partial class CoreBase {
        /// <summary>
        /// Enable/disable pin status for specified tresor. This action can also starts/stops synchronisation of the tresor if offline mode is turned off.
        /// </summary>
        /// <param name="tresorId">Tresor identifier</param>
        /// <param name="pin">Pin status</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        /// <returns>Instance of SetTresorPinStatusResult class</returns>
        public virtual async Task<Garrimex.Asyncapi.Messages.SetTresorPinStatusResult> SetTresorPinStatusAsync(TresorId tresorId, bool pin = false, CancellationToken cancellationToken = default(CancellationToken)) {
            // The convenience overloads only build the message and forward to the message
            // overload, so the userspace and tresor checks run there, and an invalid id throws
            // only once the returned task is awaited.
            var message = new Garrimex.Asyncapi.Messages.SetTresorPinStatus {
                Pin = pin,
            };
            // Forwards to a message-taking overload of SetTresorPinStatusAsync; the userspace and
            // tresor id checks, if any, happen in that overload.
            return await this.SetTresorPinStatusAsync(tresorId, message, cancellationToken);
        }

        /// <summary>
        /// Hide or unhide tresor in the recents view of the client apps.
        /// </summary>
        /// <param name="tresorId">Tresor identifier</param>
        /// <param name="message">Wrapper of recent list visibility</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        /// <returns>Instance of SetTresorRecentsExclusionResult class</returns>
        public virtual async Task<Garrimex.Asyncapi.Messages.SetTresorRecentsExclusionResult> SetTresorRecentsExclusionAsync(TresorId tresorId, Garrimex.Asyncapi.Messages.SetTresorRecentsExclusion message, CancellationToken cancellationToken = default(CancellationToken)) {
            // A missing userspace and a userspace of zero are rejected alike, so zero is never
            // sent as a real userspace id. This check runs before the tresor id check, so with
            // both invalid the caller sees InvalidOperationException, not
            // ArgumentOutOfRangeException.
            if (!UserspaceId.GetValueOrDefault().HasValue || UserspaceId.GetValueOrDefault().Value == 0) {
                // This is InvalidOperationException, not an argument exception, because the
                // userspace comes from the instance's state and not from a parameter of this call.
                throw new InvalidOperationException("userspaceId");
            }

            // A tresor id without a value and a tresor id of zero are both refused before anything
            // is sent.
            if (!tresorId.HasValue || tresorId.Value == 0) {
                // The parameter name given here is "tresor_id", the wire field name, not the C#
                // parameter name tresorId.
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            // The request topic and the expected result topic are passed as a pair, so changing
            // one without the other would pair the request with the wrong result type. Unused id
            // slots are sent as their default values and the query id as null.
            return await SendMessageAsync<Garrimex.Asyncapi.Messages.SetTresorRecentsExclusionResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SetTresorRecentsExclusion, Garrimex.Asyncapi.Messages.Topic.Types.Type.SetTresorRecentsExclusionResult, UserspaceId.GetValueOrDefault(), tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// Hide or unhide tresor in the recents view of the client apps.
        /// </summary>
        /// <param name="tresorId">Tresor identifier</param>
        /// <param name="exclude">Recent list visibility</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        /// <returns>Instance of SetTresorRecentsExclusionResult class</returns>
        public virtual async Task<Garrimex.Asyncapi.Messages.SetTresorRecentsExclusionResult> SetTresorRecentsExclusionAsync(TresorId tresorId, bool exclude = false, CancellationToken cancellationToken = default(CancellationToken)) {
            // The message holds only the Exclude flag; the default of false un-hides the tresor in
            // the recents view.
            var message = new Garrimex.Asyncapi.Messages.SetTresorRecentsExclusion {
                Exclude = exclude,
            };
            // Validation of the userspace and tresor id is left to the message overload.
            return await this.SetTresorRecentsExclusionAsync(tresorId, message, cancellationToken);
        }

        /// <summary>
        /// Set tresor variable for specified tresor.
        /// </summary>
        /// <param name="tresorId">Tresor identifier</param>
        /// <param name="message">Wrapper of variable properties</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        /// <returns>Instance of SetTresorVariableResult class</returns>
        public virtual async Task<Garrimex.Asyncapi.Messages.SetTresorVariableResult> SetTresorVariableAsync(TresorId tresorId, Garrimex.Asyncapi.Messages.SetVariable message, CancellationToken cancellationToken = default(CancellationToken)) {
            // Same userspace precondition as every other call here; with no value or zero this
            // throws before any request is built.
            if (!UserspaceId.GetValueOrDefault().HasValue || UserspaceId.GetValueOrDefault().Value == 0) {
                throw new InvalidOperationException("userspaceId");
            }

            // A tresor variable needs a nonzero tresor id; zero or no value throws
            // ArgumentOutOfRangeException.
            if (!tresorId.HasValue || tresorId.Value == 0) {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            // The SetVariable message type is shared with SetUserVariableAsync; only the topic
            // pair and the tresor id passed here make it a tresor variable.
            return await SendMessageAsync<Garrimex.Asyncapi.Messages.SetTresorVariableResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SetTresorVariable, Garrimex.Asyncapi.Messages.Topic.Types.Type.SetTresorVariableResult, UserspaceId.GetValueOrDefault(), tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// Set tresor variable for specified tresor.
        /// </summary>
        /// <param name="tresorId">Tresor identifier</param>
        /// <param name="name">Variable name</param>
        /// <param name="value">Variable value</param>
        /// <param name="useLegacyVersion">Encrypts variable using a legacy code</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        /// <returns>Instance of SetTresorVariableResult class</returns>
        public virtual async Task<Garrimex.Asyncapi.Messages.SetTresorVariableResult> SetTresorVariableAsync(TresorId tresorId, string name = null, Google.Protobuf.ByteString value = null, bool useLegacyVersion = false, CancellationToken cancellationToken = default(CancellationToken)) {
            // A null name goes through Helpers.ToProtobufString, and a null value is sent as
            // empty, so neither default reaches the message setter as null.
            var message = new Garrimex.Asyncapi.Messages.SetVariable {
                Name = Helpers.ToProtobufString(name),
                Value = value ?? Google.Protobuf.ByteString.Empty,
                UseLegacyVersion = useLegacyVersion,
            };
            // Defaults of null name and value are forwarded as they are; this overload adds no
            // check of its own.
            return await this.SetTresorVariableAsync(tresorId, message, cancellationToken);
        }

        /// <summary>
        /// Enables or disables the two-factor authentication.
        /// </summary>
        /// <param name="message">Wrapper of two factor properties</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        /// <returns>Instance of SetTwoFactorResult class</returns>
        public virtual async Task<Garrimex.Asyncapi.Messages.SetTwoFactorResult> SetTwoFactorAsync(Garrimex.Asyncapi.Messages.SetTwoFactor message, CancellationToken cancellationToken = default(CancellationToken)) {
            // Two-factor settings are per userspace, so only the userspace is checked and no
            // tresor id is needed.
            if (!UserspaceId.GetValueOrDefault().HasValue || UserspaceId.GetValueOrDefault().Value == 0) {
                throw new InvalidOperationException("userspaceId");
            }

            // The tresor and both id slots are sent as defaults because this request applies to
            // the whole userspace.
            return await SendMessageAsync<Garrimex.Asyncapi.Messages.SetTwoFactorResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SetTwoFactor, Garrimex.Asyncapi.Messages.Topic.Types.Type.SetTwoFactorResult, UserspaceId.GetValueOrDefault(), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// Enables or disables the two-factor authentication.
        /// </summary>
        /// <param name="enabled">Turns on two-factor authentication</param>
        /// <param name="smsEnabled">Enables SMS type authentication</param>
        /// <param name="voiceEnabled">Enables voice type authentication</param>
        /// <param name="emailEnabled">Enables email type authentication</param>
        /// <param name="totpEnabled">Enables time-based one-time password type authentication</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        /// <returns>Instance of SetTwoFactorResult class</returns>
        public virtual async Task<Garrimex.Asyncapi.Messages.SetTwoFactorResult> SetTwoFactorAsync(bool enabled = false, bool smsEnabled = false, bool voiceEnabled = false, bool emailEnabled = false, bool totpEnabled = false, CancellationToken cancellationToken = default(CancellationToken)) {
            // Every flag defaults to false, so calling this with no arguments sends a message with
            // all options off.
            var message = new Garrimex.Asyncapi.Messages.SetTwoFactor {
                Enabled = enabled,
                SmsEnabled = smsEnabled,
                VoiceEnabled = voiceEnabled,
                EmailEnabled = emailEnabled,
                TotpEnabled = totpEnabled,
            };
            // Goes through the message overload, which holds the userspace check.
            return await this.SetTwoFactorAsync(message, cancellationToken);
        }

        /// <summary>
        /// Verify the phone number by just entering the phone number.
        /// </summary>
        /// <param name="message">Wrapper of phone number</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        /// <returns>Instance of SetupAndVerifyPhoneNumberResult class</returns>
        public virtual async Task<Garrimex.Asyncapi.Messages.SetupAndVerifyPhoneNumberResult> SetupAndVerifyPhoneNumberAsync(Garrimex.Asyncapi.Messages.SetupAndVerifyPhoneNumber message, CancellationToken cancellationToken = default(CancellationToken)) {
            // Only the userspace is required; the phone number in the message is not checked here.
            if (!UserspaceId.GetValueOrDefault().HasValue || UserspaceId.GetValueOrDefault().Value == 0) {
                throw new InvalidOperationException("userspaceId");
            }

            // No tresor or other id is sent for this userspace-level request.
            return await SendMessageAsync<Garrimex.Asyncapi.Messages.SetupAndVerifyPhoneNumberResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SetupAndVerifyPhoneNumber, Garrimex.Asyncapi.Messages.Topic.Types.Type.SetupAndVerifyPhoneNumberResult, UserspaceId.GetValueOrDefault(), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// Verify the phone number by just entering the phone number.
        /// </summary>
        /// <param name="phoneNumber">Phone number</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        /// <returns>Instance of SetupAndVerifyPhoneNumberResult class</returns>
        public virtual async Task<Garrimex.Asyncapi.Messages.SetupAndVerifyPhoneNumberResult> SetupAndVerifyPhoneNumberAsync(string phoneNumber = null, CancellationToken cancellationToken = default(CancellationToken)) {
            // A null phone number is converted by Helpers.ToProtobufString before it is set on the
            // message.
            var message = new Garrimex.Asyncapi.Messages.SetupAndVerifyPhoneNumber {
                PhoneNumber = Helpers.ToProtobufString(phoneNumber),
            };
            // The userspace check happens in the overload this forwards to.
            return await this.SetupAndVerifyPhoneNumberAsync(message, cancellationToken);
        }

        /// <summary>
        /// Returns a TOTP secret, a QR code picture and a backup code for the current user.
        /// </summary>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        /// <returns>Instance of SetupTOTPResult class</returns>
        public virtual async Task<Garrimex.Asyncapi.Messages.SetupTOTPResult> SetupTOTPAsync(CancellationToken cancellationToken = default(CancellationToken)) {
            // TOTP setup takes no arguments beyond the userspace, which must have a nonzero value.
            if (!UserspaceId.GetValueOrDefault().HasValue || UserspaceId.GetValueOrDefault().Value == 0) {
                throw new InvalidOperationException("userspaceId");
            }

            // Null is passed as the message because this request carries no body. The result topic
            // is spelled SetupTotpresult, as the topic enum names it.
            return await SendMessageAsync<Garrimex.Asyncapi.Messages.SetupTOTPResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SetupTotp, Garrimex.Asyncapi.Messages.Topic.Types.Type.SetupTotpresult, UserspaceId.GetValueOrDefault(), default(TresorId), default(Id), default(Id2), default(QueryId?), null, cancellationToken);
        }

        /// <summary>
        /// Set user variable for the current user.
        /// </summary>
        /// <param name="message">Wrapper of variable properties</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        /// <returns>Instance of SetUserVariableResult class</returns>
        public virtual async Task<Garrimex.Asyncapi.Messages.SetUserVariableResult> SetUserVariableAsync(Garrimex.Asyncapi.Messages.SetVariable message, CancellationToken cancellationToken = default(CancellationToken)) {
            // User variables are stored per userspace, so no tresor id is taken or checked.
            if (!UserspaceId.GetValueOrDefault().HasValue || UserspaceId.GetValueOrDefault().Value == 0) {
                throw new InvalidOperationException("userspaceId");
            }

            // Same SetVariable message as the tresor variant, told apart only by the
            // SetUserVariable topic pair and the default tresor id.
            return await SendMessageAsync<Garrimex.Asyncapi.Messages.SetUserVariableResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SetUserVariable, Garrimex.Asyncapi.Messages.Topic.Types.Type.SetUserVariableResult, UserspaceId.GetValueOrDefault(), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// Set user variable for the current user.
        /// </summary>
        /// <param name="name">Variable name</param>
        /// <param name="value">Variable value</param>
        /// <param name="useLegacyVersion">Encrypts variable using a legacy code</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        /// <returns>Instance of SetUserVariableResult class</returns>
        public virtual async Task<Garrimex.Asyncapi.Messages.SetUserVariableResult> SetUserVariableAsync(string name = null, Google.Protobuf.ByteString value = null, bool useLegacyVersion = false, CancellationToken cancellationToken = default(CancellationToken)) {
            // Builds the same SetVariable shape as the tresor overload; null name and value are
            // the defaults.
            var message = new Garrimex.Asyncapi.Messages.SetVariable {
                Name = Helpers.ToProtobufString(name),
                Value = value ?? Google.Protobuf.ByteString.Empty,
                UseLegacyVersion = useLegacyVersion,
            };
            // Validation is left to the message overload.
            return await this.SetUserVariableAsync(message, cancellationToken);
        }

        /// <summary>
        /// Starts an elevated session.
        /// </summary>
        /// <param name="message">Wrapper of elevated session properties</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        /// <returns>Instance of StartElevatedSessionResult class</returns>
        public virtual async Task<Garrimex.Asyncapi.Messages.StartElevatedSessionResult> StartElevatedSessionAsync(Garrimex.Asyncapi.Messages.StartElevatedSession message, CancellationToken cancellationToken = default(CancellationToken)) {
            // Only the userspace is required; the credentials in the message are not checked on
            // this side.
            if (!UserspaceId.GetValueOrDefault().HasValue || UserspaceId.GetValueOrDefault().Value == 0) {
                throw new InvalidOperationException("userspaceId");
            }

            // The request goes out with default tresor and id slots, since an elevated session
            // belongs to the userspace.
            return await SendMessageAsync<Garrimex.Asyncapi.Messages.StartElevatedSessionResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.StartElevatedSession, Garrimex.Asyncapi.Messages.Topic.Types.Type.StartElevatedSessionResult, UserspaceId.GetValueOrDefault(), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// Starts an elevated session.
        /// </summary>
        /// <param name="email">User email address</param>
        /// <param name="password">User password</param>
        /// <param name="personalRecoveryCode">Multipurpose password</param>
        /// <param name="twoFactorType">Specifier for the response type</param>
        /// <param name="twoFactorResponse">The user two-factor authentication</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        /// <returns>Instance of StartElevatedSessionResult class</returns>
        public virtual async Task<Garrimex.Asyncapi.Messages.StartElevatedSessionResult> StartElevatedSessionAsync(string email = null, string password = null, string personalRecoveryCode = null, Garrimex.Asyncapi.Messages.TwoFactorOption.Types.Type twoFactorType = Garrimex.Asyncapi.Messages.TwoFactorOption.Types.Type.Invalid, string twoFactorResponse = null, CancellationToken cancellationToken = default(CancellationToken)) {
            // Each string goes through Helpers.ToProtobufString, so null arguments are passed on
            // in that converted form. The two-factor type defaults to Invalid when the caller
            // gives none.
            var message = new Garrimex.Asyncapi.Messages.StartElevatedSession {
                Email = Helpers.ToProtobufString(email),
                Password = Helpers.ToProtobufString(password),
                PersonalRecoveryCode = Helpers.ToProtobufString(personalRecoveryCode),
                TwoFactorType = twoFactorType,
                TwoFactorResponse = Helpers.ToProtobufString(twoFactorResponse),
            };
            // The message overload performs the userspace check.
            return await this.StartElevatedSessionAsync(message, cancellationToken);
        }

        /// <summary>
        /// Initiates the syncing of the designated Tresor to the directory specified under the 'sync_path' parameter.
        /// </summary>
        /// <param name="tresorId">Tresor identifier</param>
        /// <param name="message">The path to the local directory to which the Tresor is desired to be synchronized</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        /// <returns>Instance of StartSyncingResult class</returns>
        public virtual async Task<Garrimex.Asyncapi.Messages.StartSyncingResult> StartSyncingAsync(TresorId tresorId, Garrimex.Asyncapi.Messages.FSPath message, CancellationToken cancellationToken = default(CancellationToken)) {
            // Syncing needs both a userspace and a nonzero tresor id; the path in the message is
            // not checked here.
            if (!UserspaceId.GetValueOrDefault().HasValue || UserspaceId.GetValueOrDefault().Value == 0) {
                throw new InvalidOperationException("userspaceId");
            }

            // The tresor id must be nonzero because the sync is started for that one tresor.
            if (!tresorId.HasValue || tresorId.Value == 0) {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            // The FSPath message carries the local directory; it is sent as given.
            return await SendMessageAsync<Garrimex.Asyncapi.Messages.StartSyncingResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.StartSyncing, Garrimex.Asyncapi.Messages.Topic.Types.Type.StartSyncingResult, UserspaceId.GetValueOrDefault(), tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// Initiates the syncing of the designated Tresor to the directory specified under the 'sync_path' parameter.
        /// </summary>
        /// <param name="tresorId">Tresor identifier</param>
        /// <param name="path">The path to the local directory to which the Tresor is desired to be synchronized</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        /// <returns>Instance of StartSyncingResult class</returns>
        public virtual async Task<Garrimex.Asyncapi.Messages.StartSyncingResult> StartSyncingAsync(TresorId tresorId, string path = null, CancellationToken cancellationToken = default(CancellationToken)) {
            // A null path is converted by Helpers.ToProtobufString and sent without further
            // checks.
            var message = new Garrimex.Asyncapi.Messages.FSPath {
                Path = Helpers.ToProtobufString(path),
            };
            // Forwards to the overload that holds the id checks.
            return await this.StartSyncingAsync(tresorId, message, cancellationToken);
        }

        /// <summary>
        /// Stops the elevated session.
        /// </summary>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        public virtual async Task StopElevatedSessionAsync(CancellationToken cancellationToken = default(CancellationToken)) {
            // Ending an elevated session still needs the userspace id, though nothing else is
            // checked.
            if (!UserspaceId.GetValueOrDefault().HasValue || UserspaceId.GetValueOrDefault().Value == 0) {
                throw new InvalidOperationException("userspaceId");
            }

            // Nothing is returned to the caller. EmptyResult is the type the reply is read as, and
            // null is sent as the message because no body is needed.
            await SendMessageAsync<Garrimex.Asyncapi.Messages.EmptyResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.StopElevatedSession, Garrimex.Asyncapi.Messages.Topic.Types.Type.StopElevatedSessionResult, UserspaceId.GetValueOrDefault(), default(TresorId), default(Id), default(Id2), default(QueryId?), null, cancellationToken);
        }

        /// <summary>
        /// Stops the syncing initiated by the StartSyncing API function.
        /// </summary>
        /// <param name="tresorId">Tresor identifier</param>
        /// <param name="message">Message contains a Boolean flag determining whether the local synchronization directory intended for specified tresor is supposed to be deleted or not</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        /// <returns>Instance of StopSyncingResult class</returns>
        public virtual async Task<Garrimex.Asyncapi.Messages.StopSyncingResult> StopSyncingAsync(TresorId tresorId, Garrimex.Asyncapi.Messages.StopSyncing message, CancellationToken cancellationToken = default(CancellationToken)) {
            // Same two preconditions as StartSyncingAsync, userspace first and then tresor id.
            if (!UserspaceId.GetValueOrDefault().HasValue || UserspaceId.GetValueOrDefault().Value == 0) {
                throw new InvalidOperationException("userspaceId");
            }

            // Zero or no value is refused for the tresor being stopped.
            if (!tresorId.HasValue || tresorId.Value == 0) {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            // The StopSyncing message carries whether the local sync directory is deleted.
            return await SendMessageAsync<Garrimex.Asyncapi.Messages.StopSyncingResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.StopSyncing, Garrimex.Asyncapi.Messages.Topic.Types.Type.StopSyncingResult, UserspaceId.GetValueOrDefault(), tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// Stops the syncing initiated by the StartSyncing API function.
        /// </summary>
        /// <param name="tresorId">Tresor identifier</param>
        /// <param name="deleteSyncPath">The synchronized tresor files will not be deleted from the local device</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        /// <returns>Instance of StopSyncingResult class</returns>
        public virtual async Task<Garrimex.Asyncapi.Messages.StopSyncingResult> StopSyncingAsync(TresorId tresorId, bool deleteSyncPath = false, CancellationToken cancellationToken = default(CancellationToken)) {
            // DeleteSyncPath defaults to false, so by default the local directory is kept.
            var message = new Garrimex.Asyncapi.Messages.StopSyncing {
                DeleteSyncPath = deleteSyncPath,
            };
            // Forwards to the overload that holds the id checks.
            return await this.StopSyncingAsync(tresorId, message, cancellationToken);
        }

        /// <summary>
        /// Initiates a sync operation of the designated tresor, unlike StartSyncing() which is strictly initiating synchronization, this API function initiates it once.
        /// </summary>
        /// <param name="tresorId">Tresor identifier</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        public virtual async Task SyncNowAsync(TresorId tresorId, CancellationToken cancellationToken = default(CancellationToken)) {
            // A one-off sync still needs a valid userspace and tresor, just as continuous syncing
            // does.
            if (!UserspaceId.GetValueOrDefault().HasValue || UserspaceId.GetValueOrDefault().Value == 0) {
                throw new InvalidOperationException("userspaceId");
            }

            // A tresor id of zero or with no value throws before anything is sent.
            if (!tresorId.HasValue || tresorId.Value == 0) {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            // No message body is sent. The reply is read as EmptyResult, so the caller only learns
            // whether the task completed or failed.
            await SendMessageAsync<Garrimex.Asyncapi.Messages.EmptyResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SyncNow, Garrimex.Asyncapi.Messages.Topic.Types.Type.SyncNowResult, UserspaceId.GetValueOrDefault(), tresorId, default(Id), default(Id2), default(QueryId?), null, cancellationToken);
        }

        /// <summary>
        /// Removes watch for specified directory in the tresor.
        /// </summary>
        /// <param name="tresorId">Tresor identifier</param>
        /// <param name="message">message</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        /// <returns>Instance of UnwatchDirectoryResult class</returns>
        public virtual async Task<Garrimex.Asyncapi.Messages.UnwatchDirectoryResult> UnwatchDirectoryAsync(TresorId tresorId, Garrimex.Asyncapi.Messages.WatchDirectory message, CancellationToken cancellationToken = default(CancellationToken)) {
            // Unwatching needs the userspace and the tresor that holds the directory.
            if (!UserspaceId.GetValueOrDefault().HasValue || UserspaceId.GetValueOrDefault().Value == 0) {
                throw new InvalidOperationException("userspaceId");
            }

            // The directory is relative to this tresor, so a nonzero tresor id is required.
            if (!tresorId.HasValue || tresorId.Value == 0) {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            // The message type is WatchDirectory; the UnwatchDirectory topic pair is what turns it
            // into a removal.
            return await SendMessageAsync<Garrimex.Asyncapi.Messages.UnwatchDirectoryResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.UnwatchDirectory, Garrimex.Asyncapi.Messages.Topic.Types.Type.UnwatchDirectoryResult, UserspaceId.GetValueOrDefault(), tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// Removes watch for specified directory in the tresor.
        /// </summary>
        /// <param name="tresorId">Tresor identifier</param>
        /// <param name="relPath">Relative path</param>
        /// <param name="includeTrash">Includes the trash of specified directory</param>
        /// <param name="priority">Determines the priority of a task (0-29, where 0 has the biggest priority and 29 the lowest)</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        /// <returns>Instance of UnwatchDirectoryResult class</returns>
        public virtual async Task<Garrimex.Asyncapi.Messages.UnwatchDirectoryResult> UnwatchDirectoryAsync(TresorId tresorId, string relPath = null, bool includeTrash = false, uint priority = 0, CancellationToken cancellationToken = default(CancellationToken)) {
            // Priority is a uint and is not range-checked here. The documented range is 0 to 29,
            // with 0 as the highest priority, and the default of 0 is the highest.
            var message = new Garrimex.Asyncapi.Messages.WatchDirectory {
                RelPath = Helpers.ToProtobufString(relPath),
                IncludeTrash = includeTrash,
                Priority = priority,
            };
            // Forwards to the overload that holds the id checks.
            return await this.UnwatchDirectoryAsync(tresorId, message, cancellationToken);
        }

        /// <summary>
        /// Removes watch on domain devices.
        /// </summary>
        /// <param name="id">Domain identifier</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        public virtual async Task UnwatchDomainDevicesAsync(Id id, CancellationToken cancellationToken = default(CancellationToken)) {
            // Domain devices are addressed by the domain id in the id slot, not by a tresor.
            if (!UserspaceId.GetValueOrDefault().HasValue || UserspaceId.GetValueOrDefault().Value == 0) {
                throw new InvalidOperationException("userspaceId");
            }

            // The domain id must be nonzero; the exception names it "id".
            if (!id.HasValue || id.Value == 0) {
                throw new ArgumentOutOfRangeException("id");
            }

            // The domain id goes in the Id slot and the tresor slot is left at its default.
            await SendMessageAsync<Garrimex.Asyncapi.Messages.EmptyResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.UnwatchDomainDevices, Garrimex.Asyncapi.Messages.Topic.Types.Type.UnwatchDomainDevicesResult, UserspaceId.GetValueOrDefault(), default(TresorId), id, default(Id2), default(QueryId?), null, cancellationToken);
        }

        /// <summary>
        /// Removes watch for the file revisions.
        /// </summary>
        /// <param name="tresorId">Tresor identifier</param>
        /// <param name="message">Message of relative path and its file state</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        /// <returns>Instance of UnwatchFileVersionsResult class</returns>
        public virtual async Task<Garrimex.Asyncapi.Messages.UnwatchFileVersionsResult> UnwatchFileVersionsAsync(TresorId tresorId, Garrimex.Asyncapi.Messages.RelPathWithTrash message, CancellationToken cancellationToken = default(CancellationToken)) {
            // File version watches are per tresor, so the tresor id is checked as well as the
            // userspace.
            if (!UserspaceId.GetValueOrDefault().HasValue || UserspaceId.GetValueOrDefault().Value == 0) {
                throw new InvalidOperationException("userspaceId");
            }

            // Zero or no value for the tresor id is refused.
            if (!tresorId.HasValue || tresorId.Value == 0) {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            // The RelPathWithTrash message carries both the path and the trash flag.
            return await SendMessageAsync<Garrimex.Asyncapi.Messages.UnwatchFileVersionsResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.UnwatchFileVersions, Garrimex.Asyncapi.Messages.Topic.Types.Type.UnwatchFileVersionsResult, UserspaceId.GetValueOrDefault(), tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// Removes watch for the file revisions.
        /// </summary>
        /// <param name="tresorId">Tresor identifier</param>
        /// <param name="relPath">Relative path</param>
        /// <param name="isTrash">Returns whether the file resides in the trash or not</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        /// <returns>Instance of UnwatchFileVersionsResult class</returns>
        public virtual async Task<Garrimex.Asyncapi.Messages.UnwatchFileVersionsResult> UnwatchFileVersionsAsync(TresorId tresorId, string relPath = null, bool isTrash = false, CancellationToken cancellationToken = default(CancellationToken)) {
            // IsTrash defaults to false, so unless told otherwise the path is taken as outside the
            // trash.
            var message = new Garrimex.Asyncapi.Messages.RelPathWithTrash {
                RelPath = Helpers.ToProtobufString(relPath),
                IsTrash = isTrash,
            };
            // Forwards to the overload that holds the id checks.
            return await this.UnwatchFileVersionsAsync(tresorId, message, cancellationToken);
        }

        /// <summary>
        /// Removes watch for the live link access log.
        /// </summary>
        /// <param name="id">Domain identifier</param>
        /// <param name="tresorId">Tresor identifier</param>
        /// <param name="cancellationToken">Optional CancellationToken to cancel the asynchronous operation</param>
        public virtual async Task UnwatchLiveLinkAccessLogAsync(Id id, TresorId tresorId = default(TresorId), CancellationToken cancellationToken = default(CancellationToken)) {
            // The userspace check comes first here too, ahead of the id check.
            if (!UserspaceId.GetValueOrDefault().HasValue || UserspaceId.GetValueOrDefault().Value == 0) {
                throw new InvalidOperationException("userspaceId");
            }

            // Only the domain id is required. The tresor id is optional and is not checked, so its
            // default value can be sent.
            if (!id.HasValue || id.Value == 0) {
                throw new ArgumentOutOfRangeException("id");
            }

            // The tresor id is passed on as given, even at its default, together with the domain
            // id in the Id slot.
            await SendMessageAsync<Garrimex.Asyncapi.Messages.EmptyResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.UnwatchLiveLinkAccessLog, Garrimex.Asyncapi.Messages.Topic.Types.Type.UnwatchLiveLinkAccessLogResult, UserspaceId.GetValueOrDefault(), tresorId, id, default(Id2), default(QueryId?), null, cancellationToken);
        }
    }
}

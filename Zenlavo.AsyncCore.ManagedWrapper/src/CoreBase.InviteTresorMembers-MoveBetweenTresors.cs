using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using Zenlavo.AsyncApi.Messages;
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public abstract partial class CoreBase
    {
        /// <summary>
        /// Invites new members to a tresor.
        /// </summary>
        /// <param name="tresorId">Tresor ID.</param>
        /// <param name="message"><see cref="InviteTresorMembers"/> message instance.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.InviteTresorMembersResult</c>, <c>zenlavo.api.TresorChanged</c>, <c>zenlavo.api.TresorMemberAdded</c>.</returns>
        public virtual Task<InviteTresorMembersResult> InviteTresorMembersAsync(TresorId tresorId, InviteTresorMembers message, CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = this.UserspaceId;
            // The userspace must be known before any command goes out. Three cases are rejected:
            // the nullable property is null, the inner id has no value, or the id is zero. This
            // reflects the state of the object rather than a bad argument, which is why it throws
            // InvalidOperationException instead of an argument exception.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
                throw new InvalidOperationException("userspaceId");
            
            // A tresor id with no value and a tresor id of zero are both refused. The exception's
            // parameter name is written in the snake_case form "tresor_id", not as the C#
            // parameter name.
            if (!tresorId.HasValue || tresorId.Value == 0UL)
                throw new ArgumentOutOfRangeException("tresor_id");

            // The routing header carries the userspace and tresor while the default Id, Id2 and
            // QueryId leave those slots empty; the members to invite travel only inside the
            // message body. The method is not async, so both guard exceptions above are thrown
            // directly to the caller instead of surfacing through the returned task.
            return SendMessageAsync<InviteTresorMembersResult>(Topic.Types.Type.InviteTresorMembers, Topic.Types.Type.InviteTresorMembersResult, (UserspaceId)userspaceId, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken, "InviteTresorMembersAsync");
        }
        /// <summary>
        /// Invites new members to a tresor.
        /// </summary>
        /// <param name="tresorId">Tresor ID.</param>
        /// <param name="members">Members to invite to the tresor. Either <see cref="InviteTresorMembers.Types.Member.Email"/> or <see cref="InviteTresorMembers.Types.Member.UserspaceId"/> must be set in each <see cref="InviteTresorMembers.Types.Member"/> element.</param>
        /// <param name="inviteMessage">A message to be included in the invitations.</param>
        /// <param name="relPath">The relative path of the subtresor or member shared folder to be shared with the invitees.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.InviteTresorMembersResult</c>, <c>zenlavo.api.TresorChanged</c>, <c>zenlavo.api.TresorMemberAdded</c>.</returns>
        public virtual Task<InviteTresorMembersResult> InviteTresorMembersAsync(
            TresorId tresorId,
            IEnumerable<InviteTresorMembers.Types.Member> members = default(IEnumerable<InviteTresorMembers.Types.Member>),
            string inviteMessage = default(string),
            string relPath = default(string),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // The tresor id is only checked in the message-based overload this one delegates to.
            // An invalid id therefore fails after this message has been built, and any override of
            // that virtual overload also takes effect for this convenience path.
            InviteTresorMembers _message = new InviteTresorMembers
                {
                    InviteMessage = inviteMessage.ToProtobufString(),
                    RelPath = relPath.ToProtobufString()                
                };
            // The members argument defaults to null, so the list is filled through SafeAddRange
            // rather than the repeated field's own AddRange. Each member should set either Email
            // or UserspaceId, but nothing on this side enforces that.
            _message.Member.SafeAddRange(members); 

            // The overload chosen here depends on the static type of _message, which makes the
            // call resolve to the message-based version instead of recursing into this one.
            return InviteTresorMembersAsync(tresorId, _message, cancellationToken);
        }
        /// <summary>
        /// Returns <c>true</c> if the path (which the given message contains too) is ignored by the smart sync filter pattern of the tresor.
        /// </summary>
        /// <param name="tresorId">Tresor ID.</param>
        /// <param name="message"><see cref="RelPathWithDirectory"/> message instance.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.IsIgnoredBySyncFilterResult</c>.</returns>
        public virtual Task<IsIgnoredBySyncFilterResult> IsIgnoredBySyncFilterAsync(TresorId tresorId, RelPathWithDirectory message, CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = this.UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
                throw new InvalidOperationException("userspaceId");
            
            if (!tresorId.HasValue || tresorId.Value == 0UL)
                throw new ArgumentOutOfRangeException("tresor_id");

            // The same guards as the other tresor-scoped commands apply here. The relative path
            // and the directory flag reach the engine only through the message body.
            return SendMessageAsync<IsIgnoredBySyncFilterResult>(Topic.Types.Type.IsIgnoredBySyncFilter, Topic.Types.Type.IsIgnoredBySyncFilterResult, (UserspaceId)userspaceId, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken, "IsIgnoredBySyncFilterAsync");
        }
        /// <summary>
        /// Returns <c>true</c> if the path (which the given message contains too) is ignored by the smart sync filter pattern of the tresor.
        /// </summary>
        /// <param name="tresorId">Tresor ID.</param>
        /// <param name="relPath">The relative path inside the smart synced tresor to check.</param>
        /// <param name="isDirectory">Indicates whether the <paramref name="relPath"/> parameter is referring to a directory.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.IsIgnoredBySyncFilterResult</c>.</returns>
        public virtual Task<IsIgnoredBySyncFilterResult> IsIgnoredBySyncFilterAsync(
            TresorId tresorId,
            string relPath = default(string),
            bool isDirectory = default(bool),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // IsDirectory defaults to false, so a directory path checked without setting the flag
            // is sent as if it were a file.
            RelPathWithDirectory _message = new RelPathWithDirectory
                {
                    RelPath = relPath.ToProtobufString(),
                    IsDirectory = isDirectory                
                };

            return IsIgnoredBySyncFilterAsync(tresorId, _message, cancellationToken);
        }
        /// <summary>
        /// Leaves a tresor.
        /// </summary>
        /// <param name="tresorId">Tresor ID.</param>
        /// <param name="message"><see cref="StopSyncing"/> message instance.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.LeaveTresorResult</c>, <c>zenlavo.api.TresorMemberRemoved</c>.</returns>
        public virtual Task<LeaveTresorResult> LeaveTresorAsync(TresorId tresorId, StopSyncing message, CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = this.UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
                throw new InvalidOperationException("userspaceId");
            
            if (!tresorId.HasValue || tresorId.Value == 0UL)
                throw new ArgumentOutOfRangeException("tresor_id");

            // The delete-local-content choice travels inside the StopSyncing body, and the routing
            // header names only the tresor being left.
            return SendMessageAsync<LeaveTresorResult>(Topic.Types.Type.LeaveTresor, Topic.Types.Type.LeaveTresorResult, (UserspaceId)userspaceId, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken, "LeaveTresorAsync");
        }
        /// <summary>
        /// Leaves a tresor.
        /// </summary>
        /// <param name="tresorId">Tresor ID.</param>
        /// <param name="deleteSyncPath">Option to specify behaviour on local file content when stopped syncing the tresor. If true, <c>SyncRootDirectory</c> directory is deleted recursively. .M. file are not deleted.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.LeaveTresorResult</c>, <c>zenlavo.api.TresorMemberRemoved</c>.</returns>
        public virtual Task<LeaveTresorResult> LeaveTresorAsync(
            TresorId tresorId,
            bool deleteSyncPath = default(bool),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // DeleteSyncPath defaults to false, so leaving with the defaults keeps the local sync
            // directory.
            StopSyncing _message = new StopSyncing
                {
                    DeleteSyncPath = deleteSyncPath                
                };

            return LeaveTresorAsync(tresorId, _message, cancellationToken);
        }
        /// <summary>
        /// Logs in to a zenlavo account or initiates account registration.
        /// </summary>
        /// <param name="message"><see cref="Login"/> message instance.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.LoginResult</c>, <c>zenlavo.api.AccountInfoChanged</c>, <c>zenlavo.api.AppVersionInfoChanged</c>, <c>zenlavo.api.SecurityBaselineChanged</c>, <c>zenlavo.api.AccessTokenUnbound</c>.</returns>
        public virtual Task<LoginResult> LoginAsync(Login message, CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = this.UserspaceId;
            // Login is still guarded by a userspace id, so the userspace has to be assigned before
            // this is called; it is not produced by the login itself.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
                throw new InvalidOperationException("userspaceId");
            

            // Login is not tied to a tresor, so a default TresorId is sent and no tresor check is
            // made.
            return SendMessageAsync<LoginResult>(Topic.Types.Type.Login, Topic.Types.Type.LoginResult, (UserspaceId)userspaceId, default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken, "LoginAsync");
        }
        /// <summary>
        /// Logs in to a zenlavo account or initiates account registration.
        /// </summary>
        /// <param name="loginType">Type of the login.</param>
        /// <param name="email">Email address for the account.</param>
        /// <param name="password">Password for the account.</param>
        /// <param name="increasedStretching">Indicates whether <c>N=14</c> and <c>r=8</c> helper values should be used (<c>true</c>) instead of <c>N=13</c> and <c>r=8</c> (<c>false</c>) while calculating the password strength authentication hash. If <c>false</c>, clients are developed for devices not capable of running more computationally intensive operations. If <c>true</c>, sufficient speed and memory are available for increased stretching.</param>
        /// <param name="deviceName">Device name.</param>
        /// <param name="twoFactorType">Two-factor type, to which <paramref name="twoFactorResponse"/> is a response.</param>
        /// <param name="twoFactorResponse">Two-factor authentication response.</param>
        /// <param name="rememberMe">Indicates whether the current device should be remembered for the logged in account.</param>
        /// <param name="shouldRegister">Indicates whether the user is intentionally registering or intentionally logging in. The intention of the user must be guessed by zenlavo_core_api if not specified.</param>
        /// <param name="shouldLogin">Indicates whether the user is intentionally registering or intentionally logging in. If <c>Login.Type = LoginType.Register</c> then <c>Login.ShouldRegister</c> must be set and this parameter must be left unspecified from the client side (It is set by zenlavo_core_api to constant <c>True</c>).</param>
        /// <param name="firstName">Account owner first name.</param>
        /// <param name="lastName">Account owner last name.</param>
        /// <param name="invitationLinkUrl">Invitation link.</param>
        /// <param name="invitationLinkPassword">Password of the invitation link specified in <paramref name="invitationLinkUrl"/>.</param>
        /// <param name="doNotCreateDefaultTresor">Indicates whether the default tresor should not be created during registration.</param>
        /// <param name="domainManagementLevel">Domain management level of the domain of the <see cref="Login.Email"/>.</param>
        /// <param name="ssoForceAuthentication">Enables forced authentication for SSO login. If the identity provider has an existing session and still is able to reauthenticate the user without requiring any user-interaction, it can perform the reauthentication. This parameter does not guarantee that the user will be reauthenticated.</param>
        /// <param name="ssoLandingPageMode">Indicates that after the identity provider redirects back, what interactions and landing page the client must use.</param>
        /// <param name="ssoLandingPageRedirectUrl">URL to redirect to after the active SSO login is performed.</param>
        /// <param name="ssoResponse">The returned value that was obtained after challenging the SSO issuer.</param>
        /// <param name="domainRecoveryFingerprint">Domain recovery fingerprint to include when a user is registering under a domain.</param>
        /// <param name="createAgreeCertificate">Controls whether an agree certificate should be created at account creation when no further action has to be performed (e.g. sign the account certificate).</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.LoginResult</c>, <c>zenlavo.api.AccountInfoChanged</c>, <c>zenlavo.api.AppVersionInfoChanged</c>, <c>zenlavo.api.SecurityBaselineChanged</c>, <c>zenlavo.api.AccessTokenUnbound</c>.</returns>
        public virtual Task<LoginResult> LoginAsync(
            Login.Types.LoginType loginType = default(Login.Types.LoginType),
            string email = default(string),
            string password = default(string),
            bool increasedStretching = default(bool),
            string deviceName = default(string),
            TwoFactorOption.Types.Type twoFactorType = default(TwoFactorOption.Types.Type),
            string twoFactorResponse = default(string),
            bool? rememberMe = default(bool?),
            bool? shouldRegister = default(bool?),
            bool? shouldLogin = default(bool?),
            string firstName = default(string),
            string lastName = default(string),
            string invitationLinkUrl = default(string),
            string invitationLinkPassword = default(string),
            bool? doNotCreateDefaultTresor = default(bool?),
            Login.Types.DomainManagementLevel domainManagementLevel = default(Login.Types.DomainManagementLevel),
            bool ssoForceAuthentication = default(bool),
            string ssoLandingPageMode = default(string),
            string ssoLandingPageRedirectUrl = default(string),
            string ssoResponse = default(string),
            string domainRecoveryFingerprint = default(string),
            bool? createAgreeCertificate = default(bool?),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // The nullable bool parameters go through ToOptionalBool so that "not specified" stays
            // separate from false. This matters for ShouldLogin, which the doc says the client
            // must leave unspecified for a Register login. Plain bool parameters such as
            // IncreasedStretching and SsoForceAuthentication cannot express "unspecified" and are
            // always sent as true or false.
            Login _message = new Login
                {
                    LoginType = loginType,
                    Email = email.ToProtobufString(),
                    Password = password.ToProtobufString(),
                    IncreasedStretching = increasedStretching,
                    DeviceName = deviceName.ToProtobufString(),
                    TwoFactorType = twoFactorType,
                    TwoFactorResponse = twoFactorResponse.ToProtobufString(),
                    RememberMe = rememberMe.ToOptionalBool(),
                    ShouldRegister = shouldRegister.ToOptionalBool(),
                    ShouldLogin = shouldLogin.ToOptionalBool(),
                    FirstName = firstName.ToProtobufString(),
                    LastName = lastName.ToProtobufString(),
                    InvitationLinkUrl = invitationLinkUrl.ToProtobufString(),
                    InvitationLinkPassword = invitationLinkPassword.ToProtobufString(),
                    DoNotCreateDefaultTresor = doNotCreateDefaultTresor.ToOptionalBool(),
                    DomainManagementLevel = domainManagementLevel,
                    SsoForceAuthentication = ssoForceAuthentication,
                    SsoLandingPageMode = ssoLandingPageMode.ToProtobufString(),
                    SsoLandingPageRedirectUrl = ssoLandingPageRedirectUrl.ToProtobufString(),
                    SsoResponse = ssoResponse.ToProtobufString(),
                    DomainRecoveryFingerprint = domainRecoveryFingerprint.ToProtobufString(),
                    CreateAgreeCertificate = createAgreeCertificate.ToOptionalBool()                
                };

            // The password and every other argument are copied into the message before the guard
            // in the delegated overload runs.
            return LoginAsync(_message, cancellationToken);
        }
        /// <summary>
        /// Logs an event on a Live Link.
        /// </summary>
        /// <param name="tresorId">Tresor ID.</param>
        /// <param name="message"><see cref="LogLiveLinkConsumptionEvent"/> message instance.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.LogLiveLinkConsumptionEventResult</c>.</returns>
        public virtual Task<LogLiveLinkConsumptionEventResult> LogLiveLinkConsumptionEventAsync(TresorId tresorId, LogLiveLinkConsumptionEvent message, CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = this.UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
                throw new InvalidOperationException("userspaceId");
            
            // This command is routed by tresor only; which object was accessed is identified
            // solely by RelPath in the body.
            if (!tresorId.HasValue || tresorId.Value == 0UL)
                throw new ArgumentOutOfRangeException("tresor_id");

            return SendMessageAsync<LogLiveLinkConsumptionEventResult>(Topic.Types.Type.LogLiveLinkConsumptionEvent, Topic.Types.Type.LogLiveLinkConsumptionEventResult, (UserspaceId)userspaceId, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken, "LogLiveLinkConsumptionEventAsync");
        }
        /// <summary>
        /// Logs an event on a Live Link.
        /// </summary>
        /// <param name="tresorId">Tresor ID.</param>
        /// <param name="eventType">Type of the event.</param>
        /// <param name="relPath">The relative path of the accessed object.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.LogLiveLinkConsumptionEventResult</c>.</returns>
        public virtual Task<LogLiveLinkConsumptionEventResult> LogLiveLinkConsumptionEventAsync(
            TresorId tresorId,
            LogLiveLinkConsumptionEvent.Types.Event eventType = default(LogLiveLinkConsumptionEvent.Types.Event),
            string relPath = default(string),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // EventType falls back to the enum's default member when it is not supplied, so
            // leaving it out still sends an event value.
            LogLiveLinkConsumptionEvent _message = new LogLiveLinkConsumptionEvent
                {
                    EventType = eventType,
                    RelPath = relPath.ToProtobufString()                
                };

            return LogLiveLinkConsumptionEventAsync(tresorId, _message, cancellationToken);
        }
        /// <summary>
        /// Logs a notification event.
        /// </summary>
        /// <param name="message"><see cref="NotificationEvent"/> message instance.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.LogNotificationEventResult</c>, <c>zenlavo.api.ActiveNotificationStateDeleted</c>, <c>zenlavo.api.ActiveNotificationStateChanged</c>.</returns>
        public virtual Task<LogNotificationEventResult> LogNotificationEventAsync(NotificationEvent message, CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = this.UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
                throw new InvalidOperationException("userspaceId");
            

            // Notification events are not tied to a tresor, so only the userspace guard applies.
            return SendMessageAsync<LogNotificationEventResult>(Topic.Types.Type.LogNotificationEvent, Topic.Types.Type.LogNotificationEventResult, (UserspaceId)userspaceId, default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken, "LogNotificationEventAsync");
        }
        /// <summary>
        /// Logs a notification event.
        /// </summary>
        /// <param name="notificationId">Notification ID.</param>
        /// <param name="notificationVersion">Notification version.</param>
        /// <param name="notificationState">Current notification state.</param>
        /// <param name="uiElement">UI element that received the interaction.</param>
        /// <param name="interaction">User interaction.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.LogNotificationEventResult</c>, <c>zenlavo.api.ActiveNotificationStateDeleted</c>, <c>zenlavo.api.ActiveNotificationStateChanged</c>.</returns>
        public virtual Task<LogNotificationEventResult> LogNotificationEventAsync(
            string notificationId = default(string),
            ulong notificationVersion = default(ulong),
            ActiveNotificationState.Types.State notificationState = default(ActiveNotificationState.Types.State),
            NotificationEvent.Types.UiElementType uiElement = default(NotificationEvent.Types.UiElementType),
            NotificationEvent.Types.Interaction interaction = default(NotificationEvent.Types.Interaction),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // NotificationVersion is a ulong and defaults to zero when not supplied.
            NotificationEvent _message = new NotificationEvent
                {
                    NotificationId = notificationId.ToProtobufString(),
                    NotificationVersion = notificationVersion,
                    NotificationState = notificationState,
                    UiElement = uiElement,
                    Interaction = interaction                
                };

            return LogNotificationEventAsync(_message, cancellationToken);
        }
        /// <summary>
        /// Logs out from the current account.
        /// </summary>
        /// <param name="message"><see cref="Logout"/> message instance.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.LogoutResult</c>, <c>zenlavo.api.AccessTokenUnbound</c>.</returns>
        public virtual Task<LogoutResult> LogoutAsync(Logout message, CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = this.UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
                throw new InvalidOperationException("userspaceId");
            

            // Logout is guarded like every other command, so a logout attempted without a
            // userspace id throws before anything is sent.
            return SendMessageAsync<LogoutResult>(Topic.Types.Type.Logout, Topic.Types.Type.LogoutResult, (UserspaceId)userspaceId, default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken, "LogoutAsync");
        }
        /// <summary>
        /// Logs out from the current account.
        /// </summary>
        /// <param name="mode">Logout mode.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.LogoutResult</c>, <c>zenlavo.api.AccessTokenUnbound</c>.</returns>
        public virtual Task<LogoutResult> LogoutAsync(
            Logout.Types.Mode mode = default(Logout.Types.Mode),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Mode falls back to the enum's default member when no mode is passed.
            Logout _message = new Logout
                {
                    Mode = mode                
                };

            return LogoutAsync(_message, cancellationToken);
        }
        /// <summary>
        /// Marks the pending file request link file as seen.
        /// </summary>
        /// <param name="id">File request link ID.</param>
        /// <param name="message"><see cref="DiscardFileRequestLinkFiles"/> message instance.</param>
        /// <param name="tresorId">Tresor ID.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.MarkPendingFileRequestLinkFileAsSeenResult</c>, <c>zenlavo.api.FileRequestLinkChanged</c>.</returns>
        public virtual Task<MarkPendingFileRequestLinkFileAsSeenResult> MarkPendingFileRequestLinkFileAsSeenAsync(Id id, DiscardFileRequestLinkFiles message, TresorId tresorId = default(TresorId), CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = this.UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
                throw new InvalidOperationException("userspaceId");
            // Only the link id is validated here. The tresor id is optional and is forwarded
            // unchecked, even when it is the default.
            if (!id.HasValue || id.Value == 0UL)
                throw new ArgumentOutOfRangeException("id");

            // The link id occupies the Id slot of the routing header, while the file ids to mark
            // travel in the DiscardFileRequestLinkFiles body.
            return SendMessageAsync<MarkPendingFileRequestLinkFileAsSeenResult>(Topic.Types.Type.MarkPendingFileRequestLinkFileAsSeen, Topic.Types.Type.MarkPendingFileRequestLinkFileAsSeenResult, (UserspaceId)userspaceId, tresorId, id, default(Id2), default(QueryId?), message, cancellationToken, "MarkPendingFileRequestLinkFileAsSeenAsync");
        }
        /// <summary>
        /// Marks the pending file request link file as seen.
        /// </summary>
        /// <param name="id">File request link ID.</param>
        /// <param name="tresorId">Tresor ID.</param>
        /// <param name="fileIds">IDs of the file versions to mark as seen.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.MarkPendingFileRequestLinkFileAsSeenResult</c>, <c>zenlavo.api.FileRequestLinkChanged</c>.</returns>
        public virtual Task<MarkPendingFileRequestLinkFileAsSeenResult> MarkPendingFileRequestLinkFileAsSeenAsync(
            Id id,
            TresorId tresorId = default(TresorId),
            IEnumerable<ulong> fileIds = default(IEnumerable<ulong>),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // This reuses the DiscardFileRequestLinkFiles message type for a mark-as-seen command;
            // only the topic sent tells the two apart.
            DiscardFileRequestLinkFiles _message = new DiscardFileRequestLinkFiles();
            // fileIds defaults to null, so the repeated field is filled with SafeAddRange.
            _message.FileId.SafeAddRange(fileIds); 

            return MarkPendingFileRequestLinkFileAsSeenAsync(id, _message, tresorId, cancellationToken);
        }
        /// <summary>
        /// Modifies parameters of a file request link.
        /// </summary>
        /// <param name="id">File request link ID.</param>
        /// <param name="message"><see cref="ModifyFileRequestLink"/> message instance.</param>
        /// <param name="tresorId">Tresor ID.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.ModifyFileRequestLinkResult</c>, <c>zenlavo.api.FileRequestLinkChanged</c>.</returns>
        public virtual Task<ModifyFileRequestLinkResult> ModifyFileRequestLinkAsync(Id id, ModifyFileRequestLink message, TresorId tresorId = default(TresorId), CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = this.UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
                throw new InvalidOperationException("userspaceId");
            // As with the other link commands, only the link id is required. A default tresor id
            // is passed through without a check.
            if (!id.HasValue || id.Value == 0UL)
                throw new ArgumentOutOfRangeException("id");

            return SendMessageAsync<ModifyFileRequestLinkResult>(Topic.Types.Type.ModifyFileRequestLink, Topic.Types.Type.ModifyFileRequestLinkResult, (UserspaceId)userspaceId, tresorId, id, default(Id2), default(QueryId?), message, cancellationToken, "ModifyFileRequestLinkAsync");
        }
        /// <summary>
        /// Modifies parameters of a file request link.
        /// </summary>
        /// <param name="id">File request link ID.</param>
        /// <param name="tresorId">Tresor ID.</param>
        /// <param name="path">Path where the file request link will be located.</param>
        /// <param name="title">New title to set.</param>
        /// <param name="isExpirationDateSet">Whether the expiration date of the link must be modified.</param>
        /// <param name="expirationDate">Date of expiration of the link.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.ModifyFileRequestLinkResult</c>, <c>zenlavo.api.FileRequestLinkChanged</c>.</returns>
        public virtual Task<ModifyFileRequestLinkResult> ModifyFileRequestLinkAsync(
            Id id,
            TresorId tresorId = default(TresorId),
            string path = default(string),
            string title = default(string),
            bool isExpirationDateSet = default(bool),
            long expirationDate = default(long),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // ExpirationDate is always copied, including its default of zero. IsExpirationDateSet
            // is the documented switch for whether the expiration date is actually modified.
            ModifyFileRequestLink _message = new ModifyFileRequestLink
                {
                    Path = path.ToProtobufString(),
                    Title = title.ToProtobufString(),
                    IsExpirationDateSet = isExpirationDateSet,
                    ExpirationDate = expirationDate                
                };

            return ModifyFileRequestLinkAsync(id, _message, tresorId, cancellationToken);
        }
        /// <summary>
        /// Modifies parameters of a live link.
        /// </summary>
        /// <param name="id">Live link ID.</param>
        /// <param name="message"><see cref="ModifyLiveLink"/> message instance.</param>
        /// <param name="tresorId">Tresor ID.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.ModifyLiveLinkResult</c>, <c>zenlavo.api.LiveLinkChanged</c>.</returns>
        public virtual Task<ModifyLiveLinkResult> ModifyLiveLinkAsync(Id id, ModifyLiveLink message, TresorId tresorId = default(TresorId), CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = this.UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
                throw new InvalidOperationException("userspaceId");
            // The live link id must be non-zero; the tresor id stays optional and unvalidated.
            if (!id.HasValue || id.Value == 0UL)
                throw new ArgumentOutOfRangeException("id");

            return SendMessageAsync<ModifyLiveLinkResult>(Topic.Types.Type.ModifyLiveLink, Topic.Types.Type.ModifyLiveLinkResult, (UserspaceId)userspaceId, tresorId, id, default(Id2), default(QueryId?), message, cancellationToken, "ModifyLiveLinkAsync");
        }
        /// <summary>
        /// Modifies parameters of a live link.
        /// </summary>
        /// <param name="id">Live link ID.</param>
        /// <param name="tresorId">Tresor ID.</param>
        /// <param name="isOpenLimitSet">Whether the open limit of the link must be modified.</param>
        /// <param name="openLimit">Number of permitted opens of the live link before it stops being avaliable. The count includes only the opens, not the downloads or uploads.</param>
        /// <param name="isExpirationDateSet">Whether the expiration date of the link must be modified.</param>
        /// <param name="expirationDate">Date of expiration of the link.</param>
        /// <param name="isNewPasswordSet">Whether the password of the link must be modified.</param>
        /// <param name="newPassword">New password to protect the link with. Protocol specific value to indicate that the password must not be changed.</param>
        /// <param name="isNewTrackingStateSet">Whether the tracking settings of the link must be modified.</param>
        /// <param name="newTrackingState">New tracking state to set.</param>
        /// <param name="pageviewTracking">If set, pageview tracking mode for the live link is set to the specified value.</param>
        /// <param name="isDownloadProtected">Indicates whether the options are allowed on the link.</param>
        /// <param name="emailNotification">If set, the e-mail notification mode of the live link is set to the specified value.</param>
        /// <param name="saveSettings">Save the current settings of the live link before executing this command.</param>
        /// <param name="isNewWatermarkSettingsSet">Indicates whether watermark settings of the link will be modified.</param>
        /// <param name="watermarkSettings">New watermark settings to set.</param>
        /// <param name="isNewEmailWhitelistSet">Indicates whether email whitelist of the link will be modified.</param>
        /// <param name="emailWhitelist">New email whitelist to set.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.ModifyLiveLinkResult</c>, <c>zenlavo.api.LiveLinkChanged</c>.</returns>
        public virtual Task<ModifyLiveLinkResult> ModifyLiveLinkAsync(
            Id id,
            TresorId tresorId = default(TresorId),
            bool isOpenLimitSet = default(bool),
            uint openLimit = default(uint),
            bool isExpirationDateSet = default(bool),
            long expirationDate = default(long),
            bool isNewPasswordSet = default(bool),
            string newPassword = default(string),
            bool isNewTrackingStateSet = default(bool),
            LiveLinkState.Types.TrackingState newTrackingState = default(LiveLinkState.Types.TrackingState),
            bool? pageviewTracking = default(bool?),
            bool isDownloadProtected = default(bool),
            bool? emailNotification = default(bool?),
            bool saveSettings = default(bool),
            bool isNewWatermarkSettingsSet = default(bool),
            LiveLinkState.Types.WatermarkSettings watermarkSettings = default(LiveLinkState.Types.WatermarkSettings),
            bool isNewEmailWhitelistSet = default(bool),
            LiveLinkState.Types.EmailWhitelist emailWhitelist = default(LiveLinkState.Types.EmailWhitelist),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Every value below is copied whether or not its paired Is...Set flag is true. Per the
            // parameter docs, the flag decides whether the engine applies the field, so setting a
            // value without its flag leaves that setting unchanged. PageviewTracking and
            // EmailNotification have no flag; instead, a null passed through ToOptionalBool means
            // "do not change".
            ModifyLiveLink _message = new ModifyLiveLink
                {
                    IsOpenLimitSet = isOpenLimitSet,
                    OpenLimit = openLimit,
                    IsExpirationDateSet = isExpirationDateSet,
                    ExpirationDate = expirationDate,
                    IsNewPasswordSet = isNewPasswordSet,
                    NewPassword = newPassword.ToProtobufString(),
                    IsNewTrackingStateSet = isNewTrackingStateSet,
                    NewTrackingState = newTrackingState,
                    PageviewTracking = pageviewTracking.ToOptionalBool(),
                    IsDownloadProtected = isDownloadProtected,
                    EmailNotification = emailNotification.ToOptionalBool(),
                    SaveSettings = saveSettings,
                    IsNewWatermarkSettingsSet = isNewWatermarkSettingsSet,
                    WatermarkSettings = watermarkSettings,
                    IsNewEmailWhitelistSet = isNewEmailWhitelistSet,
                    EmailWhitelist = emailWhitelist                
                };

            // This delegates to the message overload, where the id guard runs. A zero id therefore
            // throws only after this message has been built.
            return ModifyLiveLinkAsync(id, _message, tresorId, cancellationToken);
        }
        /// <summary>
        /// Moves files/directories in the same tresor.
        /// </summary>
        /// <param name="tresorId">Tresor ID.</param>
        /// <param name="message"><see cref="Move"/> message instance.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.MoveResult</c>, <c>zenlavo.api.FileMoved</c>, <c>zenlavo.api.DirectoryMoved</c>, <c>zenlavo.api.RelPathChanged</c>, <c>zenlavo.api.FileRequestLinkChanged</c>, <c>zenlavo.api.LiveLinkChanged</c>, <c>zenlavo.api.FileCreated</c>, <c>zenlavo.api.DirectoryCreated</c>, <c>zenlavo.api.FileDeleted</c>, <c>zenlavo.api.DirectoryDeleted</c>.</returns>
        public virtual Task<MoveResult> MoveAsync(TresorId tresorId, Move message, CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = this.UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
                throw new InvalidOperationException("userspaceId");
            
            // A move within one tresor is routed by that tresor's id, which must be non-zero.
            if (!tresorId.HasValue || tresorId.Value == 0UL)
                throw new ArgumentOutOfRangeException("tresor_id");

            return SendMessageAsync<MoveResult>(Topic.Types.Type.Move, Topic.Types.Type.MoveResult, (UserspaceId)userspaceId, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken, "MoveAsync");
        }
        /// <summary>
        /// Moves files/directories in the same tresor.
        /// </summary>
        /// <param name="tresorId">Tresor ID.</param>
        /// <param name="sourceDirectoryRelPath">Source directory of the files/directories to move rel path.</param>
        /// <param name="targetDirectoryRelPath">Target directory rel path.</param>
        /// <param name="itemToMoves">The files/directories to move. Empty list means move all files/directories.</param>
        /// <param name="fileCollisionHandling">File collision handling mode.</param>
        /// <param name="directoryCollisionHandling">Directory collision handling mode.</param>
        /// <param name="source">Source of the action.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.MoveResult</c>, <c>zenlavo.api.FileMoved</c>, <c>zenlavo.api.DirectoryMoved</c>, <c>zenlavo.api.RelPathChanged</c>, <c>zenlavo.api.FileRequestLinkChanged</c>, <c>zenlavo.api.LiveLinkChanged</c>, <c>zenlavo.api.FileCreated</c>, <c>zenlavo.api.DirectoryCreated</c>, <c>zenlavo.api.FileDeleted</c>, <c>zenlavo.api.DirectoryDeleted</c>.</returns>
        public virtual Task<MoveResult> MoveAsync(
            TresorId tresorId,
            string sourceDirectoryRelPath = default(string),
            string targetDirectoryRelPath = default(string),
            IEnumerable<Move.Types.Item> itemToMoves = default(IEnumerable<Move.Types.Item>),
            Move.Types.FileCollisionHandling fileCollisionHandling = default(Move.Types.FileCollisionHandling),
            Move.Types.DirectoryCollisionHandling directoryCollisionHandling = default(Move.Types.DirectoryCollisionHandling),
            RelPathChanged.Types.Source source = default(RelPathChanged.Types.Source),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // The collision-handling modes and the source enum each fall back to their enum's
            // default member when they are not passed.
            Move _message = new Move
                {
                    SourceDirectoryRelPath = sourceDirectoryRelPath.ToProtobufString(),
                    TargetDirectoryRelPath = targetDirectoryRelPath.ToProtobufString(),
                    FileCollisionHandling = fileCollisionHandling,
                    DirectoryCollisionHandling = directoryCollisionHandling,
                    Source = source                
                };
            // The doc comments say an empty item list means "move everything in the source
            // directory". Passing no items, the null default, therefore does not make this a
            // no-op.
            _message.ItemToMove.SafeAddRange(itemToMoves); 

            return MoveAsync(tresorId, _message, cancellationToken);
        }
        /// <summary>
        /// Moves files/directories between two tresors.
        /// </summary>
        /// <param name="message"><see cref="MoveBetweenTresors"/> message instance.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.MoveBetweenTresorsResult</c>, <c>zenlavo.api.FileMoved</c>, <c>zenlavo.api.DirectoryMoved</c>, <c>zenlavo.api.RelPathChanged</c>, <c>zenlavo.api.LiveLinkChanged</c>, <c>zenlavo.api.FileCreated</c>, <c>zenlavo.api.DirectoryCreated</c>, <c>zenlavo.api.FileDeleted</c>, <c>zenlavo.api.DirectoryDeleted</c>.</returns>
        public virtual Task<MoveBetweenTresorsResult> MoveBetweenTresorsAsync(MoveBetweenTresors message, CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = this.UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
                throw new InvalidOperationException("userspaceId");
            

            // A cross-tresor move has no single routing tresor. A default TresorId is sent, and
            // both tresor ids travel only inside the message body.
            return SendMessageAsync<MoveBetweenTresorsResult>(Topic.Types.Type.MoveBetweenTresors, Topic.Types.Type.MoveBetweenTresorsResult, (UserspaceId)userspaceId, default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken, "MoveBetweenTresorsAsync");
        }
        /// <summary>
        /// Moves files/directories between two tresors.
        /// </summary>
        /// <param name="sourceTresorId">Source tresor ID.</param>
        /// <param name="sourceDirectoryRelPath">Source directory of the files/directories to move rel path.</param>
        /// <param name="targetTresorId">Target tresor ID.</param>
        /// <param name="targetDirectoryRelPath">Target directory rel path.</param>
        /// <param name="itemToMoves">The files/directories to move. Empty list means move all files/directories.</param>
        /// <param name="fileCollisionHandling">File collision handling mode.</param>
        /// <param name="directoryCollisionHandling">Directory collision handling mode.</param>
        /// <param name="source">Source of the action.</param>
        /// <param name="cancellationToken">The token to cancel the operation.</param>
        /// <returns>The sequence of the topics <c>zenlavo.api.MoveBetweenTresorsResult</c>, <c>zenlavo.api.FileMoved</c>, <c>zenlavo.api.DirectoryMoved</c>, <c>zenlavo.api.RelPathChanged</c>, <c>zenlavo.api.LiveLinkChanged</c>, <c>zenlavo.api.FileCreated</c>, <c>zenlavo.api.DirectoryCreated</c>, <c>zenlavo.api.FileDeleted</c>, <c>zenlavo.api.DirectoryDeleted</c>.</returns>
        public virtual Task<MoveBetweenTresorsResult> MoveBetweenTresorsAsync(
            ulong sourceTresorId = default(ulong),
            string sourceDirectoryRelPath = default(string),
            ulong targetTresorId = default(ulong),
            string targetDirectoryRelPath = default(string),
            IEnumerable<Move.Types.Item> itemToMoves = default(IEnumerable<Move.Types.Item>),
            Move.Types.FileCollisionHandling fileCollisionHandling = default(Move.Types.FileCollisionHandling),
            Move.Types.DirectoryCollisionHandling directoryCollisionHandling = default(Move.Types.DirectoryCollisionHandling),
            RelPathChanged.Types.Source source = default(RelPathChanged.Types.Source),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // sourceTresorId and targetTresorId are plain ulongs, and nothing here rejects zero or
            // checks that the two differ. The non-zero check used by the tresor-scoped commands is
            // not applied to them.
            MoveBetweenTresors _message = new MoveBetweenTresors
                {
                    SourceTresorId = sourceTresorId,
                    SourceDirectoryRelPath = sourceDirectoryRelPath.ToProtobufString(),
                    TargetTresorId = targetTresorId,
                    TargetDirectoryRelPath = targetDirectoryRelPath.ToProtobufString(),
                    FileCollisionHandling = fileCollisionHandling,
                    DirectoryCollisionHandling = directoryCollisionHandling,
                    Source = source                
                };
            // As in MoveAsync, no items selects the whole source directory, so check this argument
            // before relying on the defaults.
            _message.ItemToMove.SafeAddRange(itemToMoves); 

            return MoveBetweenTresorsAsync(_message, cancellationToken);
        }
    }
}

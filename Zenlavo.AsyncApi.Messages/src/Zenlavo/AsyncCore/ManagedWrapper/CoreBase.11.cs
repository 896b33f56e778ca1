/*
 * Exposes a set of server operations as async methods, each of which sends one request message
 * through SendMessageAsync and awaits its typed reply. Most operations come in two overloads. One
 * takes a ready protobuf message, checks the shared UserspaceId and any required tresor or device
 * id, and sends the request topic paired with its result topic. The other builds that message from
 * plain arguments and delegates to the first, so the checks live in one place. Three operations
 * carry no payload and complete once an EmptyResult reply arrives.
 */
using Google.Protobuf;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper.Message;
using Zenlavo.AsyncCore.ManagedWrapper.Native;
using Garrimex.Asyncapi.Messages;
using Garrimex.Asyncapi.Messages.Topic.Types;
using Garrimex.Asyncapi.Messages.SelectiveSyncRules.Types;
using AIHT = Garrimex.Asyncapi.Messages.MessageBase.Types.ApiInternal.Types.HiddenTresor;
using AIUT = Garrimex.Asyncapi.Messages.MessageBase.Types.ApiInternal.Types.UnlockTresor;
namespace Zenlavo.AsyncCore.ManagedWrapper {
    public abstract partial class CoreBase {
    /// <summary>
    /// Guards run in a fixed order, userspace first, then tresor. So a call with no userspace and a
    /// zero tresorId reports InvalidOperationException, not the tresor error. A tresorId whose
    /// HasValue is true but whose Value is 0 is rejected with
    /// ArgumentOutOfRangeException("tresor_id") before anything is sent.
    /// </summary>
    public virtual async Task<RenameTresorResult> RenameTresorAsync(TresorId tresorId, TresorName message, CancellationToken cancellationToken = default(CancellationToken)) {
      // The three tests short-circuit, so UserspaceId.Value is read only after the null test
      // passes. The inner Value is read only after HasValue is true. A userspace id of 0 counts as
      // unset, exactly like a missing one.
      if (UserspaceId == null || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) {
        throw new InvalidOperationException("userspaceId");
      }
      if (!tresorId.HasValue || tresorId.Value == 0) {
        throw new ArgumentOutOfRangeException("tresor_id");
      }
      // The first topic names the request and the second names the reply to wait for. The generic
      // argument must be the type carried by that reply topic. The wrapper UserspaceId.Value is
      // passed rather than its raw number, and tresorId goes by name so other optional ids stay at
      // their defaults.
      var result = await SendMessageAsync<RenameTresorResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.RenameTresor, Garrimex.Asyncapi.Messages.Topic.Types.Type.RenameTresorResult, UserspaceId.Value, tresorId: tresorId, message: (IMessage)message, cancellationToken: cancellationToken);
      return result;
    }
    
    /// <summary>
    /// Builds the TresorName message from a plain string and hands it to the overload above, which
    /// performs all validation. A bad tresorId is therefore caught only after the message is built.
    /// A null tresorName is passed straight to Helpers.ToProtobufString.
    /// </summary>
    public virtual async Task<RenameTresorResult> RenameTresorAsync(TresorId tresorId, string tresorName = null, CancellationToken cancellationToken = default(CancellationToken)) {
      var message = new TresorName() {
        TresorName_ = Zenlavo.AsyncCore.ManagedWrapper.Native.Helpers.ToProtobufString(tresorName),
      };
      var result = await RenameTresorAsync(tresorId, message, cancellationToken);
      return result;
    }
    
    /// <summary>
    /// Needs only a userspace, so no tresor id is checked or sent; the userspace id and message
    /// alone address the request.
    /// </summary>
    public virtual async Task<ReplyToDomainInvitationResult> ReplyToDomainInvitationAsync(ReplyToDomainInvitation message, CancellationToken cancellationToken = default(CancellationToken)) {
      if (UserspaceId == null || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) {
        throw new InvalidOperationException("userspaceId");
      }
      var result = await SendMessageAsync<ReplyToDomainInvitationResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.ReplyToDomainInvitation, Garrimex.Asyncapi.Messages.Topic.Types.Type.ReplyToDomainInvitationResult, UserspaceId.Value, message: (IMessage)message, cancellationToken: cancellationToken);
      return result;
    }
    
    /// <summary>
    /// The defaults build a reply with Accept false, so calling with no arguments sends a decline
    /// rather than doing nothing.
    /// </summary>
    public virtual async Task<ReplyToDomainInvitationResult> ReplyToDomainInvitationAsync(bool accept = false, string recoveryFingerprint = null, CancellationToken cancellationToken = default(CancellationToken)) {
      var message = new ReplyToDomainInvitation() {
        Accept = accept,
        RecoveryFingerprint = Zenlavo.AsyncCore.ManagedWrapper.Native.Helpers.ToProtobufString(recoveryFingerprint),
      };
      var result = await ReplyToDomainInvitationAsync(message, cancellationToken);
      return result;
    }
    
    /// <summary>
    /// Same userspace-then-tresor validation as the rename overload. The RelPath payload is sent
    /// along with the tresor id.
    /// </summary>
    public virtual async Task<ReportFileSystemChangeResult> ReportFileSystemChangeAsync(TresorId tresorId, RelPath message, CancellationToken cancellationToken = default(CancellationToken)) {
      if (UserspaceId == null || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) {
        throw new InvalidOperationException("userspaceId");
      }
      if (!tresorId.HasValue || tresorId.Value == 0) {
        throw new ArgumentOutOfRangeException("tresor_id");
      }
      var result = await SendMessageAsync<ReportFileSystemChangeResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.ReportFileSystemChange, Garrimex.Asyncapi.Messages.Topic.Types.Type.ReportFileSystemChangeResult, UserspaceId.Value, tresorId: tresorId, message: (IMessage)message, cancellationToken: cancellationToken);
      return result;
    }
    
    /// <summary>
    /// The path string is wrapped into a RelPath message and the tresor id is forwarded unchanged
    /// for the delegated overload to check.
    /// </summary>
    public virtual async Task<ReportFileSystemChangeResult> ReportFileSystemChangeAsync(TresorId tresorId, string path = null, CancellationToken cancellationToken = default(CancellationToken)) {
      var message = new RelPath() {
        Path = Zenlavo.AsyncCore.ManagedWrapper.Native.Helpers.ToProtobufString(path),
      };
      var result = await ReportFileSystemChangeAsync(tresorId, message, cancellationToken);
      return result;
    }
    
    /// <summary>
    /// Sends no message body, only the two topics and the userspace id. The awaited EmptyResult is
    /// discarded, so completion of the task is the only signal returned.
    /// </summary>
    public virtual async Task RequestPasswordRecoveryEmailAsync(CancellationToken cancellationToken = default(CancellationToken)) {
      if (UserspaceId == null || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) {
        throw new InvalidOperationException("userspaceId");
      }
      await SendMessageAsync<EmptyResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.RequestPasswordRecoveryEmail, Garrimex.Asyncapi.Messages.Topic.Types.Type.RequestPasswordRecoveryEmailResult, UserspaceId.Value, cancellationToken: cancellationToken);
      return ;
    }
    
    /// <summary>
    /// Forwards the caller's message as is after the userspace check; no field inside it is
    /// inspected here.
    /// </summary>
    public virtual async Task<RequestTwoFactorCodeResult> RequestTwoFactorCodeAsync(RequestTwoFactorCode message, CancellationToken cancellationToken = default(CancellationToken)) {
      if (UserspaceId == null || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) {
        throw new InvalidOperationException("userspaceId");
      }
      var result = await SendMessageAsync<RequestTwoFactorCodeResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.RequestTwoFactorCode, Garrimex.Asyncapi.Messages.Topic.Types.Type.RequestTwoFactorCodeResult, UserspaceId.Value, message: (IMessage)message, cancellationToken: cancellationToken);
      return result;
    }
    
    /// <summary>
    /// The option object is placed into the message by reference without conversion. The default
    /// null leaves Option unset in the request.
    /// </summary>
    public virtual async Task<RequestTwoFactorCodeResult> RequestTwoFactorCodeAsync(TwoFactorOption option = null, CancellationToken cancellationToken = default(CancellationToken)) {
      var message = new RequestTwoFactorCode() {
        Option = option,
      };
      var result = await RequestTwoFactorCodeAsync(message, cancellationToken);
      return result;
    }
    
    /// <summary>
    /// Identifies the device through the message body, not through an id parameter. Only the
    /// userspace is validated.
    /// </summary>
    public virtual async Task<RevokeDeviceResult> RevokeDeviceAsync(RevokeDevice message, CancellationToken cancellationToken = default(CancellationToken)) {
      if (UserspaceId == null || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) {
        throw new InvalidOperationException("userspaceId");
      }
      var result = await SendMessageAsync<RevokeDeviceResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.RevokeDevice, Garrimex.Asyncapi.Messages.Topic.Types.Type.RevokeDeviceResult, UserspaceId.Value, message: (IMessage)message, cancellationToken: cancellationToken);
      return result;
    }
    
    /// <summary>
    /// Both fields come from arguments. Wipe defaults to false, so a plain call revokes without
    /// requesting a wipe.
    /// </summary>
    public virtual async Task<RevokeDeviceResult> RevokeDeviceAsync(string uniqueId = null, bool wipe = false, CancellationToken cancellationToken = default(CancellationToken)) {
      var message = new RevokeDevice() {
        UniqueId = Zenlavo.AsyncCore.ManagedWrapper.Native.Helpers.ToProtobufString(uniqueId),
        Wipe = wipe,
      };
      var result = await RevokeDeviceAsync(message, cancellationToken);
      return result;
    }
    
    /// <summary>
    /// Requires id2 but not id: id2 of 0 or without a value throws, while id defaults and is sent
    /// unchecked. Both travel as named arguments alongside the message.
    /// </summary>
    public virtual async Task<RevokeDomainDeviceResult> RevokeDomainDeviceAsync(Id2 id2, RevokeDomainDevice message, Id id = default(Id), CancellationToken cancellationToken = default(CancellationToken)) {
      if (UserspaceId == null || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) {
        throw new InvalidOperationException("userspaceId");
      }
      // Same zero-or-missing rule as the userspace check, applied to id2. The exception names
      // "id2".
      if (!id2.HasValue || id2.Value == 0) {
        throw new ArgumentOutOfRangeException("id2");
      }
      var result = await SendMessageAsync<RevokeDomainDeviceResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.RevokeDomainDevice, Garrimex.Asyncapi.Messages.Topic.Types.Type.RevokeDomainDeviceResult, UserspaceId.Value, id: id, id2: id2, message: (IMessage)message, cancellationToken: cancellationToken);
      return result;
    }
    
    /// <summary>
    /// The parameter order differs from the message overload: id comes second here but third there.
    /// The call below therefore reorders the arguments, and changing either signature needs care to
    /// keep id and id2 apart.
    /// </summary>
    public virtual async Task<RevokeDomainDeviceResult> RevokeDomainDeviceAsync(Id2 id2, Id id = default(Id), bool wipe = false, bool validateProfile = false, CancellationToken cancellationToken = default(CancellationToken)) {
      var message = new RevokeDomainDevice() {
        Wipe = wipe,
        ValidateProfile = validateProfile,
      };
      var result = await RevokeDomainDeviceAsync(id2, message, id, cancellationToken);
      return result;
    }
    
    /// <summary>
    /// A query needing only the userspace; the pattern, limit and trash flag all live in the
    /// message.
    /// </summary>
    public virtual async Task<SearchPathResult> SearchPathAsync(SearchPathQuery message, CancellationToken cancellationToken = default(CancellationToken)) {
      if (UserspaceId == null || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) {
        throw new InvalidOperationException("userspaceId");
      }
      var result = await SendMessageAsync<SearchPathResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SearchPath, Garrimex.Asyncapi.Messages.Topic.Types.Type.SearchPathResult, UserspaceId.Value, message: (IMessage)message, cancellationToken: cancellationToken);
      return result;
    }
    
    /// <summary>
    /// resultLimit defaults to 0 and is copied as is. Its meaning is decided by the receiver of
    /// SearchPathQuery, not here.
    /// </summary>
    public virtual async Task<SearchPathResult> SearchPathAsync(string pattern = null, uint resultLimit = 0, bool searchInTrash = false, CancellationToken cancellationToken = default(CancellationToken)) {
      var message = new SearchPathQuery() {
        Pattern = Zenlavo.AsyncCore.ManagedWrapper.Native.Helpers.ToProtobufString(pattern),
        ResultLimit = resultLimit,
        SearchInTrash = searchInTrash,
      };
      var result = await SearchPathAsync(message, cancellationToken);
      return result;
    }
    
    public virtual async Task<SendABTestEventResult> SendABTestEventAsync(SendABTestEvent message, CancellationToken cancellationToken = default(CancellationToken)) {
      if (UserspaceId == null || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) {
        throw new InvalidOperationException("userspaceId");
      }
      // The topic members are spelled SendAbtestEvent and SendAbtestEventResult, differing in case
      // from the method name. Searches for the topic by method name will miss them.
      var result = await SendMessageAsync<SendABTestEventResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SendAbtestEvent, Garrimex.Asyncapi.Messages.Topic.Types.Type.SendAbtestEventResult, UserspaceId.Value, message: (IMessage)message, cancellationToken: cancellationToken);
      return result;
    }
    
    public virtual async Task<SendABTestEventResult> SendABTestEventAsync(UserspaceState.Types.ABTest abTest = null, string @event = null, CancellationToken cancellationToken = default(CancellationToken)) {
      var message = new SendABTestEvent() {
        AbTest = abTest,
        Event = Zenlavo.AsyncCore.ManagedWrapper.Native.Helpers.ToProtobufString(@event),
      };
      var result = await SendABTestEventAsync(message, cancellationToken);
      return result;
    }
    
    /// <summary>
    /// Carries no payload. As with the password recovery request, only the completion of the await
    /// reports the outcome.
    /// </summary>
    public virtual async Task SendDeletionEmailAsync(CancellationToken cancellationToken = default(CancellationToken)) {
      if (UserspaceId == null || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) {
        throw new InvalidOperationException("userspaceId");
      }
      await SendMessageAsync<EmptyResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SendDeletionEmail, Garrimex.Asyncapi.Messages.Topic.Types.Type.SendDeletionEmailResult, UserspaceId.Value, cancellationToken: cancellationToken);
      return ;
    }
    
    /// <summary>
    /// Same shape as SendDeletionEmailAsync, differing only in the topic pair sent.
    /// </summary>
    public virtual async Task SendVerificationEmailAsync(CancellationToken cancellationToken = default(CancellationToken)) {
      if (UserspaceId == null || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) {
        throw new InvalidOperationException("userspaceId");
      }
      await SendMessageAsync<EmptyResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SendVerificationEmail, Garrimex.Asyncapi.Messages.Topic.Types.Type.SendVerificationEmailResult, UserspaceId.Value, cancellationToken: cancellationToken);
      return ;
    }
    
    /// <summary>
    /// The message carries the action list; this overload only checks the userspace before sending.
    /// </summary>
    public virtual async Task<SetExcludedRecentsActionsResult> SetExcludedRecentsActionsAsync(SetExcludedRecentsActions message, CancellationToken cancellationToken = default(CancellationToken)) {
      if (UserspaceId == null || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) {
        throw new InvalidOperationException("userspaceId");
      }
      var result = await SendMessageAsync<SetExcludedRecentsActionsResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SetExcludedRecentsActions, Garrimex.Asyncapi.Messages.Topic.Types.Type.SetExcludedRecentsActionsResult, UserspaceId.Value, message: (IMessage)message, cancellationToken: cancellationToken);
      return result;
    }
    
    /// <summary>
    /// The message starts with an empty repeated field, and the caller's actions are appended to
    /// it. Passing nothing sends the message with whatever SafeAddRange leaves for a null source.
    /// </summary>
    public virtual async Task<SetExcludedRecentsActionsResult> SetExcludedRecentsActionsAsync(IEnumerable<ActivityGroup.Types.Action> excludedActions = null, CancellationToken cancellationToken = default(CancellationToken)) {
      var message = new SetExcludedRecentsActions();
      // Repeated protobuf fields are read-only collections, so items are added into
      // message.ExcludedAction rather than assigned.
      Zenlavo.AsyncCore.ManagedWrapper.Native.Helpers.SafeAddRange(message.ExcludedAction, excludedActions);
      var result = await SetExcludedRecentsActionsAsync(message, cancellationToken);
      return result;
    }
    
    /// <summary>
    /// Tresor-scoped like rename and file-system change, so both the userspace and tresorId must be
    /// non-zero before the rules are sent.
    /// </summary>
    public virtual async Task<SetSelectiveSyncRulesResult> SetSelectiveSyncRulesAsync(TresorId tresorId, SelectiveSyncRules message, CancellationToken cancellationToken = default(CancellationToken)) {
      if (UserspaceId == null || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) {
        throw new InvalidOperationException("userspaceId");
      }
      if (!tresorId.HasValue || tresorId.Value == 0) {
        throw new ArgumentOutOfRangeException("tresor_id");
      }
      var result = await SendMessageAsync<SetSelectiveSyncRulesResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SetSelectiveSyncRules, Garrimex.Asyncapi.Messages.Topic.Types.Type.SetSelectiveSyncRulesResult, UserspaceId.Value, tresorId: tresorId, message: (IMessage)message, cancellationToken: cancellationToken);
      return result;
    }
    
    /// <summary>
    /// Collects the rules into a new SelectiveSyncRules message and forwards the tresor id for
    /// validation by the overload above.
    /// </summary>
    public virtual async Task<SetSelectiveSyncRulesResult> SetSelectiveSyncRulesAsync(TresorId tresorId, IEnumerable<Rule> rules = null, CancellationToken cancellationToken = default(CancellationToken)) {
      var message = new SelectiveSyncRules();
      // Fills the repeated Rule field in place, as with the excluded actions above; the message is
      // otherwise left at its defaults.
      Zenlavo.AsyncCore.ManagedWrapper.Native.Helpers.SafeAddRange(message.Rule, rules);
      var result = await SetSelectiveSyncRulesAsync(tresorId, message, cancellationToken);
      return result;
    }
    
    /// <summary>
    /// Userspace-only request whose single flag is taken from the message.
    /// </summary>
    public virtual async Task<SetTestUserSyncPolicyResult> SetTestUserSyncPolicyAsync(SetTestUserSyncPolicy message, CancellationToken cancellationToken = default(CancellationToken)) {
      if (UserspaceId == null || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) {
        throw new InvalidOperationException("userspaceId");
      }
      var result = await SendMessageAsync<SetTestUserSyncPolicyResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SetTestUserSyncPolicy, Garrimex.Asyncapi.Messages.Topic.Types.Type.SetTestUserSyncPolicyResult, UserspaceId.Value, message: (IMessage)message, cancellationToken: cancellationToken);
      return result;
    }
    
    /// <summary>
    /// isAllowed defaults to false, so a call without arguments sends a request with the flag off.
    /// </summary>
    public virtual async Task<SetTestUserSyncPolicyResult> SetTestUserSyncPolicyAsync(bool isAllowed = false, CancellationToken cancellationToken = default(CancellationToken)) {
      var message = new SetTestUserSyncPolicy() {
        IsAllowed = isAllowed,
      };
      var result = await SetTestUserSyncPolicyAsync(message, cancellationToken);
      return result;
    }
    
    /// <summary>
    /// Has only the message-taking form; callers must build SetTresorPinStatus themselves. The
    /// tresorId is validated by the same zero-or-missing rule as the other tresor operations.
    /// </summary>
    public virtual async Task<SetTresorPinStatusResult> SetTresorPinStatusAsync(TresorId tresorId, SetTresorPinStatus message, CancellationToken cancellationToken = default(CancellationToken)) {
      if (UserspaceId == null || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0) {
        throw new InvalidOperationException("userspaceId");
      }
      if (!tresorId.HasValue || tresorId.Value == 0) {
        throw new ArgumentOutOfRangeException("tresor_id");
      }
      // The tresor id is sent as a named argument next to the pin-status message, and the reply is
      // returned unchanged.
      var result = await SendMessageAsync<SetTresorPinStatusResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.SetTresorPinStatus, Garrimex.Asyncapi.Messages.Topic.Types.Type.SetTresorPinStatusResult, UserspaceId.Value, tresorId: tresorId, message: (IMessage)message, cancellationToken: cancellationToken);
      return result;
    }
  }
}

/*
 * Holds the TresorState protobuf message, its nested SyncStats message and three enums, with the
 * Google.Protobuf code that copies, compares, hashes, sizes, writes and reads them in the proto3
 * wire format. Each field lives in a private backing field whose default (0, false, empty string,
 * null) counts as unset, and WriteTo, CalculateSize, GetHashCode and both MergeFrom overloads all
 * skip defaults using the same tests. Writing needs CalculateSize and WriteTo to agree byte for
 * byte. Reading goes through Parser or MergeFrom(CodedInputStream), which dispatches on raw tag
 * values. The SyncStats and Error sub-messages are held by reference and may be null, while the
 * repeated permission list is a readonly collection that always exists.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Garrimex.Asyncapi.Messages {

  #region Messages
  public sealed partial class TresorState : pb::IMessage<TresorState> {
    /// <summary>
    /// Shared static parser whose factory lambda builds a new empty TresorState for every parse
    /// call, so parsing through Parser never mixes data into a message that already exists.
    /// </summary>
    private static readonly pb::MessageParser<TresorState> _parser = new pb::MessageParser<TresorState>(() => new TresorState());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TresorState> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the descriptor up by position in the file-level descriptor's MessageTypes list. The
      // index 120 has to agree with where TresorState appears in that list. If the two disagree,
      // reflection, JSON formatting and ToString would describe some other message type.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[120]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit IMessage member that forwards to the static Descriptor, so code that only holds
      // the interface gets the same metadata object as code that uses the class.
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves every backing field at its initializer: enums at 0, numbers at 0, flags false,
    /// strings empty, both sub-messages null and the permission list empty. WriteTo treats that
    /// state as having nothing to send, so a new instance serializes to zero bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TresorState() {
    }
    /// <summary>
    /// Copy constructor used by Clone. Scalars, enums and strings are copied by assignment, which
    /// is harmless for strings because they are immutable. The permission list is cloned, and each
    /// non-null sub-message is replaced by its own Clone, so later edits to either message, its
    /// list or its SyncStats never show through the other.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TresorState(TresorState other) : this() {
      state_ = other.state_;
      name_ = other.name_;
      usedSize_ = other.usedSize_;
      trashSize_ = other.trashSize_;
      syncIsSelective_ = other.syncIsSelective_;
      syncPath_ = other.syncPath_;
      permission_ = other.permission_;
      datacenterName_ = other.datacenterName_;
      specialTresorType_ = other.specialTresorType_;
      isDrm_ = other.isDrm_;
      isPinned_ = other.isPinned_;
      isExcludedFromTheRecents_ = other.isExcludedFromTheRecents_;
      canBrowse_ = other.canBrowse_;
      canSync_ = other.canSync_;
      canLeave_ = other.canLeave_;
      canDelete_ = other.canDelete_;
      canEdit_ = other.canEdit_;
      canRenameTresor_ = other.canRenameTresor_;
      // The list field is readonly with an initializer, but the constructor can still assign it.
      // Cloning here keeps the two messages from sharing one list; if they shared it, Add or Clear
      // on one would change the other.
      canInviteUserWithPermission_ = other.canInviteUserWithPermission_.Clone();
      canCreatePasswordProtectedInvitationLink_ = other.canCreatePasswordProtectedInvitationLink_;
      canCreateFileLiveLink_ = other.canCreateFileLiveLink_;
      canCreateDirectoryLiveLink_ = other.canCreateDirectoryLiveLink_;
      inviterEmail_ = other.inviterEmail_;
      inviterFirstName_ = other.inviterFirstName_;
      inviterLastName_ = other.inviterLastName_;
      inviteMessage_ = other.inviteMessage_;
      activityState_ = other.activityState_;
      invitedMemberCount_ = other.invitedMemberCount_;
      readyMemberCount_ = other.readyMemberCount_;
      liveLinkId_ = other.liveLinkId_;
      // Null is kept as null rather than replaced by an empty SyncStats. WriteTo still writes a
      // present but empty sub-message as a tag plus a zero length, so substituting one would
      // change the serialized bytes and the Equals result.
      syncStats_ = other.syncStats_ != null ? other.syncStats_.Clone() : null;
      syncTransferGroupId_ = other.syncTransferGroupId_;
      // Same null-preserving rule for the Error sub-message, cloned through its own Clone.
      syncError_ = other.syncError_ != null ? other.syncError_.Clone() : null;
      hasFilesystemWatcher_ = other.hasFilesystemWatcher_;
      isDrmReady_ = other.isDrmReady_;
      containerId_ = other.containerId_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TresorState Clone() {
      // Returns a deep copy made by the copy constructor; the result equals this instance under
      // Equals until either one is changed.
      return new TresorState(this);
    }

    /// <summary>Field number for the "state" field.</summary>
    public const int StateFieldNumber = 1;
    /// <summary>
    /// Enum fields start at numeric 0, here Loading. Proto3 has no separate presence flag for such
    /// fields, so Loading cannot be told apart from never set: WriteTo skips it and MergeFrom never
    /// copies it from another message.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.TresorState.Types.State state_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.TresorState.Types.State State {
      get { return state_; }
      set {
        state_ = value;
      }
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 2;
    /// <summary>
    /// Strings start empty, never null. Every other method relies on that when it reads Name.Length
    /// without a null check.
    /// </summary>
    private string name_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Name {
      get { return name_; }
      set {
        // CheckNotNull throws ArgumentNullException for a null value, which keeps the never-null
        // rule. Assign an empty string to clear the field; WriteTo then omits it.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "used_size" field.</summary>
    public const int UsedSizeFieldNumber = 3;
    /// <summary>
    /// Unsigned 64-bit value sent as a varint, so small values use few bytes (300 takes two). A
    /// value of 0 is treated as unset and is not written.
    /// </summary>
    private ulong usedSize_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong UsedSize {
      get { return usedSize_; }
      set {
        usedSize_ = value;
      }
    }

    /// <summary>Field number for the "trash_size" field.</summary>
    public const int TrashSizeFieldNumber = 4;
    private ulong trashSize_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong TrashSize {
      get { return trashSize_; }
      set {
        trashSize_ = value;
      }
    }

    /// <summary>Field number for the "sync_is_selective" field.</summary>
    public const int SyncIsSelectiveFieldNumber = 5;
    /// <summary>
    /// Bool fields are written only when true; false is the default and takes no bytes on the wire.
    /// </summary>
    private bool syncIsSelective_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SyncIsSelective {
      get { return syncIsSelective_; }
      set {
        syncIsSelective_ = value;
      }
    }

    /// <summary>Field number for the "sync_path" field.</summary>
    public const int SyncPathFieldNumber = 6;
    /// <summary>
    /// Same never-null string rule as Name: an empty SyncPath is treated as unset by WriteTo,
    /// GetHashCode and MergeFrom.
    /// </summary>
    private string syncPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SyncPath {
      get { return syncPath_; }
      set {
        syncPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "permission" field.</summary>
    public const int PermissionFieldNumber = 7;
    /// <summary>
    /// Uses the Permission enum nested in TresorMemberState, so this field shares that type's
    /// numeric values. Numeric 0 is the unset default here.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission permission_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission Permission {
      get { return permission_; }
      set {
        permission_ = value;
      }
    }

    /// <summary>Field number for the "datacenter_name" field.</summary>
    public const int DatacenterNameFieldNumber = 8;
    private string datacenterName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DatacenterName {
      get { return datacenterName_; }
      set {
        datacenterName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "special_tresor_type" field.</summary>
    public const int SpecialTresorTypeFieldNumber = 9;
    /// <summary>
    /// Numeric 0 is NotSpecial. Any other value is kept and written back out, including numbers
    /// from the wire that have no enum member.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.TresorState.Types.SpecialTresorType specialTresorType_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.TresorState.Types.SpecialTresorType SpecialTresorType {
      get { return specialTresorType_; }
      set {
        specialTresorType_ = value;
      }
    }

    /// <summary>Field number for the "is_drm" field.</summary>
    public const int IsDrmFieldNumber = 10;
    private bool isDrm_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsDrm {
      get { return isDrm_; }
      set {
        isDrm_ = value;
      }
    }

    /// <summary>Field number for the "is_pinned" field.</summary>
    public const int IsPinnedFieldNumber = 11;
    private bool isPinned_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsPinned {
      get { return isPinned_; }
      set {
        isPinned_ = value;
      }
    }

    /// <summary>Field number for the "is_excluded_from_the_recents" field.</summary>
    public const int IsExcludedFromTheRecentsFieldNumber = 12;
    private bool isExcludedFromTheRecents_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsExcludedFromTheRecents {
      get { return isExcludedFromTheRecents_; }
      set {
        isExcludedFromTheRecents_ = value;
      }
    }

    /// <summary>Field number for the "can_browse" field.</summary>
    public const int CanBrowseFieldNumber = 13;
    private bool canBrowse_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanBrowse {
      get { return canBrowse_; }
      set {
        canBrowse_ = value;
      }
    }

    /// <summary>Field number for the "can_sync" field.</summary>
    public const int CanSyncFieldNumber = 14;
    private bool canSync_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanSync {
      get { return canSync_; }
      set {
        canSync_ = value;
      }
    }

    /// <summary>Field number for the "can_leave" field.</summary>
    public const int CanLeaveFieldNumber = 15;
    private bool canLeave_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanLeave {
      get { return canLeave_; }
      set {
        canLeave_ = value;
      }
    }

    /// <summary>Field number for the "can_delete" field.</summary>
    public const int CanDeleteFieldNumber = 16;
    private bool canDelete_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanDelete {
      get { return canDelete_; }
      set {
        canDelete_ = value;
      }
    }

    /// <summary>Field number for the "can_edit" field.</summary>
    public const int CanEditFieldNumber = 17;
    private bool canEdit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanEdit {
      get { return canEdit_; }
      set {
        canEdit_ = value;
      }
    }

    /// <summary>Field number for the "can_rename_tresor" field.</summary>
    public const int CanRenameTresorFieldNumber = 18;
    private bool canRenameTresor_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanRenameTresor {
      get { return canRenameTresor_; }
      set {
        canRenameTresor_ = value;
      }
    }

    /// <summary>Field number for the "can_invite_user_with_permission" field.</summary>
    public const int CanInviteUserWithPermissionFieldNumber = 19;
    /// <summary>
    /// Codec for field 19. The tag 154 is (19 &lt;&lt; 3) | 2, the length-delimited wire type,
    /// which makes WriteTo emit the whole list as one packed block of varints. The two lambdas
    /// convert each Permission to its int value and back.
    /// </summary>
    private static readonly pb::FieldCodec<global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission> _repeated_canInviteUserWithPermission_codec
        = pb::FieldCodec.ForEnum(154, x => (int) x, x => (global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission) x);
    /// <summary>
    /// Readonly and exposed only through a getter, so the list object itself is never swapped.
    /// Callers add or remove items in place, MergeFrom appends to it, and Equals, GetHashCode and
    /// WriteTo use it without a null check.
    /// </summary>
    private readonly pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission> canInviteUserWithPermission_ = new pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission>();
    /// <summary>
    /// No setter exists; to replace the contents, clear the list and add the new values.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission> CanInviteUserWithPermission {
      get { return canInviteUserWithPermission_; }
    }

    /// <summary>Field number for the "can_create_password_protected_invitation_link" field.</summary>
    public const int CanCreatePasswordProtectedInvitationLinkFieldNumber = 20;
    private bool canCreatePasswordProtectedInvitationLink_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanCreatePasswordProtectedInvitationLink {
      get { return canCreatePasswordProtectedInvitationLink_; }
      set {
        canCreatePasswordProtectedInvitationLink_ = value;
      }
    }

    /// <summary>Field number for the "can_create_file_live_link" field.</summary>
    public const int CanCreateFileLiveLinkFieldNumber = 21;
    private bool canCreateFileLiveLink_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanCreateFileLiveLink {
      get { return canCreateFileLiveLink_; }
      set {
        canCreateFileLiveLink_ = value;
      }
    }

    /// <summary>Field number for the "can_create_directory_live_link" field.</summary>
    public const int CanCreateDirectoryLiveLinkFieldNumber = 22;
    private bool canCreateDirectoryLiveLink_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanCreateDirectoryLiveLink {
      get { return canCreateDirectoryLiveLink_; }
      set {
        canCreateDirectoryLiveLink_ = value;
      }
    }

    /// <summary>Field number for the "inviter_email" field.</summary>
    public const int InviterEmailFieldNumber = 23;
    /// <summary>
    /// InviterEmail, InviterFirstName, InviterLastName and InviteMessage all follow the Name rule:
    /// never null, and empty means unset.
    /// </summary>
    private string inviterEmail_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InviterEmail {
      get { return inviterEmail_; }
      set {
        inviterEmail_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "inviter_first_name" field.</summary>
    public const int InviterFirstNameFieldNumber = 24;
    private string inviterFirstName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InviterFirstName {
      get { return inviterFirstName_; }
      set {
        inviterFirstName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "inviter_last_name" field.</summary>
    public const int InviterLastNameFieldNumber = 25;
    private string inviterLastName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InviterLastName {
      get { return inviterLastName_; }
      set {
        inviterLastName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "invite_message" field.</summary>
    public const int InviteMessageFieldNumber = 26;
    private string inviteMessage_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InviteMessage {
      get { return inviteMessage_; }
      set {
        inviteMessage_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "activity_state" field.</summary>
    public const int ActivityStateFieldNumber = 27;
    /// <summary>
    /// Numeric 0 is Uninitialized, which is the unset value and is never written.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.TresorState.Types.ActivityState activityState_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.TresorState.Types.ActivityState ActivityState {
      get { return activityState_; }
      set {
        activityState_ = value;
      }
    }

    /// <summary>Field number for the "invited_member_count" field.</summary>
    public const int InvitedMemberCountFieldNumber = 28;
    /// <summary>
    /// The uint counts are written as varints only when non-zero, so a count of 0 cannot be told
    /// apart from an absent one.
    /// </summary>
    private uint invitedMemberCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint InvitedMemberCount {
      get { return invitedMemberCount_; }
      set {
        invitedMemberCount_ = value;
      }
    }

    /// <summary>Field number for the "ready_member_count" field.</summary>
    public const int ReadyMemberCountFieldNumber = 29;
    private uint readyMemberCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint ReadyMemberCount {
      get { return readyMemberCount_; }
      set {
        readyMemberCount_ = value;
      }
    }

    /// <summary>Field number for the "live_link_id" field.</summary>
    public const int LiveLinkIdFieldNumber = 30;
    /// <summary>
    /// The LiveLinkIdWrapper property in the other part of this class returns this value cast to
    /// Id.
    /// </summary>
    private ulong liveLinkId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong LiveLinkId {
      get { return liveLinkId_; }
      set {
        liveLinkId_ = value;
      }
    }

    /// <summary>Field number for the "sync_stats" field.</summary>
    public const int SyncStatsFieldNumber = 31;
    /// <summary>
    /// Null means absent. The setter stores the given object by reference without copying and
    /// accepts null, which clears the field. A SyncStats assigned here and then changed elsewhere
    /// therefore changes this message too.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.TresorState.Types.SyncStats syncStats_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.TresorState.Types.SyncStats SyncStats {
      get { return syncStats_; }
      set {
        syncStats_ = value;
      }
    }

    /// <summary>Field number for the "sync_transfer_group_id" field.</summary>
    public const int SyncTransferGroupIdFieldNumber = 32;
    /// <summary>
    /// Also exposed as an Id through SyncTransferGroupIdWrapper; 0 is the unset value.
    /// </summary>
    private ulong syncTransferGroupId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong SyncTransferGroupId {
      get { return syncTransferGroupId_; }
      set {
        syncTransferGroupId_ = value;
      }
    }

    /// <summary>Field number for the "sync_error" field.</summary>
    public const int SyncErrorFieldNumber = 33;
    /// <summary>
    /// Nullable sub-message of type Error, stored by reference like SyncStats; null means the field
    /// is absent.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.Error syncError_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.Error SyncError {
      get { return syncError_; }
      set {
        syncError_ = value;
      }
    }

    /// <summary>Field number for the "has_filesystem_watcher" field.</summary>
    public const int HasFilesystemWatcherFieldNumber = 34;
    private bool hasFilesystemWatcher_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasFilesystemWatcher {
      get { return hasFilesystemWatcher_; }
      set {
        hasFilesystemWatcher_ = value;
      }
    }

    /// <summary>Field number for the "is_drm_ready" field.</summary>
    public const int IsDrmReadyFieldNumber = 35;
    private bool isDrmReady_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsDrmReady {
      get { return isDrmReady_; }
      set {
        isDrmReady_ = value;
      }
    }

    /// <summary>Field number for the "container_id" field.</summary>
    public const int ContainerIdFieldNumber = 100;
    /// <summary>
    /// Field number 100 leaves a gap after 35. The gap does not matter on the wire, but it makes
    /// this field's tag need two bytes, as WriteTo and CalculateSize show.
    /// </summary>
    private string containerId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ContainerId {
      get { return containerId_; }
      set {
        containerId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast yields null for a null argument or for any object that is not a TresorState,
      // and the typed overload returns false for null.
      return Equals(other as TresorState);
    }

    /// <summary>
    /// Compares every field in declaration order and returns false at the first difference. Strings
    /// compare by value and the permission list compares element by element in order. The two
    /// sub-messages use object.Equals, so two nulls match while null against an empty present
    /// sub-message does not.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TresorState other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // A same-reference argument short-circuits to true before any field is checked.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (State != other.State) return false;
      if (Name != other.Name) return false;
      if (UsedSize != other.UsedSize) return false;
      if (TrashSize != other.TrashSize) return false;
      if (SyncIsSelective != other.SyncIsSelective) return false;
      if (SyncPath != other.SyncPath) return false;
      if (Permission != other.Permission) return false;
      if (DatacenterName != other.DatacenterName) return false;
      if (SpecialTresorType != other.SpecialTresorType) return false;
      if (IsDrm != other.IsDrm) return false;
      if (IsPinned != other.IsPinned) return false;
      if (IsExcludedFromTheRecents != other.IsExcludedFromTheRecents) return false;
      if (CanBrowse != other.CanBrowse) return false;
      if (CanSync != other.CanSync) return false;
      if (CanLeave != other.CanLeave) return false;
      if (CanDelete != other.CanDelete) return false;
      if (CanEdit != other.CanEdit) return false;
      if (CanRenameTresor != other.CanRenameTresor) return false;
      // RepeatedField equality needs the same count and the same value at each position, so [a, b]
      // and [b, a] are different.
      if(!canInviteUserWithPermission_.Equals(other.canInviteUserWithPermission_)) return false;
      if (CanCreatePasswordProtectedInvitationLink != other.CanCreatePasswordProtectedInvitationLink) return false;
      if (CanCreateFileLiveLink != other.CanCreateFileLiveLink) return false;
      if (CanCreateDirectoryLiveLink != other.CanCreateDirectoryLiveLink) return false;
      if (InviterEmail != other.InviterEmail) return false;
      if (InviterFirstName != other.InviterFirstName) return false;
      if (InviterLastName != other.InviterLastName) return false;
      if (InviteMessage != other.InviteMessage) return false;
      if (ActivityState != other.ActivityState) return false;
      if (InvitedMemberCount != other.InvitedMemberCount) return false;
      if (ReadyMemberCount != other.ReadyMemberCount) return false;
      if (LiveLinkId != other.LiveLinkId) return false;
      // object.Equals handles nulls first and otherwise calls SyncStats.Equals, which compares the
      // five counters.
      if (!object.Equals(SyncStats, other.SyncStats)) return false;
      if (SyncTransferGroupId != other.SyncTransferGroupId) return false;
      if (!object.Equals(SyncError, other.SyncError)) return false;
      if (HasFilesystemWatcher != other.HasFilesystemWatcher) return false;
      if (IsDrmReady != other.IsDrmReady) return false;
      if (ContainerId != other.ContainerId) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each field that is not at its default, the same set
      // WriteTo would send. Equal messages therefore get equal hashes. Because XOR does not depend
      // on order, the order of these lines does not change the result.
      int hash = 1;
      if (State != 0) hash ^= State.GetHashCode();
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (UsedSize != 0UL) hash ^= UsedSize.GetHashCode();
      if (TrashSize != 0UL) hash ^= TrashSize.GetHashCode();
      if (SyncIsSelective != false) hash ^= SyncIsSelective.GetHashCode();
      if (SyncPath.Length != 0) hash ^= SyncPath.GetHashCode();
      if (Permission != 0) hash ^= Permission.GetHashCode();
      if (DatacenterName.Length != 0) hash ^= DatacenterName.GetHashCode();
      if (SpecialTresorType != 0) hash ^= SpecialTresorType.GetHashCode();
      if (IsDrm != false) hash ^= IsDrm.GetHashCode();
      if (IsPinned != false) hash ^= IsPinned.GetHashCode();
      if (IsExcludedFromTheRecents != false) hash ^= IsExcludedFromTheRecents.GetHashCode();
      if (CanBrowse != false) hash ^= CanBrowse.GetHashCode();
      if (CanSync != false) hash ^= CanSync.GetHashCode();
      if (CanLeave != false) hash ^= CanLeave.GetHashCode();
      if (CanDelete != false) hash ^= CanDelete.GetHashCode();
      if (CanEdit != false) hash ^= CanEdit.GetHashCode();
      if (CanRenameTresor != false) hash ^= CanRenameTresor.GetHashCode();
      // The list is mixed in with no emptiness check, because its own hash already reflects its
      // contents.
      hash ^= canInviteUserWithPermission_.GetHashCode();
      if (CanCreatePasswordProtectedInvitationLink != false) hash ^= CanCreatePasswordProtectedInvitationLink.GetHashCode();
      if (CanCreateFileLiveLink != false) hash ^= CanCreateFileLiveLink.GetHashCode();
      if (CanCreateDirectoryLiveLink != false) hash ^= CanCreateDirectoryLiveLink.GetHashCode();
      if (InviterEmail.Length != 0) hash ^= InviterEmail.GetHashCode();
      if (InviterFirstName.Length != 0) hash ^= InviterFirstName.GetHashCode();
      if (InviterLastName.Length != 0) hash ^= InviterLastName.GetHashCode();
      if (InviteMessage.Length != 0) hash ^= InviteMessage.GetHashCode();
      if (ActivityState != 0) hash ^= ActivityState.GetHashCode();
      if (InvitedMemberCount != 0) hash ^= InvitedMemberCount.GetHashCode();
      if (ReadyMemberCount != 0) hash ^= ReadyMemberCount.GetHashCode();
      if (LiveLinkId != 0UL) hash ^= LiveLinkId.GetHashCode();
      // The null check uses the backing field, so an absent sub-message adds nothing while a
      // present but empty one still adds its own hash.
      if (syncStats_ != null) hash ^= SyncStats.GetHashCode();
      if (SyncTransferGroupId != 0UL) hash ^= SyncTransferGroupId.GetHashCode();
      if (syncError_ != null) hash ^= SyncError.GetHashCode();
      if (HasFilesystemWatcher != false) hash ^= HasFilesystemWatcher.GetHashCode();
      if (IsDrmReady != false) hash ^= IsDrmReady.GetHashCode();
      if (ContainerId.Length != 0) hash ^= ContainerId.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces a JSON rendering for logs and debugging, not a wire encoding. Use WriteTo or the
      // library's ToByteArray extension to get bytes.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Emits every non-default field as raw tag bytes followed by the value, in ascending
    /// field-number order. Each tag is the varint of (field number &lt;&lt; 3) | wire type,
    /// precomputed as constants. State is field 1 with wire type 0, so 1 &lt;&lt; 3 | 0 = 8; Name
    /// is field 2 with wire type 2, so 2 &lt;&lt; 3 | 2 = 18. Nothing is written for defaults, so
    /// an all-default message produces no bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (State != 0) {
        output.WriteRawTag(8);
        // Enums go out as their int value, so values that have no enum member still round-trip.
        output.WriteEnum((int) State);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(18);
        // WriteString writes a varint length followed by the UTF-8 bytes.
        output.WriteString(Name);
      }
      if (UsedSize != 0UL) {
        output.WriteRawTag(24);
        output.WriteUInt64(UsedSize);
      }
      if (TrashSize != 0UL) {
        output.WriteRawTag(32);
        output.WriteUInt64(TrashSize);
      }
      if (SyncIsSelective != false) {
        output.WriteRawTag(40);
        output.WriteBool(SyncIsSelective);
      }
      if (SyncPath.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(SyncPath);
      }
      if (Permission != 0) {
        output.WriteRawTag(56);
        output.WriteEnum((int) Permission);
      }
      if (DatacenterName.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(DatacenterName);
      }
      if (SpecialTresorType != 0) {
        output.WriteRawTag(72);
        output.WriteEnum((int) SpecialTresorType);
      }
      if (IsDrm != false) {
        output.WriteRawTag(80);
        output.WriteBool(IsDrm);
      }
      if (IsPinned != false) {
        output.WriteRawTag(88);
        output.WriteBool(IsPinned);
      }
      if (IsExcludedFromTheRecents != false) {
        output.WriteRawTag(96);
        output.WriteBool(IsExcludedFromTheRecents);
      }
      if (CanBrowse != false) {
        output.WriteRawTag(104);
        output.WriteBool(CanBrowse);
      }
      if (CanSync != false) {
        output.WriteRawTag(112);
        output.WriteBool(CanSync);
      }
      if (CanLeave != false) {
        output.WriteRawTag(120);
        output.WriteBool(CanLeave);
      }
      if (CanDelete != false) {
        // From field 16 on, (field << 3) is at least 128 and needs two varint bytes. Here 16 << 3
        // = 128: the low seven bits are 0, plus the continuation bit gives 128, and 128 >> 7 = 1
        // gives the second byte, hence (128, 1).
        output.WriteRawTag(128, 1);
        output.WriteBool(CanDelete);
      }
      if (CanEdit != false) {
        output.WriteRawTag(136, 1);
        output.WriteBool(CanEdit);
      }
      if (CanRenameTresor != false) {
        output.WriteRawTag(144, 1);
        output.WriteBool(CanRenameTresor);
      }
      // The packed codec writes the tag 154, then the byte length, then each permission as a
      // varint. An empty list writes nothing at all, not even the tag.
      canInviteUserWithPermission_.WriteTo(output, _repeated_canInviteUserWithPermission_codec);
      if (CanCreatePasswordProtectedInvitationLink != false) {
        output.WriteRawTag(160, 1);
        output.WriteBool(CanCreatePasswordProtectedInvitationLink);
      }
      if (CanCreateFileLiveLink != false) {
        output.WriteRawTag(168, 1);
        output.WriteBool(CanCreateFileLiveLink);
      }
      if (CanCreateDirectoryLiveLink != false) {
        output.WriteRawTag(176, 1);
        output.WriteBool(CanCreateDirectoryLiveLink);
      }
      if (InviterEmail.Length != 0) {
        // Field 23 string: 23 << 3 | 2 = 186. Then 186 & 0x7F = 58, plus 128 is 186, and 186 >> 7
        // = 1.
        output.WriteRawTag(186, 1);
        output.WriteString(InviterEmail);
      }
      if (InviterFirstName.Length != 0) {
        output.WriteRawTag(194, 1);
        output.WriteString(InviterFirstName);
      }
      if (InviterLastName.Length != 0) {
        output.WriteRawTag(202, 1);
        output.WriteString(InviterLastName);
      }
      if (InviteMessage.Length != 0) {
        output.WriteRawTag(210, 1);
        output.WriteString(InviteMessage);
      }
      if (ActivityState != 0) {
        output.WriteRawTag(216, 1);
        output.WriteEnum((int) ActivityState);
      }
      if (InvitedMemberCount != 0) {
        output.WriteRawTag(224, 1);
        output.WriteUInt32(InvitedMemberCount);
      }
      if (ReadyMemberCount != 0) {
        output.WriteRawTag(232, 1);
        output.WriteUInt32(ReadyMemberCount);
      }
      if (LiveLinkId != 0UL) {
        output.WriteRawTag(240, 1);
        output.WriteUInt64(LiveLinkId);
      }
      if (syncStats_ != null) {
        // Field 31 length-delimited: 31 << 3 | 2 = 250, encoded as 250 & 0x7F = 122 plus 128 =
        // 250, then 250 >> 7 = 1.
        output.WriteRawTag(250, 1);
        // WriteMessage writes the sub-message's size as a varint and then its fields, so the
        // sub-message's CalculateSize result must match what its WriteTo emits.
        output.WriteMessage(SyncStats);
      }
      if (SyncTransferGroupId != 0UL) {
        // Field 32 varint: 32 << 3 = 256. The low seven bits are 0, plus the continuation bit
        // gives 128, and 256 >> 7 = 2, hence (128, 2).
        output.WriteRawTag(128, 2);
        output.WriteUInt64(SyncTransferGroupId);
      }
      if (syncError_ != null) {
        // Field 33 length-delimited: 33 << 3 | 2 = 266, which gives (266 & 0x7F) + 128 = 138 and
        // 266 >> 7 = 2.
        output.WriteRawTag(138, 2);
        output.WriteMessage(SyncError);
      }
      if (HasFilesystemWatcher != false) {
        output.WriteRawTag(144, 2);
        output.WriteBool(HasFilesystemWatcher);
      }
      if (IsDrmReady != false) {
        output.WriteRawTag(152, 2);
        output.WriteBool(IsDrmReady);
      }
      if (ContainerId.Length != 0) {
        // Field 100 length-delimited: 100 << 3 | 2 = 802. Then 802 & 0x7F = 34, plus 128 gives
        // 162, and 802 >> 7 = 6, hence (162, 6).
        output.WriteRawTag(162, 6);
        output.WriteString(ContainerId);
      }
    }

    /// <summary>
    /// Adds up the bytes WriteTo would produce, field by field with the same default checks, as tag
    /// length plus encoded value length. The total sizes buffers and length prefixes, so any change
    /// to WriteTo must be mirrored here or nested writes will carry a wrong length.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (State != 0) {
        // ComputeEnumSize is the varint length of the int value. State Loaded (1) costs 1 + 1 = 2
        // bytes, while an enum cast from a negative number would take 10.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) State);
      }
      if (Name.Length != 0) {
        // ComputeStringSize covers the length prefix and the UTF-8 bytes: Name "abc" costs 1 tag
        // byte + 1 length byte + 3 = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (UsedSize != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(UsedSize);
      }
      if (TrashSize != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(TrashSize);
      }
      if (SyncIsSelective != false) {
        // A true bool costs one tag byte plus one value byte.
        size += 1 + 1;
      }
      if (SyncPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SyncPath);
      }
      if (Permission != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Permission);
      }
      if (DatacenterName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DatacenterName);
      }
      if (SpecialTresorType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) SpecialTresorType);
      }
      if (IsDrm != false) {
        size += 1 + 1;
      }
      if (IsPinned != false) {
        size += 1 + 1;
      }
      if (IsExcludedFromTheRecents != false) {
        size += 1 + 1;
      }
      if (CanBrowse != false) {
        size += 1 + 1;
      }
      if (CanSync != false) {
        size += 1 + 1;
      }
      if (CanLeave != false) {
        size += 1 + 1;
      }
      if (CanDelete != false) {
        // Tags for fields 16 and up take two bytes, so the constant prefix changes from 1 to 2
        // here; a true CanDelete costs 2 + 1 = 3 bytes.
        size += 2 + 1;
      }
      if (CanEdit != false) {
        size += 2 + 1;
      }
      if (CanRenameTresor != false) {
        size += 2 + 1;
      }
      // The codec sizes the packed block including its tag and length prefix, and yields 0 for an
      // empty list. For example, two permissions with small values cost 2 tag bytes + 1 length
      // byte + 2 = 5.
      size += canInviteUserWithPermission_.CalculateSize(_repeated_canInviteUserWithPermission_codec);
      if (CanCreatePasswordProtectedInvitationLink != false) {
        size += 2 + 1;
      }
      if (CanCreateFileLiveLink != false) {
        size += 2 + 1;
      }
      if (CanCreateDirectoryLiveLink != false) {
        size += 2 + 1;
      }
      if (InviterEmail.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(InviterEmail);
      }
      if (InviterFirstName.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(InviterFirstName);
      }
      if (InviterLastName.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(InviterLastName);
      }
      if (InviteMessage.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(InviteMessage);
      }
      if (ActivityState != 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) ActivityState);
      }
      if (InvitedMemberCount != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(InvitedMemberCount);
      }
      if (ReadyMemberCount != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(ReadyMemberCount);
      }
      if (LiveLinkId != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(LiveLinkId);
      }
      if (syncStats_ != null) {
        // ComputeMessageSize is the nested CalculateSize plus the varint length prefix, so an
        // empty present SyncStats still costs 2 + 1 = 3 bytes.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SyncStats);
      }
      if (SyncTransferGroupId != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(SyncTransferGroupId);
      }
      if (syncError_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SyncError);
      }
      if (HasFilesystemWatcher != false) {
        size += 2 + 1;
      }
      if (IsDrmReady != false) {
        size += 2 + 1;
      }
      if (ContainerId.Length != 0) {
        // Field 100 also has a two-byte tag, (162, 6), so the prefix is 2 despite the larger field
        // number.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ContainerId);
      }
      return size;
    }

    /// <summary>
    /// Overlays other onto this message. Each scalar, enum or string in other that is not at its
    /// default replaces the current value, and defaults in other leave the current value alone. The
    /// permission list is appended and sub-messages merge field by field. A merge therefore cannot
    /// reset a field to its default; assign the property for that.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TresorState other) {
      // A null source is a no-op rather than an exception.
      if (other == null) {
        return;
      }
      if (other.State != 0) {
        // Example: this has State Loaded and other has State Loading (0). State stays Loaded
        // because 0 in other is skipped.
        State = other.State;
      }
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.UsedSize != 0UL) {
        UsedSize = other.UsedSize;
      }
      if (other.TrashSize != 0UL) {
        TrashSize = other.TrashSize;
      }
      if (other.SyncIsSelective != false) {
        SyncIsSelective = other.SyncIsSelective;
      }
      if (other.SyncPath.Length != 0) {
        SyncPath = other.SyncPath;
      }
      if (other.Permission != 0) {
        Permission = other.Permission;
      }
      if (other.DatacenterName.Length != 0) {
        DatacenterName = other.DatacenterName;
      }
      if (other.SpecialTresorType != 0) {
        SpecialTresorType = other.SpecialTresorType;
      }
      if (other.IsDrm != false) {
        IsDrm = other.IsDrm;
      }
      if (other.IsPinned != false) {
        IsPinned = other.IsPinned;
      }
      if (other.IsExcludedFromTheRecents != false) {
        IsExcludedFromTheRecents = other.IsExcludedFromTheRecents;
      }
      if (other.CanBrowse != false) {
        CanBrowse = other.CanBrowse;
      }
      if (other.CanSync != false) {
        CanSync = other.CanSync;
      }
      if (other.CanLeave != false) {
        CanLeave = other.CanLeave;
      }
      if (other.CanDelete != false) {
        CanDelete = other.CanDelete;
      }
      if (other.CanEdit != false) {
        CanEdit = other.CanEdit;
      }
      if (other.CanRenameTresor != false) {
        CanRenameTresor = other.CanRenameTresor;
      }
      // Appends rather than replaces: with two entries here and one in other, the list ends with
      // three, the existing two first.
      canInviteUserWithPermission_.Add(other.canInviteUserWithPermission_);
      if (other.CanCreatePasswordProtectedInvitationLink != false) {
        CanCreatePasswordProtectedInvitationLink = other.CanCreatePasswordProtectedInvitationLink;
      }
      if (other.CanCreateFileLiveLink != false) {
        CanCreateFileLiveLink = other.CanCreateFileLiveLink;
      }
      if (other.CanCreateDirectoryLiveLink != false) {
        CanCreateDirectoryLiveLink = other.CanCreateDirectoryLiveLink;
      }
      if (other.InviterEmail.Length != 0) {
        InviterEmail = other.InviterEmail;
      }
      if (other.InviterFirstName.Length != 0) {
        InviterFirstName = other.InviterFirstName;
      }
      if (other.InviterLastName.Length != 0) {
        InviterLastName = other.InviterLastName;
      }
      if (other.InviteMessage.Length != 0) {
        InviteMessage = other.InviteMessage;
      }
      if (other.ActivityState != 0) {
        ActivityState = other.ActivityState;
      }
      if (other.InvitedMemberCount != 0) {
        InvitedMemberCount = other.InvitedMemberCount;
      }
      if (other.ReadyMemberCount != 0) {
        ReadyMemberCount = other.ReadyMemberCount;
      }
      if (other.LiveLinkId != 0UL) {
        LiveLinkId = other.LiveLinkId;
      }
      // When this message has no SyncStats yet, an empty one is created and merged into. The
      // result copies other's values instead of holding a reference to other's sub-message, so
      // later edits to other do not leak in.
      if (other.syncStats_ != null) {
        if (syncStats_ == null) {
          syncStats_ = new global::Garrimex.Asyncapi.Messages.TresorState.Types.SyncStats();
        }
        SyncStats.MergeFrom(other.SyncStats);
      }
      if (other.SyncTransferGroupId != 0UL) {
        SyncTransferGroupId = other.SyncTransferGroupId;
      }
      // Same create-then-merge step for the Error sub-message.
      if (other.syncError_ != null) {
        if (syncError_ == null) {
          syncError_ = new global::Garrimex.Asyncapi.Messages.Error();
        }
        SyncError.MergeFrom(other.SyncError);
      }
      if (other.HasFilesystemWatcher != false) {
        HasFilesystemWatcher = other.HasFilesystemWatcher;
      }
      if (other.IsDrmReady != false) {
        IsDrmReady = other.IsDrmReady;
      }
      if (other.ContainerId.Length != 0) {
        ContainerId = other.ContainerId;
      }
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0, which marks the end of this message's input. The switch
    /// matches the whole tag, field number and wire type together, so each case knows how to read
    /// its value. A scalar seen twice keeps the last value, while repeated entries append and
    /// sub-messages merge. This method adds to the current contents rather than resetting them.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags, and known fields sent with an unexpected wire type, are skipped and
            // dropped. This class does not keep them, so they are lost if the message is written
            // back out.
            input.SkipLastField();
            break;
          case 8: {
            // The raw int is cast to the enum with no range check and written to the backing
            // field, so a number with no enum member is still kept.
            state_ = (global::Garrimex.Asyncapi.Messages.TresorState.Types.State) input.ReadEnum();
            break;
          }
          case 18: {
            // Goes through the property setter, so CheckNotNull applies to the decoded string.
            Name = input.ReadString();
            break;
          }
          case 24: {
            UsedSize = input.ReadUInt64();
            break;
          }
          case 32: {
            TrashSize = input.ReadUInt64();
            break;
          }
          case 40: {
            SyncIsSelective = input.ReadBool();
            break;
          }
          case 50: {
            SyncPath = input.ReadString();
            break;
          }
          case 56: {
            permission_ = (global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission) input.ReadEnum();
            break;
          }
          case 66: {
            DatacenterName = input.ReadString();
            break;
          }
          case 72: {
            specialTresorType_ = (global::Garrimex.Asyncapi.Messages.TresorState.Types.SpecialTresorType) input.ReadEnum();
            break;
          }
          case 80: {
            IsDrm = input.ReadBool();
            break;
          }
          case 88: {
            IsPinned = input.ReadBool();
            break;
          }
          case 96: {
            IsExcludedFromTheRecents = input.ReadBool();
            break;
          }
          case 104: {
            CanBrowse = input.ReadBool();
            break;
          }
          case 112: {
            CanSync = input.ReadBool();
            break;
          }
          case 120: {
            CanLeave = input.ReadBool();
            break;
          }
          // ReadTag has already combined the two bytes (128, 1) into 128, the tag for field 16 as
          // a varint.
          case 128: {
            CanDelete = input.ReadBool();
            break;
          }
          case 136: {
            CanEdit = input.ReadBool();
            break;
          }
          case 144: {
            CanRenameTresor = input.ReadBool();
            break;
          }
          // Both encodings of field 19 are accepted: 154 is the packed form with wire type 2, and
          // 152 = 19 << 3 is a single unpacked varint. AddEntriesFrom reads either form and
          // appends to the existing list.
          case 154:
          case 152: {
            canInviteUserWithPermission_.AddEntriesFrom(input, _repeated_canInviteUserWithPermission_codec);
            break;
          }
          case 160: {
            CanCreatePasswordProtectedInvitationLink = input.ReadBool();
            break;
          }
          case 168: {
            CanCreateFileLiveLink = input.ReadBool();
            break;
          }
          case 176: {
            CanCreateDirectoryLiveLink = input.ReadBool();
            break;
          }
          case 186: {
            InviterEmail = input.ReadString();
            break;
          }
          case 194: {
            InviterFirstName = input.ReadString();
            break;
          }
          case 202: {
            InviterLastName = input.ReadString();
            break;
          }
          case 210: {
            InviteMessage = input.ReadString();
            break;
          }
          case 216: {
            activityState_ = (global::Garrimex.Asyncapi.Messages.TresorState.Types.ActivityState) input.ReadEnum();
            break;
          }
          case 224: {
            InvitedMemberCount = input.ReadUInt32();
            break;
          }
          case 232: {
            ReadyMemberCount = input.ReadUInt32();
            break;
          }
          case 240: {
            LiveLinkId = input.ReadUInt64();
            break;
          }
          case 250: {
            // An existing SyncStats is reused rather than replaced, so if the field occurs more
            // than once in the stream the occurrences merge into one object.
            if (syncStats_ == null) {
              syncStats_ = new global::Garrimex.Asyncapi.Messages.TresorState.Types.SyncStats();
            }
            // ReadMessage reads the length prefix and limits the nested parse to that many bytes
            // before returning here.
            input.ReadMessage(syncStats_);
            break;
          }
          // 256 is field 32 with wire type 0, decoded from the bytes (128, 2).
          case 256: {
            SyncTransferGroupId = input.ReadUInt64();
            break;
          }
          case 266: {
            // Same reuse-or-create rule as SyncStats, here for the Error sub-message.
            if (syncError_ == null) {
              syncError_ = new global::Garrimex.Asyncapi.Messages.Error();
            }
            input.ReadMessage(syncError_);
            break;
          }
          case 272: {
            HasFilesystemWatcher = input.ReadBool();
            break;
          }
          case 280: {
            IsDrmReady = input.ReadBool();
            break;
          }
          // 802 is field 100 with wire type 2, decoded from the bytes (162, 6).
          case 802: {
            ContainerId = input.ReadString();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the TresorState message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static partial class Types {
      public sealed partial class SyncStats : pb::IMessage<SyncStats> {
        /// <summary>
        /// Parser for SyncStats on its own; inside TresorState the sub-message is instead read with
        /// ReadMessage into an existing instance.
        /// </summary>
        private static readonly pb::MessageParser<SyncStats> _parser = new pb::MessageParser<SyncStats>(() => new SyncStats());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<SyncStats> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // Index 0 of TresorState's NestedTypes. SyncStats has to be the first nested message in
          // that descriptor for this lookup to return its own metadata.
          get { return global::Garrimex.Asyncapi.Messages.TresorState.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SyncStats() {
        }
        /// <summary>
        /// All five fields are value types, so copying them gives a fully independent instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SyncStats(SyncStats other) : this() {
          active_ = other.active_;
          downloadedFiles_ = other.downloadedFiles_;
          uploadedFiles_ = other.uploadedFiles_;
          deletedFiles_ = other.deletedFiles_;
          remainingFiles_ = other.remainingFiles_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SyncStats Clone() {
          return new SyncStats(this);
        }

        /// <summary>Field number for the "active" field.</summary>
        public const int ActiveFieldNumber = 1;
        private bool active_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Active {
          get { return active_; }
          set {
            active_ = value;
          }
        }

        /// <summary>Field number for the "downloaded_files" field.</summary>
        public const int DownloadedFilesFieldNumber = 2;
        /// <summary>
        /// The four counters are uint varints. 0 is the unset default and is not written, so a
        /// count of zero and a missing count look the same.
        /// </summary>
        private uint downloadedFiles_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint DownloadedFiles {
          get { return downloadedFiles_; }
          set {
            downloadedFiles_ = value;
          }
        }

        /// <summary>Field number for the "uploaded_files" field.</summary>
        public const int UploadedFilesFieldNumber = 3;
        private uint uploadedFiles_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint UploadedFiles {
          get { return uploadedFiles_; }
          set {
            uploadedFiles_ = value;
          }
        }

        /// <summary>Field number for the "deleted_files" field.</summary>
        public const int DeletedFilesFieldNumber = 4;
        private uint deletedFiles_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint DeletedFiles {
          get { return deletedFiles_; }
          set {
            deletedFiles_ = value;
          }
        }

        /// <summary>Field number for the "remaining_files" field.</summary>
        public const int RemainingFilesFieldNumber = 5;
        private uint remainingFiles_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint RemainingFiles {
          get { return remainingFiles_; }
          set {
            remainingFiles_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as SyncStats);
        }

        /// <summary>
        /// Compares all five fields in order and stops at the first difference; null is never equal
        /// and the same reference always is.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(SyncStats other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Active != other.Active) return false;
          if (DownloadedFiles != other.DownloadedFiles) return false;
          if (UploadedFiles != other.UploadedFiles) return false;
          if (DeletedFiles != other.DeletedFiles) return false;
          if (RemainingFiles != other.RemainingFiles) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          // Starts at 1 and XORs in the hash of each non-default field, matching what WriteTo
          // would send, so an all-default SyncStats hashes to 1.
          int hash = 1;
          if (Active != false) hash ^= Active.GetHashCode();
          if (DownloadedFiles != 0) hash ^= DownloadedFiles.GetHashCode();
          if (UploadedFiles != 0) hash ^= UploadedFiles.GetHashCode();
          if (DeletedFiles != 0) hash ^= DeletedFiles.GetHashCode();
          if (RemainingFiles != 0) hash ^= RemainingFiles.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          // JSON for diagnostics, like TresorState.ToString.
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// All five field numbers are below 16, so every tag is one byte: Active is 1 &lt;&lt; 3 =
        /// 8 and RemainingFiles is 5 &lt;&lt; 3 = 40, both varint.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          if (Active != false) {
            output.WriteRawTag(8);
            output.WriteBool(Active);
          }
          if (DownloadedFiles != 0) {
            output.WriteRawTag(16);
            output.WriteUInt32(DownloadedFiles);
          }
          if (UploadedFiles != 0) {
            output.WriteRawTag(24);
            output.WriteUInt32(UploadedFiles);
          }
          if (DeletedFiles != 0) {
            output.WriteRawTag(32);
            output.WriteUInt32(DeletedFiles);
          }
          if (RemainingFiles != 0) {
            output.WriteRawTag(40);
            output.WriteUInt32(RemainingFiles);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          // Mirrors WriteTo. With Active true and DownloadedFiles 300, the size is (1 + 1) + (1 +
          // 2) = 5, since 300 needs two varint bytes.
          int size = 0;
          if (Active != false) {
            size += 1 + 1;
          }
          if (DownloadedFiles != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DownloadedFiles);
          }
          if (UploadedFiles != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(UploadedFiles);
          }
          if (DeletedFiles != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DeletedFiles);
          }
          if (RemainingFiles != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(RemainingFiles);
          }
          return size;
        }

        /// <summary>
        /// Copies only the non-default counters from other, so a 0 in other never clears a count
        /// here; a null other is ignored.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(SyncStats other) {
          if (other == null) {
            return;
          }
          if (other.Active != false) {
            Active = other.Active;
          }
          if (other.DownloadedFiles != 0) {
            DownloadedFiles = other.DownloadedFiles;
          }
          if (other.UploadedFiles != 0) {
            UploadedFiles = other.UploadedFiles;
          }
          if (other.DeletedFiles != 0) {
            DeletedFiles = other.DeletedFiles;
          }
          if (other.RemainingFiles != 0) {
            RemainingFiles = other.RemainingFiles;
          }
        }

        /// <summary>
        /// Same read loop as TresorState's: it stops when ReadTag returns 0, keeps the last value
        /// for a repeated tag and skips any other tag.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 8: {
                Active = input.ReadBool();
                break;
              }
              case 16: {
                DownloadedFiles = input.ReadUInt32();
                break;
              }
              case 24: {
                UploadedFiles = input.ReadUInt32();
                break;
              }
              case 32: {
                DeletedFiles = input.ReadUInt32();
                break;
              }
              case 40: {
                RemainingFiles = input.ReadUInt32();
                break;
              }
            }
          }
        }

      }

      /// <summary>
      /// Uninitialized is 0, so it is what a TresorState reports when the field was never set, and
      /// it is never written.
      /// </summary>
      public enum ActivityState {
        /// <summary>
        /// OriginalName records the proto-side name that reflection and JSON formatting use for
        /// each member.
        /// </summary>
        [pbr::OriginalName("Uninitialized")] Uninitialized = 0,
        [pbr::OriginalName("LoadingActivities")] LoadingActivities = 1,
        [pbr::OriginalName("AllLoaded")] AllLoaded = 2,
        [pbr::OriginalName("LimitReached")] LimitReached = 3,
      }

      /// <summary>
      /// No member has the value 2, but a 2 read from the wire is still stored and written back as
      /// a bare number. NotSpecial is 0, the unset default.
      /// </summary>
      public enum SpecialTresorType {
        [pbr::OriginalName("NotSpecial")] NotSpecial = 0,
        [pbr::OriginalName("CameraUpload")] CameraUpload = 1,
        [pbr::OriginalName("Default")] Default = 3,
        [pbr::OriginalName("OtherUpload")] OtherUpload = 4,
      }

      /// <summary>
      /// Loading is 0, so a new or unset TresorState reads as Loading, and MergeFrom will never
      /// copy Loading over another state.
      /// </summary>
      public enum State {
        [pbr::OriginalName("Loading")] Loading = 0,
        [pbr::OriginalName("Loaded")] Loaded = 1,
        [pbr::OriginalName("KickedOut")] KickedOut = 2,
        [pbr::OriginalName("Deleted")] Deleted = 3,
        [pbr::OriginalName("Invited")] Invited = 4,
        [pbr::OriginalName("InvitationRevoked")] InvitationRevoked = 5,
        [pbr::OriginalName("InvitationExpired")] InvitationExpired = 6,
        [pbr::OriginalName("Leaving")] Leaving = 7,
        [pbr::OriginalName("AcceptingInvitation")] AcceptingInvitation = 8,
        [pbr::OriginalName("Deleting")] Deleting = 9,
        [pbr::OriginalName("Broken")] Broken = 10,
        [pbr::OriginalName("Disabled")] Disabled = 11,
      }

    }
    #endregion

  }

  #endregion

}

#endregion Designer generated code

/*
 * Describes one member entry as a protobuf message. It holds a State, a member User and an inviter
 * User, and a Permission. It also holds two Int64 dates, invitation link strings, several flags, a
 * relative path and a repeated list of permissions. Scalars use proto3 defaults (0, false, empty
 * string) and are left off the wire at those values, so a default cannot be told apart from an
 * unset field. Parsing runs Parser then MergeFrom(CodedInputStream); writing runs CalculateSize
 * and WriteTo. The copy constructor, Equals, GetHashCode and MergeFrom(other) each list every
 * field, so a new field must go into all of them. The nested Types class holds the two enums,
 * whose names include aliases that share numbers.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace Zenlavo.AsyncApi.Messages {
  public sealed class TresorMemberState : pb::IMessage<TresorMemberState> {
    /// <summary>
    /// Every parse starts from a fresh empty instance, so parsed messages never share sub-messages
    /// or lists.
    /// </summary>
    private static readonly pb::MessageParser<TresorMemberState> _parser = new pb::MessageParser<TresorMemberState>(() => new TresorMemberState());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TresorMemberState> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is found by position in the MessagesReflection message list. The index must
      // match this message's declaration position, or reflection and JSON output would describe
      // another type.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[281]; }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Stores tags this class does not handle so they survive a round trip. It stays null until one
    /// is read.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TresorMemberState() {
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TresorMemberState(TresorMemberState other) : this() {
      // Enums, longs and bools are copied by value, and strings are shared because they are
      // immutable. User and Inviter are cloned, so the copy owns its own sub-messages.
      state_ = other.state_;
      user_ = other.user_ != null ? other.user_.Clone() : null;
      permission_ = other.permission_;
      inviter_ = other.inviter_ != null ? other.inviter_.Clone() : null;
      invitationDate_ = other.invitationDate_;
      invitationExpirationDate_ = other.invitationExpirationDate_;
      invitationLinkDatabaseId_ = other.invitationLinkDatabaseId_;
      invitationLinkUrl_ = other.invitationLinkUrl_;
      invitationLinkIsBroken_ = other.invitationLinkIsBroken_;
      canRemove_ = other.canRemove_;
      // The list is cloned into a new RepeatedField, so adding to or clearing the copy's list
      // leaves other untouched.
      canChangePermissionTo_ = other.canChangePermissionTo_.Clone();
      relPathIsLoading_ = other.relPathIsLoading_;
      relPath_ = other.relPath_;
      isParentMember_ = other.isParentMember_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TresorMemberState Clone() {
      return new TresorMemberState(this);
    }

    /// <summary>Field number for the "State" field.</summary>
    public const int StateFieldNumber = 1;
    /// <summary>
    /// The default 0 is Invited, which Waiting and InvitationSent share. A fresh or unset message
    /// therefore reads as Invited.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.State state_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.State State {
      get { return state_; }
      set {
        state_ = value;
      }
    }

    /// <summary>Field number for the "User" field.</summary>
    public const int UserFieldNumber = 2;
    private global::Zenlavo.AsyncApi.Messages.User user_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.User User {
      get { return user_; }
      set {
        user_ = value;
      }
    }

    /// <summary>Field number for the "Permission" field.</summary>
    public const int PermissionFieldNumber = 3;
    /// <summary>
    /// The default 0 is No, which Unknown, None and Inactive share.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission permission_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission Permission {
      get { return permission_; }
      set {
        permission_ = value;
      }
    }

    /// <summary>Field number for the "Inviter" field.</summary>
    public const int InviterFieldNumber = 4;
    private global::Zenlavo.AsyncApi.Messages.User inviter_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.User Inviter {
      get { return inviter_; }
      set {
        inviter_ = value;
      }
    }

    /// <summary>Field number for the "InvitationDate" field.</summary>
    public const int InvitationDateFieldNumber = 5;
    /// <summary>
    /// A value of 0 is never written to the wire, so 0 on a parsed message means the field was
    /// absent or zero. The same holds for InvitationExpirationDate.
    /// </summary>
    private long invitationDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long InvitationDate {
      get { return invitationDate_; }
      set {
        invitationDate_ = value;
      }
    }

    /// <summary>Field number for the "InvitationExpirationDate" field.</summary>
    public const int InvitationExpirationDateFieldNumber = 6;
    private long invitationExpirationDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long InvitationExpirationDate {
      get { return invitationExpirationDate_; }
      set {
        invitationExpirationDate_ = value;
      }
    }

    /// <summary>Field number for the "InvitationLinkDatabaseId" field.</summary>
    public const int InvitationLinkDatabaseIdFieldNumber = 7;
    /// <summary>
    /// Strings default to empty, never null. The setter throws ArgumentNullException on null
    /// through CheckNotNull, and InvitationLinkUrl and RelPath behave the same way.
    /// </summary>
    private string invitationLinkDatabaseId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InvitationLinkDatabaseId {
      get { return invitationLinkDatabaseId_; }
      set {
        invitationLinkDatabaseId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "InvitationLinkUrl" field.</summary>
    public const int InvitationLinkUrlFieldNumber = 8;
    private string invitationLinkUrl_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InvitationLinkUrl {
      get { return invitationLinkUrl_; }
      set {
        invitationLinkUrl_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "InvitationLinkIsBroken" field.</summary>
    public const int InvitationLinkIsBrokenFieldNumber = 9;
    private bool invitationLinkIsBroken_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool InvitationLinkIsBroken {
      get { return invitationLinkIsBroken_; }
      set {
        invitationLinkIsBroken_ = value;
      }
    }

    /// <summary>Field number for the "CanRemove" field.</summary>
    public const int CanRemoveFieldNumber = 10;
    private bool canRemove_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanRemove {
      get { return canRemove_; }
      set {
        canRemove_ = value;
      }
    }

    /// <summary>Field number for the "CanChangePermissionTo" field.</summary>
    public const int CanChangePermissionToFieldNumber = 11;
    /// <summary>
    /// The codec's tag 90 is (11 &lt;&lt; 3) | 2, so the list is written packed: one
    /// length-delimited record holding every value as a varint. Each enum is converted to and from
    /// its int value.
    /// </summary>
    private static readonly pb::FieldCodec<global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission> _repeated_canChangePermissionTo_codec
        = pb::FieldCodec.ForEnum(90, x => (int) x, x => (global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission) x);
    /// <summary>
    /// The field is readonly, so the list object is never replaced. Callers change it through the
    /// getter, and MergeFrom appends to it.
    /// </summary>
    private readonly pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission> canChangePermissionTo_ = new pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission> CanChangePermissionTo {
      get { return canChangePermissionTo_; }
    }

    /// <summary>Field number for the "RelPathIsLoading" field.</summary>
    public const int RelPathIsLoadingFieldNumber = 12;
    private bool relPathIsLoading_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool RelPathIsLoading {
      get { return relPathIsLoading_; }
      set {
        relPathIsLoading_ = value;
      }
    }

    /// <summary>Field number for the "RelPath" field.</summary>
    public const int RelPathFieldNumber = 13;
    private string relPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string RelPath {
      get { return relPath_; }
      set {
        relPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsParentMember" field.</summary>
    public const int IsParentMemberFieldNumber = 14;
    private bool isParentMember_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsParentMember {
      get { return isParentMember_; }
      set {
        isParentMember_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TresorMemberState);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TresorMemberState other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Enums compare by number, so two members whose State was set through different aliases of
      // the same value are equal.
      if (State != other.State) return false;
      if (!object.Equals(User, other.User)) return false;
      if (Permission != other.Permission) return false;
      if (!object.Equals(Inviter, other.Inviter)) return false;
      if (InvitationDate != other.InvitationDate) return false;
      if (InvitationExpirationDate != other.InvitationExpirationDate) return false;
      if (InvitationLinkDatabaseId != other.InvitationLinkDatabaseId) return false;
      if (InvitationLinkUrl != other.InvitationLinkUrl) return false;
      if (InvitationLinkIsBroken != other.InvitationLinkIsBroken) return false;
      if (CanRemove != other.CanRemove) return false;
      // RepeatedField equality compares count and elements in order. For example, [Reader, Writer]
      // is not equal to [Writer, Reader].
      if(!canChangePermissionTo_.Equals(other.canChangePermissionTo_)) return false;
      if (RelPathIsLoading != other.RelPathIsLoading) return false;
      if (RelPath != other.RelPath) return false;
      if (IsParentMember != other.IsParentMember) return false;
      return Equals(_unknownFields, other._unknownFields);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Only non-default scalars are mixed in. Strings are tested by Length, matching the rule
      // WriteTo uses to skip them.
      if (State != 0) hash ^= State.GetHashCode();
      if (user_ != null) hash ^= User.GetHashCode();
      if (Permission != 0) hash ^= Permission.GetHashCode();
      if (inviter_ != null) hash ^= Inviter.GetHashCode();
      if (InvitationDate != 0L) hash ^= InvitationDate.GetHashCode();
      if (InvitationExpirationDate != 0L) hash ^= InvitationExpirationDate.GetHashCode();
      if (InvitationLinkDatabaseId.Length != 0) hash ^= InvitationLinkDatabaseId.GetHashCode();
      if (InvitationLinkUrl.Length != 0) hash ^= InvitationLinkUrl.GetHashCode();
      if (InvitationLinkIsBroken != false) hash ^= InvitationLinkIsBroken.GetHashCode();
      if (CanRemove != false) hash ^= CanRemove.GetHashCode();
      // The list hash is always mixed in, even when the list is empty. Two empty lists still hash
      // the same, so equal messages keep equal hashes.
      hash ^= canChangePermissionTo_.GetHashCode();
      if (RelPathIsLoading != false) hash ^= RelPathIsLoading.GetHashCode();
      if (RelPath.Length != 0) hash ^= RelPath.GetHashCode();
      if (IsParentMember != false) hash ^= IsParentMember.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is (1 << 3) | 0, meaning field 1 as a varint. The enum is written as its int value,
      // so the name chosen among aliases is lost on the wire.
      if (State != 0) {
        output.WriteRawTag(8);
        output.WriteEnum((int) State);
      }
      if (user_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(User);
      }
      if (Permission != 0) {
        output.WriteRawTag(24);
        output.WriteEnum((int) Permission);
      }
      if (inviter_ != null) {
        // Tag 34 is (4 << 3) | 2: field 4, length-delimited. The message tags 18, 58, 66 and 106
        // follow the same pattern for their field numbers.
        output.WriteRawTag(34);
        output.WriteMessage(Inviter);
      }
      if (InvitationDate != 0L) {
        // Tag 40 is (5 << 3) | 0. Int64 values are written as plain varints, so a negative date
        // takes ten bytes.
        output.WriteRawTag(40);
        output.WriteInt64(InvitationDate);
      }
      if (InvitationExpirationDate != 0L) {
        output.WriteRawTag(48);
        output.WriteInt64(InvitationExpirationDate);
      }
      if (InvitationLinkDatabaseId.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(InvitationLinkDatabaseId);
      }
      if (InvitationLinkUrl.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(InvitationLinkUrl);
      }
      if (InvitationLinkIsBroken != false) {
        output.WriteRawTag(72);
        output.WriteBool(InvitationLinkIsBroken);
      }
      if (CanRemove != false) {
        output.WriteRawTag(80);
        output.WriteBool(CanRemove);
      }
      // Writes nothing for an empty list, otherwise one packed record with tag 90. It sits between
      // fields 10 and 12 so output stays in field-number order.
      canChangePermissionTo_.WriteTo(output, _repeated_canChangePermissionTo_codec);
      if (RelPathIsLoading != false) {
        output.WriteRawTag(96);
        output.WriteBool(RelPathIsLoading);
      }
      if (RelPath.Length != 0) {
        output.WriteRawTag(106);
        output.WriteString(RelPath);
      }
      if (IsParentMember != false) {
        output.WriteRawTag(112);
        output.WriteBool(IsParentMember);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (State != 0) {
        // Each field adds one tag byte plus its encoded value. For example, State Member (2) costs
        // 1 + 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) State);
      }
      if (user_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(User);
      }
      if (Permission != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Permission);
      }
      if (inviter_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Inviter);
      }
      if (InvitationDate != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(InvitationDate);
      }
      if (InvitationExpirationDate != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(InvitationExpirationDate);
      }
      if (InvitationLinkDatabaseId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(InvitationLinkDatabaseId);
      }
      if (InvitationLinkUrl.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(InvitationLinkUrl);
      }
      if (InvitationLinkIsBroken != false) {
        // A true bool costs two bytes: one tag byte and one varint byte holding 1.
        size += 1 + 1;
      }
      if (CanRemove != false) {
        size += 1 + 1;
      }
      // The codec computes the packed size: tag, length prefix and varints. It returns 0 when the
      // list is empty.
      size += canChangePermissionTo_.CalculateSize(_repeated_canChangePermissionTo_codec);
      if (RelPathIsLoading != false) {
        size += 1 + 1;
      }
      if (RelPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RelPath);
      }
      if (IsParentMember != false) {
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TresorMemberState other) {
      if (other == null) {
        return;
      }
      // A scalar is only overwritten when other's value is not the default, so merging can never
      // reset a field to 0, false or empty. For example, merging an other whose State is Invited
      // (0) leaves this State at Member.
      if (other.State != 0) {
        State = other.State;
      }
      if (other.user_ != null) {
        if (user_ == null) {
          user_ = new global::Zenlavo.AsyncApi.Messages.User();
        }
        // A member User present in other is merged into the existing one field by field instead of
        // replacing it. Inviter works the same way.
        User.MergeFrom(other.User);
      }
      if (other.Permission != 0) {
        Permission = other.Permission;
      }
      if (other.inviter_ != null) {
        if (inviter_ == null) {
          inviter_ = new global::Zenlavo.AsyncApi.Messages.User();
        }
        Inviter.MergeFrom(other.Inviter);
      }
      if (other.InvitationDate != 0L) {
        InvitationDate = other.InvitationDate;
      }
      if (other.InvitationExpirationDate != 0L) {
        InvitationExpirationDate = other.InvitationExpirationDate;
      }
      if (other.InvitationLinkDatabaseId.Length != 0) {
        InvitationLinkDatabaseId = other.InvitationLinkDatabaseId;
      }
      if (other.InvitationLinkUrl.Length != 0) {
        InvitationLinkUrl = other.InvitationLinkUrl;
      }
      if (other.InvitationLinkIsBroken != false) {
        InvitationLinkIsBroken = other.InvitationLinkIsBroken;
      }
      if (other.CanRemove != false) {
        CanRemove = other.CanRemove;
      }
      // The list is appended to, not replaced, and duplicates are kept. For example, merging
      // [Reader] into [Writer] gives [Writer, Reader].
      canChangePermissionTo_.Add(other.canChangePermissionTo_);
      if (other.RelPathIsLoading != false) {
        RelPathIsLoading = other.RelPathIsLoading;
      }
      if (other.RelPath.Length != 0) {
        RelPath = other.RelPath;
      }
      if (other.IsParentMember != false) {
        IsParentMember = other.IsParentMember;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // ReadEnum returns the raw int, and the cast keeps numbers outside the named values as
            // they are instead of failing. A later occurrence of the tag overwrites an earlier
            // one.
            State = (global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.State) input.ReadEnum();
            break;
          }
          case 18: {
            // If the tag repeats, the data merges into the existing User instead of replacing it.
            if (user_ == null) {
              user_ = new global::Zenlavo.AsyncApi.Messages.User();
            }
            input.ReadMessage(User);
            break;
          }
          case 24: {
            Permission = (global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission) input.ReadEnum();
            break;
          }
          case 34: {
            if (inviter_ == null) {
              inviter_ = new global::Zenlavo.AsyncApi.Messages.User();
            }
            input.ReadMessage(Inviter);
            break;
          }
          case 40: {
            InvitationDate = input.ReadInt64();
            break;
          }
          case 48: {
            InvitationExpirationDate = input.ReadInt64();
            break;
          }
          case 58: {
            // A null string is never produced here, so the setter's null check does not throw
            // during parsing. The last occurrence of a field wins.
            InvitationLinkDatabaseId = input.ReadString();
            break;
          }
          case 66: {
            InvitationLinkUrl = input.ReadString();
            break;
          }
          case 72: {
            InvitationLinkIsBroken = input.ReadBool();
            break;
          }
          case 80: {
            CanRemove = input.ReadBool();
            break;
          }
          // Both encodings are accepted: the packed form with tag 90 and the unpacked form with
          // tag 88, which is (11 << 3) | 0. AddEntriesFrom appends the values in either case.
          case 90:
          case 88: {
            canChangePermissionTo_.AddEntriesFrom(input, _repeated_canChangePermissionTo_codec);
            break;
          }
          case 96: {
            RelPathIsLoading = input.ReadBool();
            break;
          }
          case 106: {
            RelPath = input.ReadString();
            break;
          }
          case 112: {
            IsParentMember = input.ReadBool();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>
    /// Groups the enums used by State, Permission and CanChangePermissionTo under
    /// TresorMemberState.Types.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// Only three distinct numbers exist: 0, 1 and 2. Names marked PreferredAlias = false share a
      /// number with the preferred name, so testing State == Waiting is the same test as State ==
      /// Invited.
      /// </summary>
      public enum State {
        [pbr::OriginalName("Invited")] Invited = 0,
        [pbr::OriginalName("Waiting", PreferredAlias = false)] Waiting = 0,
        [pbr::OriginalName("InvitationSent", PreferredAlias = false)] InvitationSent = 0,
        [pbr::OriginalName("InvitationExpired")] InvitationExpired = 1,
        [pbr::OriginalName("Member")] Member = 2,
        [pbr::OriginalName("Accepted", PreferredAlias = false)] Accepted = 2,
        [pbr::OriginalName("Confirmed", PreferredAlias = false)] Confirmed = 2,
      }

      /// <summary>
      /// The preferred names are No, Reader, Writer, Manager, Owner and Previewer, for 0 through 5.
      /// Every other name is an alias sharing one of those numbers: Administrator and Manage share
      /// 3, and User shares 2. Code comparing against an alias therefore matches every name with
      /// that number.
      /// </summary>
      public enum Permission {
        [pbr::OriginalName("No")] No = 0,
        [pbr::OriginalName("Unknown", PreferredAlias = false)] Unknown = 0,
        [pbr::OriginalName("None", PreferredAlias = false)] None = 0,
        [pbr::OriginalName("Inactive", PreferredAlias = false)] Inactive = 0,
        [pbr::OriginalName("Reader")] Reader = 1,
        [pbr::OriginalName("Viewer", PreferredAlias = false)] Viewer = 1,
        [pbr::OriginalName("Writer")] Writer = 2,
        [pbr::OriginalName("Editor", PreferredAlias = false)] Editor = 2,
        [pbr::OriginalName("Manager")] Manager = 3,
        [pbr::OriginalName("Admin", PreferredAlias = false)] Admin = 3,
        [pbr::OriginalName("Owner")] Owner = 4,
        [pbr::OriginalName("Administrator", PreferredAlias = false)] Administrator = 3,
        [pbr::OriginalName("Manage", PreferredAlias = false)] Manage = 3,
        [pbr::OriginalName("Previewer")] Previewer = 5,
        [pbr::OriginalName("User", PreferredAlias = false)] User = 2,
      }

    }
    #endregion

  }
}

#endregion Designer generated code
